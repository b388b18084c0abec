using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// This class represents the Finish page of the wizard workflow.
	/// </summary>
	public class finished : BaseExteriorStep
	{
		private System.Windows.Forms.Label lblReport;
		private System.Windows.Forms.TextBox txtReport;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the Finish page.
		/// </summary>
		public finished()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Marks this as the last page; NextStep holds the FINISHED name rather than a real
			// step.
			this.IsFinished       = true;
			this.Name             = "finished";
			this.NextStep         = "FINISHED";
			this.StepDescription  = "Format configuration is complete!";
			this.StepTitle        = "Done!";
		}

		/// <summary>
		/// Clean up any resources used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.lblReport = new System.Windows.Forms.Label();
			this.txtReport = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			// 
			// lblReport
			// 
			this.lblReport.Location = new System.Drawing.Point(0, 48);
			this.lblReport.Name = "lblReport";
			this.lblReport.Size = new System.Drawing.Size(324, 24);
			this.lblReport.TabIndex = 2;
			this.lblReport.Text = "Report";
			// 
			// txtReport
			// 
			this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtReport.Location = new System.Drawing.Point(0, 72);
			this.txtReport.Multiline = true;
			this.txtReport.Name = "txtReport";
			this.txtReport.Size = new System.Drawing.Size(324, 220);
			this.txtReport.TabIndex = 3;
			this.txtReport.Text = "";
			this.Controls.Add(this.txtReport);
			this.Controls.Add(this.lblReport);
			// 
			// finished
			// 
			this.Name = "finished";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.finished_ShowStep);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.lblReport, 0);
			this.Controls.SetChildIndex(this.txtReport, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void finished_ShowStep(object sender, Telvizo.DalteTro.Console.Wizard.ShowStepEventArgs e)
		{
			// The report is read when the page is shown, so it reflects whatever the preparing
			// step produced last.
			preparing p = this.Wizard.GetStep("preparing") as preparing;
			// A null result from this cast would throw here, so the preparing step must be
			// registered under that name.
			this.txtReport.Text = p.GetPrepareReport();
		}
	}
}
