using System;
using System.Windows.Forms;

/// <summary>
/// The advanced filter form of the Blocked Ports Activity report: the least number of attempts a
/// source address needs to be listed under a port (the report's Count).
/// </summary>
public class FilterForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdSet;
	private System.Windows.Forms.Label lblCount;
	private System.Windows.Forms.NumericUpDown nudCount;
	BlockedPortsActivity report;

	public FilterForm(BlockedPortsActivity r)
	{
		InitializeComponent();
		report = r;
		nudCount.Value = report.Count;
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdSet = new System.Windows.Forms.Button();
		this.lblCount = new System.Windows.Forms.Label();
		this.nudCount = new System.Windows.Forms.NumericUpDown();
		((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
		this.SuspendLayout();
		// 
		// lblCount
		// 
		this.lblCount.Location = new System.Drawing.Point(8, 16);
		this.lblCount.Name = "lblCount";
		this.lblCount.Size = new System.Drawing.Size(150, 20);
		this.lblCount.Text = "Show attempts from an IP >=";
		// 
		// nudCount
		// 
		this.nudCount.Location = new System.Drawing.Point(160, 14);
		this.nudCount.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
		this.nudCount.Name = "nudCount";
		this.nudCount.Size = new System.Drawing.Size(72, 20);
		this.nudCount.TabIndex = 0;
		// 
		// cmdSet
		// 
		this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdSet.Location = new System.Drawing.Point(40, 56);
		this.cmdSet.Name = "cmdSet";
		this.cmdSet.TabIndex = 1;
		this.cmdSet.Text = "Set";
		this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(128, 56);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		// 
		// FilterForm
		// 
		this.AcceptButton = this.cmdSet;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(242, 92);
		this.Controls.Add(this.lblCount);
		this.Controls.Add(this.nudCount);
		this.Controls.Add(this.cmdSet);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FilterForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Advanced Filter Form";
		((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
		this.ResumeLayout(false);
	}

	private void cmdSet_Click(object sender, System.EventArgs e)
	{
		// Runs before the dialog closes with OK, since cmdSet carries that DialogResult.
		report.Count = (int)nudCount.Value;
	}
}
