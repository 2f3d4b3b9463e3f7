/*
 * Main window that adds two menu actions to ParentFormBase: saving the active child's data to a
 * chosen file, and opening the device for the remote dialog. Failures in both actions are reported
 * in a message box instead of propagating.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GraphLib;

namespace Graph
{
	/// <summary>
	/// Main window of the FRA5097 program: File > Save and Device > Remote
	/// </summary>
	public class ParentForm1 : ParentFormBase
	{
		public ParentForm1() : base(new InitApplicationCommand1())
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			// 
			// fileSaveMenu
			// 
			this.fileSaveMenu.Click += new System.EventHandler(this.fileSaveMenu_Click);
			// 
			// deviceRemoteMenu
			// 
			this.deviceRemoteMenu.Click += new System.EventHandler(this.deviceRemoteMenu_Click);
		}

		private void fileSaveMenu_Click(object sender, EventArgs e)
		{
			GraphForm graphForm = (GraphForm)this.ActiveMdiChild;
			// Because of short-circuit order, the save dialog is shown only when an active graph
			// holding data exists.
			if (graphForm != null && graphForm.ActiveData != null && this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					graphForm.ActiveData.writeToStream(new FileStream(this.saveFileDialog.FileName, FileMode.Create));
				}
				catch
				{
					Utility.showErrorMessage("Failed to save file.");
				}
			}
		}

		private void deviceRemoteMenu_Click(object sender, EventArgs e)
		{
			FRA5097 fra5097;
			try
			{
				// Only the open is guarded here. Once it succeeds, RemoteForm1 owns the FRA5097
				// and releases it when the using block disposes the dialog. This form is passed as
				// the executer.
				fra5097 = new FRA5097(this.deviceFactory.open());
			}
			catch
			{
				Utility.showErrorMessage("Failed to open device.");
				return;
			}
			using (RemoteForm1 remoteForm = new RemoteForm1(fra5097, this))
			{
				remoteForm.ShowDialog(this);
			}
		}
	}
}
