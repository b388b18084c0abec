using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SummaryBySeverityLevel
{
	/// <summary>
	/// Summary description for FilterForm.
	/// </summary>
	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdoSyslog;
		private System.Windows.Forms.RadioButton rdoSyslogMessage;
		private System.Windows.Forms.CheckBox chkRemoveTimeStamp;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdSet;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkAlert;
		private System.Windows.Forms.CheckBox chkCritical;
		private System.Windows.Forms.CheckBox chkWarning;
		private System.Windows.Forms.CheckBox chkNotification;
		private System.Windows.Forms.CheckBox chkError;
		private System.Windows.Forms.CheckBox chkInformation;
		private System.Windows.Forms.CheckBox chkDebugging;
		private System.Windows.Forms.NumericUpDown nudRecords;
		private System.Windows.Forms.CheckBox chkSortAscending;
		private System.Windows.Forms.CheckBox chkRemoveIPs;
		private System.Windows.Forms.CheckBox chkRemoveURLs;
		private SummaryBySeverityLevel report = null;

		public FilterForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Copies the report's current settings into the controls so the dialog opens showing them.
		/// </summary>
		public FilterForm(SummaryBySeverityLevel r)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			report = r;
			chkRemoveTimeStamp.Checked = r.RemoveTimeStamp;
			chkAlert.Checked = r.Alert;
			chkCritical. Checked = r.Critical;
			chkDebugging.Checked = r.Debugging;
			chkError.Checked = r.Error;
			chkInformation.Checked = r.Information;
			chkNotification.Checked = r.Notification;
			chkWarning.Checked = r.Warning;
			chkSortAscending.Checked = r.SortAscending;
			chkRemoveURLs.Checked = r.RemoveURL;
			// NumericUpDown throws ArgumentOutOfRangeException unless RecordCount lies within 0 to
			// 10000, the range set on nudRecords.
			nudRecords.Value = decimal.Parse(r.RecordCount.ToString());
			// The two radio buttons share groupBox1, so checking one clears the other.
			if (r.GroupOnSyslogTagOnly)
				rdoSyslog.Checked = true;
			else
				rdoSyslogMessage.Checked = true;
			chkRemoveIPs.Checked = report.RemoveIPs;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterForm));
			this.rdoSyslog = new System.Windows.Forms.RadioButton();
			this.rdoSyslogMessage = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkRemoveTimeStamp = new System.Windows.Forms.CheckBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdSet = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkAlert = new System.Windows.Forms.CheckBox();
			this.chkCritical = new System.Windows.Forms.CheckBox();
			this.chkWarning = new System.Windows.Forms.CheckBox();
			this.chkNotification = new System.Windows.Forms.CheckBox();
			this.chkError = new System.Windows.Forms.CheckBox();
			this.chkInformation = new System.Windows.Forms.CheckBox();
			this.chkDebugging = new System.Windows.Forms.CheckBox();
			this.nudRecords = new System.Windows.Forms.NumericUpDown();
			this.chkSortAscending = new System.Windows.Forms.CheckBox();
			this.chkRemoveIPs = new System.Windows.Forms.CheckBox();
			this.chkRemoveURLs = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRecords)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// rdoSyslog
			// 
			this.rdoSyslog.Checked = true;
			this.rdoSyslog.Location = new System.Drawing.Point(32, 32);
			this.rdoSyslog.Name = "rdoSyslog";
			this.rdoSyslog.Size = new System.Drawing.Size(152, 24);
			this.rdoSyslog.TabIndex = 0;
			this.rdoSyslog.TabStop = true;
			this.rdoSyslog.Text = "Syslog tag only";
			this.toolTip1.SetToolTip(this.rdoSyslog, "If checked, will display the report by grouping on the basis of syslog tag only");
			// 
			// rdoSyslogMessage
			// 
			this.rdoSyslogMessage.Location = new System.Drawing.Point(200, 32);
			this.rdoSyslogMessage.Name = "rdoSyslogMessage";
			this.rdoSyslogMessage.Size = new System.Drawing.Size(160, 24);
			this.rdoSyslogMessage.TabIndex = 1;
			this.rdoSyslogMessage.Text = "Syslog Tag and Message";
			this.toolTip1.SetToolTip(this.rdoSyslogMessage, "If checked, will display the report by grouping on the basis of syslog tag and message");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdoSyslog);
			this.groupBox1.Controls.Add(this.rdoSyslogMessage);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 72);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Group on the basis of";
			// 
			// chkRemoveTimeStamp
			// 
			this.chkRemoveTimeStamp.Checked = true;
			this.chkRemoveTimeStamp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRemoveTimeStamp.Location = new System.Drawing.Point(8, 24);
			this.chkRemoveTimeStamp.Name = "chkRemoveTimeStamp";
			this.chkRemoveTimeStamp.Size = new System.Drawing.Size(200, 24);
			this.chkRemoveTimeStamp.TabIndex = 3;
			this.chkRemoveTimeStamp.Text = "Remove timestamp from message ";
			this.toolTip1.SetToolTip(this.chkRemoveTimeStamp, "If checked, removes the timestamp from the message. This will give better compress" +
				"ion but might effect the efficiency");
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(208, 432);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.cmdCancel, "Closes the form without saving the settings");
			// 
			// cmdSet
			// 
			this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdSet.Location = new System.Drawing.Point(120, 432);
			this.cmdSet.Name = "cmdSet";
			this.cmdSet.TabIndex = 6;
			this.cmdSet.Text = "Set";
			this.toolTip1.SetToolTip(this.cmdSet, "Saves the settings and closes the form");
			this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
			// 
			// chkAlert
			// 
			this.chkAlert.Checked = true;
			this.chkAlert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAlert.Location = new System.Drawing.Point(32, 24);
			this.chkAlert.Name = "chkAlert";
			this.chkAlert.TabIndex = 0;
			this.chkAlert.Text = "Alert";
			this.toolTip1.SetToolTip(this.chkAlert, "If checked, the report will display the messages related to this severity level");
			// 
			// chkCritical
			// 
			this.chkCritical.Checked = true;
			this.chkCritical.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCritical.Location = new System.Drawing.Point(200, 24);
			this.chkCritical.Name = "chkCritical";
			this.chkCritical.TabIndex = 1;
			this.chkCritical.Text = "Critical";
			this.toolTip1.SetToolTip(this.chkCritical, "If checked, the report will display the messages related to this severity level");
			// 
			// chkWarning
			// 
			this.chkWarning.Checked = true;
			this.chkWarning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkWarning.Location = new System.Drawing.Point(200, 48);
			this.chkWarning.Name = "chkWarning";
			this.chkWarning.TabIndex = 2;
			this.chkWarning.Text = "Warning";
			this.toolTip1.SetToolTip(this.chkWarning, "If checked, the report will display the messages related to this severity level");
			// 
			// chkNotification
			// 
			this.chkNotification.Checked = true;
			this.chkNotification.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkNotification.Location = new System.Drawing.Point(32, 72);
			this.chkNotification.Name = "chkNotification";
			this.chkNotification.TabIndex = 3;
			this.chkNotification.Text = "Notification";
			this.toolTip1.SetToolTip(this.chkNotification, "If checked, the report will display the messages related to this severity level");
			// 
			// chkError
			// 
			this.chkError.Checked = true;
			this.chkError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkError.Location = new System.Drawing.Point(32, 48);
			this.chkError.Name = "chkError";
			this.chkError.TabIndex = 4;
			this.chkError.Text = "Error";
			this.toolTip1.SetToolTip(this.chkError, "If checked, the report will display the messages related to this severity level");
			// 
			// chkInformation
			// 
			this.chkInformation.Checked = true;
			this.chkInformation.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkInformation.Location = new System.Drawing.Point(200, 72);
			this.chkInformation.Name = "chkInformation";
			this.chkInformation.TabIndex = 5;
			this.chkInformation.Text = "Informational";
			this.toolTip1.SetToolTip(this.chkInformation, "If checked, the report will display the messages related to this severity level");
			// 
			// chkDebugging
			// 
			this.chkDebugging.Checked = true;
			this.chkDebugging.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDebugging.Location = new System.Drawing.Point(32, 96);
			this.chkDebugging.Name = "chkDebugging";
			this.chkDebugging.TabIndex = 6;
			this.chkDebugging.Text = "Debugging";
			this.toolTip1.SetToolTip(this.chkDebugging, "If checked, the report will display the messages related to this severity level");
			// 
			// nudRecords
			// 
			this.nudRecords.Location = new System.Drawing.Point(224, 128);
			this.nudRecords.Maximum = new System.Decimal(new int[] {
																	   10000,
																	   0,
																	   0,
																	   0});
			this.nudRecords.Name = "nudRecords";
			this.nudRecords.Size = new System.Drawing.Size(48, 20);
			this.nudRecords.TabIndex = 5;
			this.toolTip1.SetToolTip(this.nudRecords, "Number of rows to be displayer per severity level");
			this.nudRecords.Value = new System.Decimal(new int[] {
																	 50,
																	 0,
																	 0,
																	 0});
			// 
			// chkSortAscending
			// 
			this.chkSortAscending.Checked = true;
			this.chkSortAscending.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSortAscending.Location = new System.Drawing.Point(8, 48);
			this.chkSortAscending.Name = "chkSortAscending";
			this.chkSortAscending.Size = new System.Drawing.Size(192, 24);
			this.chkSortAscending.TabIndex = 7;
			this.chkSortAscending.Text = "Sort Records in Ascending order";
			this.toolTip1.SetToolTip(this.chkSortAscending, "If checked, the records will be sorted in ascending order on the " +
				"basis of their count. If not checked, then sorted in descending order.");
			// 
			// chkRemoveIPs
			// 
			this.chkRemoveIPs.Checked = true;
			this.chkRemoveIPs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRemoveIPs.Location = new System.Drawing.Point(8, 72);
			this.chkRemoveIPs.Name = "chkRemoveIPs";
			this.chkRemoveIPs.Size = new System.Drawing.Size(192, 24);
			this.chkRemoveIPs.TabIndex = 8;
			this.chkRemoveIPs.Text = "Remove outside IPs";
			this.toolTip1.SetToolTip(this.chkRemoveIPs, "If checked, it removes the outside IPs which gives better compression results");
			// 
			// chkRemoveURLs
			// 
			this.chkRemoveURLs.Checked = true;
			this.chkRemoveURLs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRemoveURLs.Location = new System.Drawing.Point(8, 96);
			this.chkRemoveURLs.Name = "chkRemoveURLs";
			this.chkRemoveURLs.Size = new System.Drawing.Size(264, 24);
			this.chkRemoveURLs.TabIndex = 9;
			this.chkRemoveURLs.Text = "Remove URLs from PIX-5-304001";
			this.toolTip1.SetToolTip(this.chkRemoveURLs, "If checked, it removes the URLs from PIX-5-304001 messages");
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkDebugging);
			this.groupBox2.Controls.Add(this.chkInformation);
			this.groupBox2.Controls.Add(this.chkError);
			this.groupBox2.Controls.Add(this.chkNotification);
			this.groupBox2.Controls.Add(this.chkWarning);
			this.groupBox2.Controls.Add(this.chkCritical);
			this.groupBox2.Controls.Add(this.chkAlert);
			this.groupBox2.Location = new System.Drawing.Point(16, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(376, 128);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Severity Levels to be reported";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.chkRemoveURLs);
			this.groupBox3.Controls.Add(this.chkRemoveIPs);
			this.groupBox3.Controls.Add(this.chkSortAscending);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.nudRecords);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.chkRemoveTimeStamp);
			this.groupBox3.Location = new System.Drawing.Point(16, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(376, 192);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "General Settings";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Yellow;
			this.label2.Location = new System.Drawing.Point(8, 160);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(352, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Put 0 above, if you want to see all the records";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Number of records for each Severity Level";
			// 
			// FilterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(408, 464);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSet);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FilterForm";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudRecords)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs only for Set. Its DialogResult closes the form after this handler, while Cancel
		/// closes it without writing anything back.
		/// </summary>
		private void cmdSet_Click(object sender, System.EventArgs e)
		{
			report.GroupOnSyslogTagOnly = rdoSyslog.Checked;
			report.RemoveTimeStamp = chkRemoveTimeStamp.Checked;
			report.Alert = chkAlert.Checked;
			report.Critical = chkCritical.Checked;
			report.Debugging = chkDebugging.Checked;
			report.Error = chkError.Checked;
			report.Information = chkInformation.Checked;
			report.Notification = chkNotification.Checked;
			report.Warning = chkWarning.Checked;
			// A value of 0 means every record per severity level, as label2 tells the user.
			report.RecordCount = decimal.ToInt64(nudRecords.Value);
			report.SortAscending = chkSortAscending.Checked;
			report.RemoveIPs = chkRemoveIPs.Checked;
			report.RemoveURL = chkRemoveURLs.Checked;
		}
	}
}
