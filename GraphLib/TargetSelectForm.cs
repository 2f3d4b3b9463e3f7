/*
 * Lets the user choose which graph window to add to: the list starts with (New graph), then each
 * existing graph, and the active one is preselected. Target gives the chosen graph, or null for
 * (New graph) or no selection. The Setting button closes the dialog with an OK result and sets
 * ShowSetting, which can be true even when Target is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// グラフ追加時のグラフ選択ダイアログ
	/// </summary>
	public class TargetSelectForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox targetList;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button showSettingButton;
		private bool showSetting;

		/// <summary>
		/// 既存グラフのリストを渡してグラフ追加ダイアログインスタンスを生成
		/// </summary>
		/// <param name="graphForms">既存グラフのリスト</param>
		public TargetSelectForm(Form[] graphForms)
		{
			InitializeComponent();
			targetList.Items.Add("(New graph)");
			// Every element is cast to GraphForm, so a form of any other type throws
			// InvalidCastException.
			foreach (GraphForm item in graphForms)
			{
				targetList.Items.Add(item);
				if (item.IsActive)
				{
					targetList.SelectedItem = item;
				}
			}
			// With no active graph nothing is selected, so Target is null and OK starts disabled.
			okButton.Enabled = Target != null;

			this.showSetting = false;
		}

		/// <summary>
		/// 選択されたグラフを取得
		/// </summary>
		public GraphForm Target
		{
			get
			{
				if (targetList.SelectedItem is GraphForm)
					return (GraphForm)targetList.SelectedItem;
				else
					return null;
			}
		}

		/// <summary>
		/// グラフ設定ダイアログを表示するかどうか
		/// </summary>
		public bool ShowSetting
		{
			get
			{
				return this.showSetting;
			}
		}
		private System.ComponentModel.IContainer components = null;

		private void targetList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the (New graph) entry, which OK does not accept.
			if (targetList.SelectedIndex == 0)
			{
				okButton.Enabled = false;
			}
			else
			{
				okButton.Enabled = true;
			}
		}

		private void showSettingButton_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is OK, so the caller sees OK and should read ShowSetting.
			this.showSetting = true;
			Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TargetSelectForm));
			this.targetList = new System.Windows.Forms.ListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.showSettingButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// targetList
			// 
			this.targetList.ItemHeight = 12;
			this.targetList.Location = new System.Drawing.Point(12, 12);
			this.targetList.Name = "targetList";
			this.targetList.Size = new System.Drawing.Size(145, 100);
			this.targetList.TabIndex = 0;
			this.targetList.SelectedIndexChanged += new System.EventHandler(this.targetList_SelectedIndexChanged);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(163, 30);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(78, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(163, 87);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(78, 25);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// showSettingButton
			// 
			this.showSettingButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.showSettingButton.Location = new System.Drawing.Point(163, 59);
			this.showSettingButton.Name = "showSettingButton";
			this.showSettingButton.Size = new System.Drawing.Size(78, 22);
			this.showSettingButton.TabIndex = 3;
			this.showSettingButton.Text = "Setting";
			this.showSettingButton.UseVisualStyleBackColor = true;
			this.showSettingButton.Click += new System.EventHandler(this.showSettingButton_Click);
			// 
			// TargetSelectForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(245, 124);
			this.Controls.Add(this.showSettingButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.targetList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TargetSelectForm";
			this.Text = "Target select";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
