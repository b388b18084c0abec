using System;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Advanced filter of the VPN reports VPNLockedAccounts and VPNSuccessfulSessions (the pattern of
/// VPNLogonFailures' FilterForm): sorts on "user" or "datetime", through the report's SortOn.
/// </summary>
public class FilterForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdSet;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton rdoUser;
	private System.Windows.Forms.RadioButton rdoDateTime;
	private PropertyInfo sortOn;
	private object report;

	public FilterForm(BaseClassForReports.ReportsBaseClass r)
	{
		InitializeComponent();
		report = r;
		sortOn = r.GetType().GetProperty("SortOn");
		if ((string) sortOn.GetValue(report, null) == "user")
			rdoUser.Checked = true;
		else
			rdoDateTime.Checked = true;
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdSet = new System.Windows.Forms.Button();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.rdoDateTime = new System.Windows.Forms.RadioButton();
		this.rdoUser = new System.Windows.Forms.RadioButton();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(128, 96);
		this.cmdCancel.TabIndex = 5;
		this.cmdCancel.Text = "Cancel";
		this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdSet.Location = new System.Drawing.Point(40, 96);
		this.cmdSet.TabIndex = 4;
		this.cmdSet.Text = "Set";
		this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
		this.groupBox1.Controls.Add(this.rdoDateTime);
		this.groupBox1.Controls.Add(this.rdoUser);
		this.groupBox1.Location = new System.Drawing.Point(8, 8);
		this.groupBox1.Size = new System.Drawing.Size(224, 80);
		this.groupBox1.TabIndex = 6;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Sort the data based on";
		this.rdoDateTime.Location = new System.Drawing.Point(16, 48);
		this.rdoDateTime.TabIndex = 1;
		this.rdoDateTime.Text = "Date Time";
		this.rdoUser.Checked = true;
		this.rdoUser.Location = new System.Drawing.Point(16, 24);
		this.rdoUser.TabIndex = 0;
		this.rdoUser.TabStop = true;
		this.rdoUser.Text = "User";
		this.AcceptButton = this.cmdSet;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(242, 128);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdSet);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Advanced Filter Form";
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private void cmdSet_Click(object sender, System.EventArgs e)
	{
		sortOn.SetValue(report, rdoUser.Checked ? "user" : "datetime", null);
	}
}
