namespace Telvizo.DalteTro.Console
{
	using System;
	using System.Data;
	using System.Data.Odbc;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Reflection;
	using System.ServiceProcess;
	using CrystalDecisions.Shared;
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for frmJMSettingsForm.
	/// </summary>
	public class frmJMSettingsForm : System.Windows.Forms.Form
	{
		private CJMProfilesCollection profiles = new CJMProfilesCollection();
		private CJMSettings jmSettings = new CJMSettings();
		private frmOptionsSMTPSettings smtp = new frmOptionsSMTPSettings();
		private frmOptionsMessageForm message = new frmOptionsMessageForm();
		private string currentProfile = "";
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpAction;
		private System.Windows.Forms.Button cmdSmtp;
		private System.Windows.Forms.Button cmdMessage;
		private System.Windows.Forms.GroupBox gbEmail;
		private System.Windows.Forms.GroupBox gbFile;
		private System.Windows.Forms.RadioButton optEmail;
		private System.Windows.Forms.RadioButton optFile;
		private System.Windows.Forms.Button cmdFile;
		protected System.Windows.Forms.Button cmdPrevious;
		protected System.Windows.Forms.Button cmdNext;
		protected System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dtpTime;
		private System.Windows.Forms.ComboBox cboDataType;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkRun;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown nudUTCOffset;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Timer timer1;
		private int timerCounter;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown nudInterval;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ListBox lbReports;
		private System.Windows.Forms.ColumnHeader Reports;
		private System.Windows.Forms.TabPage tpSchedule;
		private System.Windows.Forms.CheckBox chkMonday;
		private System.Windows.Forms.CheckBox chkSunday;
		private System.Windows.Forms.CheckBox chkSaturday;
		private System.Windows.Forms.CheckBox chkFriday;
		private System.Windows.Forms.CheckBox chkThursday;
		private System.Windows.Forms.CheckBox chkWednesday;
		private System.Windows.Forms.CheckBox chkTuesday;
		private System.Windows.Forms.DateTimePicker dtpMonday;
		private System.Windows.Forms.DateTimePicker dtpFriday;
		private System.Windows.Forms.DateTimePicker dtpSaturday;
		private System.Windows.Forms.DateTimePicker dtpSunday;
		private System.Windows.Forms.DateTimePicker dtpThursday;
		private System.Windows.Forms.DateTimePicker dtpWednesday;
		private System.Windows.Forms.DateTimePicker dtpTuesday;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.ComboBox cboProfiles;
		private object report = null;
		private frmMainForm frmMainForm = null;
		private System.Windows.Forms.Label lblEditProfile;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblCurrentReportName;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.TextBox txtFileLocation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.CheckBox chkReRunMonday;
		private System.Windows.Forms.CheckBox chkReRunFriday;
		private System.Windows.Forms.CheckBox chkReRunSaturday;
		private System.Windows.Forms.CheckBox chkReRunSunday;
		private System.Windows.Forms.CheckBox chkReRunThursday;
		private System.Windows.Forms.CheckBox chkReRunWednesday;
		private System.Windows.Forms.CheckBox chkReRunTuesday;
		public bool isDataChanged = false;
		private System.Windows.Forms.OpenFileDialog dialoguefrmReportFilterForm;
		private System.Windows.Forms.CheckBox chkEmbedded;
		protected System.Windows.Forms.Button cmdSaveAndClose;
		protected System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Panel panelCMDs;
		private System.Windows.Forms.GroupBox gbHintJMInterval;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmJMSettingsForm(frmMainForm main)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			frmMainForm = main;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmJMSettingsForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.gbHintJMInterval = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.nudUTCOffset = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.nudInterval = new System.Windows.Forms.NumericUpDown();
			this.chkRun = new System.Windows.Forms.CheckBox();
			this.cboDataType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dtpTime = new System.Windows.Forms.DateTimePicker();
			this.lbReports = new System.Windows.Forms.ListBox();
			this.tpAction = new System.Windows.Forms.TabPage();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.optFile = new System.Windows.Forms.RadioButton();
			this.optEmail = new System.Windows.Forms.RadioButton();
			this.gbFile = new System.Windows.Forms.GroupBox();
			this.txtFileLocation = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdFile = new System.Windows.Forms.Button();
			this.gbEmail = new System.Windows.Forms.GroupBox();
			this.chkEmbedded = new System.Windows.Forms.CheckBox();
			this.cmdMessage = new System.Windows.Forms.Button();
			this.cmdSmtp = new System.Windows.Forms.Button();
			this.tpSchedule = new System.Windows.Forms.TabPage();
			this.chkReRunTuesday = new System.Windows.Forms.CheckBox();
			this.chkReRunWednesday = new System.Windows.Forms.CheckBox();
			this.chkReRunThursday = new System.Windows.Forms.CheckBox();
			this.chkReRunSunday = new System.Windows.Forms.CheckBox();
			this.chkReRunSaturday = new System.Windows.Forms.CheckBox();
			this.chkReRunFriday = new System.Windows.Forms.CheckBox();
			this.chkReRunMonday = new System.Windows.Forms.CheckBox();
			this.dtpTuesday = new System.Windows.Forms.DateTimePicker();
			this.dtpWednesday = new System.Windows.Forms.DateTimePicker();
			this.dtpThursday = new System.Windows.Forms.DateTimePicker();
			this.dtpSunday = new System.Windows.Forms.DateTimePicker();
			this.dtpSaturday = new System.Windows.Forms.DateTimePicker();
			this.dtpFriday = new System.Windows.Forms.DateTimePicker();
			this.dtpMonday = new System.Windows.Forms.DateTimePicker();
			this.chkTuesday = new System.Windows.Forms.CheckBox();
			this.chkWednesday = new System.Windows.Forms.CheckBox();
			this.chkThursday = new System.Windows.Forms.CheckBox();
			this.chkFriday = new System.Windows.Forms.CheckBox();
			this.chkSaturday = new System.Windows.Forms.CheckBox();
			this.chkSunday = new System.Windows.Forms.CheckBox();
			this.chkMonday = new System.Windows.Forms.CheckBox();
			this.cmdPrevious = new System.Windows.Forms.Button();
			this.cmdNext = new System.Windows.Forms.Button();
			this.cmdSave = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.cboProfiles = new System.Windows.Forms.ComboBox();
			this.cmdSaveAndClose = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.Reports = new System.Windows.Forms.ColumnHeader();
			this.label9 = new System.Windows.Forms.Label();
			this.lblEditProfile = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblCurrentReportName = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.dialoguefrmReportFilterForm = new System.Windows.Forms.OpenFileDialog();
			this.panelCMDs = new System.Windows.Forms.Panel();
			this.tabControl1.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.gbHintJMInterval.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudUTCOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
			this.tpAction.SuspendLayout();
			this.gbFile.SuspendLayout();
			this.gbEmail.SuspendLayout();
			this.tpSchedule.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panelCMDs.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpGeneral);
			this.tabControl1.Controls.Add(this.tpAction);
			this.tabControl1.Controls.Add(this.tpSchedule);
			this.tabControl1.Location = new System.Drawing.Point(280, 104);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(400, 400);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.gbHintJMInterval);
			this.tpGeneral.Controls.Add(this.nudUTCOffset);
			this.tpGeneral.Controls.Add(this.label5);
			this.tpGeneral.Controls.Add(this.label7);
			this.tpGeneral.Controls.Add(this.nudInterval);
			this.tpGeneral.Controls.Add(this.chkRun);
			this.tpGeneral.Controls.Add(this.cboDataType);
			this.tpGeneral.Controls.Add(this.label3);
			this.tpGeneral.Controls.Add(this.label2);
			this.tpGeneral.Controls.Add(this.dtpTime);
			this.tpGeneral.Controls.Add(this.lbReports);
			this.helpProvider1.SetHelpKeyword(this.tpGeneral, "GeneralTab.htm");
			this.helpProvider1.SetHelpNavigator(this.tpGeneral, System.Windows.Forms.HelpNavigator.Topic);
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.helpProvider1.SetShowHelp(this.tpGeneral, true);
			this.tpGeneral.Size = new System.Drawing.Size(392, 374);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			this.tpGeneral.Click += new System.EventHandler(this.tpGeneral_Click);
			// 
			// gbHintJMInterval
			// 
			this.gbHintJMInterval.Controls.Add(this.label4);
			this.gbHintJMInterval.ForeColor = System.Drawing.Color.RoyalBlue;
			this.gbHintJMInterval.Location = new System.Drawing.Point(19, 85);
			this.gbHintJMInterval.Name = "gbHintJMInterval";
			this.gbHintJMInterval.Size = new System.Drawing.Size(212, 69);
			this.gbHintJMInterval.TabIndex = 20;
			this.gbHintJMInterval.TabStop = false;
			this.gbHintJMInterval.Text = "Hint";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label4.Location = new System.Drawing.Point(9, 17);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(157, 39);
			this.label4.TabIndex = 0;
			this.label4.Text = "Job Manager Interval is a global\r\nsetting! Changes here will affect\r\nall others p" +
				"rofiles, too.";
			// 
			// nudUTCOffset
			// 
			this.nudUTCOffset.Location = new System.Drawing.Point(192, 32);
			this.nudUTCOffset.Maximum = new System.Decimal(new int[] {
																		 1000,
																		 0,
																		 0,
																		 0});
			this.nudUTCOffset.Minimum = new System.Decimal(new int[] {
																		 1000,
																		 0,
																		 0,
																		 -2147483648});
			this.nudUTCOffset.Name = "nudUTCOffset";
			this.nudUTCOffset.Size = new System.Drawing.Size(40, 20);
			this.nudUTCOffset.TabIndex = 0;
			this.toolTip1.SetToolTip(this.nudUTCOffset, "The offset in UTC");
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 17);
			this.label5.TabIndex = 8;
			this.label5.Text = "UTC Offset (minutes)";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(168, 17);
			this.label7.TabIndex = 15;
			this.label7.Text = "Job Manager Interval (minutes)";
			// 
			// nudInterval
			// 
			this.nudInterval.Location = new System.Drawing.Point(192, 62);
			this.nudInterval.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.nudInterval.Name = "nudInterval";
			this.nudInterval.Size = new System.Drawing.Size(40, 20);
			this.nudInterval.TabIndex = 1;
			this.toolTip1.SetToolTip(this.nudInterval, "The interval in minutes, after which the Job Manager will check that if there is " +
				"any report that is to be run");
			this.nudInterval.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// chkRun
			// 
			this.chkRun.Checked = true;
			this.chkRun.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRun.Location = new System.Drawing.Point(64, 192);
			this.chkRun.Name = "chkRun";
			this.chkRun.Size = new System.Drawing.Size(312, 24);
			this.chkRun.TabIndex = 3;
			this.chkRun.Text = "Run this report on specified time every day?";
			this.toolTip1.SetToolTip(this.chkRun, "If checked, the report will be generated daily on the specified time");
			this.chkRun.Visible = false;
			// 
			// cboDataType
			// 
			this.cboDataType.Items.AddRange(new object[] {
															 "Word",
															 "Excel",
															 "PDF",
															 "RTF"});
			this.cboDataType.Location = new System.Drawing.Point(200, 224);
			this.cboDataType.Name = "cboDataType";
			this.cboDataType.Size = new System.Drawing.Size(144, 21);
			this.cboDataType.TabIndex = 1;
			this.cboDataType.Text = "Word";
			this.cboDataType.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 224);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 17);
			this.label3.TabIndex = 5;
			this.label3.Text = "Export Report data as";
			this.label3.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 320);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "This report should run every day at";
			this.label2.Visible = false;
			// 
			// dtpTime
			// 
			this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpTime.Location = new System.Drawing.Point(72, 248);
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.ShowUpDown = true;
			this.dtpTime.Size = new System.Drawing.Size(144, 20);
			this.dtpTime.TabIndex = 0;
			this.toolTip1.SetToolTip(this.dtpTime, "The time at which the selected report should run");
			this.dtpTime.Visible = false;
			// 
			// lbReports
			// 
			this.lbReports.Location = new System.Drawing.Point(232, 264);
			this.lbReports.Name = "lbReports";
			this.lbReports.Size = new System.Drawing.Size(120, 95);
			this.lbReports.TabIndex = 19;
			this.lbReports.Visible = false;
			// 
			// tpAction
			// 
			this.tpAction.Controls.Add(this.txtFileName);
			this.tpAction.Controls.Add(this.label6);
			this.tpAction.Controls.Add(this.optFile);
			this.tpAction.Controls.Add(this.optEmail);
			this.tpAction.Controls.Add(this.gbFile);
			this.tpAction.Controls.Add(this.gbEmail);
			this.helpProvider1.SetHelpKeyword(this.tpAction, "ActionTab.htm");
			this.helpProvider1.SetHelpNavigator(this.tpAction, System.Windows.Forms.HelpNavigator.Topic);
			this.tpAction.Location = new System.Drawing.Point(4, 22);
			this.tpAction.Name = "tpAction";
			this.helpProvider1.SetShowHelp(this.tpAction, true);
			this.tpAction.Size = new System.Drawing.Size(392, 374);
			this.tpAction.TabIndex = 1;
			this.tpAction.Text = "Action";
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(88, 16);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(280, 20);
			this.txtFileName.TabIndex = 7;
			this.toolTip1.SetToolTip(this.txtFileName, "The prefix that will be added before the name of the report that will be generate" +
				"d by Job Manager");
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "File Prefix";
			// 
			// optFile
			// 
			this.optFile.Checked = true;
			this.optFile.Location = new System.Drawing.Point(16, 152);
			this.optFile.Name = "optFile";
			this.optFile.Size = new System.Drawing.Size(360, 24);
			this.optFile.TabIndex = 3;
			this.optFile.TabStop = true;
			this.optFile.Text = "Save as file";
			this.toolTip1.SetToolTip(this.optFile, "If selected, the Job Manager will save the files on the local disk");
			// 
			// optEmail
			// 
			this.optEmail.Location = new System.Drawing.Point(16, 48);
			this.optEmail.Name = "optEmail";
			this.optEmail.Size = new System.Drawing.Size(360, 24);
			this.optEmail.TabIndex = 0;
			this.optEmail.Text = "Send as attachment in email";
			this.toolTip1.SetToolTip(this.optEmail, "If selected, Job Manager will send reports in the form of attachment in email");
			// 
			// gbFile
			// 
			this.gbFile.Controls.Add(this.txtFileLocation);
			this.gbFile.Controls.Add(this.label1);
			this.gbFile.Controls.Add(this.cmdFile);
			this.gbFile.Location = new System.Drawing.Point(16, 176);
			this.gbFile.Name = "gbFile";
			this.gbFile.Size = new System.Drawing.Size(368, 80);
			this.gbFile.TabIndex = 1;
			this.gbFile.TabStop = false;
			this.gbFile.Text = "File Settings";
			// 
			// txtFileLocation
			// 
			this.txtFileLocation.Location = new System.Drawing.Point(88, 24);
			this.txtFileLocation.Name = "txtFileLocation";
			this.txtFileLocation.Size = new System.Drawing.Size(272, 20);
			this.txtFileLocation.TabIndex = 9;
			this.toolTip1.SetToolTip(this.txtFileLocation, "The prefix that will be added before the name of the report that will be generate" +
				"d by Job Manager");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "File Location ";
			// 
			// cmdFile
			// 
			this.cmdFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdFile.Location = new System.Drawing.Point(256, 48);
			this.cmdFile.Name = "cmdFile";
			this.cmdFile.Size = new System.Drawing.Size(104, 23);
			this.cmdFile.TabIndex = 4;
			this.cmdFile.Text = "File Settings";
			this.toolTip1.SetToolTip(this.cmdFile, "Opens a dialog box from which the path, where the report should be stored, can be" +
				" selected");
			this.cmdFile.Click += new System.EventHandler(this.cmdFile_Click);
			// 
			// gbEmail
			// 
			this.gbEmail.Controls.Add(this.chkEmbedded);
			this.gbEmail.Controls.Add(this.cmdMessage);
			this.gbEmail.Controls.Add(this.cmdSmtp);
			this.gbEmail.Location = new System.Drawing.Point(16, 72);
			this.gbEmail.Name = "gbEmail";
			this.gbEmail.Size = new System.Drawing.Size(368, 72);
			this.gbEmail.TabIndex = 0;
			this.gbEmail.TabStop = false;
			this.gbEmail.Text = "Email Settings";
			// 
			// chkEmbedded
			// 
			this.chkEmbedded.Location = new System.Drawing.Point(8, 16);
			this.chkEmbedded.Name = "chkEmbedded";
			this.chkEmbedded.Size = new System.Drawing.Size(240, 24);
			this.chkEmbedded.TabIndex = 3;
			this.chkEmbedded.Text = "Embedd Report into the Emailbody";
			// 
			// cmdMessage
			// 
			this.cmdMessage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdMessage.Location = new System.Drawing.Point(256, 40);
			this.cmdMessage.Name = "cmdMessage";
			this.cmdMessage.Size = new System.Drawing.Size(104, 23);
			this.cmdMessage.TabIndex = 2;
			this.cmdMessage.Text = "Message Settings";
			this.toolTip1.SetToolTip(this.cmdMessage, "Opens a dialog box in which Message Settings can be set");
			this.cmdMessage.Click += new System.EventHandler(this.cmdMessage_Click);
			// 
			// cmdSmtp
			// 
			this.cmdSmtp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdSmtp.Location = new System.Drawing.Point(256, 16);
			this.cmdSmtp.Name = "cmdSmtp";
			this.cmdSmtp.Size = new System.Drawing.Size(104, 23);
			this.cmdSmtp.TabIndex = 1;
			this.cmdSmtp.Text = "SMTP Settings";
			this.toolTip1.SetToolTip(this.cmdSmtp, "Opens a dialog box in which SMTP settings can be set");
			this.cmdSmtp.Click += new System.EventHandler(this.cmdSmtp_Click);
			// 
			// tpSchedule
			// 
			this.tpSchedule.Controls.Add(this.chkReRunTuesday);
			this.tpSchedule.Controls.Add(this.chkReRunWednesday);
			this.tpSchedule.Controls.Add(this.chkReRunThursday);
			this.tpSchedule.Controls.Add(this.chkReRunSunday);
			this.tpSchedule.Controls.Add(this.chkReRunSaturday);
			this.tpSchedule.Controls.Add(this.chkReRunFriday);
			this.tpSchedule.Controls.Add(this.chkReRunMonday);
			this.tpSchedule.Controls.Add(this.dtpTuesday);
			this.tpSchedule.Controls.Add(this.dtpWednesday);
			this.tpSchedule.Controls.Add(this.dtpThursday);
			this.tpSchedule.Controls.Add(this.dtpSunday);
			this.tpSchedule.Controls.Add(this.dtpSaturday);
			this.tpSchedule.Controls.Add(this.dtpFriday);
			this.tpSchedule.Controls.Add(this.dtpMonday);
			this.tpSchedule.Controls.Add(this.chkTuesday);
			this.tpSchedule.Controls.Add(this.chkWednesday);
			this.tpSchedule.Controls.Add(this.chkThursday);
			this.tpSchedule.Controls.Add(this.chkFriday);
			this.tpSchedule.Controls.Add(this.chkSaturday);
			this.tpSchedule.Controls.Add(this.chkSunday);
			this.tpSchedule.Controls.Add(this.chkMonday);
			this.helpProvider1.SetHelpKeyword(this.tpSchedule, "Schedule.htm");
			this.helpProvider1.SetHelpNavigator(this.tpSchedule, System.Windows.Forms.HelpNavigator.Topic);
			this.tpSchedule.Location = new System.Drawing.Point(4, 22);
			this.tpSchedule.Name = "tpSchedule";
			this.helpProvider1.SetShowHelp(this.tpSchedule, true);
			this.tpSchedule.Size = new System.Drawing.Size(392, 374);
			this.tpSchedule.TabIndex = 4;
			this.tpSchedule.Text = "Schedule";
			// 
			// chkReRunTuesday
			// 
			this.chkReRunTuesday.Location = new System.Drawing.Point(200, 80);
			this.chkReRunTuesday.Name = "chkReRunTuesday";
			this.chkReRunTuesday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunTuesday.TabIndex = 28;
			this.chkReRunTuesday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunTuesday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunWednesday
			// 
			this.chkReRunWednesday.Location = new System.Drawing.Point(200, 112);
			this.chkReRunWednesday.Name = "chkReRunWednesday";
			this.chkReRunWednesday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunWednesday.TabIndex = 27;
			this.chkReRunWednesday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunWednesday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunThursday
			// 
			this.chkReRunThursday.Location = new System.Drawing.Point(200, 144);
			this.chkReRunThursday.Name = "chkReRunThursday";
			this.chkReRunThursday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunThursday.TabIndex = 26;
			this.chkReRunThursday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunThursday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunSunday
			// 
			this.chkReRunSunday.Location = new System.Drawing.Point(200, 240);
			this.chkReRunSunday.Name = "chkReRunSunday";
			this.chkReRunSunday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunSunday.TabIndex = 25;
			this.chkReRunSunday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunSunday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunSaturday
			// 
			this.chkReRunSaturday.Location = new System.Drawing.Point(200, 208);
			this.chkReRunSaturday.Name = "chkReRunSaturday";
			this.chkReRunSaturday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunSaturday.TabIndex = 24;
			this.chkReRunSaturday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunSaturday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunFriday
			// 
			this.chkReRunFriday.Location = new System.Drawing.Point(200, 176);
			this.chkReRunFriday.Name = "chkReRunFriday";
			this.chkReRunFriday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunFriday.TabIndex = 23;
			this.chkReRunFriday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunFriday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// chkReRunMonday
			// 
			this.chkReRunMonday.Location = new System.Drawing.Point(200, 48);
			this.chkReRunMonday.Name = "chkReRunMonday";
			this.chkReRunMonday.Size = new System.Drawing.Size(192, 24);
			this.chkReRunMonday.TabIndex = 21;
			this.chkReRunMonday.Text = "Re-run  when JM starts next time";
			this.toolTip1.SetToolTip(this.chkReRunMonday, "If checked, the report will be generated for that day even if it has been generat" +
				"ed before.");
			// 
			// dtpTuesday
			// 
			this.dtpTuesday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpTuesday.Location = new System.Drawing.Point(96, 80);
			this.dtpTuesday.Name = "dtpTuesday";
			this.dtpTuesday.ShowUpDown = true;
			this.dtpTuesday.Size = new System.Drawing.Size(96, 20);
			this.dtpTuesday.TabIndex = 5;
			this.toolTip1.SetToolTip(this.dtpTuesday, "The time at which the selected report should run on tuesday");
			this.dtpTuesday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpWednesday
			// 
			this.dtpWednesday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpWednesday.Location = new System.Drawing.Point(96, 112);
			this.dtpWednesday.Name = "dtpWednesday";
			this.dtpWednesday.ShowUpDown = true;
			this.dtpWednesday.Size = new System.Drawing.Size(96, 20);
			this.dtpWednesday.TabIndex = 7;
			this.toolTip1.SetToolTip(this.dtpWednesday, "The time at which the selected report should run on wednesday");
			this.dtpWednesday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpThursday
			// 
			this.dtpThursday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpThursday.Location = new System.Drawing.Point(96, 144);
			this.dtpThursday.Name = "dtpThursday";
			this.dtpThursday.ShowUpDown = true;
			this.dtpThursday.Size = new System.Drawing.Size(96, 20);
			this.dtpThursday.TabIndex = 9;
			this.toolTip1.SetToolTip(this.dtpThursday, "The time at which the selected report should run on thursday");
			this.dtpThursday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpSunday
			// 
			this.dtpSunday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpSunday.Location = new System.Drawing.Point(96, 240);
			this.dtpSunday.Name = "dtpSunday";
			this.dtpSunday.ShowUpDown = true;
			this.dtpSunday.Size = new System.Drawing.Size(96, 20);
			this.dtpSunday.TabIndex = 15;
			this.toolTip1.SetToolTip(this.dtpSunday, "The time at which the selected report should run on sunday");
			this.dtpSunday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpSaturday
			// 
			this.dtpSaturday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpSaturday.Location = new System.Drawing.Point(96, 208);
			this.dtpSaturday.Name = "dtpSaturday";
			this.dtpSaturday.ShowUpDown = true;
			this.dtpSaturday.Size = new System.Drawing.Size(96, 20);
			this.dtpSaturday.TabIndex = 13;
			this.toolTip1.SetToolTip(this.dtpSaturday, "The time at which the selected report should run on saturday");
			this.dtpSaturday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpFriday
			// 
			this.dtpFriday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpFriday.Location = new System.Drawing.Point(96, 176);
			this.dtpFriday.Name = "dtpFriday";
			this.dtpFriday.ShowUpDown = true;
			this.dtpFriday.Size = new System.Drawing.Size(96, 20);
			this.dtpFriday.TabIndex = 11;
			this.toolTip1.SetToolTip(this.dtpFriday, "The time at which the selected report should run on friday");
			this.dtpFriday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// dtpMonday
			// 
			this.dtpMonday.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpMonday.Location = new System.Drawing.Point(96, 48);
			this.dtpMonday.Name = "dtpMonday";
			this.dtpMonday.ShowUpDown = true;
			this.dtpMonday.Size = new System.Drawing.Size(96, 20);
			this.dtpMonday.TabIndex = 3;
			this.toolTip1.SetToolTip(this.dtpMonday, "The time at which the selected report should run on monday");
			this.dtpMonday.Value = new System.DateTime(2004, 3, 11, 0, 0, 0, 0);
			// 
			// chkTuesday
			// 
			this.chkTuesday.Location = new System.Drawing.Point(8, 80);
			this.chkTuesday.Name = "chkTuesday";
			this.chkTuesday.Size = new System.Drawing.Size(88, 24);
			this.chkTuesday.TabIndex = 4;
			this.chkTuesday.Text = "Tuesday";
			this.toolTip1.SetToolTip(this.chkTuesday, "If checked, the report will be generated on every tuesday at the specified time");
			// 
			// chkWednesday
			// 
			this.chkWednesday.Location = new System.Drawing.Point(8, 112);
			this.chkWednesday.Name = "chkWednesday";
			this.chkWednesday.Size = new System.Drawing.Size(88, 24);
			this.chkWednesday.TabIndex = 6;
			this.chkWednesday.Text = "Wednesday";
			this.toolTip1.SetToolTip(this.chkWednesday, "If checked, the report will be generated on every wednesday at the specified time" +
				"");
			// 
			// chkThursday
			// 
			this.chkThursday.Location = new System.Drawing.Point(8, 144);
			this.chkThursday.Name = "chkThursday";
			this.chkThursday.Size = new System.Drawing.Size(88, 24);
			this.chkThursday.TabIndex = 8;
			this.chkThursday.Text = "Thursday";
			this.toolTip1.SetToolTip(this.chkThursday, "If checked, the report will be generated on every thursday at the specified time");
			// 
			// chkFriday
			// 
			this.chkFriday.Location = new System.Drawing.Point(8, 176);
			this.chkFriday.Name = "chkFriday";
			this.chkFriday.Size = new System.Drawing.Size(88, 24);
			this.chkFriday.TabIndex = 10;
			this.chkFriday.Text = "Friday";
			this.toolTip1.SetToolTip(this.chkFriday, "If checked, the report will be generated on every friday at the specified time");
			// 
			// chkSaturday
			// 
			this.chkSaturday.Location = new System.Drawing.Point(8, 208);
			this.chkSaturday.Name = "chkSaturday";
			this.chkSaturday.Size = new System.Drawing.Size(88, 24);
			this.chkSaturday.TabIndex = 12;
			this.chkSaturday.Text = "Saturday";
			this.toolTip1.SetToolTip(this.chkSaturday, "If checked, the report will be generated on every saturday at the specified time" +
				"");
			// 
			// chkSunday
			// 
			this.chkSunday.Location = new System.Drawing.Point(8, 240);
			this.chkSunday.Name = "chkSunday";
			this.chkSunday.Size = new System.Drawing.Size(88, 24);
			this.chkSunday.TabIndex = 14;
			this.chkSunday.Text = "Sunday";
			this.toolTip1.SetToolTip(this.chkSunday, "If checked, the report will be generated on every sunday at the specified time");
			// 
			// chkMonday
			// 
			this.chkMonday.Location = new System.Drawing.Point(8, 48);
			this.chkMonday.Name = "chkMonday";
			this.chkMonday.Size = new System.Drawing.Size(88, 24);
			this.chkMonday.TabIndex = 2;
			this.chkMonday.Text = "Monday";
			this.toolTip1.SetToolTip(this.chkMonday, "If checked, the report will be generated on every monday at the specified time");
			// 
			// cmdPrevious
			// 
			this.cmdPrevious.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdPrevious.Image = ((System.Drawing.Image)(resources.GetObject("cmdPrevious.Image")));
			this.cmdPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdPrevious.Location = new System.Drawing.Point(131, 7);
			this.cmdPrevious.Name = "cmdPrevious";
			this.cmdPrevious.Size = new System.Drawing.Size(75, 23);
			this.cmdPrevious.TabIndex = 6;
			this.cmdPrevious.Text = " &Back";
			this.toolTip1.SetToolTip(this.cmdPrevious, "Takes you to the previous tab");
			this.cmdPrevious.Click += new System.EventHandler(this.cmdPrevious_Click);
			// 
			// cmdNext
			// 
			this.cmdNext.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdNext.Image = ((System.Drawing.Image)(resources.GetObject("cmdNext.Image")));
			this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdNext.Location = new System.Drawing.Point(207, 7);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(75, 23);
			this.cmdNext.TabIndex = 7;
			this.cmdNext.Text = "&Next";
			this.toolTip1.SetToolTip(this.cmdNext, "Takes you to the next tab");
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdSave
			// 
			this.cmdSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cmdSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdSave.Image")));
			this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSave.Location = new System.Drawing.Point(283, 7);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(75, 23);
			this.cmdSave.TabIndex = 8;
			this.cmdSave.Text = "&Save";
			this.toolTip1.SetToolTip(this.cmdSave, "Saves the settings permanently");
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click_1);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(424, 24);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(72, 16);
			this.linkLabel1.TabIndex = 21;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Edit Profiles";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.linkLabel1, "Opens up a dialog box, in which you can create, update or delete profiles");
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked_1);
			// 
			// cboProfiles
			// 
			this.cboProfiles.Location = new System.Drawing.Point(240, 24);
			this.cboProfiles.Name = "cboProfiles";
			this.cboProfiles.Size = new System.Drawing.Size(184, 21);
			this.cboProfiles.TabIndex = 20;
			this.cboProfiles.Text = "Edit Profiles";
			this.toolTip1.SetToolTip(this.cboProfiles, "Displays available profiles");
			// 
			// cmdSaveAndClose
			// 
			this.cmdSaveAndClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdSaveAndClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdSaveAndClose.Image")));
			this.cmdSaveAndClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSaveAndClose.Location = new System.Drawing.Point(359, 7);
			this.cmdSaveAndClose.Name = "cmdSaveAndClose";
			this.cmdSaveAndClose.Size = new System.Drawing.Size(119, 23);
			this.cmdSaveAndClose.TabIndex = 9;
			this.cmdSaveAndClose.Text = "     Save &and Close";
			this.toolTip1.SetToolTip(this.cmdSaveAndClose, "Save settings and close this form");
			this.cmdSaveAndClose.Click += new System.EventHandler(this.cmdSaveAndClose_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
			this.cmdClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdClose.Location = new System.Drawing.Point(479, 7);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(75, 23);
			this.cmdClose.TabIndex = 10;
			this.cmdClose.Text = "&Close";
			this.toolTip1.SetToolTip(this.cmdClose, "Close this form without saving changes");
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.Reports});
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(8, 112);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(264, 392);
			this.listView1.TabIndex = 18;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// Reports
			// 
			this.Reports.Text = "List of Available Reports";
			this.Reports.Width = 260;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(136, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 18);
			this.label9.TabIndex = 22;
			this.label9.Text = "Selected Profile";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblEditProfile
			// 
			this.lblEditProfile.Location = new System.Drawing.Point(136, 0);
			this.lblEditProfile.Name = "lblEditProfile";
			this.lblEditProfile.Size = new System.Drawing.Size(352, 16);
			this.lblEditProfile.TabIndex = 19;
			this.lblEditProfile.Text = "All settings will be applied to the selected profile";
			this.lblEditProfile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Controls.Add(this.linkLabel1);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.cboProfiles);
			this.groupBox2.Controls.Add(this.lblEditProfile);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(672, 56);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			// 
			// lblCurrentReportName
			// 
			this.lblCurrentReportName.Location = new System.Drawing.Point(16, 72);
			this.lblCurrentReportName.Name = "lblCurrentReportName";
			this.lblCurrentReportName.Size = new System.Drawing.Size(656, 23);
			this.lblCurrentReportName.TabIndex = 24;
			this.lblCurrentReportName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// panelCMDs
			// 
			this.panelCMDs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panelCMDs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelCMDs.Controls.Add(this.cmdClose);
			this.panelCMDs.Controls.Add(this.cmdSaveAndClose);
			this.panelCMDs.Controls.Add(this.cmdPrevious);
			this.panelCMDs.Controls.Add(this.cmdNext);
			this.panelCMDs.Controls.Add(this.cmdSave);
			this.panelCMDs.Location = new System.Drawing.Point(12, 510);
			this.panelCMDs.Name = "panelCMDs";
			this.panelCMDs.Size = new System.Drawing.Size(564, 37);
			this.panelCMDs.TabIndex = 27;
			// 
			// frmJMSettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(690, 551);
			this.Controls.Add(this.lblCurrentReportName);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panelCMDs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "JobManager(JM).htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmJMSettingsForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Job Manager Settings Form";
			this.Load += new System.EventHandler(this.frmJMSettingsForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.gbHintJMInterval.ResumeLayout(false);
			this.gbHintJMInterval.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudUTCOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
			this.tpAction.ResumeLayout(false);
			this.tpAction.PerformLayout();
			this.gbFile.ResumeLayout(false);
			this.gbFile.PerformLayout();
			this.gbEmail.ResumeLayout(false);
			this.tpSchedule.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panelCMDs.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Changes from the tutorial

		/// <summary>
		/// handles the click event generate by the next button.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			int index = this.tabControl1.SelectedIndex;
			if(index < this.tabControl1.TabCount)
			{
				this.tabControl1.SelectedIndex += 1;
			}
		}


		/// <summary>
		/// Handles the click event generated by the previous button.
		/// </summary>
		private void cmdPrevious_Click(object sender, System.EventArgs e)
		{
			int index = this.tabControl1.SelectedIndex;
			// Stops at the first tab. Going back from index 0 does nothing.
			if(index > 0)
			{
				this.tabControl1.SelectedIndex -= 1;
			}
		}

		/// <summary>
		/// handles the checkedchanged event generated by the optEmail radio button and optFile radio button.
		/// enables/disables gbEmail and gbFile.
		/// </summary>
		private void optEmail_CheckedChanged(object sender, System.EventArgs e)
		{
			// Exactly one delivery group is enabled, matching the checked radio button. This
			// handler is bound to both buttons, so it runs twice per switch.
			if(optEmail.Checked == true)
			{
				this.gbEmail.Enabled = true;
				this.gbFile.Enabled = false;
			}
			else if(optFile.Checked == true)
			{
				this.gbEmail.Enabled = false;
				this.gbFile.Enabled = true;
			}
			// Any change of delivery kind counts as unsaved data.
			isDataChanged = true;
		}

		/// <summary>
		/// clears the combobox and fills it with the profile names.
		/// </summary>
		private void fillProfileCombo()
		{
			// The combo is emptied first so repeated calls do not duplicate names.
			cboProfiles.Items.Clear();
			foreach(CJMProfile p in profiles.GetValueList())
			{
				cboProfiles.Items.Add(p.Name);
			}
		}

		/// <summary>
		/// updates the JMSettings table to prefix every name with 'Default_', unless
		/// any of the names already contains '_'.
		/// </summary>
		private void updateJMSettingsTable()
		{
			ArrayList oldProfiles = new ArrayList();
			CDatabaseQuery query = new CDatabaseQuery(CMWGlobals.ConnectionString);
			string sqlStr = "Select distinct name from JMSettings";
			OdbcDataReader reader = null;
			try
			{
				reader = query.executeSelectQuery(sqlStr);
				string profileName = "";
				while(reader.Read())
				{
					profileName = reader.GetString(reader.GetOrdinal("Name"));
					// A single stored name containing '_' ends the method before any update runs.
					// Updates only start after every name has been read, so the rename is
					// all-or-nothing. Once it has run, every name contains '_', so later calls
					// change nothing.
					if(profileName.IndexOf("_") != -1)
					{
						// Returning inside try still runs finally, so the reader is closed.
						return;
					}
					oldProfiles.Add(profileName);
				}
				for(int i=0;i<oldProfiles.Count;i++)
				{
					// Quotes are doubled for the SQL literal. For example, O'Hara becomes
					// 'O''Hara', and a name Nightly is renamed to Default_Nightly.
					string profile = oldProfiles[i].ToString().Replace("'", "''");
					sqlStr = "update JMSettings set Name = 'Default_"+profile+"' where Name = '"+profile+"'";
					query = new CDatabaseQuery(CMWGlobals.ConnectionString);
					query.executeNonSelectQuery(sqlStr);
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
				reader = null;
				query = null;
			}
		}
		/// <summary>
		/// determines if the report is a log file report or not.
		/// </summary>
		/// <param name="reportName"></param>
		/// <returns></returns>
		private bool isLogFileReport(string reportName)
		{
			bool result = false;
			try
			{
				Assembly SampleAssembly;
				// The type name is the file name with ".dll" removed, so the class must have that
				// full name. Any failure returns false.
				SampleAssembly = Assembly.LoadFrom(CStaticHelpers.ReportsPath + @"\" + reportName);
				string z = reportName.Replace(".dll", "");
				Type myType = SampleAssembly.GetType(z);
				object myConsumer = Activator.CreateInstance(myType);
				PropertyInfo myPropInfo = myType.GetProperty("LogFileReport");
				result = bool.Parse(myPropInfo.GetValue(myConsumer, null).ToString());
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
			return result;
		}

		/// <summary>
		/// returns the report type - whether Security - windows or PIX Firewall or Bonus.
		/// </summary>
		/// <param name="reportName"></param>
		/// <returns></returns>
		private string getRportType(string reportName)
		{
			string result="";
			try
			{
				Assembly SampleAssembly;
				SampleAssembly = Assembly.LoadFrom(CStaticHelpers.ReportsPath + @"\" + reportName);
				string z = reportName.Replace(".dll", "");
				Type myType = SampleAssembly.GetType(z);
				object myConsumer = Activator.CreateInstance(myType);
				PropertyInfo myPropInfo = myType.GetProperty("ReportType");
				result = myPropInfo.GetValue(myConsumer, null).ToString();
			}
			catch(Exception excp)
			{
				// On failure this returns "", and fillList then leaves the default back colour.
				CStaticHelpers.HandleException(excp, false);
			}
			return result;
		}

		/// <summary>
		/// fills the listview with the saved reports of all templates.
		/// </summary>
		private void fillList(ListView listView, CReportsTemplateCollection templates)
		{
			SortedList items = new SortedList();
			ArrayList winItems = new ArrayList();
			ArrayList pixItems = new ArrayList();
			ArrayList dllItems = new ArrayList();
			ArrayList bonusItems = new ArrayList();
			items.Add("WindowsReports", winItems);
			items.Add("PixReports", pixItems);
			items.Add("BonusReports", bonusItems);
			if(this.listView1 == null)
			{
				this.listView1 = listView1;
			}
			try
			{
				string reportType = "";
				this.listView1.BeginUpdate();
				ListViewItem item;
				foreach(CReportsTemplate template in templates.GetValueList())
				{
					// Every item added below is tagged with a CReportsSaved, which is what the
					// handlers cast Tag to.
					reportType = getRportType(template.Path);
					foreach (CReportsSaved child in template.SavedReports)
					{
						item = new ListViewItem();
						item.Text = "   "+child.FilterTitle;
						// An unrecognised report type keeps the list's default colour.
						switch(reportType)
						{
							case "Windows":
								item.BackColor = Color.FromArgb(207, 212, 252);
								break;
							case "PIX":
								item.BackColor = Color.FromArgb(207, 229, 252);
								break;
							case "Bonus":
								item.BackColor = Color.FromArgb(197, 230, 233);
								break;
							case "Generic":
								item.BackColor = Color.FromArgb(241, 218, 233);
								break;
						}
						item.Tag = child;
						this.listView1.Items.Add(item);
					}
				}
				this.listView1.EndUpdate();
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}
		/// <summary>
		/// fill list of dll reports.
		/// </summary>
		/// <param name="lbReports"></param>
		private void fillDllReports(ListBox lbReports)
		{
			DirectoryInfo di = new DirectoryInfo(CStaticHelpers.ReportsPath);
			FileInfo[] dllReports = di.GetFiles("*.dll");
			object myConsumer = null;
			Type myType = null;
			Assembly SampleAssembly = null;
			string fileName = "";
			string nameWithoutDll = "";
			// The try encloses the whole loop, so one report that fails to load stops the
			// remaining files.
			try
			{
				string title = "";
				foreach(FileInfo fi in dllReports)
				{
					CReportsTemplate newReport = new CReportsTemplate();
					fileName=fi.Name;
					nameWithoutDll = fileName.Replace(".dll", "");
					// The comparison is case-insensitive. This report is left out for the MYSQL
					// and JET providers.
					if(nameWithoutDll.ToLower().Equals("logonlogoff") && (CMWGlobals.Provider == "MYSQL" || CMWGlobals.Provider == "JET"))
					{
						continue;
					}
					SampleAssembly = Assembly.LoadFrom(CStaticHelpers.ReportsPath + fileName);
					myType = SampleAssembly.GetType(nameWithoutDll);
					myConsumer = Activator.CreateInstance(myType);
					PropertyInfo myPropInfo = myType.GetProperty("Title");
					title = myPropInfo.GetValue(myConsumer, null).ToString();
					ReportDetails details = new  ReportDetails();
					details.name = title;
					details.dllFileName = fi.Name;
					details.reportType = ReportType.DllReport;
					this.lbReports.Items.Add(details);
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// fill report in listbox.
		/// </summary>
		private void fillReportsList()
		{
			try
			{
				this.lbReports.Items.Clear();
				DirectoryInfo di = new DirectoryInfo(getReportsFolderPath());
				FileInfo[] rptReports = di.GetFiles("*.rpt");
				string name = "";
				ReportDetails details;
				int index;
				foreach(FileInfo fi in rptReports)
				{
					name = fi.Name;
					// The name is cut at the first dot. For example, a.b.rpt gives "a".
					index = name.IndexOf(".");
					name = name.Substring(0,index);
					details = new  ReportDetails();
					details.name = name;
					details.reportType = ReportType.CrystalReport;
					this.lbReports.Items.Add(details);
				}
				fillDllReports(lbReports);
				// The first report is selected only when the list is not empty, because
				// SelectedIndex = 0 throws on an empty list.
				if(this.lbReports.Items.Count != (decimal)0)
				{
					this.lbReports.SelectedIndex = 0;
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}


		/// <summary>
		/// handles the load event generated by the form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmJMSettingsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Keeps the selected report highlighted while focus is on the tabs.
				this.listView1.HideSelection = false;
				frmMainForm parent = (frmMainForm)this.Tag;

				CReportsTemplateCollection templates = new CReportsTemplateCollection();
				templates.loadAll();
				fillList(this.listView1, templates);
				CStaticHelpers.setToolTipForNumericUpDownControl(this.nudInterval, this.toolTip1, "The interval in minutes, after which the Job Manager will check that if there is any report that is to be run");
				CStaticHelpers.setToolTipForNumericUpDownControl(this.nudUTCOffset, this.toolTip1, "The offset in UTC");
				// The form accepts 1..100 here. A stored interval outside that range throws, and
				// the catch skips the rest of loading.
				this.nudInterval.Value = decimal.Parse(CMWGlobals.JMInterval.ToString());
				// This matches the designer default, where the file option is checked and only the
				// file group is usable.
				this.gbEmail.Enabled = false;

				jmSettings.ConnectionString = CMWGlobals.ConnectionString;
				// This runs before jmSettings.read() so the in-memory keys are loaded already in
				// the profile_source form that every lookup builds.
				updateJMSettingsTable();
				jmSettings.read();
				resetValues();

				if(listView1.Items.Count == 0)
				{
					DialogResult res = MessageBox.Show("There are no configured reports available. Please open the Report Manager\r\nand configure your custom report.\r\n\r\nSwitch to Report Manager now?", "No configured reports ...", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if(res == DialogResult.Yes)
					{
						// This uses the main form passed to the constructor, so that reference
						// must not be null.
						frmMainForm.handleReports(null);
						Close();
					}
					// Both answers return before profiles are loaded and handlers are registered.
					return;
				}
				this.listView1.Items[0].Selected = true;
				ListViewItem firstItem = this.listView1.Items[0];
				this.lblCurrentReportName.Text = "Currently Selected Report = "+firstItem.Text;
				if(firstItem == null) return;
				string rptFilePath = "";
				report = firstItem.Tag;

				if(report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) report;
					rptFilePath = template.Path;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) report;
					rptFilePath = savedReport.ParentTemplate.Path;
				}
				int index = rptFilePath.LastIndexOf(@"\");
				rptFilePath = rptFilePath.Substring(index+1);

				profiles.fill();
				if(profiles.Count == 0)
				{
					// A profile is guaranteed here because setting SelectedIndex = 0 below throws
					// on an empty combo.
					CJMProfile myProfile = new CJMProfile("Default", "Default");
					myProfile.insert();
					profiles.refresh();
				}

				fillProfileCombo();

				this.cboProfiles.SelectedIndex = 0;
				currentProfile = this.cboProfiles.Text;
				// The form is filled from the keys of the selected profile.
				fillFormDetails();

				// Handlers are registered last. Otherwise the control changes made during load
				// would mark isDataChanged, and the profile selection above would raise
				// cboProfiles_SelectedIndexChanged and save an empty form.
				registerEventHandlers();
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// gets the path of the reports folder on the user's machine.
		/// </summary>
		/// <returns></returns>
		private string getReportsFolderPath()
		{
			string startupPath = "";
			// The reports folder is Reports under the startup folder.
			startupPath = CStaticHelpers.StartupFolder +@"\Reports";
			return startupPath;
		}
		/// <summary>
		/// handles the click event generated by the smtp button.
		/// </summary>
		private void cmdSmtp_Click(object sender, System.EventArgs e)
		{
			try
			{
				string source = "";
				if(report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) report;
					source = template.ReportHeading;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) report;
					source = savedReport.ParentTemplate.ReportHeading+" "+savedReport.FilterTitle;
				}
				string profile = currentProfile;
				if(profile.Trim().Length == 0)
				{
					profile = "Default";
				}
				string baseStr = profile+"_"+source;
				string key = "";
				key = baseStr+"-serverName";
				if(jmSettings.ContainsKey(key))
				{
					smtp.ServerName = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				smtp.Tag = this;
				// The settings are copied into jmSettings only on OK. They reach the database on
				// the next Save.
				DialogResult result = smtp.ShowDialog();
				if(result == DialogResult.OK)
				{
					saveReportSettings();
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// handles the click event generated by the message button.
		/// </summary>
		private void cmdMessage_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A fresh form starts empty, so only keys stored for this profile and report are
				// loaded into it. Any Cancel-less result saves.
				message = new frmOptionsMessageForm();
				string source = "";
				if(report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) report;
					source = template.ReportHeading;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) report;
					source = savedReport.ParentTemplate.ReportHeading+" "+savedReport.FilterTitle;
				}
				string profile = currentProfile;
				if(profile.Trim().Length == 0)
				{
					profile = "Default";
				}
				string baseStr = profile+"_"+source;
				string key = "";
				key = baseStr+"-to";
				if(jmSettings.ContainsKey(key))
				{
					message.To = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				key = baseStr+"-from";
				if(jmSettings.ContainsKey(key))
				{
					message.From = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				key = baseStr+"-cc";
				if(jmSettings.ContainsKey(key))
				{
					message.CC = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				key = baseStr+"-bcc";
				if(jmSettings.ContainsKey(key))
				{
					message.BCC = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				key = baseStr+"-subject";
				if(jmSettings.ContainsKey(key))
				{
					message.Subject = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				key = baseStr+"-message";
				if(jmSettings.ContainsKey(key))
				{
					message.Message = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
				}
				message.Tag = this;
				DialogResult result = message.ShowDialog();
				if(result != DialogResult.Cancel)
				{
					saveReportSettings();
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}
		/// <summary>
		/// handles the click event generate by the file button.
		/// </summary>
		private void cmdFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				string source = "";
				if(report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) report;
					source = template.ReportHeading;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) report;
					source = savedReport.FilterTitle;
				}
				string profile = currentProfile;
				if(profile.Trim().Length == 0)
				{
					profile = "Default";
				}
				string baseStr = profile+"_"+source;
				string key = "";
				key = baseStr+"-fileLocation";
				// Collapses MySQL-doubled backslashes so the folder dialog gets a usable path.
				string selectedPath = txtFileLocation.Text.Replace(@"\\", @"\");
				this.folderBrowserDialog1.SelectedPath = selectedPath;
				DialogResult result = folderBrowserDialog1.ShowDialog();
				if(result == DialogResult.OK)
				{
					txtFileLocation.Text = folderBrowserDialog1.SelectedPath;
					saveReportSettings();
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// formats the date time as per the required specification.
		/// </summary>
		/// <param name="dt1"></param>
		/// <returns></returns>
		private string formatDate(DateTime dt1)
		{
			string data = "";
			// 24-hour, 14 characters. For example, 11 March 2004 07:30:00 gives "20040311073000".
			// fillDateTimePicker reads the same positions back.
			data = dt1.ToString("yyyyMMddHHmmss");
			return data;
		}

		/// <summary>
		/// saves report setting in the memory temporarily till save button is clicked.
		/// </summary>
		private void saveReportSettings()
		{
			try
			{
				bool isSqlM = false;
				// This local shadows the report field. It stays null for a template, so the
				// saved-report-only keys below are skipped for templates.
				CReportsSaved report = null;
				if(this.report == null)
				{
					// With no report selected yet, nothing is stored.
					return;
				}
				string source = "";
				string reportPath = "";
				if(this.report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) this.report;
					source = template.ReportHeading;
					reportPath = template.Path;
				}
				else
				{
					report = (CReportsSaved) this.report;
					source = report.ParentTemplate.ReportHeading+" "+report.FilterTitle;
					reportPath = report.ParentTemplate.Path;
					isSqlM = true;
				}
				// Only the file name is kept. For example, C:\App\Reports\Sec.dll gives Sec.dll.
				// With no backslash, LastIndexOf returns -1 and the whole path is kept.
				int index = reportPath.LastIndexOf(@"\");
				reportPath = reportPath.Substring(index+1);
				// An empty heading means no keys are written, because the keys would have no
				// source part.
				if(source.Trim().Length == 0)
				{
					return;
				}
				string profile = this.currentProfile;
				if(profile.Trim().Length == 0)
				{
					profile = "Default";
				}
				// Every setting key is profile + "_" + source + "-" + suffix. For example, profile
				// Default with saved report heading Security and filter Daily gives
				// "Default_Security Daily-mondayTime". The same string must be built on the read
				// side in fillFormDetails.
				string baseStr = profile+"_"+source;
				string key = "";
				object obj = "";
				switch(baseStr)
				{
					case null:
						break;
					default:
						if(isSqlM == true)
						{
							key = baseStr+"-id";
							obj = report.ID.ToString();
							jmSettings.Add(key,obj);

							if(report.SQLDbString != null && report.SQLDbString.Trim().Length != 0)
							{
								key = baseStr+"-whereClause";
								obj = report.SQLDbString;
								jmSettings.Add(key, obj);
							}
							if(report.SQLString != null && report.SQLString.Trim().Length != 0)
							{
								key = baseStr+"-whereClauseForHeader";
								obj = report.SQLString;
								jmSettings.Add(key, obj);
							}
							//Save the new filter params to Database
							report.getXmlString();
							if(report.AdvancedFilterString != null && report.AdvancedFilterString.Trim().Length != 0)
							{
								key = baseStr+"-advancedFilterString";
								obj = report.AdvancedFilterString;
								jmSettings.Add(key, obj);
							}
						}
						key = baseStr+"-lastGenerated";
						// This uses the same yyyyMMddHHmmss layout as formatDate. It is reset to
						// this value every time this report is saved.
						string dtTime = "19900101000000";
						obj = dtTime;
						jmSettings.Add(key, obj);
						key = baseStr+"-dllFileName";
						obj = reportPath;
						jmSettings.Add(key, obj);
						key = baseStr+"-reportType";
						obj = "Dll";
						jmSettings.Add(key, obj);
						key = baseStr+"-utcOffset";
						obj = decimal.ToInt32(this.nudUTCOffset.Value).ToString();
						jmSettings.Add(key, obj);
						if(report != null)
						{
							key = baseStr+"-ReportEngineType";
							obj = report.ReportEngineType.ToString();
							jmSettings.Add(key, obj);
							key = baseStr+"-ImageLocation";
							obj = report.ImageLocation;
							jmSettings.Add(key, obj);
							key = baseStr+"-Template";
							obj = report.Template;
							jmSettings.Add(key, obj);
							key = baseStr+"-ExportIntoFile";
							obj = report.ExportIntoFile.ToString();
							jmSettings.Add(key, obj);
							key = baseStr+"-ExportAs";
							obj = report.ExportAs;
							jmSettings.Add(key, obj);
						}
						key = baseStr+"-monday";
						obj = chkMonday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-tuesday";
						obj = this.chkTuesday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-wednesday";
						obj = this.chkWednesday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-thursday";
						obj = this.chkThursday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-friday";
						obj = this.chkFriday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-saturday";
						obj = this.chkSaturday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-sunday";
						obj = this.chkSunday.Checked;
						jmSettings.Add(key, obj);
						key = baseStr+"-mondayTime";
						obj = formatDate(this.dtpMonday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-mondayReRun";
						jmSettings.Add(key, this.chkReRunMonday.Checked);
						key = baseStr+"-tuesdayTime";
						obj = formatDate(this.dtpTuesday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-tuesdayReRun";
						jmSettings.Add(key, this.chkReRunTuesday.Checked);
						key = baseStr+"-wednesdayTime";
						obj = formatDate(this.dtpWednesday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-wednesdayReRun";
						jmSettings.Add(key, this.chkReRunWednesday.Checked);
						key = baseStr+"-thursdayTime";
						obj = formatDate(this.dtpThursday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-thursdayReRun";
						jmSettings.Add(key, this.chkReRunThursday.Checked);
						key = baseStr+"-fridayTime";
						obj = formatDate(this.dtpFriday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-fridayReRun";
						jmSettings.Add(key, this.chkReRunFriday.Checked);
						key = baseStr+"-saturdayTime";
						obj = formatDate(this.dtpSaturday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-saturdayReRun";
						jmSettings.Add(key, this.chkReRunSaturday.Checked);
						key = baseStr+"-sundayTime";
						obj = formatDate(this.dtpSunday.Value);
						jmSettings.Add(key, obj);
						key = baseStr+"-sundayReRun";
						jmSettings.Add(key, this.chkReRunSunday.Checked);
						key = baseStr+"-format";
						// Only the keys of the chosen delivery kind are written below. Keys of the
						// other kind keep whatever values they had.
						obj = this.optEmail.Checked ? "email" : "file";
						jmSettings.Add(key, obj);
						if(optEmail.Checked == true)
						{
							key = baseStr+"-serverName";
							obj = this.smtp.ServerName;
							jmSettings.Add(key, obj);
							key = baseStr+"-to";
							obj = this.message.To;
							jmSettings.Add(key, obj);
							key = baseStr+"-from";
							obj = this.message.From;
							jmSettings.Add(key, obj);
							key = baseStr+"-cc";
							obj = this.message.CC;
							jmSettings.Add(key, obj);
							key = baseStr+"-bcc";
							obj = this.message.BCC;
							jmSettings.Add(key, obj);
							key = baseStr+"-subject";
							obj = this.message.Subject;
							jmSettings.Add(key, obj);
							key = baseStr+"-message";
							obj = this.message.Message;
							jmSettings.Add(key, obj);
							key = baseStr+"-embedded";
							if(chkEmbedded.Checked == true)
								obj = "yes";
							else
								obj = "no";
							jmSettings.Add(key, obj);
						}
						else
						{
							key = baseStr+"-fileLocation";
							string value = this.txtFileLocation.Text;
							// On MySQL, single backslashes are doubled unless the value already
							// contains a doubled one, so a value is never doubled twice. For
							// example, C:\Out becomes C:\\Out. fillFormDetails and cmdFile_Click
							// collapse them back for display.
							if(CMWGlobals.Provider == "MYSQL" && value.IndexOf(@"\\") == -1)
								value = value.Replace(@"\", @"\\");
							obj = value;
							jmSettings.Add(key, obj);
						}
						key = baseStr+"-fileName";
						obj = this.txtFileName.Text;
						jmSettings.Add(key, obj);
						break;
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// fills date time.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="dtp"></param>
		private void fillDateTimePicker(string key, DateTimePicker dtp)
		{
			// The caller must check ContainsKey first. The value needs at least 14 digits in
			// yyyyMMddHHmmss order, or parsing throws.
			CUserPrefs pref = (CUserPrefs)jmSettings[key];
			string strValue = pref.DBValue.ToString();
			int yr = int.Parse(strValue.Substring(0,4));
			int mon = int.Parse(strValue.Substring(4,2));
			int day = int.Parse(strValue.Substring(6,2));
			int hr = int.Parse(strValue.Substring(8,2));
			int min = int.Parse(strValue.Substring(10,2));
			int sec = int.Parse(strValue.Substring(12,2));
			DateTime dtValue = new DateTime(yr, mon, day, hr, min, sec);
			dtp.Value = dtValue;
		}
		/// <summary>
		/// fills formdetails.
		/// </summary>
		private void fillFormDetails()
		{
			try
			{
				// Fields whose keys are absent keep the values set by resetValues. Callers reset
				// first for that reason.
				if(listView1.SelectedItems.Count == 0)
					return;
				ListViewItem lvi = this.listView1.SelectedItems[0];
				if(lvi == null) return;
				string source = "";
				object reportz = lvi.Tag;
				if(reportz.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) reportz;
					source = template.ReportHeading;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) reportz;
					source = savedReport.ParentTemplate.ReportHeading+" "+savedReport.FilterTitle;
				}
				string profile = currentProfile;
				if(profile.Trim().Length == 0)
				{
					profile = "Default";
				}
				string baseStr = profile+"_"+source;
				string key = "";
				string strValue = "";
				key = baseStr+"-utcOffset";
				if(this.jmSettings.ContainsKey(key))
				{
					// The designer limits this control to -1000..1000. A stored value outside that
					// range makes the assignment throw, and the catch below then skips every later
					// field.
					this.nudUTCOffset.Value = int.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-monday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkMonday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-tuesday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkTuesday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-wednesday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkWednesday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-thursday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkThursday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-friday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkFriday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-saturday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkSaturday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-sunday";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkSunday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-mondayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpMonday);
				}
				key = baseStr+"-tuesdayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpTuesday);
				}
				key = baseStr+"-wednesdayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpWednesday);
				}
				key = baseStr+"-thursdayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpThursday);
				}
				key = baseStr+"-fridayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpFriday);
				}
				key = baseStr+"-saturdayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpSaturday);
				}
				key = baseStr+"-sundayTime";
				if(this.jmSettings.ContainsKey(key))
				{
					fillDateTimePicker(key, this.dtpSunday);
				}
				key = baseStr+"-mondayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunMonday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-tuesdayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunTuesday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-wednesdayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunWednesday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-thursdayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunThursday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-fridayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunFriday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-saturdayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunSaturday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-sundayReRun";
				if(this.jmSettings.ContainsKey(key))
				{
					this.chkReRunSunday.Checked = bool.Parse(((CUserPrefs)this.jmSettings[key]).DBValue.ToString());
				}
				key = baseStr+"-format";
				if(this.jmSettings.ContainsKey(key))
				{
					string format = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
					// A format other than "email" or "file" leaves the delivery controls as reset.
					if(format == "email")
					{
						this.optEmail.Checked = true;
						this.gbEmail.Enabled = true;
						this.gbFile.Enabled = false;
						key = baseStr+"-embedded";
						if(this.jmSettings.ContainsKey(key))
						{
							if(((CUserPrefs)this.jmSettings[key]).DBValue.ToString() == "yes")
								chkEmbedded.Checked = true;
							else
								chkEmbedded.Checked = false;
						}
						key = baseStr+"-serverName";
						if(this.jmSettings.ContainsKey(key))
						{
							this.smtp.ServerName = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-to";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.To = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-from";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.From = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-cc";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.CC = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-bcc";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.BCC = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-subject";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.Subject = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
						key = baseStr+"-message";
						if(this.jmSettings.ContainsKey(key))
						{
							this.message.Message = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
						}
					}
					else if(format == "file")
					{
						this.optFile.Checked = true;
						this.gbEmail.Enabled = false;
						this.gbFile.Enabled = true;
						key = baseStr+"-fileLocation";
						if(this.jmSettings.ContainsKey(key))
						{
							string value = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
							// This reverses the MySQL backslash doubling done in
							// saveReportSettings.
							this.txtFileLocation.Text = value.Replace(@"\\", @"\");
						}
					}
				}
				key = baseStr+"-fileName";
				if(this.jmSettings.ContainsKey(key))
				{
					this.txtFileName.Text = ((CUserPrefs)this.jmSettings[key]).DBValue.ToString();
				}
				
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}


		/// <summary>
		/// restart service if it is already running otherwise start it.
		/// </summary>
		private void RestartService()
		{
			this.Cursor = Cursors.WaitCursor;
			// Running means stop then start, each with 30 as the first argument. Any failure ends
			// the method after reporting it.
			if(CMWGlobals.myJMService.myCurState == ServiceControllerStatus.Running)
			{
				try
				{
					CMWGlobals.myJMService.StopService(30, false);
				}
				catch (Exception excp) 
				{
					CStaticHelpers.HandleException(excp, true);
					return;
				}
				try
				{
					CMWGlobals.myJMService.StartService(30, false);
				}
				catch (Exception excp) 
				{
					CStaticHelpers.HandleException(excp, true);
					return;
				}
			}
			else
			{
				// When not running, the service is only started if the user agrees.
				if(MessageBox.Show("The service is not currently running. Do you want to Start the MWCJobManager Service now?", "Job Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						CMWGlobals.myJMService.StartService(30, false);
					}
					catch (Exception excp) 
					{
						CStaticHelpers.HandleException(excp, true);
						return;
					}
				}
			}
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// resets the form values.
		/// </summary>
		private void resetValues()
		{
			this.cboDataType.SelectedIndex = 0;
			this.nudUTCOffset.Value = 0;
			this.chkRun.Checked = false;
			this.chkMonday.Checked = false;
			this.chkTuesday.Checked = false;
			this.chkWednesday.Checked = false;
			this.chkThursday.Checked = false;
			this.chkFriday.Checked = false;
			this.chkSaturday.Checked = false;
			this.chkSunday.Checked = false;
			this.txtFileName.Text = "default";
			this.optFile.Checked = true;

			this.smtp.ServerName = "";
			this.message.To = "";
			this.message.CC = "";
			this.message.BCC = "";
			this.message.From = "";
			this.message.Subject = "";
			this.message.Message = "";

			this.txtFileLocation.Text = "";
			this.folderBrowserDialog1.SelectedPath = "";
			txtFileName.Text = "";
			// Today at midnight, so an unset day runs at 00:00:00 when saved.
			this.dtpMonday.Value = DateTime.Today;
			this.dtpTuesday.Value = DateTime.Today;
			this.dtpWednesday.Value = DateTime.Today;
			this.dtpThursday.Value = DateTime.Today;
			this.dtpFriday.Value = DateTime.Today;
			this.dtpSaturday.Value = DateTime.Today;
			this.dtpSunday.Value = DateTime.Today;

			this.chkReRunMonday.Checked = false;
			this.chkReRunTuesday.Checked = false;
			this.chkReRunWednesday.Checked = false;
			this.chkReRunThursday.Checked = false;
			this.chkReRunFriday.Checked = false;
			this.chkReRunSaturday.Checked = false;
			this.chkReRunSunday.Checked = false;

			this.Refresh();
		}
		/// <summary>
		/// handles the selectedindexchanged event genera.
		/// </summary>
		private void lbReports_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The order here is save the old selection, clear, then load the new one. Swapping the
			// steps would store cleared or foreign values under the old keys.
			saveReportSettings();
			resetValues();
			fillFormDetails();
			ListViewItem lvi = this.listView1.SelectedItems[0];
			if(lvi == null) return;
			string rptFilePath = "";
			report = lvi.Tag;

			if(report.GetType() == typeof(CReportsTemplate))
			{
				CReportsTemplate template = (CReportsTemplate) report;
				rptFilePath = template.Path;
			}
			else
			{
				CReportsSaved savedReport = (CReportsSaved) report;
				rptFilePath = savedReport.ParentTemplate.Path;
			}
			int index = rptFilePath.LastIndexOf(@"\");
			rptFilePath = rptFilePath.Substring(index+1);
		}

		/// <summary>
		/// marks isDataChanged to be true, if the data is changed in form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataChanged(object sender, System.EventArgs e)
		{
			isDataChanged = true;
		}

		/// <summary>
		/// register event handler for events.
		/// </summary>
		private void registerEventHandlers()
		{
			this.chkMonday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkTuesday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkWednesday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkThursday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkFriday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkSaturday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkSunday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunMonday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunTuesday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunWednesday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunThursday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunFriday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunSaturday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.chkReRunSunday.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.dtpMonday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpTuesday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpWednesday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpThursday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpFriday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpSaturday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.dtpSunday.ValueChanged += new System.EventHandler(this.DataChanged);
			this.nudUTCOffset.ValueChanged +=new EventHandler(DataChanged);
			this.chkRun.CheckedChanged += new System.EventHandler(this.DataChanged);
			this.cboDataType.SelectedIndexChanged += new System.EventHandler(this.DataChanged);
			this.dtpTime.ValueChanged += new System.EventHandler(this.DataChanged);
			this.txtFileName.TextChanged += new System.EventHandler(this.DataChanged);
			this.txtFileLocation.TextChanged += new System.EventHandler(this.DataChanged);

			this.optFile.CheckedChanged +=new EventHandler(optEmail_CheckedChanged);
			this.optEmail.CheckedChanged+=new EventHandler(optEmail_CheckedChanged);
			this.lbReports.SelectedIndexChanged +=new EventHandler(lbReports_SelectedIndexChanged);
			this.cboProfiles.SelectedIndexChanged +=new EventHandler(cboProfiles_SelectedIndexChanged);
			this.listView1.SelectedIndexChanged +=new EventHandler(listView1_SelectedIndexChanged);
		}
		/// <summary>
		/// sets the buttons disabled or enabled.
		/// </summary>
		private void SetButtons(bool bCancel, bool bPrevious, bool bNext, bool bFinish)
		{
			this.cmdClose.Enabled = bCancel;
			this.cmdPrevious.Enabled = bPrevious;
			this.cmdNext.Enabled = bNext;
			this.cmdSave.Enabled = bFinish;
		}
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tpGeneral_Click(object sender, System.EventArgs e)
		{
		
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			frmCJMProfilesForm dialog = new frmCJMProfilesForm(profiles);
			DialogResult result = dialog.ShowDialog();
			// Profiles are only reloaded when the dialog was not cancelled.
			if(result != DialogResult.Cancel)
			{
				this.profiles.refresh();
				this.fillProfileCombo();

				if(cboProfiles.Items.Count != 0)
				{
					this.cboProfiles.SelectedIndex = 0;
				}
			}
		}
		/// <summary>
		/// handles the selectedindexchanged event generated by the combo box.
		/// </summary>
		private void cboProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The save must run while currentProfile still names the old profile, so the
				// form's edits land under the old keys. The new profile is set only after the
				// reset.
				saveReportSettings();
				resetValues();
				currentProfile = this.cboProfiles.Text;
				fillFormDetails();
				ListViewItem lvi = this.listView1.SelectedItems[0];
				if(lvi == null) return;
				report = lvi.Tag;
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		/// <summary>
		/// handles the tick event generated by the timer.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The timer ticks every 500 ms. Ticks 1 to 11 each toggle the label colour, and tick
			// 12 stops the timer, about 6 seconds after it starts. The label starts with a colour
			// other than yellow, so odd ticks turn it yellow and it ends up yellow after tick 11.
			if(this.timerCounter < 11)
			{
				timerCounter++;
				if(this.lblEditProfile.BackColor == Color.Yellow)
				{
					this.lblEditProfile.BackColor = System.Drawing.Color.LightGray;
				}
				else
				{
					this.lblEditProfile.BackColor = System.Drawing.Color.Yellow;
				}
			}
			else
			{
				this.timer1.Enabled = false;
			}
		}

		/// <summary>
		/// save settings.
		/// </summary>
		public void saveSettings()
		{
			try
			{
				// The interval is global and written to the registry, not per profile. Opening
				// HKLM for writing needs rights to that hive, and any failure here stops before
				// the database write.
				CMWGlobals.JMInterval = decimal.ToInt32(this.nudInterval.Value);
				string szRegKey = CStaticHelpers.szRegKey;
				RegistryKey rKey = Registry.LocalMachine.OpenSubKey(szRegKey,true); 
				if(rKey == null)
				{
					rKey = Registry.LocalMachine.CreateSubKey(szRegKey);
				}
	
				rKey.SetValue("jmInterval", CMWGlobals.JMInterval);

				rKey.Close();

				// The current form is captured into jmSettings before write, so edits on the
				// visible report are included.
				saveReportSettings();
				jmSettings.ConnectionString = CMWGlobals.ConnectionString;
				jmSettings.write();
				// The flag is cleared only once both the registry and the database writes have
				// succeeded.
				isDataChanged = false;
			}
			catch(Exception excp)
			{
				// Exceptions go to the caller. cmdSave_Click_1 reports them.
				throw excp;
			}
		}
		/// <summary>
		/// handles the linkchanged event generated by the system datasource linklabel.
		/// launches the system's datasource configuration utility.
		/// </summary>
		private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("odbcad32.exe");
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, false);
			}
		}
		/// <summary>
		/// handles the selectedindexchanged event generated by the listview.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.listView1.SelectedItems.Count == 0)
				{
					return;
				}
				// saveReportSettings uses the report field, which still refers to the previous
				// item. The field is reassigned only after the save, reset and fill.
				// fillFormDetails reads the new selection straight from the list.
				saveReportSettings();
				resetValues();
				fillFormDetails();
				ListViewItem lvi = this.listView1.SelectedItems[0];
				this.lblCurrentReportName.Text = "Currently Selected Report = "+lvi.Text;
				if(lvi == null) return;
				string rptFilePath = "";
				report = lvi.Tag;

				if(report.GetType() == typeof(CReportsTemplate))
				{
					CReportsTemplate template = (CReportsTemplate) report;
					rptFilePath = template.Path;
				}
				else
				{
					CReportsSaved savedReport = (CReportsSaved) report;
					rptFilePath = savedReport.ParentTemplate.Path;
				}
				int index = rptFilePath.LastIndexOf(@"\");
				rptFilePath = rptFilePath.Substring(index+1);
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}

		private void linkLabel1_LinkClicked_1(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The profiles dialog is refused while no saved report exists.
			if(this.listView1.Items.Count == 0)
			{
				CStaticHelpers.ShowInfoMessage("No saved reports available. Please configure a report first","No report available");
				return;
			}
			frmCJMProfilesForm dialog = new frmCJMProfilesForm(profiles);
			DialogResult result = dialog.ShowDialog();
			// The combo is refilled whatever the dialog returned. Selecting index 0 raises
			// cboProfiles_SelectedIndexChanged when the index changes, which saves the form under
			// the old profile first.
			this.profiles.refresh();
			this.fillProfileCombo();
			if(cboProfiles.Items.Count != 0)
			{
				this.cboProfiles.SelectedIndex = 0;
			}
		}

		private void cmdSaveAndClose_Click(object sender, System.EventArgs e)
		{
			// cmdSaveAndClose carries DialogResult.OK. When the form is shown with ShowDialog, it
			// closes after this handler returns, even if saving reported an error.
			this.cmdSave_Click_1(this, e);
		}
		private void AskUserForRestartJM()
		{
			DialogResult dlg;
			dlg = MessageBox.Show(CMWGlobals.GetMsg("msg_jm_save"),CMWGlobals.GetMsg("cap_JM"),
									MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(dlg == DialogResult.Yes)
			{
				// let's restart the service
				RestartService();
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// Only changes through the registered handlers and the delivery radio buttons set
			// isDataChanged. Edits made in the SMTP and message dialogs do not.
			if(isDataChanged == true)
			{
				DialogResult result = MessageBox.Show("Changes were made which are not saved yet. Continue will leave the old settings alive.\r\n\r\nContinue?","Close without saving changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					this.Close();
				}
			}
			else
			{
				this.Close();
			}
		}

		private void cmdSave_Click_1(object sender, System.EventArgs e)
		{
			try
			{
				this.saveSettings();
				AskUserForRestartJM();
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}
		#endregion

	}
}
