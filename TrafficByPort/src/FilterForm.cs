/*
 * Shows a small dialog where the user picks a date for a TrafficByPort report; the picker starts
 * at the report's current date, and Set writes the chosen date back before the dialog closes with
 * OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BaseClassForReports;

/// <summary>
/// This class will display a form with all the options available for the Traffic By Port Report
/// </summary>
public class FilterForm: System.Windows.Forms.Form
{
	private System.Windows.Forms.DateTimePicker dateTimePicker1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdSet;

	private TrafficByPort report;
	private System.ComponentModel.Container components = null;	

	public FilterForm()
	{
		InitializeComponent();
	}
	
	//Constructor takes in the report whose date is edited
	public FilterForm(TrafficByPort r)
	{
		InitializeComponent();
		this.report = r;
		// Preloads the picker so that opening the dialog and confirming without changes keeps the
		// existing date.
		dateTimePicker1.Value = report.DateToGenerateReportOn;
	}

	//clean up any resources being used
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if( components != null )
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterForm));
		this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
		this.label1 = new System.Windows.Forms.Label();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdSet = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// dateTimePicker1
		// 
		this.dateTimePicker1.Location = new System.Drawing.Point(168, 32);
		this.dateTimePicker1.Name = "dateTimePicker1";
		this.dateTimePicker1.TabIndex = 0;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(16, 24);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(144, 32);
		this.label1.TabIndex = 1;
		this.label1.Text = "Select the date for which you want to see this report";
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(208, 72);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.TabIndex = 5;
		this.cmdCancel.Text = "Cancel";
		// 
		// cmdSet
		// 
		this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdSet.Location = new System.Drawing.Point(120, 72);
		this.cmdSet.Name = "cmdSet";
		this.cmdSet.TabIndex = 4;
		this.cmdSet.Text = "Set";
		this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
		// 
		// FilterForm
		// 
		this.AcceptButton = this.cmdSet;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(386, 111);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdSet);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.dateTimePicker1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FilterForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Advanced Filter Form";
		this.ResumeLayout(false);

	}
	#endregion
	
	private void cmdSet_Click(object sender, System.EventArgs e)
	{
		// Cancel skips this handler, so the report's date changes only on Set.
		report.DateToGenerateReportOn = dateTimePicker1.Value;
	}
}
