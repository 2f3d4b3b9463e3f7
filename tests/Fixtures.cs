using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Graph;
using GraphLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GraphTests
{
	/// <summary>
	/// What the tests share: the program's start table, .dat files and instrument stores they write.
	/// </summary>
	static class Fixtures
	{
		/// <summary>
		/// Runs InitApplicationCommand1 in the build output, where graph.ini, lang-en.ini and device.ini are.
		/// </summary>
		public static Hashtable Start()
		{
			// Tests change CurrentDirectory, so it is reset on each call.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			return new InitApplicationCommand1().execute();
		}

		/// <summary>
		/// Opens a measurement file through the program's own data factory, as File > Open does.
		/// </summary>
		public static MeasuredData Open(string path)
		{
			// Calls Start every time, which resets the current directory.
			return ((MeasuredDataFactory)Start()["dataFactory"]).fromFile(path);
		}

		public static string TempFolder()
		{
			// A unique folder per call keeps tests from sharing files; folders are left behind.
			string folder = Path.Combine(Path.GetTempPath(), "graphtests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Writes a .dat file as ReadDataFromFileCommand1 reads it (big-endian); each point is
		/// frequency, CH1 voltage, CH1 phase, CH2 voltage (raw) or frequency, gain, phase (operated).
		/// The comment fills at most its 64 bytes.
		/// </summary>
		public static string WriteDat(bool raw, double[][] points, string comment = "")
		{
			string path = Path.Combine(TempFolder(), raw ? "raw.dat" : "operated.dat");
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// Reversing BitConverter's bytes gives big-endian order on a little-endian
				// machine.
				Action<byte[]> big = b => { Array.Reverse(b); w.Write(b); };
				Action<short> s = v => big(BitConverter.GetBytes(v));
				Action<int> l = v => big(BitConverter.GetBytes(v));
				Action<double> d = v => big(BitConverter.GetBytes(v));
				Action<float> f = v => big(BitConverter.GetBytes(v));
				l(0); l(0); w.Write(new byte[32]);
				// The data kind is 0 for raw and 1 for operated; the point count appears twice.
				l(points.Length); s((short)(raw ? 0 : 1)); s((short)points.Length); s(0);
				// These are the date-time fields that getDataTime reads back.
				s(2026); s(12); s(10); s(9); s(5);
				byte[] comments = new byte[64];
				// A comment longer than 64 ASCII bytes makes CopyTo throw.
				System.Text.Encoding.ASCII.GetBytes(comment).CopyTo(comments, 0);
				w.Write(comments);
				// points must not be empty: its first and last frequencies go into the header.
				d(0.5); d(0); s(0); s(0); d(points[0][0]); d(points[points.Length - 1][0]); s(0); s(0);
				s((short)points.Length); s(0); s(0); s(0);
				s(0); s(0); s(10); s(0); s(0); s(0);
				s(0); s(0); s(0); s(0); s(0); s(0);
				s(0); s(0); l(0); l(0); l(0);
				// i = -1 writes an all-zero record ahead of the points, so the file holds Length +
				// 1 records; four zeros cover a raw record.
				for (int i = -1; i < points.Length; i++)
				{
					double[] p = i < 0 ? new double[4] : points[i];
					d(p[0]); f((float)p[1]); f((float)p[2]);
					// Raw records also carry a trailing double 1.
					if (raw) { f((float)p[3]); d(1); }
				}
			}
			return path;
		}

		/// <summary>
		/// Writes an instrument store for the FRA5097 stand-in and points FRA5097_STANDIN at it.
		/// </summary>
		public static string WriteStore(int points)
		{
			string store = TempFolder();
			Directory.CreateDirectory(Path.Combine(store, "mass"));
			Directory.CreateDirectory(Path.Combine(store, "permanent"));
			// Two memory files, F0 and F1.
			for (int file = 0; file < 2; file++)
			{
				using (StreamWriter w = new StreamWriter(Path.Combine(store, "mass", "F" + file)))
				{
					for (int i = 0; i < points; i++)
					{
						// Frequency 10 + i, CH1 (file + 1) * 0.5 * (i + 1), phase -0.1 * i, CH2
						// 0.5; F1 at i = 0 gives 10, 1, 0, 0.5.
						w.WriteLine("{0},{1},{2},{3}", 10 + i, (file + 1) * 0.5 * (i + 1), -i * 0.1, 0.5);
					}
				}
			}
			// One permanent file, so three files in all.
			File.WriteAllText(Path.Combine(store, "permanent", "P0"), "10,1,0,1\n");
			// The variable is process-wide; the assembly attribute runs tests one at a time.
			Environment.SetEnvironmentVariable("FRA5097_STANDIN", store);
			return store;
		}

		/// <summary>
		/// A graph window made as ParentFormBase makes it, from the Display Setting dialog's defaults.
		/// </summary>
		public static GraphForm Graph(params MeasuredData[] data)
		{
			GraphSettingForm1 setting = new GraphSettingForm1(data);
			return new GraphForm(setting.Data, setting.GraphSetting, setting.AxisSet, CursorMode.None);
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			// Searches nested controls; a missing name throws IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs an action and closes each modal window (a message or a dialog) that opens meanwhile, as its close box does.
		/// </summary>
		/// <returns>the windows closed</returns>
		public static List<Form> Dismissing(Action action)
		{
			List<Form> closed = new List<Form>();
			// A Forms timer ticks on the UI thread, so it fires only while action pumps messages,
			// such as inside a modal loop.
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						// A form can be seen on several ticks before it closes; it is listed once.
						if (!closed.Contains(form)) closed.Add(form);
						form.Close();
					}
				};
				timer.Start();
				action();
			}
			return closed;
		}
	}

	/// <summary>
	/// Runs the device commands at once, as ParentFormBase does around its status bar.
	/// </summary>
	class Executer : ProgressiveCommandExecuter
	{
		public T executeProgressiveCommand<T>(ProgressiveCommand<T> command)
		{
			// No progress is shown; the command's result is returned directly.
			return command.execute();
		}
	}
}
