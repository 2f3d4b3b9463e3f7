/*
 * MDI main window that opens measured data from files or a device into GraphForm children, and
 * handles printing, clipboard copy and cursor mode for them. The constructor runs an initial
 * command whose result table supplies the data, device and setting-form factories plus a menu
 * language table. It registers this form as the data factory's executer, so long reads report
 * progress to the status bar through executeProgressiveCommand. Graph menu items follow the active
 * child, and saving is enabled only when that child has active data.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GraphLib {
	/// <summary>
	/// Parent form
	/// <para lang="ja">メイン画面</para>
	/// </summary>
	/// 
	public class ParentFormBase : Form, ProgressiveCommandExecuter {
		// mainly component
		#region components
		protected MainMenu mainMenu;

		protected MenuItem fileMenu;
		protected MenuItem fileOpenMenu;
		protected MenuItem fileDeviceOpenMenu;
		protected MenuItem fileSaveMenu;
		protected MenuItem filePageSetupMenu;
		protected MenuItem filePrintPreviewMenu;
		protected MenuItem filePrintMenu;
		protected MenuItem fileCopyToClipBoardMenu;

		private MenuItem deviceMenu;
		protected MenuItem deviceConnectionMenu;
		protected MenuItem deviceRemoteMenu;

		protected MenuItem windowMenu;

		protected MenuItem graphMenu;
		protected MenuItem graphShowMenu;

		protected MenuItem cursorMenu;
		protected MenuItem cursorHairMenu;
		protected MenuItem cursorDataMenu;
		protected MenuItem cursorNoneMenu;

		private System.ComponentModel.IContainer components;


		// dialog
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Drawing.Printing.PrintDocument printDocument;

		private System.Windows.Forms.PageSetupDialog pageSetupDialog;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;

		protected System.Windows.Forms.SaveFileDialog saveFileDialog;

		protected System.Windows.Forms.OpenFileDialog openFileDialog;

		#endregion

		/// <summary>
		/// Mode given to each new GraphForm and pushed to existing ones by the CursorMode setter.
		/// </summary>
		private CursorMode cursorMode;

		// model
		protected System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		protected System.Windows.Forms.MenuItem menuItem13;
		protected System.Windows.Forms.MenuItem fileExitMenu;

		protected MeasuredDataFactory dataFactory;
		protected DeviceFactory deviceFactory;
		protected StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		private ToolStripProgressBar progressBar;

		protected SettingFormFactory settingFormFactory;

		/// <summary>
		/// Items disabled as a group while a progressive command runs.
		/// </summary>
		protected MenuItem[] deviceMenuItems;
		private MenuItem helpMenu;
		private MenuItem helpAboutMenu;
		/// <summary>
		/// Items that need an active graph; enableGraphMenu switches them together.
		/// </summary>
		protected MenuItem[] graphMenuItems;

		public ParentFormBase() {
			InitializeComponent();
		}

		public ParentFormBase(Command initCommand) {
			InitializeComponent();

			this.MdiChildActivate += new EventHandler(ParentFormBase_MdiChildActivate);

			// Built after InitializeComponent, because the menu items exist only from then on.
			this.deviceMenuItems = new MenuItem[]{
					this.deviceConnectionMenu
					, this.fileDeviceOpenMenu
					, this.deviceRemoteMenu
			};

			this.graphMenuItems = new MenuItem[]{
					this.filePrintMenu
					, this.filePrintPreviewMenu
					, this.fileCopyToClipBoardMenu
					, this.fileSaveMenu
					, this.graphShowMenu
			};

			// setting for graphics
			printDocument.DefaultPageSettings.Landscape = true;
			printDocument.DefaultPageSettings.Margins = new Margins();
			// Mono places text on a printer page in points whatever the page unit is: print at 72 dpi there, so that text and lines agree
			if(Type.GetType("Mono.Runtime") != null) {
				PrinterResolution resolution = new PrinterResolution();
				resolution.X = resolution.Y = 72;
				printDocument.DefaultPageSettings.PrinterResolution = resolution;
			}

			// execute command
			Hashtable result = initCommand.execute();
			// The result must hold a "dataFactory" entry, since Executer is set on it in the next
			// step.
			this.dataFactory = (MeasuredDataFactory)result["dataFactory"];
			this.dataFactory.Executer = this;
			this.deviceFactory = (DeviceFactory)result["deviceFactory"];
			this.settingFormFactory = (SettingFormFactory)result["settingFormFactory"];

			// set language setting
			new SetMenuLanguageCommand(this.Menu.MenuItems, (Hashtable)result["languageSetting"]).execute();
		}
	
		/// <summary>
		/// Release the resources used
		/// <para lang="ja">グラフィックスにより使用されるリソースを解放します</para>
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentFormBase));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.fileMenu = new System.Windows.Forms.MenuItem();
			this.fileOpenMenu = new System.Windows.Forms.MenuItem();
			this.fileDeviceOpenMenu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.fileSaveMenu = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.filePageSetupMenu = new System.Windows.Forms.MenuItem();
			this.filePrintPreviewMenu = new System.Windows.Forms.MenuItem();
			this.filePrintMenu = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.fileCopyToClipBoardMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.fileExitMenu = new System.Windows.Forms.MenuItem();
			this.deviceMenu = new System.Windows.Forms.MenuItem();
			this.deviceRemoteMenu = new System.Windows.Forms.MenuItem();
			this.deviceConnectionMenu = new System.Windows.Forms.MenuItem();
			this.graphMenu = new System.Windows.Forms.MenuItem();
			this.graphShowMenu = new System.Windows.Forms.MenuItem();
			this.cursorMenu = new System.Windows.Forms.MenuItem();
			this.cursorNoneMenu = new System.Windows.Forms.MenuItem();
			this.cursorHairMenu = new System.Windows.Forms.MenuItem();
			this.cursorDataMenu = new System.Windows.Forms.MenuItem();
			this.windowMenu = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.helpAboutMenu = new System.Windows.Forms.MenuItem();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.deviceMenu,
            this.graphMenu,
            this.cursorMenu,
            this.windowMenu,
            this.helpMenu});
			// 
			// fileMenu
			// 
			this.fileMenu.Index = 0;
			this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileOpenMenu,
            this.fileDeviceOpenMenu,
            this.menuItem3,
            this.fileSaveMenu,
            this.menuItem4,
            this.filePageSetupMenu,
            this.filePrintPreviewMenu,
            this.filePrintMenu,
            this.menuItem13,
            this.fileCopyToClipBoardMenu,
            this.menuItem2,
            this.fileExitMenu});
			this.fileMenu.Text = "file";
			// 
			// fileOpenMenu
			// 
			this.fileOpenMenu.Index = 0;
			this.fileOpenMenu.Text = "file_open";
			this.fileOpenMenu.Click += new System.EventHandler(this.fileOpenMenu_Click);
			// 
			// fileDeviceOpenMenu
			// 
			this.fileDeviceOpenMenu.Index = 1;
			this.fileDeviceOpenMenu.Text = "file_device_open";
			this.fileDeviceOpenMenu.Click += new System.EventHandler(this.fileDeviceOpenMenu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// fileSaveMenu
			// 
			this.fileSaveMenu.Enabled = false;
			this.fileSaveMenu.Index = 3;
			this.fileSaveMenu.Text = "file_save";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// filePageSetupMenu
			// 
			this.filePageSetupMenu.Index = 5;
			this.filePageSetupMenu.Text = "file_page_setup";
			this.filePageSetupMenu.Click += new System.EventHandler(this.filePageSetupMenu_Click);
			// 
			// filePrintPreviewMenu
			// 
			this.filePrintPreviewMenu.Enabled = false;
			this.filePrintPreviewMenu.Index = 6;
			this.filePrintPreviewMenu.Text = "file_print_preview";
			this.filePrintPreviewMenu.Click += new System.EventHandler(this.filePrintPreviewMenu_Click);
			// 
			// filePrintMenu
			// 
			this.filePrintMenu.Enabled = false;
			this.filePrintMenu.Index = 7;
			this.filePrintMenu.Text = "file_print";
			this.filePrintMenu.Click += new System.EventHandler(this.filePrintMenu_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 8;
			this.menuItem13.Text = "-";
			// 
			// fileCopyToClipBoardMenu
			// 
			this.fileCopyToClipBoardMenu.Enabled = false;
			this.fileCopyToClipBoardMenu.Index = 9;
			this.fileCopyToClipBoardMenu.Text = "file_copy_to_clipboard";
			this.fileCopyToClipBoardMenu.Click += new System.EventHandler(this.fileCopyToClipBoard_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 10;
			this.menuItem2.Text = "-";
			// 
			// fileExitMenu
			// 
			this.fileExitMenu.Index = 11;
			this.fileExitMenu.Text = "file_exit";
			this.fileExitMenu.Click += new System.EventHandler(this.fileExitMenu_Click);
			// 
			// deviceMenu
			// 
			this.deviceMenu.Index = 1;
			this.deviceMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.deviceRemoteMenu,
            this.deviceConnectionMenu});
			this.deviceMenu.Text = "device";
			// 
			// deviceRemoteMenu
			// 
			this.deviceRemoteMenu.Index = 0;
			this.deviceRemoteMenu.Text = "device_remote";
			// 
			// deviceConnectionMenu
			// 
			this.deviceConnectionMenu.Index = 1;
			this.deviceConnectionMenu.Text = "device_connection";
			this.deviceConnectionMenu.Click += new System.EventHandler(this.deviceConnectionMenu_Click);
			// 
			// graphMenu
			// 
			this.graphMenu.Index = 2;
			this.graphMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.graphShowMenu});
			this.graphMenu.Text = "graph";
			// 
			// graphShowMenu
			// 
			this.graphShowMenu.Enabled = false;
			this.graphShowMenu.Index = 0;
			this.graphShowMenu.Text = "graph_show";
			this.graphShowMenu.Click += new System.EventHandler(this.graphShowMenu_Click);
			// 
			// cursorMenu
			// 
			this.cursorMenu.Index = 3;
			this.cursorMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cursorNoneMenu,
            this.cursorHairMenu,
            this.cursorDataMenu});
			this.cursorMenu.Text = "cursor";
			// 
			// cursorNoneMenu
			// 
			this.cursorNoneMenu.Checked = true;
			this.cursorNoneMenu.Index = 0;
			this.cursorNoneMenu.Text = "cursor_none";
			this.cursorNoneMenu.Click += new System.EventHandler(this.cursorNoneMenu_Click);
			// 
			// cursorHairMenu
			// 
			this.cursorHairMenu.Index = 1;
			this.cursorHairMenu.Text = "cursor_hair";
			this.cursorHairMenu.Click += new System.EventHandler(this.cursorHairMenu_Click);
			// 
			// cursorDataMenu
			// 
			this.cursorDataMenu.Index = 2;
			this.cursorDataMenu.Text = "cursor_data";
			this.cursorDataMenu.Click += new System.EventHandler(this.cursorDataMenu_Click);
			// 
			// windowMenu
			// 
			this.windowMenu.Index = 4;
			this.windowMenu.MdiList = true;
			this.windowMenu.Text = "window";
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 5;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.helpAboutMenu});
			this.helpMenu.Text = "help";
			// 
			// helpAboutMenu
			// 
			this.helpAboutMenu.Index = 0;
			this.helpAboutMenu.Text = "help_about";
			this.helpAboutMenu.Click += new System.EventHandler(this.helpAboutMenu_Click);
			// 
			// printDialog
			// 
			this.printDialog.Document = this.printDocument;
			this.printDialog.UseEXDialog = true;
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// pageSetupDialog
			// 
			this.pageSetupDialog.Document = this.printDocument;
			// 
			// printPreviewDialog
			// 
			this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog.Document = this.printDocument;
			this.printPreviewDialog.Enabled = true;
			this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
			this.printPreviewDialog.Name = "printPreviewDialog";
			this.printPreviewDialog.Visible = false;
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "csv";
			this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files|*.*";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Data files (*.dat)|*.dat|All files|*.*";
			// 
			// statusStrip
			// 
			this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar});
			this.statusStrip.Location = new System.Drawing.Point(0, 401);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(664, 22);
			this.statusStrip.TabIndex = 1;
			// 
			// statusLabel
			// 
			this.statusLabel.BackColor = System.Drawing.Color.Transparent;
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(649, 17);
			this.statusLabel.Spring = true;
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar
			// 
			this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(100, 16);
			this.progressBar.Visible = false;
			// 
			// ParentFormBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(664, 423);
			this.Controls.Add(this.statusStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "ParentFormBase";
			this.Text = "FRA Data Display Software";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MdiChildActivate += new EventHandler(ParentFormBase_MdiChildActivate);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Asks for a target graph only when children exist. With none, target stays null, and the
		/// setting dialog creates a new graph.
		/// </summary>
		private void open(MeasuredData measuredData) {
			GraphForm target = null;
			bool cancel = false;
			bool showSetting = true;

			if(MdiChildren.Length != 0) {
				using(TargetSelectForm targetSelectForm = new TargetSelectForm(MdiChildren)) {
					if(targetSelectForm.ShowDialog(this).Equals(DialogResult.Cancel)) {
						cancel = true;
					} else {
						target = targetSelectForm.Target;
					}

					showSetting = targetSelectForm.ShowSetting;
				}
			}

			if(!cancel) {
				if(showSetting) {
					openAndShowSetting(target, measuredData);
				} else {
					// Appends the data to the chosen graph without showing the setting dialog.
					open(target, measuredData);
				}
			}
		}

		/// <summary>
		/// For an existing target, the dialog is offered the target's data with measuredData
		/// appended; a null measuredData edits the graph as it is. On OK, the dialog's data, graph
		/// setting and axis set replace the target's, or build a new maximized child in the current
		/// cursor mode. On cancel nothing changes.
		/// </summary>
		private void openAndShowSetting(GraphForm target, MeasuredData measuredData) {
			GraphSettingFormInterface graphSettingForm = null;
			GraphSetting graphSetting;
			AxisSet axisSet;

			if(target != null) {
				graphSetting = target.GraphSetting;
				axisSet = target.AxisSet;

				graphSettingForm = this.settingFormFactory.createGraphSettingForm(
					measuredData != null ? Utility.concatArray(target.MeasuredData, measuredData) : target.MeasuredData
					, graphSetting
					, axisSet);
			} else {
				graphSettingForm = this.settingFormFactory.createGraphSettingForm(measuredData);
			}

			if(graphSettingForm.ShowDialog() == DialogResult.OK) {
				graphSetting = graphSettingForm.GraphSetting;
				axisSet = graphSettingForm.AxisSet;
				MeasuredData[] measuredDataArray = graphSettingForm.Data;
				if(target != null) {
					target.GraphSetting = graphSetting;
					target.AxisSet = axisSet;
					target.MeasuredData = measuredDataArray;
					target.Invalidate(true);
					target.Activate();

					// The new data may turn saving on or off.
					checkGraph(target);
				} else {
					GraphForm graphForm = new GraphForm(measuredDataArray, graphSetting, axisSet, this.cursorMode);
					graphForm.MdiParent = this;
					graphForm.WindowState = FormWindowState.Maximized;
					// the menu shown over a maximized child may be a copy made at Show (Mono)
					enableGraphMenu(graphForm);
					graphForm.Show();
				}
			}
			graphSettingForm.Dispose();
		}

		/// <summary>
		/// Needs a non-null target, unlike openAndShowSetting.
		/// </summary>
		private void open(GraphForm target, MeasuredData measuredData) {
			target.MeasuredData = Utility.concatArray<MeasuredData>(target.MeasuredData, measuredData);
			target.Invalidate(true);
		}

		//
		// handler
		//
		private void fileOpenMenu_Click(object sender, EventArgs e) {
			if(this.openFileDialog.ShowDialog(this).Equals(DialogResult.OK)) {
				try {
					// A FormatException from reading shows its own message; any other failure
					// shows a generic one.
					open(this.dataFactory.fromFile(this.openFileDialog.FileName));
				} catch(FormatException exception) {
					Utility.showErrorMessage(exception.Message); // format error
				} catch {
					Utility.showErrorMessage("Failed to read file."); // unexpected error
				}
			}
		}

		private void fileDeviceOpenMenu_Click(object sender, EventArgs e) {
			try {
				open(this.dataFactory.fromDevice(this.deviceFactory.open(), 0));
			} catch {
				Utility.showErrorMessage("Failed to open device.");
			}
		}

		private void ParentFormBase_MdiChildActivate(object sender, System.EventArgs e) {
			// ActiveMdiChild is null after the last child closes, which disables the graph items.
			enableGraphMenu((GraphForm)this.ActiveMdiChild);
		}

		/// <summary>
		/// Enables the graph menu items when there is a graph, and the save item when it has active data
		/// </summary>
		/// <param name="selectedChild">the graph, or null</param>
		private void enableGraphMenu(GraphForm selectedChild) {
			bool enabled = selectedChild != null;
			foreach(MenuItem item in this.graphMenuItems) {
				item.Enabled = enabled;
			}

			if(enabled) {
				checkGraph(selectedChild);
			}
		}

		private void graphShowMenu_Click(object sender, System.EventArgs e) {
			Form activeChild = this.ActiveMdiChild;
			if(activeChild != null) {
				this.openAndShowSetting((GraphForm)activeChild, null);
			} else {
				Utility.showErrorMessage("Graph is not selected.");
			}
		}

		private void fileExitMenu_Click(object sender, System.EventArgs e) {
			Close();
		}

		private void checkGraph(GraphForm graphForm) {
			this.fileSaveMenu.Enabled = graphForm.ActiveData != null;
		}

		private void cursorNoneMenu_Click(object sender, System.EventArgs e) {
			this.CursorMode = GraphLib.CursorMode.None;
		}

		private void cursorHairMenu_Click(object sender, System.EventArgs e) {
			this.CursorMode = GraphLib.CursorMode.Hair;
		}

		private void cursorDataMenu_Click(object sender, System.EventArgs e) {
			this.CursorMode = GraphLib.CursorMode.Data;
		}

		/// <summary>
		/// Write-only: stores the mode, pushes it to every child and repaints each one, then checks
		/// only the matching menu item.
		/// </summary>
		private CursorMode CursorMode {
			set {
				this.cursorMode = value;

				foreach(GraphForm child in MdiChildren) {
					child.CursorMode = this.cursorMode;
					child.Invalidate();
				}
				
				this.cursorNoneMenu.Checked = cursorMode == CursorMode.None;
				this.cursorHairMenu.Checked = cursorMode == CursorMode.Hair;
				this.cursorDataMenu.Checked = cursorMode == CursorMode.Data;
			}
		}

		private void filePrintMenu_Click(object sender, EventArgs e) {
			try {
				if(this.printDialog.ShowDialog(this).Equals(DialogResult.OK)) {
					// Wraps the standard controller so that a status dialog shows while printing.
					this.printDocument.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
					this.printDocument.Print();
				}
			} catch {
				Utility.showErrorMessage("Failed to print a graph.");
			}
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e) {
			GraphForm graphForm = (GraphForm)this.ActiveMdiChild;
			if(graphForm != null) {
				// Draws the active child in device pixels; with no active child the page prints
				// empty.
				e.Graphics.PageUnit = GraphicsUnit.Pixel;
				graphForm.draw(e.Graphics, null, true);
			}
		}

		private void filePageSetupMenu_Click(object sender, EventArgs e) {
			try {
				this.pageSetupDialog.ShowDialog(this);
			} catch(Exception exception) {
				Utility.showErrorMessage(exception.Message);
			}
		}

		private void filePrintPreviewMenu_Click(object sender, EventArgs e) {
			try {
				this.printDocument.PrintController = new StandardPrintController();
				this.printPreviewDialog.ShowDialog(this);
			} catch(Exception exception) {
				Utility.showErrorMessage(exception.Message);
			}
		}

		private void fileCopyToClipBoard_Click(object sender, EventArgs e) {
			GraphForm graphForm = (GraphForm)this.ActiveMdiChild;
			if(graphForm != null) {
				using(System.Drawing.Bitmap bitmap = graphForm.getBitmap()) {
					// true asks for the data to stay on the clipboard after the application exits.
					Clipboard.SetDataObject(bitmap, true);
				}
			}

		}

		private void deviceConnectionMenu_Click(object sender, EventArgs e) {
			using(Form dialog = this.settingFormFactory.createConnectionSettingForm(this.deviceFactory)) {
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Disables the device menu items and shows the progress bar and status text while the
		/// command runs. The finally block hides them and re-enables the items even when the
		/// command throws, and the exception then reaches the caller.
		/// </summary>
		public T executeProgressiveCommand<T>(ProgressiveCommand<T> command) {
			T result;

			try {
				foreach(MenuItem item in this.deviceMenuItems) {
					item.Enabled = false;
				}
				
				this.progressBar.Value = this.progressBar.Minimum;
				this.progressBar.Visible = true;
				this.statusLabel.Visible = true;
				// Pumps pending messages so the bar appears before the command holds this thread.
				Application.DoEvents();

				command.Progress += new ProgressEventHandler(command_Progress);
				result = command.execute();
			} finally {
				this.progressBar.Visible = false;
				this.statusLabel.Visible = false;

				foreach(MenuItem item in this.deviceMenuItems) {
					item.Enabled = true;
				}
			}

			return result;
		}

		protected void command_Progress(object sender, ProgressEventArgs e) {
			// Interpolates linearly, with degree expected in 0..1: Minimum 0, Maximum 100 and
			// degree 0.4 give 40; outside that range Value rejects the result.
			this.progressBar.Value = (int)(this.progressBar.Minimum * (1 - e.degree) + this.progressBar.Maximum * e.degree);
			this.statusLabel.Text = e.status;
			// Lets the bar and label repaint during the command, which runs on this thread.
			Application.DoEvents();
		}

		private void helpAboutMenu_Click(object sender, EventArgs e) {
			using(AboutBox about = new AboutBox()) {
				about.ShowDialog();
			}
		}
	}
}
