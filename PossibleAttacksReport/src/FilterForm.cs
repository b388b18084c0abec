/*
 * A modal dialog for choosing the report date. The constructor shows the report's current date in
 * the picker. Pressing Set copies the picked date back into that report and closes with OK. Cancel
 * closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PossibleAttacksReport
{
	/// <summary>
	/// This Form is the Filter Form for the Possible Attacks Report. This class is inherited from the Microsoft Form class
	/// </summary>
	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdSet;

		private PossibleAttacksReport report;

		private System.ComponentModel.Container components = null;

		public FilterForm()
		{			
			InitializeComponent();
		}

		public FilterForm(PossibleAttacksReport r)
		{			
			InitializeComponent();
			this.report = r;
			// This must follow InitializeComponent, which creates the picker.
			dateTimePicker1.Value = report.DateToGenerateReportOn;
		}

		protected override void Dispose(bool disposing)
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

		void InitializeComponent()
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
			this.Load += new System.EventHandler(this.FilterForm_Load);
			this.ResumeLayout(false);

		}

		private void cmdSet_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult closes the form only after this handler has stored the
			// date.
			this.report.DateToGenerateReportOn = dateTimePicker1.Value;
		}

		private void FilterForm_Load(object sender, System.EventArgs e)
		{
		
		}
		
	}
}
