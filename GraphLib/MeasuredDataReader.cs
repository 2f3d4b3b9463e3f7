/*
 * Reads big-endian numbers from a stream and holds the fields of a measured-data file header. Each
 * Read method lets BinaryReader read the value little-endian. It then turns the value back into
 * bytes, reverses them and reinterprets them, so callers get the value stored most-significant
 * byte first.
 */
using System;
using System.IO;
using System.Text;

namespace GraphLib
{
	/// <summary>
	/// Binary reader of big-endian format
	/// </summary>
	public class MeasuredDataReader : BinaryReader
	{
		public MeasuredDataReader(Stream input) : base(input)
		{}

		public override double ReadDouble()
		{
			double src = base.ReadDouble();
			byte[] tmpBuf1 = BitConverter.GetBytes(src);
			byte[] tmpBuf2 = convertToLittleEndian(tmpBuf1);
			double result = BitConverter.ToDouble(tmpBuf2, 0);
			return result;
		}

		public float ReadFloat()
		{
			float src = base.ReadSingle();
			byte[] tmpBuf1 = BitConverter.GetBytes(src);
			byte[] tmpBuf2 = convertToLittleEndian(tmpBuf1);
			float result = BitConverter.ToSingle(tmpBuf2, 0);
			return result;
		}

		/// <summary>
		/// On a little-endian host, stream bytes 00 00 00 01 come back from BitConverter in that
		/// order. They are reversed to 01 00 00 00 and read as 1 rather than 16777216; the other
		/// widths follow the same steps.
		/// </summary>
		public Int32 ReadLong()
		{
			Int32 src = base.ReadInt32();
			byte[] tmpBuf1 = BitConverter.GetBytes(src);
			byte[] tmpBuf2 = convertToLittleEndian(tmpBuf1);
			Int32 result = BitConverter.ToInt32(tmpBuf2, 0);
			return result;
		}

		public Int16 ReadShort()
		{
			Int16 src = base.ReadInt16();
			byte[] tmpBuf1 = BitConverter.GetBytes(src);
			byte[] tmpBuf2 = convertToLittleEndian(tmpBuf1);
			Int16 result = BitConverter.ToInt16(tmpBuf2, 0);
			return result;
		}

		/// <summary>
		/// Values are read in stream order; a length of zero gives an empty array, and a negative
		/// length throws when the array is allocated.
		/// </summary>
		public Int16[] ReadShorts(int length)
		{
			Int16[] result = new Int16[length];
			for (int k=0; k<length; k++) {
				result[k] = ReadShort();
			}
			return result;
		}

		/// <summary>
		/// Works on a copy, so the input array is left untouched; reversing is its own inverse,
		/// which lets convertToBigEndian reuse it.
		/// </summary>
		private byte[] convertToLittleEndian(byte[] bigEndian)
		{
			byte[] result = new byte[bigEndian.Length];
			Array.Copy(bigEndian, 0, result, 0, bigEndian.Length);
			Array.Reverse(result, 0, result.Length);
			return result;
		}

		private byte[] convertToBigEndian(byte[] littleEndian)
		{
			return convertToLittleEndian(littleEndian);
		}
	}


	/// <summary>
	/// Holds the header values set once in the constructor and exposes them read-only.
	/// </summary>
	public class MeasuredDataHeader
	{
		private int offset;
		private int checksum;
		private string productName;
		private string formatVersion;
		private string fileType;

		public int Offset { get { return offset; } }
		public int Checksum { get { return checksum; } }
		public string ProductName { get { return productName; } }
		public string FormatVersion { get { return formatVersion; } }
		public string FileType { get { return fileType; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public MeasuredDataHeader(
			int offset,
			int checksum,
			string productName,
			string formatVersion,
			string fileType
		)
		{
			this.offset = offset;
			this.checksum = checksum;
			this.productName = productName;
			this.formatVersion = formatVersion;
			this.fileType = fileType;
		}
	}
}
