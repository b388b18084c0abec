using System ;
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;

	/// <summary>
	/// Allows user to filter and limit number or records to be displayed
	/// </summary>
	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdSet;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.GroupBox gbTop;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nudTopRecords;
		private System.Windows.Forms.GroupBox gbLimit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudLimitRecords;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cboRemoveLinks;
		private System.Windows.Forms.CheckBox cboRemoveLogonId;
		private System.Windows.Forms.CheckBox cboRemoveLegacy;
		private System.Windows.Forms.CheckBox cboRemove14079;
		private System.Windows.Forms.CheckBox cboRemoveESE;
		private System.Windows.Forms.CheckBox cboRemove9533;
		private System.Windows.Forms.CheckBox cboRemove1221;
		private System.Windows.Forms.CheckBox cboRemove2028;
		private System.Windows.Forms.CheckBox cboRemove10;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkAnalyzePropertiesTable;
		private SystemStatus report ;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FilterForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Loads the controls from the current SystemStatus settings. Only the Set button writes
		/// them back, so Cancel leaves the settings unchanged.
		/// </summary>
		public FilterForm( SystemStatus s )
		{
			InitializeComponent();
			report = s ;
			// NumericUpDown throws if Top or DetailLimit is below 0 or above the maximum of
			// 10000000 set in InitializeComponent.
			nudTopRecords.Value = decimal.Parse( report.Top.ToString() ) ;
			nudLimitRecords.Value = decimal.Parse( report.DetailLimit.ToString() ) ;
			chkAnalyzePropertiesTable.Checked = report.AnalyzePropertiesTable ;
			cboRemove10.Checked = report.RemoveId10 ;
			cboRemove1221.Checked = report.RemoveId1221 ;
			cboRemove14079.Checked = report.RemoveId14079 ;
			cboRemove2028.Checked = report.RemoveId2028 ;
			cboRemove9533.Checked = report.RemoveId9533 ;
			cboRemoveESE.Checked = report.RemoveESEEvents ;
			cboRemoveLegacy.Checked = report.RemoveLegacy ;
			cboRemoveLinks.Checked = report.RemoveMicrosoftLinks ;
			cboRemoveLogonId.Checked = report.RemoveLogonId ;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterForm));
			this.cmdSet = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.gbTop = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.nudTopRecords = new System.Windows.Forms.NumericUpDown();
			this.gbLimit = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nudLimitRecords = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboRemove10 = new System.Windows.Forms.CheckBox();
			this.cboRemove2028 = new System.Windows.Forms.CheckBox();
			this.cboRemove1221 = new System.Windows.Forms.CheckBox();
			this.cboRemove9533 = new System.Windows.Forms.CheckBox();
			this.cboRemoveESE = new System.Windows.Forms.CheckBox();
			this.cboRemove14079 = new System.Windows.Forms.CheckBox();
			this.cboRemoveLegacy = new System.Windows.Forms.CheckBox();
			this.cboRemoveLogonId = new System.Windows.Forms.CheckBox();
			this.cboRemoveLinks = new System.Windows.Forms.CheckBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.chkAnalyzePropertiesTable = new System.Windows.Forms.CheckBox();
			this.gbTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTopRecords)).BeginInit();
			this.gbLimit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLimitRecords)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdSet
			// 
			this.cmdSet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdSet.Location = new System.Drawing.Point(264, 360);
			this.cmdSet.Name = "cmdSet";
			this.cmdSet.TabIndex = 4;
			this.cmdSet.Text = "Set";
			this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(344, 360);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "Cancel";
			// 
			// gbTop
			// 
			this.gbTop.Controls.Add(this.label3);
			this.gbTop.Controls.Add(this.nudTopRecords);
			this.gbTop.Location = new System.Drawing.Point(8, 8);
			this.gbTop.Name = "gbTop";
			this.gbTop.Size = new System.Drawing.Size(328, 80);
			this.gbTop.TabIndex = 6;
			this.gbTop.TabStop = false;
			this.gbTop.Text = "Select Top Records";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Yellow;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(144, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(168, 32);
			this.label3.TabIndex = 6;
			this.label3.Text = "If you want to select all the records, put 0 in the text box";
			// 
			// nudTopRecords
			// 
			this.nudTopRecords.Location = new System.Drawing.Point(8, 16);
			this.nudTopRecords.Maximum = new System.Decimal(new int[] {
																		  10000000,
																		  0,
																		  0,
																		  0});
			this.nudTopRecords.Name = "nudTopRecords";
			this.nudTopRecords.Size = new System.Drawing.Size(112, 20);
			this.nudTopRecords.TabIndex = 4;
			// 
			// gbLimit
			// 
			this.gbLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbLimit.Controls.Add(this.chkAnalyzePropertiesTable);
			this.gbLimit.Controls.Add(this.label1);
			this.gbLimit.Controls.Add(this.nudLimitRecords);
			this.gbLimit.Location = new System.Drawing.Point(344, 8);
			this.gbLimit.Name = "gbLimit";
			this.gbLimit.Size = new System.Drawing.Size(328, 80);
			this.gbLimit.TabIndex = 7;
			this.gbLimit.TabStop = false;
			this.gbLimit.Text = "Limit Detail Events";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Yellow;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(144, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(168, 32);
			this.label1.TabIndex = 8;
			this.label1.Text = "If you want to select all the records, put 0 in the text box";
			// 
			// nudLimitRecords
			// 
			this.nudLimitRecords.Location = new System.Drawing.Point(8, 16);
			this.nudLimitRecords.Maximum = new System.Decimal(new int[] {
																			10000000,
																			0,
																			0,
																			0});
			this.nudLimitRecords.Name = "nudLimitRecords";
			this.nudLimitRecords.Size = new System.Drawing.Size(112, 20);
			this.nudLimitRecords.TabIndex = 7;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cboRemove10);
			this.groupBox1.Controls.Add(this.cboRemove2028);
			this.groupBox1.Controls.Add(this.cboRemove1221);
			this.groupBox1.Controls.Add(this.cboRemove9533);
			this.groupBox1.Controls.Add(this.cboRemoveESE);
			this.groupBox1.Controls.Add(this.cboRemove14079);
			this.groupBox1.Controls.Add(this.cboRemoveLegacy);
			this.groupBox1.Controls.Add(this.cboRemoveLogonId);
			this.groupBox1.Controls.Add(this.cboRemoveLinks);
			this.groupBox1.Location = new System.Drawing.Point(8, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(664, 256);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Compression Rules for Messages";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Yellow;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(56, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(536, 32);
			this.label2.TabIndex = 9;
			this.label2.Text = "Click on the ? on the top right of this dialog box and then click on any check bo" +
				"x to see a sample message";
			// 
			// cboRemove10
			// 
			this.helpProvider1.SetHelpString(this.cboRemove10, "Document 40, http://home.example/Invoice.asp owned by example was printed on HP Laser" +
				"Jet 4000 Series PCL 6 via port IP_203.0.113.1. Size in bytes: 52317; pages print" +
				"ed: 1");
			this.cboRemove10.Location = new System.Drawing.Point(8, 168);
			this.cboRemove10.Name = "cboRemove10";
			this.helpProvider1.SetShowHelp(this.cboRemove10, true);
			this.cboRemove10.Size = new System.Drawing.Size(312, 32);
			this.cboRemove10.TabIndex = 8;
			this.cboRemove10.Text = "Remove the size and the no. of pages from Event ID = 10";
			// 
			// cboRemove2028
			// 
			this.helpProvider1.SetHelpString(this.cboRemove2028, @"The delivery of a message sent by public folder INBOX-2-ABCB74C8791447D4705E52DBDBF561CB696094EDA has failed. To: example@mail.example Cc: The non-delivery report has been deleted");
			this.cboRemove2028.Location = new System.Drawing.Point(336, 136);
			this.cboRemove2028.Name = "cboRemove2028";
			this.helpProvider1.SetShowHelp(this.cboRemove2028, true);
			this.cboRemove2028.Size = new System.Drawing.Size(312, 24);
			this.cboRemove2028.TabIndex = 7;
			this.cboRemove2028.Text = "Remove To address from Event ID = 2028";
			// 
			// cboRemove1221
			// 
			this.helpProvider1.SetHelpString(this.cboRemove1221, @"The database ""First Storage Group\Public Folder Store (EXAMPLE)"" has 366 megabytes of free space after online defragmentation has terminated.");
			this.cboRemove1221.Location = new System.Drawing.Point(8, 136);
			this.cboRemove1221.Name = "cboRemove1221";
			this.helpProvider1.SetShowHelp(this.cboRemove1221, true);
			this.cboRemove1221.Size = new System.Drawing.Size(312, 24);
			this.cboRemove1221.TabIndex = 6;
			this.cboRemove1221.Text = "Remove capacity information from Event ID = 1221";
			// 
			// cboRemove9533
			// 
			this.helpProvider1.SetHelpString(this.cboRemove9533, @"The user account for 'XYZ (SPAM)' does not exist in the directory or is not enabled for Exchange mail. This mailbox will be removed from mailbox store 'First Storage Group/Mailbox Store (EXAMPLE)' in 2 days");
			this.cboRemove9533.Location = new System.Drawing.Point(336, 104);
			this.cboRemove9533.Name = "cboRemove9533";
			this.helpProvider1.SetShowHelp(this.cboRemove9533, true);
			this.cboRemove9533.Size = new System.Drawing.Size(312, 24);
			this.cboRemove9533.TabIndex = 5;
			this.cboRemove9533.Text = "Remove Days information from Event ID = 9533";
			// 
			// cboRemoveESE
			// 
			this.helpProvider1.SetHelpString(this.cboRemoveESE, "Information Store (2476) The database engine 7.0.629.000 started ");
			this.cboRemoveESE.Location = new System.Drawing.Point(8, 200);
			this.cboRemoveESE.Name = "cboRemoveESE";
			this.helpProvider1.SetShowHelp(this.cboRemoveESE, true);
			this.cboRemoveESE.Size = new System.Drawing.Size(312, 40);
			this.cboRemoveESE.TabIndex = 4;
			this.cboRemoveESE.Text = "Remove the number in brackets after the word  \"Information Store\" and \"MSExchange" +
				"SRS\" from all events with EventSource = ESE";
			// 
			// cboRemove14079
			// 
			this.helpProvider1.SetHelpString(this.cboRemove14079, @"Due to an unexpected error, the service xyz stopped responding to all requests. This occurred 378 time(s) in the past 16:41 hours. Try to stop the service or kill the corresponding process if it does not respond, and start it again. Check the Event Viewer for related error messages.");
			this.cboRemove14079.Location = new System.Drawing.Point(336, 168);
			this.cboRemove14079.Name = "cboRemove14079";
			this.helpProvider1.SetShowHelp(this.cboRemove14079, true);
			this.cboRemove14079.Size = new System.Drawing.Size(312, 32);
			this.cboRemove14079.TabIndex = 3;
			this.cboRemove14079.Text = "Remove \"This occurred 9423 time(s) in the past 16:57 hours.\" line from Event ID =" +
				" 14079";
			// 
			// cboRemoveLegacy
			// 
			this.cboRemoveLegacy.Location = new System.Drawing.Point(8, 104);
			this.cboRemoveLegacy.Name = "cboRemoveLegacy";
			this.cboRemoveLegacy.Size = new System.Drawing.Size(312, 24);
			this.cboRemoveLegacy.TabIndex = 2;
			this.cboRemoveLegacy.Text = "Remove Legacy Format";
			// 
			// cboRemoveLogonId
			// 
			this.helpProvider1.SetHelpString(this.cboRemoveLogonId, "Successful Network Logon: User Name: SomeWorkStation$ Domain: EXAMPLE Logon ID: (0x0,0" +
				"x2E16D315) Logon Type: 3 Logon Process: Kerberos Authentication Package: Kerber" +
				"os Workstation Name: ");
			this.cboRemoveLogonId.Location = new System.Drawing.Point(336, 72);
			this.cboRemoveLogonId.Name = "cboRemoveLogonId";
			this.helpProvider1.SetShowHelp(this.cboRemoveLogonId, true);
			this.cboRemoveLogonId.Size = new System.Drawing.Size(312, 24);
			this.cboRemoveLogonId.TabIndex = 1;
			this.cboRemoveLogonId.Text = "Remove Logon ID from Event ID =  538, 528, 540";
			// 
			// cboRemoveLinks
			// 
			this.helpProvider1.SetHelpString(this.cboRemoveLinks, "Information Store (3268) Server unregistered: Microsoft Exchange Server / Microsof" +
				"t Information Store. For more information, click http://www.microsoft.com/conte" +
				"ntredirect.asp.");
			this.cboRemoveLinks.Location = new System.Drawing.Point(8, 72);
			this.cboRemoveLinks.Name = "cboRemoveLinks";
			this.helpProvider1.SetShowHelp(this.cboRemoveLinks, true);
			this.cboRemoveLinks.Size = new System.Drawing.Size(312, 24);
			this.cboRemoveLinks.TabIndex = 0;
			this.cboRemoveLinks.Tag = "Test Help Message";
			this.cboRemoveLinks.Text = "Remove Microsoft links";
			// 
			// chkAnalyzePropertiesTable
			// 
			this.chkAnalyzePropertiesTable.Location = new System.Drawing.Point(8, 56);
			this.chkAnalyzePropertiesTable.Name = "chkAnalyzePropertiesTable";
			this.chkAnalyzePropertiesTable.Size = new System.Drawing.Size(304, 16);
			this.chkAnalyzePropertiesTable.TabIndex = 9;
			this.chkAnalyzePropertiesTable.Text = "Analyze and include Properties Table";
			// 
			// FilterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(682, 391);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbLimit);
			this.Controls.Add(this.gbTop);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSet);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.helpProvider1.SetHelpString(this, "");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter Form";
			this.gbTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudTopRecords)).EndInit();
			this.gbLimit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudLimitRecords)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies every control back into the shared SystemStatus object. A value of 0 in either
		/// box means all records, as the yellow hints on the form say.
		/// </summary>
		private void cmdSet_Click(object sender, System.EventArgs e)
		{
			// The maximum of 10000000 keeps both values within int range.
			report.Top = decimal.ToInt32( nudTopRecords.Value ) ;
			report.DetailLimit = decimal.ToInt32( nudLimitRecords.Value ) ;
			report.AnalyzePropertiesTable = chkAnalyzePropertiesTable.Checked ;
			report.RemoveESEEvents = cboRemoveESE.Checked ;
			report.RemoveId10 = cboRemove10.Checked ;
			report.RemoveId1221 = cboRemove1221.Checked ;
			report.RemoveId14079 = cboRemove14079.Checked ;
			report.RemoveId2028 = cboRemove2028.Checked ;
			report.RemoveId9533 = cboRemove9533.Checked ;
			report.RemoveLegacy = cboRemoveLegacy.Checked ;
			report.RemoveLogonId = cboRemoveLogonId.Checked ;
			report.RemoveMicrosoftLinks = cboRemoveLinks.Checked ;
			// cmdSet's DialogResult is OK, so a modal caller still sees OK after this Close.
			Close() ;
		}


	}
