/*
 * Dialog that drives an open FRA5097. On load it reads the status through the executer and fills
 * the read-only fields and the file list. It then lets the user load a selected file into data
 * memory 1 to 6, delete it, or send free-text commands and see the reply. Each device action opens
 * a controller from the FRA5097 and disposes it right afterwards. Errors are shown in a message
 * box, not thrown.
 */
using System;
using System.Windows.Forms;
using GraphLib;

namespace Graph
{
	/// <summary>
	/// 装置の状態とメモリ上のファイルを表示し、ロード・削除・コマンド送信を行う画面
	/// </summary>
	public class RemoteForm1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox statusGroup;
		private System.Windows.Forms.Label sweepRangeLabel;
		private System.Windows.Forms.TextBox sweepRangeText;
		private System.Windows.Forms.Label oscAmplitudeLabel;
		private System.Windows.Forms.TextBox oscAmplitudeText;
		private System.Windows.Forms.Label integrationLabel;
		private System.Windows.Forms.TextBox integrationText;
		private System.Windows.Forms.Label oscModeLabel;
		private System.Windows.Forms.TextBox oscModeText;
		private System.Windows.Forms.GroupBox filesGroup;
		private System.Windows.Forms.ListView fileList;
		private System.Windows.Forms.ColumnHeader memoryColumn;
		private System.Windows.Forms.ColumnHeader nameColumn;
		private System.Windows.Forms.ColumnHeader dateColumn;
		private System.Windows.Forms.Label dataMemoryLabel;
		private System.Windows.Forms.NumericUpDown dataMemory;
		private System.Windows.Forms.Button loadButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.GroupBox commandGroup;
		private System.Windows.Forms.TextBox commandText;
		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.TextBox responseText;
		private System.Windows.Forms.Button closeButton;

		/// <summary>
		/// Owned by this form and disposed together with it, so it must not be used after the form
		/// is disposed.
		/// </summary>
		private FRA5097 fra5097;
		/// <summary>
		/// Used only by readStatus to run the status read.
		/// </summary>
		private ProgressiveCommandExecuter executer;

		/// <summary>
		/// 操作する装置を渡して画面を生成する。画面を閉じると装置も閉じる。
		/// </summary>
		/// <param name="fra5097">装置</param>
		/// <param name="executer">状態の読み込みを実行するオブジェクト</param>
		public RemoteForm1(FRA5097 fra5097, ProgressiveCommandExecuter executer)
		{
			InitializeComponent();
			this.fra5097 = fra5097;
			this.executer = executer;
		}

		private void RemoteForm1_Load(object sender, EventArgs e)
		{
			this.readStatus();
		}

		/// <summary>
		/// 装置の状態とファイル一覧を読み込んで表示する
		/// </summary>
		private void readStatus()
		{
			try
			{
				// If this read throws, the fields and the list keep their previous contents.
				FRA5097.Status status = this.executer.executeProgressiveCommand(new FRA5097.GetStatusCommand(this.fra5097));
				this.sweepRangeText.Text = string.Format("{0} - {1} Hz", status.sweepMinFrequency, status.sweepMaxFrequency);
				this.oscAmplitudeText.Text = status.oscAmplitude + " V";
				this.integrationText.Text = status.integration + " cycles";
				this.oscModeText.Text = status.oscMode.ToString();
				// Clearing before both adds stops rows from doubling on each re-read. Mass-memory
				// files are listed before permanent-memory files.
				this.fileList.Items.Clear();
				this.addFiles(status.massMemoryFiles);
				this.addFiles(status.permanentMemoryFiles);
			}
			catch (Exception exception)
			{
				Utility.showErrorMessage(exception.Message);
			}
		}

		private void addFiles(FRA5097.File[] files)
		{
			foreach (FRA5097.File file in files)
			{
				ListViewItem item = new ListViewItem(new string[] { file.MemoryType, file.Name, file.DateTime.ToString() });
				// Tag keeps the File, so sendFileCommand can build its command from the selected
				// row.
				item.Tag = file;
				this.fileList.Items.Add(item);
			}
		}

