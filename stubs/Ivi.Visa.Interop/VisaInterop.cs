// Stand-in for the VISA COM interop library (Ivi.Visa.Interop), which no package registry serves
// here and which drives real instruments. It holds only what GraphLib's VisaDevice calls; the
// instrument behind every session is the FRA5097 stand-in of Fra5097StandIn.cs.
using System;
using System.Runtime.InteropServices;

namespace Ivi.Visa.Interop
{
	/// <summary>
	/// Access mode of a session.
	/// </summary>
	public enum AccessMode
	{
		NO_LOCK = 0
	}

	/// <summary>
	/// Message-based session of an instrument.
	/// </summary>
	public interface IMessage
	{
		void WriteString(string data);
		string ReadString(int count);
		byte[] Read(int count);
		int LastStatus { get; }
		void SetAttribute(int attribute, object value);
		void Clear();
		void Close();
	}

	/// <summary>
	/// Opens sessions by resource name.
	/// </summary>
	public interface ResourceManager
	{
		object Open(string resourceName, AccessMode mode, int openTimeout, string optionString);
	}

	/// <summary>
	/// Resource manager whose sessions reach the FRA5097 stand-in.
	/// </summary>
	public class ResourceManagerClass : ResourceManager
	{
		public object Open(string resourceName, AccessMode mode, int openTimeout, string optionString)
		{
			return new MessageSession(Fra5097StandIn.Open(resourceName));
		}
	}

	/// <summary>
	/// Session that hands the instrument's pending reply out in pieces.
	/// </summary>
	class MessageSession : IMessage
	{
		/// <summary>
		/// Status of a read that stopped at its count with more of the reply left.
		/// </summary>
		private const int SuccessMaxCount = 0x3FFF0006;

		private Fra5097StandIn instrument;
		private byte[] reply;
		private int position;
		private int lastStatus;

		public MessageSession(Fra5097StandIn instrument)
		{
			this.instrument = instrument;
		}

		public void WriteString(string data)
		{
			byte[] answer = this.instrument.execute(data);
			if (answer != null)
			{
				this.reply = answer;
				this.position = 0;
			}
		}

		public string ReadString(int count)
		{
			return Fra5097StandIn.Encoding.GetString(this.Read(count));
		}

		public byte[] Read(int count)
		{
			if (this.reply == null)
			{
				throw new COMException("Timeout expired before operation completed.");
			}
			int length = Math.Min(count, this.reply.Length - this.position);
			byte[] result = new byte[length];
			Array.Copy(this.reply, this.position, result, 0, length);
			this.position += length;
			this.lastStatus = this.position < this.reply.Length ? SuccessMaxCount : 0;
			if (this.lastStatus == 0)
			{
				this.reply = null;
			}
			return result;
		}

		public int LastStatus
		{
			get { return this.lastStatus; }
		}

		public void SetAttribute(int attribute, object value)
		{
		}

		public void Clear()
		{
			this.reply = null;
		}

		public void Close()
		{
			this.reply = null;
		}
	}
}
