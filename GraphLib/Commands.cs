/*
 * Reads a tab-separated key/value file into a Hashtable and supplies a base for commands that
 * report progress. ParseConfigFileCommand.execute does its work in one call, while
 * ProgressiveCommand subclasses call notify from inside execute to raise Progress.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace GraphLib
{
	public class ParseConfigFileCommand : Command
	{
		private string filename;

		public ParseConfigFileCommand(string filename)
		{
			this.filename = filename;
		}

		/// <summary>
		/// Each line is split on runs of tabs, so "Interface\t\tUSB" gives key "Interface" and
		/// value "USB". Tokens past the second are dropped, lines without a tab are skipped, and a
		/// repeated key keeps its last value. Any exception prints its stack trace and yields null,
		/// so callers must check the result.
		/// </summary>
		public Hashtable execute()
		{
			try {
				using (FileStream st = File.Open(filename, FileMode.Open, FileAccess.Read))
				using (StreamReader rd = new StreamReader(st)) {
					Hashtable table = new Hashtable();
					for (string line; (line = rd.ReadLine()) != null; ) {
						string[] tokens = Regex.Split(line, "\t+");
						if (!(tokens == null || tokens.Length<2)) {
							table[tokens[0]] = tokens[1];
						}
					}
					return table;
				}
			} catch (Exception exc) {
				Console.WriteLine(exc.StackTrace);
				return null;
			}
		}
	}


	/// <summary>
	/// ProgressiveCommand
	/// </summary>
	public abstract class ProgressiveCommand<T> : Command<T>
	{
		public abstract T execute();
		private ProgressEventHandler progressHandler;
		public event ProgressEventHandler Progress {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { progressHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { progressHandler -= value; }
		}

		/// <summary>
		/// DoEvents pumps the Windows message queue first so the UI can repaint between steps, then
		/// status and degree go to subscribers unchanged.
		/// </summary>
		protected void notify(string status, float degree)
		{
			System.Windows.Forms.Application.DoEvents();
			if (progressHandler != null) progressHandler(this, new ProgressEventArgs(status, degree));
		}
	}


	/// <summary>
	/// Event argument for progress
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public readonly float degree;
		public readonly string status;

		public ProgressEventArgs(string status, float degree)
		{
			this.degree = degree;
			this.status = status;
		}
	}
}
