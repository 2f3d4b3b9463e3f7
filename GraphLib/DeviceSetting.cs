using System;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;

namespace GraphLib
{
	/// <summary>
	/// DeviceSetting describes settings of devices.
	/// </summary>
	public struct DeviceSetting
	{
		/// <summary>
		/// serial number for USB connection
		/// </summary>
		public string usbSerialNo;

		/// <summary>
		/// address for GPIB connection
		/// </summary>
		public int gpibAddress;

		/// <summary>
		/// whether use USB for interface or not
		/// </summary>
		public bool useUSB;


		/// <summary>
		/// constructor
		/// </summary>
		public DeviceSetting(string usbSerialNo, int gpibAddress, bool useUSB)
		{
			this.usbSerialNo = usbSerialNo;
			this.gpibAddress = gpibAddress;
			this.useUSB = useUSB;
		}


		/// <summary>
		/// Save to configuration file
		/// </summary>
		public void save(string filename)
		{
			// Writes tab-separated name/value lines using the same keys that fromFile reads back.
			StreamWriter wr = new StreamWriter(filename);
			wr.WriteLine(String.Format("{0}\t{1}", "Interface", useUSB ? "USB" : "GPIB"));
			wr.WriteLine(String.Format("{0}\t{1}", "USBSerialNo", usbSerialNo));
			wr.WriteLine(String.Format("{0}\t{1}", "GPIBAddress", gpibAddress));
			wr.Close();
		}

		/// <summary>
		/// Create instance from configuration file
		/// </summary>
		public static DeviceSetting fromFile(string filename)
		{
			Hashtable table = (new ParseConfigFileCommand(filename)).execute();
			// A missing key makes the lookup null, so ToString throws.
			string no = table["USBSerialNo"].ToString();
			int address = Utility.parseInt(table["GPIBAddress"].ToString());
			// Any Interface value other than exactly GPIB, such as USB or a typo, selects USB; a
			// missing entry throws.
			bool useUSB = (!table["Interface"].Equals("GPIB"));
			return new DeviceSetting(no, address, useUSB);
		}
	}
}
