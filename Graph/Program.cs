using System;
using System.Windows.Forms;

namespace Graph
{
	/// <summary>
	/// Start of the FRA Data Display Software
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Runs the main window
		/// </summary>
		[STAThread]
		static void Main()
		{
			// This must run before any control is created. Run returns only after the main window
			// closes.
			Application.EnableVisualStyles();
			Application.Run(new ParentForm1());
		}
	}
}
