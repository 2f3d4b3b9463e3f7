// Stand-in for the NF FRA5097 frequency response analyzer, reached through the VISA stand-in.
// It answers only the commands that Graph's FRA5097 class sends. Its store is the folder named
// by the environment variable FRA5097_STANDIN: the sub-folders mass/ and permanent/ hold one
// measurement a file, a line a point: frequency,CH1 r,CH1 theta [deg],CH2 r.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Ivi.Visa.Interop
{
	/// <summary>
	/// The instrument: six data memories, the current one, the channel on display and the data template.
	/// </summary>
	class Fra5097StandIn
	{
		/// <summary>
		/// Encoding of the messages.
		/// </summary>
		public static readonly Encoding Encoding = Encoding.GetEncoding(28591);

		private static Fra5097StandIn instrument;

		private string store;
		private Measurement[] memories = new Measurement[7];
		private int currentMemory = 1;
		private string channel = "ch1";
		private string[] template = new string[] { "sweep" };

		/// <summary>
		/// Opens the instrument whose store FRA5097_STANDIN names; it keeps its memories while that store stays.
		/// </summary>
		/// <param name="resourceName">VISA resource name</param>
		/// <returns>the instrument</returns>
		public static Fra5097StandIn Open(string resourceName)
		{
			string store = Environment.GetEnvironmentVariable("FRA5097_STANDIN");
			if (string.IsNullOrEmpty(store) || !Directory.Exists(store))
			{
				throw new COMException("Insufficient location information or the requested device or resource is not present in the system: " + resourceName);
			}
			if (instrument == null || instrument.store != store)
			{
				instrument = new Fra5097StandIn(store);
			}
			return instrument;
		}

		private Fra5097StandIn(string store)
		{
			this.store = store;
			string[] files = this.listFiles("mass");
			if (files.Length > 0)
			{
				this.memories[1] = new Measurement(files[0]);
			}
		}

		/// <summary>
		/// Executes the commands of a message, split at ';' and line ends.
		/// </summary>
		/// <param name="message">message</param>
		/// <returns>the replies of its queries, or null when it has none</returns>
		public byte[] execute(string message)
		{
			MemoryStream replies = new MemoryStream();
			foreach (string part in message.Split(';', '\r', '\n'))
			{
				string command = part.Trim();
				if (command.Length == 0) continue;
				byte[] reply = this.answer(command);
				if (reply != null) replies.Write(reply, 0, reply.Length);
			}
			return replies.Length > 0 ? replies.ToArray() : null;
		}

		private byte[] answer(string command)
		{
			if (command == "?identifier") return text("FRA5097,STAND-IN,0,1.00");
			if (command == "?data current") return text(this.currentMemory.ToString());
			if (command == "?display analysis") return text(this.channel);
			if (command == "?sweep range") return text("10,100000");
			if (command == "?oscillator amplitude") return text("0.5");
			if (command == "?measure integration cycle") return text("10");
			if (command == "?oscillator mode") return text("0");
			if (command.StartsWith("?data read size ")) return text(this.memory(after(command, "?data read size ")).Points.Count.ToString());
			if (command.StartsWith("?data read condition ")) return text(this.memory(after(command, "?data read condition ")).condition());
			if (command.StartsWith("?data read data ")) return this.block(after(command, "?data read data ").Split(','));
			if (command.StartsWith("?file dir ")) return text(this.directory(after(command, "?file dir ")));
			if (command.StartsWith("display analysis ")) this.channel = after(command, "display analysis ");
			if (command.StartsWith("data template ")) this.template = after(command, "data template ").Split(',');
			if (command.StartsWith("file load ")) this.load(after(command, "file load "));
			if (command.StartsWith("file delete ")) this.delete(after(command, "file delete "));
			return null;
		}

		private static string after(string command, string prefix)
		{
			return command.Substring(prefix.Length).Trim();
		}

		private static byte[] text(string reply)
		{
			return Encoding.GetBytes(reply + "\n");
		}

		private Measurement memory(string number)
		{
			return this.memories[int.Parse(number)] ?? new Measurement(null);
		}

		/// <summary>
		/// IEEE 488.2 definite-length block of big-endian doubles: the template's fields of each point.
		/// </summary>
		private byte[] block(string[] arguments)
		{
			Measurement measurement = this.memory(arguments[0]);
			int start = int.Parse(arguments[1]);
			int count = int.Parse(arguments[2]);
			MemoryStream data = new MemoryStream();
			for (int i = start; i < start + count; i++)
			{
				double[] point = measurement.Points[i];
				foreach (string field in this.template)
				{
					double value = 0;
					switch (field.Trim())
					{
						case "sweep":
							value = point[0];
							break;
						case "r":
							value = this.channel == "ch1" ? point[1] : point[3];
							break;
						case "theta":
							value = this.channel == "ch1" ? point[2] : 0;
							break;
						default:
							continue;
					}
					byte[] bytes = BitConverter.GetBytes(value);
					if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
					data.Write(bytes, 0, bytes.Length);
				}
			}
			string length = data.Length.ToString();
			byte[] header = Encoding.GetBytes("#" + length.Length + length);
			byte[] result = new byte[header.Length + data.Length];
			header.CopyTo(result, 0);
			data.ToArray().CopyTo(result, header.Length);
			return result;
		}

		private string[] listFiles(string memoryType)
		{
			string folder = Path.Combine(this.store, memoryType);
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		private string directory(string memoryType)
		{
			StringBuilder lines = new StringBuilder();
			foreach (string file in this.listFiles(memoryType))
			{
				DateTime time = File.GetLastWriteTime(file);
				lines.Append(Path.GetFileName(file) + time.ToString(",yyyy/MM/dd,HH:mm:ss", CultureInfo.InvariantCulture) + "\n");
			}
			return lines.ToString().TrimEnd('\n');
		}

		/// <summary>
		/// "MEM NAME, N": the file's measurement into data memory N, which becomes current.
		/// </summary>
		private void load(string arguments)
		{
			int space = arguments.IndexOf(' ');
			int comma = arguments.LastIndexOf(',');
			string file = Path.Combine(this.store, arguments.Substring(0, space), arguments.Substring(space + 1, comma - space - 1).Trim());
			int number = int.Parse(arguments.Substring(comma + 1));
			if (File.Exists(file))
			{
				this.memories[number] = new Measurement(file);
				this.currentMemory = number;
			}
		}

		/// <summary>
		/// "MEM NAME": deletes the file.
		/// </summary>
		private void delete(string arguments)
		{
			int space = arguments.IndexOf(' ');
			File.Delete(Path.Combine(this.store, arguments.Substring(0, space), arguments.Substring(space + 1).Trim()));
		}

		/// <summary>
		/// One measurement: its file's name and time, and its points.
		/// </summary>
		class Measurement
		{
			public readonly List<double[]> Points = new List<double[]>();
			private string name = "";
			private DateTime time = DateTime.Now;

			public Measurement(string file)
			{
				if (file == null) return;
				this.name = Path.GetFileName(file);
				this.time = File.GetLastWriteTime(file);
				foreach (string line in File.ReadAllLines(file))
				{
					if (line.Trim().Length == 0) continue;
					string[] fields = line.Split(',');
					double[] point = new double[4];
					for (int i = 0; i < point.Length; i++)
					{
						point[i] = double.Parse(fields[i], CultureInfo.InvariantCulture);
					}
					this.Points.Add(point);
				}
			}

			/// <summary>
			/// The 21 fields of "?data read condition".
			/// </summary>
			public string condition()
			{
				double lowest = double.NaN, highest = double.NaN;
				foreach (double[] point in this.Points)
				{
					if (!(point[0] >= lowest)) lowest = point[0];
					if (!(point[0] <= highest)) highest = point[0];
				}
				return string.Join(",", new string[] {
					"1", "0",
					this.time.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
					this.time.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
					"\"" + this.name + "\"",
					"0", "0", "0",
					lowest.ToString("R", CultureInfo.InvariantCulture),
					highest.ToString("R", CultureInfo.InvariantCulture),
					"0", this.Points.Count.ToString(),
					"0", "1", "0", "0",
					"0", "0", "0", "0", "0" });
			}
		}
	}
}
