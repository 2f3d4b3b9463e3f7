/*
 * Shows measurement data sets as list rows and lets the user pick an analysis mode for each
 * raw-data row, plus delete rows. Radio-button choices are only stored on the rows; the data
 * objects change only when applyOperationMode copies each row's stored mode into its data. Data
 * returns whatever rows remain, and DataChanged is raised after a delete. The delete button stays
 * enabled only while at least two rows exist, so one row is always left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace GraphLib
{
	/// <summary>
	/// 測定データの設定パネル
	/// </summary>
	public class DataSettingPanel : System.Windows.Forms.UserControl
	{		/// <summary>
		/// データが変更されたときに発生するイベント
		/// </summary>
		public event EventHandler DataChanged;

		private System.Windows.Forms.ListView dataList;
		private System.Windows.Forms.GroupBox analysisModeGroup;
		private System.Windows.Forms.RadioButton radioButtonCh2;
		private System.Windows.Forms.RadioButton radioButtonCh1;
		private System.Windows.Forms.RadioButton radioButtonCh2Ch1;
		private System.Windows.Forms.RadioButton radioButtonCh1Ch2;
		private System.Windows.Forms.ColumnHeader analysis;
		private System.Windows.Forms.ColumnHeader filename;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.ColumnHeader count;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="measuredData">編集対象になる測定データ</param>
		public DataSettingPanel(MeasuredData[] measuredData)
		{
			//
			// Windows Form デザイナ サポートに必要です。
			//
			InitializeComponent();

			foreach (MeasuredData data in measuredData)
				dataList.Items.Add(new MeasuredDataListViewItem(this.dataList, data));

			// CheckedChanged fires both when a button gains its check and when it loses it, so the
			// shared handler filters on Checked.
			this.radioButtonCh1.CheckedChanged += new EventHandler(this.analysisModeChanged);
			this.radioButtonCh2.CheckedChanged += new EventHandler(this.analysisModeChanged);
			this.radioButtonCh1Ch2.CheckedChanged += new EventHandler(this.analysisModeChanged);
			this.radioButtonCh2Ch1.CheckedChanged += new EventHandler(this.analysisModeChanged);

			// The selection handler calls Equals on each radio button's Tag, so every button needs
			// a tag before a selection change reaches it.
			this.radioButtonCh1.Tag = new AnalysisCh1();
			this.radioButtonCh1Ch2.Tag = new AnalysisCh1ByCh2();
			this.radioButtonCh2.Tag = new AnalysisCh2();
			this.radioButtonCh2Ch1.Tag = new AnalysisCh2ByCh1();

			// Selecting the first row runs the selection handler, which enables or disables the
			// mode group to fit that row.
			this.dataList.SelectedIndices.Add(0);

			// With fewer than two rows the designer's disabled state is kept, so the last row
			// cannot be deleted.
			if (dataList.Items.Count >= 2)
				this.deleteButton.Enabled = true;
		}

		/// <summary>
		/// Writes the checked button's mode object into the selected row's analysis column; the
		/// data itself is untouched until applyOperationMode.
		/// </summary>
		private void analysisModeChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked && SelectedItem != null)
			{
				this.SelectedItem["analysis"] = ((RadioButton)sender).Tag;
			}
		}

		private void dataList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedItem != null)
			{
				MeasuredData data = (MeasuredData)SelectedItem.Tag;

				// Only raw data takes an analysis mode; the button whose tag equals the row's
				// stored mode gets checked, which re-enters analysisModeChanged and writes the
				// same value back. If no tag matches, no button changes.
				if (data.Content.IsRawData)
				{
					this.analysisModeGroup.Enabled = true;
					object analysis = SelectedItem["analysis"];

					foreach (RadioButton rb in analysisModeGroup.Controls)
					{
						if (rb.Tag.Equals(analysis))
						{
							rb.Checked = true;
						}
					}
				}
				else
				{
					// Unchecking raises CheckedChanged with Checked false, so analysisModeChanged
					// writes nothing here.
					this.analysisModeGroup.Enabled = false;
					foreach (RadioButton rb in analysisModeGroup.Controls)
						rb.Checked = false;
				}
			}
		}
		/// <summary>
		/// 現在のデータリストアイテムを取得
		/// </summary>
		public MeasuredData[] Data
		{
			get
			{
				List<MeasuredData> data = new List<MeasuredData>();
				foreach (MeasuredDataListViewItem item in this.dataList.Items)
					data.Add(item.Data);

				return data.ToArray();
			}
		}

		/// <summary>
		/// アナライズモードを更新する
		/// </summary>
		public void applyOperationMode()
		{
			// Rows that are not raw data still hold the mode copied from their data at
			// construction, so they get that same value back.
			foreach (MeasuredDataListViewItem item in this.dataList.Items)
				item.apply();
		}

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			if (SelectedItem != null)
			{
				SelectedItem.Remove();
			}
			// Deleting is only enabled with two or more rows, so a first row is left to select.
			dataList.SelectedIndices.Add(0);

			if (dataList.Items.Count < 2)
				this.deleteButton.Enabled = false;

			if (DataChanged != null)
			{
				DataChanged.Invoke(this, new EventArgs());
			}
		}
		private MeasuredDataListViewItem SelectedItem
		{
			get
			{
				// MultiSelect is off, so this is either the single selected row or null when none
				// is.
				if (this.dataList.SelectedItems.Count == 1)
				{
					return (MeasuredDataListViewItem)this.dataList.SelectedItems[0];
				}
				else
					return null;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.dataList = new System.Windows.Forms.ListView();
			this.filename = new System.Windows.Forms.ColumnHeader("(なし)");
			this.analysis = new System.Windows.Forms.ColumnHeader();
			this.count = new System.Windows.Forms.ColumnHeader();
			this.analysisModeGroup = new System.Windows.Forms.GroupBox();
			this.radioButtonCh2 = new System.Windows.Forms.RadioButton();
			this.radioButtonCh1 = new System.Windows.Forms.RadioButton();
			this.radioButtonCh2Ch1 = new System.Windows.Forms.RadioButton();
			this.radioButtonCh1Ch2 = new System.Windows.Forms.RadioButton();
			this.deleteButton = new System.Windows.Forms.Button();
			this.analysisModeGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataList
			// 
			this.dataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.filename,
            this.analysis,
            this.count});
			this.dataList.HideSelection = false;
			this.dataList.Location = new System.Drawing.Point(13, 13);
			this.dataList.MultiSelect = false;
			this.dataList.Name = "dataList";
			this.dataList.Size = new System.Drawing.Size(388, 215);
			this.dataList.TabIndex = 1;
			this.dataList.UseCompatibleStateImageBehavior = false;
			this.dataList.View = System.Windows.Forms.View.Details;
			this.dataList.SelectedIndexChanged += new System.EventHandler(this.dataList_SelectedIndexChanged);
			// 
			// filename
			// 
			this.filename.Name = "filename";
			this.filename.Text = "File name";
			this.filename.Width = 88;
			// 
			// analysis
			// 
			this.analysis.Name = "analysis";
			this.analysis.Text = "Analysis mode";
			this.analysis.Width = 93;
			// 
			// count
			// 
			this.count.Name = "count";
			this.count.Text = "Data count";
			this.count.Width = 79;
			// 
			// analysisModeGroup
			// 
			this.analysisModeGroup.Controls.Add(this.radioButtonCh2);
			this.analysisModeGroup.Controls.Add(this.radioButtonCh1);
			this.analysisModeGroup.Controls.Add(this.radioButtonCh2Ch1);
			this.analysisModeGroup.Controls.Add(this.radioButtonCh1Ch2);
			this.analysisModeGroup.Location = new System.Drawing.Point(13, 234);
			this.analysisModeGroup.Name = "analysisModeGroup";
			this.analysisModeGroup.Size = new System.Drawing.Size(240, 86);
			this.analysisModeGroup.TabIndex = 3;
			this.analysisModeGroup.TabStop = false;
			this.analysisModeGroup.Text = "Analysis mode";
			// 
			// radioButtonCh2
			// 
			this.radioButtonCh2.Location = new System.Drawing.Point(136, 46);
			this.radioButtonCh2.Name = "radioButtonCh2";
			this.radioButtonCh2.Size = new System.Drawing.Size(96, 24);
			this.radioButtonCh2.TabIndex = 3;
			this.radioButtonCh2.Text = "CH2";
			// 
			// radioButtonCh1
			// 
			this.radioButtonCh1.Location = new System.Drawing.Point(24, 46);
			this.radioButtonCh1.Name = "radioButtonCh1";
			this.radioButtonCh1.Size = new System.Drawing.Size(96, 24);
			this.radioButtonCh1.TabIndex = 2;
			this.radioButtonCh1.Text = "CH1";
			// 
			// radioButtonCh2Ch1
			// 
			this.radioButtonCh2Ch1.Location = new System.Drawing.Point(136, 16);
			this.radioButtonCh2Ch1.Name = "radioButtonCh2Ch1";
			this.radioButtonCh2Ch1.Size = new System.Drawing.Size(80, 24);
			this.radioButtonCh2Ch1.TabIndex = 1;
			this.radioButtonCh2Ch1.Text = "CH2/CH1";
			// 
			// radioButtonCh1Ch2
			// 
			this.radioButtonCh1Ch2.Checked = true;
			this.radioButtonCh1Ch2.Location = new System.Drawing.Point(24, 16);
			this.radioButtonCh1Ch2.Name = "radioButtonCh1Ch2";
			this.radioButtonCh1Ch2.Size = new System.Drawing.Size(96, 24);
			this.radioButtonCh1Ch2.TabIndex = 0;
			this.radioButtonCh1Ch2.TabStop = true;
			this.radioButtonCh1Ch2.Text = "CH1/CH2";
			// 
			// deleteButton
			// 
			this.deleteButton.Enabled = false;
			this.deleteButton.Location = new System.Drawing.Point(272, 247);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(67, 27);
			this.deleteButton.TabIndex = 4;
			this.deleteButton.Text = "Delete";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// DataSettingPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.analysisModeGroup);
			this.Controls.Add(this.dataList);
			this.Name = "DataSettingPanel";
			this.Size = new System.Drawing.Size(415, 450);
			this.analysisModeGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
	/// <summary>
	/// 測定対象を登録するリストアイテム
	/// </summary>
	public class MeasuredDataListViewItem :
		ListViewItem
	{
		/// <summary>
		/// Needed to turn a column key such as analysis into a subitem index, because the row
		/// itself has no column names.
		/// </summary>
		private ListView listView;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="listView">所属しているリスト</param>
		/// <param name="data">登録する測定データ</param>
		public MeasuredDataListViewItem(ListView listView, MeasuredData data)
		{
			this.listView = listView;
			string analysis = data.Content.IsRawData ? data.Content.Analysis.ToString() : "";

			this.Tag = data;

			// An empty file name shows as (device); otherwise only the name part is shown, so
			// dir/run1.dat becomes run1.dat.
			if (!data.Filename.Equals(""))
			{
				FileInfo fi = new FileInfo(data.Filename);
				this.Text = fi.Name;
			}
			else
			{
				this.Text = "(device)";
			}
			// The two subitems must exist before the indexer writes to the analysis and count
			// columns, which sit at indices 1 and 2.
			this.SubItems.Add(analysis);
			this["analysis"] = data.Content.Analysis;
			this.SubItems.Add("");
			this["count"] = data.Content.Count;
		}
		/// <summary>
		/// タグを検索
		/// </summary>
		/// <param name="key">対象のキー</param>
		/// <returns>該当するデータ。見つからなければ null</returns>
		public object this[string key]
		{
			get
			{
				// An unknown key throws ArgumentException; subitem 0 is the row's own text under
				// the filename column.
				int index = this.listView.Columns.IndexOfKey(key);
				if (index == -1)
					throw new ArgumentException("列" + key + "does not exist", "key");

				return this.SubItems[index].Tag;
			}
			set
			{
				int index = this.listView.Columns.IndexOfKey(key);
				if (index == -1)
					throw new ArgumentException("列" + key + "does not exist.", "key");

				this.SubItems[index].Tag = value;
				if (value != null)
				{
					this.SubItems[index].Text = value.ToString();
				}
				else
					this.SubItems[index].Text = "";
			}
		}
		/// <summary>
		/// データのアナライズモードを適用
		/// </summary>
		public void apply()
		{
			MeasuredData data = (MeasuredData)this.Tag;
			data.Content.Analysis = (AnalysisMode)this["analysis"];
		}
		/// <summary>
		/// 登録されているデータ
		/// </summary>
		public MeasuredData Data
		{
			get
			{
				return (MeasuredData)Tag;
			}
		}
	}
}
