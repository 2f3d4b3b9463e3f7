/*
 * Wraps a VISA message session from Ivi.Visa COM interop for text and binary instrument I/O.
 * Instances come only from Open, which sets the same attribute SetTimeout writes to 30000 and
 * clears the session.
 */
using Ivi.Visa.Interop;
using System;
using System.IO;
using System.Text;
namespace GraphLib
{
	public class VisaDevice : DeviceInterface, IDisposable
	{
		private IMessage message;
		private string resourceName;

		public string ResourceName
		{
			get
			{
				return this.resourceName;
			}
		}
		private VisaDevice(IMessage message, string resourceName)
		{
			this.message = message;
			this.resourceName = resourceName;
		}
		/// <summary>
		/// Writes the query, then appends 64-character reads for as long as LastStatus stays
		/// nonzero.
		/// </summary>
		public string ReadString(string str)
		{
			this.message.WriteString(str);
			StringBuilder stringBuilder = new StringBuilder();
			do
			{
				string value = this.message.ReadString(64);
				stringBuilder.Append(value);
			}
			while (this.message.LastStatus != 0);
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Reads binary data the same chunked way, then rewinds the stream so the caller reads it
		/// from the start.
		/// </summary>
		public MemoryStream ReadBinary(string str)
		{
			this.message.WriteString(str);
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			do
			{
				byte[] value = this.message.Read(64);
				binaryWriter.Write(value);
			}
			while (this.message.LastStatus != 0);
			memoryStream.Position = 0L;
			return memoryStream;
		}
		public void SendString(string str)
		{
			this.message.WriteString(str);
		}
		public void SetTimeout(int milliseconds)
		{
			this.message.SetAttribute(1073676314, milliseconds);
		}
		public void Close()
		{
			this.message.Close();
		}
		public void Clear()
		{
			this.message.Clear();
		}
		/// <summary>
		/// Disposing simply closes the message session.
		/// </summary>
		public void Dispose()
		{
			this.Close();
		}
		public static VisaDevice Open(string resourceName)
		{
			ResourceManager resourceManager = new ResourceManagerClass();
			IMessage message = (IMessage)resourceManager.Open(resourceName, AccessMode.NO_LOCK, 0, "");
			message.SetAttribute(1073676314, 30000);
			message.Clear();
			return new VisaDevice(message, resourceName);
		}
	}
}
