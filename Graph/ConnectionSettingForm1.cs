/*
 * Lets the user pick USB or GPIB, with a USB serial number and a GPIB address, and writes the
 * choice back to the given DeviceFactory. The constructor copies the factory's current Setting
 * into the controls. Only the OK handler writes anything, so Cancel leaves the factory and the
 * file untouched.
 */
using System;
using System.Windows.Forms;
using GraphLib;

namespace Graph
{
	/// <summary>
	/// 装置との接続（USBまたはGPIB）を設定する画面
	/// </summary>
	public class ConnectionSettingForm1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox interfaceGroup;
		private System.Windows.Forms.RadioButton usbButton;
		private System.Windows.Forms.RadioButton gpibButton;
		private System.Windows.Forms.Label serialNoLabel;
		private System.Windows.Forms.TextBox serialNoText;
		private System.Windows.Forms.Label gpibAddressLabel;
		private System.Windows.Forms.NumericUpDown gpibAddress;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		private DeviceFactory deviceFactory;

		/// <summary>
		/// 設定するデバイスファクトリーを渡して画面を生成する
		/// </summary>
		/// <param name="deviceFactory">設定するデバイスファクトリー</param>
		public ConnectionSettingForm1(DeviceFactory deviceFactory)
		{
			InitializeComponent();
			this.deviceFactory = deviceFactory;

			DeviceSetting setting = deviceFactory.Setting;
			this.usbButton.Checked = setting.useUSB;
			this.gpibButton.Checked = !setting.useUSB;
			this.serialNoText.Text = setting.usbSerialNo;
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside its range of 0
			// to 30, so a stored address must stay within it.
			this.gpibAddress.Value = setting.gpibAddress;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The handler runs before the dialog closes with OK. A whole new DeviceSetting
			// replaces the old one, so the factory gets all three values together.
			this.deviceFactory.Setting = new DeviceSetting(this.serialNoText.Text, (int)this.gpibAddress.Value, this.usbButton.Checked);
			// Saving comes after the assignment, so device.ini receives the values just set.
			this.deviceFactory.Setting.save("device.ini");
		}

		private void InitializeComponent()
		{
			this.interfaceGroup = new System.Windows.Forms.GroupBox();
			this.usbButton = new System.Windows.Forms.RadioButton();
			this.gpibButton = new System.Windows.Forms.RadioButton();
			this.serialNoLabel = new System.Windows.Forms.Label();
			this.serialNoText = new System.Windows.Forms.TextBox();
			this.gpibAddressLabel = new System.Windows.Forms.Label();
			this.gpibAddress = new System.Windows.Forms.NumericUpDown();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.interfaceGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpibAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// interfaceGroup
			// 
			this.interfaceGroup.Controls.Add(this.usbButton);
			this.interfaceGroup.Controls.Add(this.serialNoLabel);
			this.interfaceGroup.Controls.Add(this.serialNoText);
			this.interfaceGroup.Controls.Add(this.gpibButton);
			this.interfaceGroup.Controls.Add(this.gpibAddressLabel);
			this.interfaceGroup.Controls.Add(this.gpibAddress);
			this.interfaceGroup.Location = new System.Drawing.Point(12, 12);
			this.interfaceGroup.Name = "interfaceGroup";
			this.interfaceGroup.Size = new System.Drawing.Size(260, 110);
			this.interfaceGroup.TabIndex = 0;
			this.interfaceGroup.TabStop = false;
			this.interfaceGroup.Text = "Interface";
			// 
			// usbButton
			// 
			this.usbButton.Location = new System.Drawing.Point(15, 20);
			this.usbButton.Name = "usbButton";
			this.usbButton.Size = new System.Drawing.Size(60, 20);
			this.usbButton.TabIndex = 0;
			this.usbButton.Text = "USB";
			// 
			// serialNoLabel
			// 
			this.serialNoLabel.Location = new System.Drawing.Point(80, 22);
			this.serialNoLabel.Name = "serialNoLabel";
			this.serialNoLabel.Size = new System.Drawing.Size(70, 16);
			this.serialNoLabel.TabIndex = 1;
			this.serialNoLabel.Text = "Serial No.:";
			// 
			// serialNoText
			// 
			this.serialNoText.Location = new System.Drawing.Point(150, 20);
			this.serialNoText.Name = "serialNoText";
			this.serialNoText.Size = new System.Drawing.Size(95, 19);
			this.serialNoText.TabIndex = 2;
			// 
			// gpibButton
			// 
			this.gpibButton.Location = new System.Drawing.Point(15, 60);
			this.gpibButton.Name = "gpibButton";
			this.gpibButton.Size = new System.Drawing.Size(60, 20);
			this.gpibButton.TabIndex = 3;
			this.gpibButton.Text = "GPIB";
			// 
			// gpibAddressLabel
			// 
			this.gpibAddressLabel.Location = new System.Drawing.Point(80, 62);
			this.gpibAddressLabel.Name = "gpibAddressLabel";
			this.gpibAddressLabel.Size = new System.Drawing.Size(70, 16);
			this.gpibAddressLabel.TabIndex = 4;
			this.gpibAddressLabel.Text = "Address:";
			// 
			// gpibAddress
			// 
			this.gpibAddress.Location = new System.Drawing.Point(150, 60);
			this.gpibAddress.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.gpibAddress.Name = "gpibAddress";
			this.gpibAddress.Size = new System.Drawing.Size(56, 19);
			this.gpibAddress.TabIndex = 5;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(116, 133);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(197, 133);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// ConnectionSettingForm1
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 168);
			this.Controls.Add(this.interfaceGroup);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionSettingForm1";
			this.ShowInTaskbar = false;
			this.Text = "Connection";
			this.interfaceGroup.ResumeLayout(false);
			this.interfaceGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpibAddress)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
