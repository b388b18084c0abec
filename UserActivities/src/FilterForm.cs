/*
 * Dialog for editing a UserActivities report's sort order, message inclusion and security-log-only
 * settings. On load it copies the report's current values into the controls, and Set writes them
 * back, with the sort order turned into 1 or 2. Cancel closes the dialog without changing the
 * report.
 */
namespace UserActivities
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdSet;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cboSortOrder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkOnlySecurityLog;
		private System.Windows.Forms.CheckBox chkIncludeMessage;
		
		/// <summary>
		/// The report whose settings are shown and changed; only the second constructor assigns it.
		/// </summary>
		UserActivities report;

		private System.ComponentModel.Container components = null;

		public FilterForm()
		{
			InitializeComponent();
		}

		public FilterForm(UserActivities l)
		{
			InitializeComponent();
			report = l;
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			this.cmdSet = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cboSortOrder = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.chkIncludeMessage = new System.Windows.Forms.CheckBox();
			this.chkOnlySecurityLog = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdSet
			// 
			this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdSet.Location = new System.Drawing.Point(104, 200);
			this.cmdSet.Name = "cmdSet";
			this.cmdSet.TabIndex = 2;
			this.cmdSet.Text = "Set";
			this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(192, 200);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cboSortOrder);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(352, 72);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Sort Order";
			// 
			// cboSortOrder
			// 
			this.cboSortOrder.Items.AddRange(new object[] {
															  "Ascending",
															  "Descending"});
			this.cboSortOrder.Location = new System.Drawing.Point(160, 32);
			this.cboSortOrder.Name = "cboSortOrder";
			this.cboSortOrder.Size = new System.Drawing.Size(128, 21);
			this.cboSortOrder.TabIndex = 7;
			this.cboSortOrder.Text = "comboBox1";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Sort Order";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.chkOnlySecurityLog);
			this.groupBox2.Controls.Add(this.chkIncludeMessage);
			this.groupBox2.Location = new System.Drawing.Point(16, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(352, 88);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Report Design";
			// 
			// chkIncludeMessage
			// 
			this.chkIncludeMessage.Location = new System.Drawing.Point(40, 24);
			this.chkIncludeMessage.Name = "chkIncludeMessage";
			this.chkIncludeMessage.Size = new System.Drawing.Size(160, 24);
			this.chkIncludeMessage.TabIndex = 0;
			this.chkIncludeMessage.Text = "Include Message";
			// 
			// chkOnlySecurityLog
			// 
			this.chkOnlySecurityLog.Checked = true;
			this.chkOnlySecurityLog.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOnlySecurityLog.Location = new System.Drawing.Point(40, 56);
			this.chkOnlySecurityLog.Name = "chkOnlySecurityLog";
			this.chkOnlySecurityLog.Size = new System.Drawing.Size(264, 24);
			this.chkOnlySecurityLog.TabIndex = 1;
			this.chkOnlySecurityLog.Text = "Only Events from Security Event Log";
			// 
			// FilterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(386, 231);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSet);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter Form";
			this.Load += new System.EventHandler(this.FilterForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
				
		/// <summary>
		/// Any text other than exactly "Ascending", including empty or typed text, gives 2.
		/// </summary>
		private int getSortOrderValue()
		{
			string temp = cboSortOrder.Text;
			if (temp.Equals("Ascending"))
				return 1; // ASC
			else
				return 2; // DESC
		}

		
	/// <summary>
	/// cmdSet also carries DialogResult.OK, so the dialog closes after this writes straight onto
	/// the shared report.
	/// </summary>
	private void cmdSet_Click(object sender, System.EventArgs e)
		{
			report.SortOrder = getSortOrderValue();
			report.IncludeMessage = chkIncludeMessage.Checked;
			report.OnlySecurityEvents = chkOnlySecurityLog.Checked;
			
		}
		
		private void FilterForm_Load(object sender, System.EventArgs e)
		{
			// The stored numeric code is shown as text, which getSortOrderValue later reads back.
			cboSortOrder.Text = report.giveSortString(report.SortOrder);
			chkIncludeMessage.Checked = report.IncludeMessage;
			chkOnlySecurityLog.Checked = report.OnlySecurityEvents;
		}
	}
}
