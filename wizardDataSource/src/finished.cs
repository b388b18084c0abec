/*
 * The closing exterior step of the data source wizard, flagged as finished, which shows the
 * accumulated summary report in a multiline scrolling text box each time it is displayed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class finished : Console.Wizard.BaseExteriorStep
	{
		private System.Windows.Forms.Label lblReport;
		private System.Windows.Forms.TextBox txtReport;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public finished()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			IsFinished = true;
			Name = "finished";
			NextStep = "FINISHED";
			StepDescription = "Data source configuration is complete!";
			StepTitle = "Done!";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblReport = new System.Windows.Forms.Label();
			this.txtReport = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblReport
			// 
			this.lblReport.Location = new System.Drawing.Point(0, 50);
			this.lblReport.Name = "lblReport";
			this.lblReport.Size = new System.Drawing.Size(324, 24);
			this.lblReport.TabIndex = 1;
			this.lblReport.Text = "Report";
			// 
			// txtReport
			// 
			this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtReport.Location = new System.Drawing.Point(0, 75);
			this.txtReport.Multiline = true;
			this.txtReport.Name = "txtReport";
			this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtReport.Size = new System.Drawing.Size(324, 220);
			this.txtReport.TabIndex = 2;
			// 
			// finished
			// 
			this.Controls.Add(this.txtReport);
			this.Controls.Add(this.lblReport);
			this.Name = "finished";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.finished_ShowStep);
			this.Controls.SetChildIndex(this.lblReport, 0);
			this.Controls.SetChildIndex(this.txtReport, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void finished_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		{
			// sum_report is filled by the preparing step's save or delete, so it is read on each
			// show, not in the constructor, to pick up the text that work produced.
			txtReport.Text = wizardDataSource.sum_report;
		}
	}
}