		/// <summary>
		/// 選択されたファイルのコマンドを送信し、状態を読み直す
		/// </summary>
		private void sendFileCommand(bool load)
		{
			// MultiSelect is off, so this rejects only the no-selection case. Then nothing is sent
			// and the status is not re-read.
			if (this.fileList.SelectedItems.Count != 1) return;
			FRA5097.File file = (FRA5097.File)this.fileList.SelectedItems[0].Tag;
			try
			{
				using (FRA5097.Controller controller = this.fra5097.getController())
				{
					// The dataMemory range of 1 to 6 bounds the target memory; for example,
					// choosing 3 passes 3 to getLoadCommand.
					controller.sendCommand(load ? file.getLoadCommand((int)this.dataMemory.Value) : file.getDeleteCommand());
				}
			}
			catch (Exception exception)
			{
				Utility.showErrorMessage(exception.Message);
			}
			// Status is re-read even after a failed send, so the list shows what the device now
			// holds.
			this.readStatus();
		}

		private void loadButton_Click(object sender, EventArgs e)
		{
			this.sendFileCommand(true);
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			this.sendFileCommand(false);
		}

		private void sendButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (FRA5097.Controller controller = this.fra5097.getController())
				{
					// TrimEnd strips trailing whitespace, such as a line terminator, from the
					// reply before it is displayed.
					this.responseText.Text = controller.getResponse(this.commandText.Text).TrimEnd();
				}
			}
			catch (Exception exception)
			{
				Utility.showErrorMessage(exception.Message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The device is released only on explicit disposal, not from a finalizer, because
			// other managed objects must not be touched there.
			if (disposing)
			{
				this.fra5097.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.statusGroup = new System.Windows.Forms.GroupBox();
			this.sweepRangeLabel = new System.Windows.Forms.Label();
			this.sweepRangeText = new System.Windows.Forms.TextBox();
			this.oscAmplitudeLabel = new System.Windows.Forms.Label();
			this.oscAmplitudeText = new System.Windows.Forms.TextBox();
			this.integrationLabel = new System.Windows.Forms.Label();
			this.integrationText = new System.Windows.Forms.TextBox();
			this.oscModeLabel = new System.Windows.Forms.Label();
			this.oscModeText = new System.Windows.Forms.TextBox();
			this.filesGroup = new System.Windows.Forms.GroupBox();
			this.fileList = new System.Windows.Forms.ListView();
			this.memoryColumn = new System.Windows.Forms.ColumnHeader();
			this.nameColumn = new System.Windows.Forms.ColumnHeader();
			this.dateColumn = new System.Windows.Forms.ColumnHeader();
			this.dataMemoryLabel = new System.Windows.Forms.Label();
			this.dataMemory = new System.Windows.Forms.NumericUpDown();
			this.loadButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.commandGroup = new System.Windows.Forms.GroupBox();
			this.commandText = new System.Windows.Forms.TextBox();
			this.sendButton = new System.Windows.Forms.Button();
			this.responseText = new System.Windows.Forms.TextBox();
			this.closeButton = new System.Windows.Forms.Button();
			this.statusGroup.SuspendLayout();
			this.filesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataMemory)).BeginInit();
			this.commandGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusGroup
			// 
			this.statusGroup.Controls.Add(this.sweepRangeLabel);
			this.statusGroup.Controls.Add(this.sweepRangeText);
			this.statusGroup.Controls.Add(this.oscAmplitudeLabel);
			this.statusGroup.Controls.Add(this.oscAmplitudeText);
			this.statusGroup.Controls.Add(this.integrationLabel);
			this.statusGroup.Controls.Add(this.integrationText);
			this.statusGroup.Controls.Add(this.oscModeLabel);
			this.statusGroup.Controls.Add(this.oscModeText);
			this.statusGroup.Location = new System.Drawing.Point(12, 12);
			this.statusGroup.Name = "statusGroup";
			this.statusGroup.Size = new System.Drawing.Size(400, 125);
			this.statusGroup.TabIndex = 0;
			this.statusGroup.TabStop = false;
			this.statusGroup.Text = "Status";
			// 
			// sweepRangeLabel
			// 
			this.sweepRangeLabel.Location = new System.Drawing.Point(10, 22);
			this.sweepRangeLabel.Name = "sweepRangeLabel";
			this.sweepRangeLabel.Size = new System.Drawing.Size(140, 16);
			this.sweepRangeLabel.TabIndex = 0;
			this.sweepRangeLabel.Text = "Sweep range:";
			// 
			// sweepRangeText
			// 
			this.sweepRangeText.Location = new System.Drawing.Point(155, 19);
			this.sweepRangeText.Name = "sweepRangeText";
			this.sweepRangeText.ReadOnly = true;
			this.sweepRangeText.Size = new System.Drawing.Size(230, 19);
			this.sweepRangeText.TabIndex = 1;
			// 
			// oscAmplitudeLabel
			// 
			this.oscAmplitudeLabel.Location = new System.Drawing.Point(10, 47);
			this.oscAmplitudeLabel.Name = "oscAmplitudeLabel";
			this.oscAmplitudeLabel.Size = new System.Drawing.Size(140, 16);
			this.oscAmplitudeLabel.TabIndex = 2;
			this.oscAmplitudeLabel.Text = "Oscillator amplitude:";
			// 
			// oscAmplitudeText
			// 
			this.oscAmplitudeText.Location = new System.Drawing.Point(155, 44);
			this.oscAmplitudeText.Name = "oscAmplitudeText";
			this.oscAmplitudeText.ReadOnly = true;
			this.oscAmplitudeText.Size = new System.Drawing.Size(230, 19);
			this.oscAmplitudeText.TabIndex = 3;
			// 
			// integrationLabel
			// 
			this.integrationLabel.Location = new System.Drawing.Point(10, 72);
			this.integrationLabel.Name = "integrationLabel";
			this.integrationLabel.Size = new System.Drawing.Size(140, 16);
			this.integrationLabel.TabIndex = 4;
			this.integrationLabel.Text = "Integration:";
			// 
			// integrationText
			// 
			this.integrationText.Location = new System.Drawing.Point(155, 69);
			this.integrationText.Name = "integrationText";
			this.integrationText.ReadOnly = true;
			this.integrationText.Size = new System.Drawing.Size(230, 19);
			this.integrationText.TabIndex = 5;
			// 
			// oscModeLabel
			// 
			this.oscModeLabel.Location = new System.Drawing.Point(10, 97);
			this.oscModeLabel.Name = "oscModeLabel";
			this.oscModeLabel.Size = new System.Drawing.Size(140, 16);
			this.oscModeLabel.TabIndex = 6;
			this.oscModeLabel.Text = "Oscillator mode:";
			// 
			// oscModeText
			// 
			this.oscModeText.Location = new System.Drawing.Point(155, 94);
			this.oscModeText.Name = "oscModeText";
			this.oscModeText.ReadOnly = true;
			this.oscModeText.Size = new System.Drawing.Size(230, 19);
			this.oscModeText.TabIndex = 7;
			// 
			// filesGroup
			// 
			this.filesGroup.Controls.Add(this.fileList);
			this.filesGroup.Controls.Add(this.dataMemoryLabel);
			this.filesGroup.Controls.Add(this.dataMemory);
			this.filesGroup.Controls.Add(this.loadButton);
			this.filesGroup.Controls.Add(this.deleteButton);
			this.filesGroup.Location = new System.Drawing.Point(12, 143);
			this.filesGroup.Name = "filesGroup";
			this.filesGroup.Size = new System.Drawing.Size(400, 215);
			this.filesGroup.TabIndex = 1;
			this.filesGroup.TabStop = false;
			this.filesGroup.Text = "Files";
			// 
			// fileList
			// 
			this.fileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.memoryColumn,
            this.nameColumn,
            this.dateColumn});
			this.fileList.FullRowSelect = true;
			this.fileList.HideSelection = false;
			this.fileList.Location = new System.Drawing.Point(10, 18);
			this.fileList.MultiSelect = false;
			this.fileList.Name = "fileList";
			this.fileList.Size = new System.Drawing.Size(380, 155);
			this.fileList.TabIndex = 0;
			this.fileList.UseCompatibleStateImageBehavior = false;
			this.fileList.View = System.Windows.Forms.View.Details;
			// 
			// memoryColumn
			// 
			this.memoryColumn.Text = "Memory";
			this.memoryColumn.Width = 80;
			// 
			// nameColumn
			// 
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 150;
			// 
			// dateColumn
			// 
			this.dateColumn.Text = "Date";
			this.dateColumn.Width = 140;
			// 
			// dataMemoryLabel
			// 
			this.dataMemoryLabel.Location = new System.Drawing.Point(10, 184);
			this.dataMemoryLabel.Name = "dataMemoryLabel";
			this.dataMemoryLabel.Size = new System.Drawing.Size(90, 16);
			this.dataMemoryLabel.TabIndex = 1;
			this.dataMemoryLabel.Text = "Data memory:";
			// 
			// dataMemory
			// 
			this.dataMemory.Location = new System.Drawing.Point(105, 181);
			this.dataMemory.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.dataMemory.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.dataMemory.Name = "dataMemory";
			this.dataMemory.Size = new System.Drawing.Size(45, 19);
			this.dataMemory.TabIndex = 2;
			this.dataMemory.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// loadButton
			// 
			this.loadButton.Location = new System.Drawing.Point(160, 179);
			this.loadButton.Name = "loadButton";
			this.loadButton.Size = new System.Drawing.Size(75, 23);
			this.loadButton.TabIndex = 3;
			this.loadButton.Text = "Load";
			this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(315, 179);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.deleteButton.TabIndex = 4;
			this.deleteButton.Text = "Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// commandGroup
			// 
			this.commandGroup.Controls.Add(this.commandText);
			this.commandGroup.Controls.Add(this.sendButton);
			this.commandGroup.Controls.Add(this.responseText);
			this.commandGroup.Location = new System.Drawing.Point(12, 364);
			this.commandGroup.Name = "commandGroup";
			this.commandGroup.Size = new System.Drawing.Size(400, 80);
			this.commandGroup.TabIndex = 2;
			this.commandGroup.TabStop = false;
			this.commandGroup.Text = "Command";
			// 
			// commandText
			// 
			this.commandText.Location = new System.Drawing.Point(10, 20);
			this.commandText.Name = "commandText";
			this.commandText.Size = new System.Drawing.Size(299, 19);
			this.commandText.TabIndex = 0;
			// 
			// sendButton
			// 
			this.sendButton.Location = new System.Drawing.Point(315, 18);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(75, 23);
			this.sendButton.TabIndex = 1;
			this.sendButton.Text = "Send";
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// responseText
			// 
			this.responseText.Location = new System.Drawing.Point(10, 47);
			this.responseText.Name = "responseText";
			this.responseText.ReadOnly = true;
			this.responseText.Size = new System.Drawing.Size(380, 19);
			this.responseText.TabIndex = 2;
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(337, 452);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "Close";
			// 
			// RemoteForm1
			// 
			this.AcceptButton = this.sendButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(424, 487);
			this.Controls.Add(this.statusGroup);
			this.Controls.Add(this.filesGroup);
			this.Controls.Add(this.commandGroup);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemoteForm1";
			this.ShowInTaskbar = false;
			this.Text = "Remote";
			this.Load += new System.EventHandler(this.RemoteForm1_Load);
			this.statusGroup.ResumeLayout(false);
			this.statusGroup.PerformLayout();
			this.filesGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataMemory)).EndInit();
			this.commandGroup.ResumeLayout(false);
			this.commandGroup.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
