/*
 * Shows a modal settings dialog for a graph and turns the state of its controls back into
 * GraphSetting, AxisSet and axis objects. The constructors build the controls, add three
 * AxisSettingPanel instances and one DataSettingPanel to their tab pages, fill the template list,
 * and optionally load an existing GraphSetting and AxisSet. While the dialog is open, picking a
 * template pushes its axes into the three axis panels, and any data change in the data panel is
 * copied to all three. After the dialog closes, the caller reads the public properties. Each one
 * builds a new object from whatever the controls hold at that moment.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using GraphLib;
namespace Graph
{
	public class GraphSettingForm1 : System.Windows.Forms.Form,GraphSettingFormInterface
	{
		private GraphLib.AxisSettingPanel horizontalAxisSettingPanel;

		private GraphLib.AxisSettingPanel vertical1AxisSettingPanel;

		private GraphLib.AxisSettingPanel vertical2AxisSettingPanel;

		private GraphLib.DataSettingPanel dataSettingPanel;

		private System.Windows.Forms.Button okButton;

		private System.Windows.Forms.Button cancelButton;

		private System.Windows.Forms.TabControl tabControl;

		private System.Windows.Forms.TabPage horizontalAxisTabPage;

		private System.Windows.Forms.TabPage vertical1AxisTabPage;

		private System.Windows.Forms.TabPage vertical2AxisTabPage;

		private System.Windows.Forms.TabPage tabPage4;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.TextBox graphTitle;

		private System.Windows.Forms.GroupBox groupBox5;

		private System.Windows.Forms.Button graphColor;

		private System.Windows.Forms.GroupBox groupBox6;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.NumericUpDown graphWidth;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.NumericUpDown graphHeight;

		private System.Windows.Forms.TabPage tabPage5;

		private System.Windows.Forms.CheckBox showFileName;

		private System.Windows.Forms.CheckBox showDataTitle;

		private System.Windows.Forms.CheckBox showDate;

		private System.Windows.Forms.CheckBox showProductName;

		private System.Windows.Forms.CheckBox showOscAmplitude;

		private System.Windows.Forms.CheckBox showOscDcBias;

		private System.Windows.Forms.CheckBox showOscWave;

		private System.Windows.Forms.CheckBox showSweepMax;

		private System.Windows.Forms.CheckBox showSweepMin;

		private System.Windows.Forms.CheckBox showSweepResolution;

		private System.Windows.Forms.CheckBox showIntegrationPeriod;

		private System.Windows.Forms.CheckBox showDelayTime;

		private System.Windows.Forms.CheckBox showHarmonicAnalysis;

		private System.Windows.Forms.CheckBox showMeasureMode;

		private System.Windows.Forms.CheckBox showAutoIntegration;

		private System.Windows.Forms.CheckBox showAmplitudeCompression;

		private System.Windows.Forms.CheckBox showSlowSweep;

		private System.Windows.Forms.GroupBox groupBox20;

		private System.Windows.Forms.Label label27;

		private System.Windows.Forms.Label label28;

		private System.Windows.Forms.Label label29;

		private System.Windows.Forms.Label label30;

		private System.Windows.Forms.Label label31;

		private System.Windows.Forms.GroupBox groupBox21;

		private System.Windows.Forms.TextBox fontFileNameText;

		private System.Windows.Forms.Button fontFileName;

		private System.Windows.Forms.TextBox fontDataTitleText;

		private System.Windows.Forms.Button fontDataTitle;

		private System.Windows.Forms.Button fontDate;

		private System.Windows.Forms.TextBox fontDateText;

		private System.Windows.Forms.Button fontTitle;

		private System.Windows.Forms.TextBox fontTitleText;

		private System.Windows.Forms.Button fontOther;

		private System.Windows.Forms.TextBox fontOtherText;

		private System.Windows.Forms.TabPage dataSettingTabPage;

		 private System.Windows.Forms.GroupBox unitsGroup;

		 private System.Windows.Forms.RadioButton impedanceButton;

		 private System.Windows.Forms.RadioButton gainButton;

		private System.Windows.Forms.GroupBox templateGroup;

		private System.Windows.Forms.ComboBox templateCombo;
		/// <summary>
		/// Keeps the array the form was constructed with; the same array is also handed to every
		/// panel.
		/// </summary>
		private GraphLib.MeasuredData[] measuredData;
		/// <summary>
		/// Builds the fixed layout: six tabs, the General page with the title, units, template,
		/// color, size and font groups, and the Item page of display checkboxes. Defaults are width
		/// 225 and height 120 (both limited to 1..10000), Gain selected and every display item
		/// checked. This also wires the click, key and template-selection handlers, so it must run
		/// before any control is used.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphSettingForm1));
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.templateGroup = new System.Windows.Forms.GroupBox();
			this.templateCombo = new System.Windows.Forms.ComboBox();
			this.unitsGroup = new System.Windows.Forms.GroupBox();
			this.impedanceButton = new System.Windows.Forms.RadioButton();
			this.gainButton = new System.Windows.Forms.RadioButton();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.fontOther = new System.Windows.Forms.Button();
			this.fontOtherText = new System.Windows.Forms.TextBox();
			this.fontTitle = new System.Windows.Forms.Button();
			this.fontTitleText = new System.Windows.Forms.TextBox();
			this.fontDate = new System.Windows.Forms.Button();
			this.fontDateText = new System.Windows.Forms.TextBox();
			this.fontDataTitle = new System.Windows.Forms.Button();
			this.fontDataTitleText = new System.Windows.Forms.TextBox();
			this.fontFileName = new System.Windows.Forms.Button();
			this.fontFileNameText = new System.Windows.Forms.TextBox();
			this.label31 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.graphWidth = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.graphHeight = new System.Windows.Forms.NumericUpDown();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.graphColor = new System.Windows.Forms.Button();
			this.graphTitle = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dataSettingTabPage = new System.Windows.Forms.TabPage();
			this.horizontalAxisTabPage = new System.Windows.Forms.TabPage();
			this.vertical1AxisTabPage = new System.Windows.Forms.TabPage();
			this.vertical2AxisTabPage = new System.Windows.Forms.TabPage();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.showSlowSweep = new System.Windows.Forms.CheckBox();
			this.showAmplitudeCompression = new System.Windows.Forms.CheckBox();
			this.showAutoIntegration = new System.Windows.Forms.CheckBox();
			this.showMeasureMode = new System.Windows.Forms.CheckBox();
			this.showHarmonicAnalysis = new System.Windows.Forms.CheckBox();
			this.showDelayTime = new System.Windows.Forms.CheckBox();
			this.showIntegrationPeriod = new System.Windows.Forms.CheckBox();
			this.showSweepResolution = new System.Windows.Forms.CheckBox();
			this.showSweepMin = new System.Windows.Forms.CheckBox();
			this.showSweepMax = new System.Windows.Forms.CheckBox();
			this.showOscWave = new System.Windows.Forms.CheckBox();
			this.showOscDcBias = new System.Windows.Forms.CheckBox();
			this.showOscAmplitude = new System.Windows.Forms.CheckBox();
			this.showProductName = new System.Windows.Forms.CheckBox();
			this.showDate = new System.Windows.Forms.CheckBox();
			this.showDataTitle = new System.Windows.Forms.CheckBox();
			this.showFileName = new System.Windows.Forms.CheckBox();
			this.groupBox21 = new System.Windows.Forms.GroupBox();
			this.tabControl.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.templateGroup.SuspendLayout();
			this.unitsGroup.SuspendLayout();
			this.groupBox20.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.graphWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.graphHeight)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(248, 511);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(336, 511);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPage4);
			this.tabControl.Controls.Add(this.dataSettingTabPage);
			this.tabControl.Controls.Add(this.horizontalAxisTabPage);
			this.tabControl.Controls.Add(this.vertical1AxisTabPage);
			this.tabControl.Controls.Add(this.vertical2AxisTabPage);
			this.tabControl.Controls.Add(this.tabPage5);
			this.tabControl.Location = new System.Drawing.Point(8, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(424, 505);
			this.tabControl.TabIndex = 15;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.templateGroup);
			this.tabPage4.Controls.Add(this.unitsGroup);
			this.tabPage4.Controls.Add(this.groupBox20);
			this.tabPage4.Controls.Add(this.groupBox6);
			this.tabPage4.Controls.Add(this.groupBox5);
			this.tabPage4.Controls.Add(this.graphTitle);
			this.tabPage4.Controls.Add(this.label1);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(416, 480);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "General";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// templateGroup
			// 
			this.templateGroup.Controls.Add(this.templateCombo);
			this.templateGroup.Location = new System.Drawing.Point(160, 94);
			this.templateGroup.Name = "templateGroup";
			this.templateGroup.Size = new System.Drawing.Size(239, 58);
			this.templateGroup.TabIndex = 7;
			this.templateGroup.TabStop = false;
			this.templateGroup.Text = "Template";
			// 
			// templateCombo
			// 
			this.templateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateCombo.FormattingEnabled = true;
			this.templateCombo.Location = new System.Drawing.Point(25, 23);
			this.templateCombo.Name = "templateCombo";
			this.templateCombo.Size = new System.Drawing.Size(199, 20);
			this.templateCombo.TabIndex = 0;
			this.templateCombo.SelectedIndexChanged += new System.EventHandler(this.templateCombo_SelectedIndexChanged);
			// 
			// unitsGroup
			// 
			this.unitsGroup.Controls.Add(this.impedanceButton);
			this.unitsGroup.Controls.Add(this.gainButton);
			this.unitsGroup.Location = new System.Drawing.Point(160, 16);
			this.unitsGroup.Name = "unitsGroup";
			this.unitsGroup.Size = new System.Drawing.Size(240, 72);
			this.unitsGroup.TabIndex = 6;
			this.unitsGroup.TabStop = false;
			this.unitsGroup.Text = "Units";
			// 
			// impedanceButton
			// 
			this.impedanceButton.AutoSize = true;
			this.impedanceButton.Location = new System.Drawing.Point(105, 31);
			this.impedanceButton.Name = "impedanceButton";
			this.impedanceButton.Size = new System.Drawing.Size(77, 16);
			this.impedanceButton.TabIndex = 1;
			this.impedanceButton.Text = "Impedance";
			this.impedanceButton.UseVisualStyleBackColor = true;
			// 
			// gainButton
			// 
			this.gainButton.AutoSize = true;
			this.gainButton.Checked = true;
			this.gainButton.Location = new System.Drawing.Point(25, 31);
			this.gainButton.Name = "gainButton";
			this.gainButton.Size = new System.Drawing.Size(46, 16);
			this.gainButton.TabIndex = 0;
			this.gainButton.TabStop = true;
			this.gainButton.Text = "Gain";
			this.gainButton.UseVisualStyleBackColor = true;
			// 
			// groupBox20
			// 
			this.groupBox20.Controls.Add(this.fontOther);
			this.groupBox20.Controls.Add(this.fontOtherText);
			this.groupBox20.Controls.Add(this.fontTitle);
			this.groupBox20.Controls.Add(this.fontTitleText);
			this.groupBox20.Controls.Add(this.fontDate);
			this.groupBox20.Controls.Add(this.fontDateText);
			this.groupBox20.Controls.Add(this.fontDataTitle);
			this.groupBox20.Controls.Add(this.fontDataTitleText);
			this.groupBox20.Controls.Add(this.fontFileName);
			this.groupBox20.Controls.Add(this.fontFileNameText);
			this.groupBox20.Controls.Add(this.label31);
			this.groupBox20.Controls.Add(this.label30);
			this.groupBox20.Controls.Add(this.label29);
			this.groupBox20.Controls.Add(this.label28);
			this.groupBox20.Controls.Add(this.label27);
			this.groupBox20.Location = new System.Drawing.Point(16, 249);
			this.groupBox20.Name = "groupBox20";
			this.groupBox20.Size = new System.Drawing.Size(384, 183);
			this.groupBox20.TabIndex = 5;
			this.groupBox20.TabStop = false;
			this.groupBox20.Text = "Font";
			// 
			// fontOther
			// 
			this.fontOther.Location = new System.Drawing.Point(308, 146);
			this.fontOther.Name = "fontOther";
			this.fontOther.Size = new System.Drawing.Size(60, 23);
			this.fontOther.TabIndex = 14;
			this.fontOther.Text = "Change";
			this.fontOther.Click += new System.EventHandler(this.fontOther_Click);
			// 
			// fontOtherText
			// 
			this.fontOtherText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontOtherText.Location = new System.Drawing.Point(106, 146);
			this.fontOtherText.Multiline = true;
			this.fontOtherText.Name = "fontOtherText";
			this.fontOtherText.Size = new System.Drawing.Size(189, 23);
			this.fontOtherText.TabIndex = 13;
			this.fontOtherText.Text = "abcd ABCD 0123456789";
			// 
			// fontTitle
			// 
			this.fontTitle.Location = new System.Drawing.Point(308, 114);
			this.fontTitle.Name = "fontTitle";
			this.fontTitle.Size = new System.Drawing.Size(60, 23);
			this.fontTitle.TabIndex = 12;
			this.fontTitle.Text = "Change";
			this.fontTitle.Click += new System.EventHandler(this.fontTitle_Click);
			// 
			// fontTitleText
			// 
			this.fontTitleText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontTitleText.Location = new System.Drawing.Point(106, 114);
			this.fontTitleText.Multiline = true;
			this.fontTitleText.Name = "fontTitleText";
			this.fontTitleText.Size = new System.Drawing.Size(189, 23);
			this.fontTitleText.TabIndex = 11;
			this.fontTitleText.Text = "abcd ABCD 0123456789";
			// 
			// fontDate
			// 
			this.fontDate.Location = new System.Drawing.Point(308, 79);
			this.fontDate.Name = "fontDate";
			this.fontDate.Size = new System.Drawing.Size(60, 23);
			this.fontDate.TabIndex = 10;
			this.fontDate.Text = "Change";
			this.fontDate.Click += new System.EventHandler(this.fontDate_Click);
			// 
			// fontDateText
			// 
			this.fontDateText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontDateText.Location = new System.Drawing.Point(106, 79);
			this.fontDateText.Multiline = true;
			this.fontDateText.Name = "fontDateText";
			this.fontDateText.Size = new System.Drawing.Size(189, 23);
			this.fontDateText.TabIndex = 9;
			this.fontDateText.Text = "abcd ABCD 0123456789";
			// 
			// fontDataTitle
			// 
			this.fontDataTitle.Location = new System.Drawing.Point(308, 50);
			this.fontDataTitle.Name = "fontDataTitle";
			this.fontDataTitle.Size = new System.Drawing.Size(60, 23);
			this.fontDataTitle.TabIndex = 8;
			this.fontDataTitle.Text = "Change";
			this.fontDataTitle.Click += new System.EventHandler(this.fontDataTitle_Click);
			// 
			// fontDataTitleText
			// 
			this.fontDataTitleText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontDataTitleText.Location = new System.Drawing.Point(106, 50);
			this.fontDataTitleText.Multiline = true;
			this.fontDataTitleText.Name = "fontDataTitleText";
			this.fontDataTitleText.Size = new System.Drawing.Size(189, 23);
			this.fontDataTitleText.TabIndex = 7;
			this.fontDataTitleText.Text = "abcd ABCD 0123456789";
			// 
			// fontFileName
			// 
			this.fontFileName.Location = new System.Drawing.Point(308, 18);
			this.fontFileName.Name = "fontFileName";
			this.fontFileName.Size = new System.Drawing.Size(60, 23);
			this.fontFileName.TabIndex = 6;
			this.fontFileName.Text = "Change";
			this.fontFileName.Click += new System.EventHandler(this.fontFileName_Click);
			// 
			// fontFileNameText
			// 
			this.fontFileNameText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontFileNameText.Location = new System.Drawing.Point(106, 18);
			this.fontFileNameText.Multiline = true;
			this.fontFileNameText.Name = "fontFileNameText";
			this.fontFileNameText.Size = new System.Drawing.Size(189, 23);
			this.fontFileNameText.TabIndex = 5;
			this.fontFileNameText.Text = "abcd ABCD 0123456789";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(52, 146);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(48, 23);
			this.label31.TabIndex = 4;
			this.label31.Text = "Misc:";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(3, 114);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(97, 23);
			this.label30.TabIndex = 3;
			this.label30.Text = "Graph title:";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(4, 73);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(96, 35);
			this.label29.TabIndex = 2;
			this.label29.Text = "Time when data generated:";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(4, 50);
			this.label28.Name = "label28";
			this.label28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label28.Size = new System.Drawing.Size(96, 23);
			this.label28.TabIndex = 1;
			this.label28.Text = "Title of data:";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(20, 18);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(80, 23);
			this.label27.TabIndex = 0;
			this.label27.Text = "File name:";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label3);
			this.groupBox6.Controls.Add(this.graphWidth);
			this.groupBox6.Controls.Add(this.label2);
			this.groupBox6.Controls.Add(this.graphHeight);
			this.groupBox6.Location = new System.Drawing.Point(16, 158);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(383, 85);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Graph size[mm]";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(224, 41);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "height:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// graphWidth
			// 
			this.graphWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.graphWidth.Location = new System.Drawing.Point(95, 41);
			this.graphWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.graphWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.graphWidth.Name = "graphWidth";
			this.graphWidth.Size = new System.Drawing.Size(56, 19);
			this.graphWidth.TabIndex = 1;
			this.graphWidth.Value = new decimal(new int[] {
            225,
            0,
            0,
            0});
			this.graphWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.graphWidth_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(49, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "width:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// graphHeight
			// 
			this.graphHeight.Location = new System.Drawing.Point(270, 41);
			this.graphHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.graphHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.graphHeight.Name = "graphHeight";
			this.graphHeight.Size = new System.Drawing.Size(56, 19);
			this.graphHeight.TabIndex = 5;
			this.graphHeight.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.graphHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.graphHeight_KeyPress);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.graphColor);
			this.groupBox5.Location = new System.Drawing.Point(16, 72);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(120, 80);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Background color";
			// 
			// graphColor
			// 
			this.graphColor.Location = new System.Drawing.Point(8, 16);
			this.graphColor.Name = "graphColor";
			this.graphColor.Size = new System.Drawing.Size(104, 56);
			this.graphColor.TabIndex = 0;
			this.graphColor.Click += new System.EventHandler(this.graphColor_Click);
			// 
			// graphTitle
			// 
			this.graphTitle.Location = new System.Drawing.Point(16, 32);
			this.graphTitle.Name = "graphTitle";
			this.graphTitle.Size = new System.Drawing.Size(128, 19);
			this.graphTitle.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Title:";
			// 
			// dataSettingTabPage
			// 
			this.dataSettingTabPage.Location = new System.Drawing.Point(4, 21);
			this.dataSettingTabPage.Name = "dataSettingTabPage";
			this.dataSettingTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.dataSettingTabPage.Size = new System.Drawing.Size(416, 480);
			this.dataSettingTabPage.TabIndex = 5;
			this.dataSettingTabPage.Text = "Data";
			this.dataSettingTabPage.UseVisualStyleBackColor = true;
			// 
			// horizontalAxisTabPage
			// 
			this.horizontalAxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.horizontalAxisTabPage.Name = "horizontalAxisTabPage";
			this.horizontalAxisTabPage.Size = new System.Drawing.Size(416, 480);
			this.horizontalAxisTabPage.TabIndex = 0;
			this.horizontalAxisTabPage.Text = "Horizontal";
			this.horizontalAxisTabPage.UseVisualStyleBackColor = true;
			// 
			// vertical1AxisTabPage
			// 
			this.vertical1AxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.vertical1AxisTabPage.Name = "vertical1AxisTabPage";
			this.vertical1AxisTabPage.Size = new System.Drawing.Size(416, 480);
			this.vertical1AxisTabPage.TabIndex = 1;
			this.vertical1AxisTabPage.Text = "Vertical 1";
			this.vertical1AxisTabPage.UseVisualStyleBackColor = true;
			// 
			// vertical2AxisTabPage
			// 
			this.vertical2AxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.vertical2AxisTabPage.Name = "vertical2AxisTabPage";
			this.vertical2AxisTabPage.Size = new System.Drawing.Size(416, 480);
			this.vertical2AxisTabPage.TabIndex = 2;
			this.vertical2AxisTabPage.Text = "Vertical 2";
			this.vertical2AxisTabPage.UseVisualStyleBackColor = true;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.showSlowSweep);
			this.tabPage5.Controls.Add(this.showAmplitudeCompression);
			this.tabPage5.Controls.Add(this.showAutoIntegration);
			this.tabPage5.Controls.Add(this.showMeasureMode);
			this.tabPage5.Controls.Add(this.showHarmonicAnalysis);
			this.tabPage5.Controls.Add(this.showDelayTime);
			this.tabPage5.Controls.Add(this.showIntegrationPeriod);
			this.tabPage5.Controls.Add(this.showSweepResolution);
			this.tabPage5.Controls.Add(this.showSweepMin);
			this.tabPage5.Controls.Add(this.showSweepMax);
			this.tabPage5.Controls.Add(this.showOscWave);
			this.tabPage5.Controls.Add(this.showOscDcBias);
			this.tabPage5.Controls.Add(this.showOscAmplitude);
			this.tabPage5.Controls.Add(this.showProductName);
			this.tabPage5.Controls.Add(this.showDate);
			this.tabPage5.Controls.Add(this.showDataTitle);
			this.tabPage5.Controls.Add(this.showFileName);
			this.tabPage5.Controls.Add(this.groupBox21);
			this.tabPage5.Location = new System.Drawing.Point(4, 21);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(416, 480);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Item";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// showSlowSweep
			// 
			this.showSlowSweep.Checked = true;
			this.showSlowSweep.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showSlowSweep.Location = new System.Drawing.Point(216, 184);
			this.showSlowSweep.Name = "showSlowSweep";
			this.showSlowSweep.Size = new System.Drawing.Size(168, 24);
			this.showSlowSweep.TabIndex = 16;
			this.showSlowSweep.Text = "Slow sweep";
			// 
			// showAmplitudeCompression
			// 
			this.showAmplitudeCompression.Checked = true;
			this.showAmplitudeCompression.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showAmplitudeCompression.Location = new System.Drawing.Point(216, 160);
			this.showAmplitudeCompression.Name = "showAmplitudeCompression";
			this.showAmplitudeCompression.Size = new System.Drawing.Size(168, 24);
			this.showAmplitudeCompression.TabIndex = 15;
			this.showAmplitudeCompression.Text = "Amplitude compression";
			// 
			// showAutoIntegration
			// 
			this.showAutoIntegration.Checked = true;
			this.showAutoIntegration.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showAutoIntegration.Location = new System.Drawing.Point(216, 136);
			this.showAutoIntegration.Name = "showAutoIntegration";
			this.showAutoIntegration.Size = new System.Drawing.Size(168, 24);
			this.showAutoIntegration.TabIndex = 14;
			this.showAutoIntegration.Text = "Auto Integration";
			// 
			// showMeasureMode
			// 
			this.showMeasureMode.Checked = true;
			this.showMeasureMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showMeasureMode.Location = new System.Drawing.Point(216, 112);
			this.showMeasureMode.Name = "showMeasureMode";
			this.showMeasureMode.Size = new System.Drawing.Size(128, 24);
			this.showMeasureMode.TabIndex = 13;
			this.showMeasureMode.Text = "Measure mode";
			// 
			// showHarmonicAnalysis
			// 
			this.showHarmonicAnalysis.Checked = true;
			this.showHarmonicAnalysis.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showHarmonicAnalysis.Location = new System.Drawing.Point(216, 88);
			this.showHarmonicAnalysis.Name = "showHarmonicAnalysis";
			this.showHarmonicAnalysis.Size = new System.Drawing.Size(168, 24);
			this.showHarmonicAnalysis.TabIndex = 12;
			this.showHarmonicAnalysis.Text = "Order of harmonic analysis";
			// 
			// showDelayTime
			// 
			this.showDelayTime.Checked = true;
			this.showDelayTime.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showDelayTime.Location = new System.Drawing.Point(216, 64);
			this.showDelayTime.Name = "showDelayTime";
			this.showDelayTime.Size = new System.Drawing.Size(104, 24);
			this.showDelayTime.TabIndex = 11;
			this.showDelayTime.Text = "Delay time";
			// 
			// showIntegrationPeriod
			// 
			this.showIntegrationPeriod.Checked = true;
			this.showIntegrationPeriod.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showIntegrationPeriod.Location = new System.Drawing.Point(216, 40);
			this.showIntegrationPeriod.Name = "showIntegrationPeriod";
			this.showIntegrationPeriod.Size = new System.Drawing.Size(149, 24);
			this.showIntegrationPeriod.TabIndex = 10;
			this.showIntegrationPeriod.Text = "Integration period";
			// 
			// showSweepResolution
			// 
			this.showSweepResolution.Checked = true;
			this.showSweepResolution.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showSweepResolution.Location = new System.Drawing.Point(40, 256);
			this.showSweepResolution.Name = "showSweepResolution";
			this.showSweepResolution.Size = new System.Drawing.Size(120, 24);
			this.showSweepResolution.TabIndex = 9;
			this.showSweepResolution.Text = "Sweep resolution";
			// 
			// showSweepMin
			// 
			this.showSweepMin.Checked = true;
			this.showSweepMin.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showSweepMin.Location = new System.Drawing.Point(40, 232);
			this.showSweepMin.Name = "showSweepMin";
			this.showSweepMin.Size = new System.Drawing.Size(170, 24);
			this.showSweepMin.TabIndex = 8;
			this.showSweepMin.Text = "Sweep minimum frequency";
			// 
			// showSweepMax
			// 
			this.showSweepMax.Checked = true;
			this.showSweepMax.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showSweepMax.Location = new System.Drawing.Point(40, 208);
			this.showSweepMax.Name = "showSweepMax";
			this.showSweepMax.Size = new System.Drawing.Size(170, 24);
			this.showSweepMax.TabIndex = 7;
			this.showSweepMax.Text = "Sweep maximum frequency";
			// 
			// showOscWave
			// 
			this.showOscWave.Checked = true;
			this.showOscWave.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOscWave.Location = new System.Drawing.Point(40, 184);
			this.showOscWave.Name = "showOscWave";
			this.showOscWave.Size = new System.Drawing.Size(120, 24);
			this.showOscWave.TabIndex = 6;
			this.showOscWave.Text = "OSC waveform";
			// 
			// showOscDcBias
			// 
			this.showOscDcBias.Checked = true;
			this.showOscDcBias.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOscDcBias.Location = new System.Drawing.Point(40, 160);
			this.showOscDcBias.Name = "showOscDcBias";
			this.showOscDcBias.Size = new System.Drawing.Size(144, 24);
			this.showOscDcBias.TabIndex = 5;
			this.showOscDcBias.Text = "OSC DC bias";
			// 
			// showOscAmplitude
			// 
			this.showOscAmplitude.Checked = true;
			this.showOscAmplitude.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOscAmplitude.Location = new System.Drawing.Point(40, 136);
			this.showOscAmplitude.Name = "showOscAmplitude";
			this.showOscAmplitude.Size = new System.Drawing.Size(120, 24);
			this.showOscAmplitude.TabIndex = 4;
			this.showOscAmplitude.Text = "OSC amplitude";
			// 
			// showProductName
			// 
			this.showProductName.Checked = true;
			this.showProductName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showProductName.Location = new System.Drawing.Point(40, 112);
			this.showProductName.Name = "showProductName";
			this.showProductName.Size = new System.Drawing.Size(159, 24);
			this.showProductName.TabIndex = 3;
			this.showProductName.Text = "Product name and version";
			// 
			// showDate
			// 
			this.showDate.Checked = true;
			this.showDate.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showDate.Location = new System.Drawing.Point(40, 88);
			this.showDate.Name = "showDate";
			this.showDate.Size = new System.Drawing.Size(170, 24);
			this.showDate.TabIndex = 2;
			this.showDate.Text = "Time when data generated";
			// 
			// showDataTitle
			// 
			this.showDataTitle.Checked = true;
			this.showDataTitle.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showDataTitle.Location = new System.Drawing.Point(40, 64);
			this.showDataTitle.Name = "showDataTitle";
			this.showDataTitle.Size = new System.Drawing.Size(104, 24);
			this.showDataTitle.TabIndex = 1;
			this.showDataTitle.Text = "Title of Data";
			// 
			// showFileName
			// 
			this.showFileName.Checked = true;
			this.showFileName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showFileName.Location = new System.Drawing.Point(40, 40);
			this.showFileName.Name = "showFileName";
			this.showFileName.Size = new System.Drawing.Size(104, 24);
			this.showFileName.TabIndex = 0;
			this.showFileName.Text = "File name";
			// 
			// groupBox21
			// 
			this.groupBox21.Location = new System.Drawing.Point(16, 16);
			this.groupBox21.Name = "groupBox21";
			this.groupBox21.Size = new System.Drawing.Size(384, 424);
			this.groupBox21.TabIndex = 17;
			this.groupBox21.TabStop = false;
			this.groupBox21.Text = "Display item setting";
			// 
			// GraphSettingForm1
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(442, 545);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GraphSettingForm1";
			this.Text = "Display Setting";
			this.tabControl.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.templateGroup.ResumeLayout(false);
			this.unitsGroup.ResumeLayout(false);
			this.unitsGroup.PerformLayout();
			this.groupBox20.ResumeLayout(false);
			this.groupBox20.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.graphWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.graphHeight)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Wraps a single MeasuredData in a one-element array. That lets the main constructor
		/// restore that item's DisplaySetting as the selected template.
		/// </summary>
		public GraphSettingForm1(GraphLib.MeasuredData measuredData) : this(new GraphLib.MeasuredData[] { measuredData })
		{
		}

		private System.ComponentModel.Container components = null;


		

		/// <summary>
		/// Main constructor. The panels are created before the template index is set on purpose:
		/// setting SelectedIndex raises SelectedIndexChanged, which calls applyTemplate on all
		/// three axis panels, so they must already exist.
		/// </summary>
		public GraphSettingForm1(GraphLib.MeasuredData[] measuredData)
		{
            InitializeComponent();
			this.measuredData = measuredData;
			

			

			this.graphTitle.Text = "Untitled";
			this.graphColor.BackColor = Color.WhiteSmoke;

			// The six template objects are added in this order. The fallback below picks index 0,
			// so the first entry here is the default template.
			this.templateCombo.Items.Add(new AxisSetFGdBP());
			this.templateCombo.Items.Add(new AxisSetFGP());
			this.templateCombo.Items.Add(new AxisSetFAB());
			this.templateCombo.Items.Add(new AxisSetPGdB());
			this.templateCombo.Items.Add(new AxisSetAB());
			this.templateCombo.Items.Add(new AxisSetAminusB());

			this.horizontalAxisSettingPanel = new AxisSettingPanel(Axis.AxisType.Horizon,measuredData);
			this.horizontalAxisTabPage.Controls.Add(this.horizontalAxisSettingPanel);

			this.vertical1AxisSettingPanel = new AxisSettingPanel(Axis.AxisType.Vertical1,measuredData);
			this.vertical1AxisTabPage.Controls.Add(this.vertical1AxisSettingPanel);

			this.vertical2AxisSettingPanel = new AxisSettingPanel(Axis.AxisType.Vertical2,measuredData);
			this.vertical2AxisTabPage.Controls.Add(this.vertical2AxisSettingPanel);

			this.dataSettingPanel = new DataSettingPanel(measuredData);
			this.dataSettingTabPage.Controls.Add(this.dataSettingPanel);
			// Subscribing here, after all three axis panels exist, means
			// dataSettingPanel_DataChanged can always reach them.
			this.dataSettingPanel.DataChanged += new EventHandler(dataSettingPanel_DataChanged);

			// Only a single data item with a stored DisplaySetting chooses its own template.
			// IndexOf relies on the items' equality; if nothing matches it returns -1, which
			// clears the selection, and the handler's guard then applies no template. Multiple
			// items, or no stored setting, fall back to the first template.
			if (measuredData.Length == 1 && measuredData[0].DisplaySetting != null)
			{
				this.templateCombo.SelectedIndex = 
					templateCombo.Items.IndexOf(measuredData[0].DisplaySetting);
			}
			else
			{
				this.templateCombo.SelectedIndex = 0;
			}	

			

				
		}

		/// <summary>
		/// Copies the data panel's current data array into each axis panel, so the axes always work
		/// from the same data the user is editing.
		/// </summary>
		private void dataSettingPanel_DataChanged(object sender, EventArgs e)
		{
			this.horizontalAxisSettingPanel.Data = this.dataSettingPanel.Data;
			this.vertical1AxisSettingPanel.Data = this.dataSettingPanel.Data;
			this.vertical2AxisSettingPanel.Data = this.dataSettingPanel.Data;
		}
		/// <summary>
		/// Restores a saved state on top of the defaults. Selecting the template first applies its
		/// axes; the explicit axisSet axes assigned at the end then replace them, so the saved axes
		/// are what the user sees.
		/// </summary>
		public  GraphSettingForm1 (GraphLib.MeasuredData[] measuredData,GraphSetting graphSetting,AxisSet axisSet)
			:this(measuredData)
		{
			
			this.templateCombo.SelectedIndex = templateCombo.Items.IndexOf(axisSet);

			this.graphTitle.Text = graphSetting.Title;
			this.graphColor.BackColor = graphSetting.Color;
			// NumericUpDown rejects values outside its Minimum..Maximum (1..10000) with
			// ArgumentOutOfRangeException, so the stored width and height must lie in that range.
			this.graphWidth.Value = graphSetting.Width;
			this.graphHeight.Value = graphSetting.Height;
			this.fontFileNameText.Font = graphSetting.FileNameFont.Font;
			this.fontFileNameText.ForeColor = graphSetting.FileNameFont.Color;
			this.fontDataTitleText.Font = graphSetting.DataTitleFont.Font;
			this.fontDataTitleText.ForeColor = graphSetting.DataTitleFont.Color;
			this.fontDateText.Font = graphSetting.DateFont.Font;
			this.fontDateText.ForeColor = graphSetting.DateFont.Color;
			this.fontTitleText.Font = graphSetting.TitleFont.Font;
			this.fontTitleText.ForeColor = graphSetting.TitleFont.Color;
			this.fontOtherText.Font = graphSetting.OtherFont.Font;
			this.fontOtherText.ForeColor = graphSetting.OtherFont.Color;
			// Both radio buttons are set explicitly so the pair always matches IsUnitGain,
			// whichever way the flag points.
			this.gainButton.Checked = graphSetting.IsUnitGain;
			this.impedanceButton.Checked = !graphSetting.IsUnitGain;

			GraphSetting.ShowSetting showSetting = graphSetting.getShowSetting();

			this.showFileName.Checked = showSetting.FileName;
			this.showDataTitle.Checked = showSetting.DataTitle;
			this.showDate.Checked = showSetting.Date;
			this.showProductName.Checked = showSetting.ProductName;
			this.showOscAmplitude.Checked = showSetting.OscAmplitude;
			this.showOscDcBias.Checked = showSetting.OscDcBias;
			this.showOscWave.Checked = showSetting.OscWave;
			this.showSweepMax.Checked = showSetting.SweepMaxFrequency;
			this.showSweepMin.Checked = showSetting.SweepMinFrequency;
			this.showSweepResolution.Checked = showSetting.SweepResolution;
			this.showIntegrationPeriod.Checked = showSetting.IntegrationPeriod;
			this.showDelayTime.Checked = showSetting.DelayTime;
			this.showHarmonicAnalysis.Checked = showSetting.HarmonicOrder;
			this.showMeasureMode.Checked = showSetting.MeasureMode;
			this.showAutoIntegration.Checked = showSetting.AutoIntegration;
			this.showAmplitudeCompression.Checked = showSetting.AmplitudeCompression;
			this.showSlowSweep.Checked = showSetting.SlowSweep;

			this.horizontalAxisSettingPanel.Axis = axisSet.Horizontal;
			this.vertical1AxisSettingPanel.Axis = axisSet.Vertical1;
			this.vertical2AxisSettingPanel.Axis = axisSet.Vertical2;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Applies the data panel's operation mode before closing, so the Data property read
		/// afterwards reflects it. The button's DialogResult is OK, so ShowDialog returns OK.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			this.applyOperationMode();

			this.Close();
		}

		/// <summary>
		/// Builds a new GraphSetting from the current controls on every read. The title is trimmed
		/// to a width budget of 60: characters below code 256 count 1 and all others count 2. A
		/// character is kept only while the running total is still at most 60.
		/// </summary>
		public GraphSetting GraphSetting
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				int length = 0;
				foreach(char ch in this.graphTitle.Text.ToCharArray())
				{	
					if(ch<256)
					{
						length++;
					}
					else
					{
						length += 2;
					}

					// Worked example: 59 ASCII characters reach 59; a following wide character
					// makes 61 and is dropped. Any later character is dropped too, because the
					// total only grows.
					if(length<=60)
						sb.Append(ch);
				}
				Color color = this.graphColor.BackColor;
				
				// The casts are exact because the controls have no decimal places and are limited
				// to 1..10000.
				int width = (int)this.graphWidth.Value;
				int height = (int)this.graphHeight.Value;

				FontSetting fontFileName = new FontSetting(this.fontFileNameText.Font,this.fontFileNameText.ForeColor);
				FontSetting fontDataTitle = new FontSetting(this.fontDataTitleText.Font,this.fontDataTitleText.ForeColor);
				FontSetting fontDate = new FontSetting(this.fontDateText.Font,this.fontDateText.ForeColor);
				FontSetting fontTitle = new FontSetting(this.fontTitleText.Font,this.fontTitleText.ForeColor);
				FontSetting fontOther = new FontSetting(this.fontOtherText.Font,this.fontOtherText.ForeColor);

				GraphSetting.ShowSetting showSetting = this.makeShowSettingForGraph();

				bool isGain = this.gainButton.Checked; 

				// The font preview boxes' Font and ForeColor serve as the stored font settings, so
				// whatever the preview shows is what gets saved.
				return new GraphSetting(sb.ToString(),color,width,height,fontFileName,fontDataTitle,fontDate,fontTitle,fontOther,showSetting,isGain);
			}
		}

		/// <summary>
		/// Copies the Item page checkboxes into a new ShowSetting, field for field. This is the
		/// mirror of the loading block in the restoring constructor.
		/// </summary>
		private GraphSetting.ShowSetting makeShowSettingForGraph()
		{
			GraphSetting.ShowSetting graphShowSetting = new GraphSetting.ShowSetting();
			graphShowSetting.FileName = this.showFileName.Checked;
			graphShowSetting.DataTitle = this.showDataTitle.Checked;
			graphShowSetting.Date = this.showDate.Checked;
			graphShowSetting.ProductName = this.showProductName.Checked;
			graphShowSetting.OscAmplitude = this.showOscAmplitude.Checked;
			graphShowSetting.OscDcBias = this.showOscDcBias.Checked;
			graphShowSetting.OscWave = this.showOscWave.Checked;
			graphShowSetting.SweepMaxFrequency = this.showSweepMax.Checked;
			graphShowSetting.SweepMinFrequency = this.showSweepMin.Checked;
			graphShowSetting.SweepResolution = this.showSweepResolution.Checked;
			graphShowSetting.IntegrationPeriod  = this.showIntegrationPeriod.Checked;
			graphShowSetting.DelayTime = this.showDelayTime.Checked;
			graphShowSetting.HarmonicOrder = this.showHarmonicAnalysis.Checked;
			graphShowSetting.MeasureMode = this.showMeasureMode.Checked;
			graphShowSetting.AutoIntegration = this.showAutoIntegration.Checked;
			graphShowSetting.AmplitudeCompression = this.showAmplitudeCompression.Checked;
			graphShowSetting.SlowSweep = this.showSlowSweep.Checked;
			return graphShowSetting;
		}



		public GraphLib.Axis HorizonAxis
		{
			get {return this.horizontalAxisSettingPanel.Axis;}
		}

		public GraphLib.Axis Vertical1Axis
		{
			get {return this.vertical1AxisSettingPanel.Axis;}
		}
		public GraphLib.Axis Vertical2Axis
		{
			get {return this.vertical2AxisSettingPanel.Axis;}
		}

		/// <summary>
		/// Combines the three panels' current axes into a new AxisSet on each read.
		/// </summary>
		public AxisSet AxisSet
		{
			get
			{
				return new AxisSet(this.HorizonAxis,this.Vertical1Axis,this.Vertical2Axis);
			}
		}
		public GraphLib.MeasuredData[] Data
		{
			get { return this.dataSettingPanel.Data;}
		}
	
		/// <summary>
		/// Opens the shared color picker seeded with the current color. The button's own BackColor
		/// holds the chosen background color.
		/// </summary>
		private void graphColor_Click(object sender, System.EventArgs e)
		{
			Color color = Utility.ColorSelectDialog(this.graphColor.BackColor);
			this.graphColor.BackColor = color;
		}

		/// <summary>
		/// The font dialog returns a Hashtable keyed "font" and "color". Both values are written
		/// back to the preview box, which is the only place the choice is kept.
		/// </summary>
		private void fontFileName_Click(object sender, System.EventArgs e)
		{
			Hashtable table = Utility.FontSelectDialog(this.fontFileNameText.Font,
				this.fontFileNameText.ForeColor);
			this.fontFileNameText.Font = (Font)table["font"];
			this.fontFileNameText.ForeColor = (Color)table["color"];
		}

		private void fontDataTitle_Click(object sender, System.EventArgs e)
		{
			Hashtable table = Utility.FontSelectDialog(this.fontDataTitleText.Font,
				this.fontDataTitleText.ForeColor);
			this.fontDataTitleText.Font = (Font)table["font"];
			this.fontDataTitleText.ForeColor = (Color)table["color"];
		}

		private void fontDate_Click(object sender, System.EventArgs e)
		{
			Hashtable table = Utility.FontSelectDialog(this.fontDateText.Font,
				this.fontDateText.ForeColor);
			this.fontDateText.Font = (Font)table["font"];
			this.fontDateText.ForeColor = (Color)table["color"];
		}

		private void fontTitle_Click(object sender, System.EventArgs e)
		{
			Hashtable table = Utility.FontSelectDialog(this.fontTitleText.Font,
				this.fontTitleText.ForeColor);
			this.fontTitleText.Font = (Font)table["font"];
			this.fontTitleText.ForeColor = (Color)table["color"];
		}

		private void fontOther_Click(object sender, System.EventArgs e)
		{
			Hashtable table = Utility.FontSelectDialog(this.fontOtherText.Font,
				this.fontOtherText.ForeColor);
			this.fontOtherText.Font = (Font)table["font"];
			this.fontOtherText.ForeColor = (Color)table["color"];
		}


		/// <summary>
		/// Public so a caller can apply the data panel's operation mode without closing;
		/// okButton_Click also uses it.
		/// </summary>
		public void applyOperationMode()
		{
			this.dataSettingPanel.applyOperationMode();
		}

		/// <summary>
		/// Passes each of the template's three axes to the matching panel.
		/// </summary>
		private void applyTemplate(AxisSet axisSet)
		{
			horizontalAxisSettingPanel.applyTemplate(axisSet.Horizontal);
			vertical1AxisSettingPanel.applyTemplate(axisSet.Vertical1);
			vertical2AxisSettingPanel.applyTemplate(axisSet.Vertical2);
		}

		private void templateCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A negative index means nothing is selected, for example after IndexOf found no
			// match, so there is no item to cast.
			if(this.templateCombo.SelectedIndex<0) return;
			this.applyTemplate((AxisSet)this.templateCombo.SelectedItem);
		}

		/// <summary>
		/// Marks a typed minus sign as handled so it never enters the box; the Minimum of 1 already
		/// rules out negative values.
		/// </summary>
		private void graphHeight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='-')e.Handled = true;
		}

		/// <summary>
		/// Same minus-sign suppression as for the height box.
		/// </summary>
		private void graphWidth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='-')e.Handled = true;
		}
		#region GraphSettingFormInterface Members

		/// <summary>
		/// Explicit interface implementation that forwards to the form's own modal ShowDialog, so
		/// code holding only the interface can still open the dialog and get its result.
		/// </summary>
		DialogResult GraphSettingFormInterface.ShowDialog()
		{
			return this.ShowDialog();
		}

		#endregion
	}
}
