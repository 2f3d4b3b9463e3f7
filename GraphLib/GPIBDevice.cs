using System;
using System.IO;

namespace GraphLib
{
	/// <summary>
	/// Device connected by GPIB, reached through VISA as VisaDevice reaches USB devices.
	/// </summary>
	public class GPIBDevice : DeviceInterface, IDisposable
	{
		private VisaDevice device;

		/// <summary>
		/// Instances come only from Open, which builds the VISA resource name.
		/// </summary>
		private GPIBDevice(VisaDevice device)
		{
			this.device = device;
		}

		public string ReadString(string str)
		{
			return this.device.ReadString(str);
		}

		public MemoryStream ReadBinary(string str)
		{
			return this.device.ReadBinary(str);
		}

		public void SendString(string str)
		{
			this.device.SendString(str);
		}

		public void Close()
		{
			this.device.Close();
		}

		public void Clear()
		{
			this.device.Clear();
		}

		/// <summary>
		/// Disposing closes the VISA session, so a using block releases the device.
		/// </summary>
		public void Dispose()
		{
			this.Close();
		}

		/// <summary>
		/// Opens the device of resource GPIB&lt;board&gt;::&lt;address&gt;::INSTR.
		/// </summary>
		/// <param name="board">board number</param>
		/// <param name="address">primary address</param>
		/// <param name="secondaryAddress">secondary address (0: none)</param>
		/// <param name="timeout">timeout setting</param>
		/// <param name="eot">whether END is sent with the last byte</param>
		/// <returns>the device</returns>
		public static GPIBDevice Open(int board, int address, int secondaryAddress, int timeout, int eot)
		{
			// Board 0 and address 5 give "GPIB0::5::INSTR". Secondary address 3 adds "::3" before
			// "::INSTR", and zero adds nothing.
			return new GPIBDevice(VisaDevice.Open("GPIB" + board + "::" + address + (secondaryAddress != 0 ? "::" + secondaryAddress : "") + "::INSTR"));
		}
	}
}
