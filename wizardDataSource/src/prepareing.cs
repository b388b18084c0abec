/*
 * Does the wizard's real work as soon as it is shown: when editMode is "delete" it deletes the
 * shared data source, otherwise it saves it and re-links its selected formats, then advances to
 * "step7" by itself. Progress goes to a progress bar, and a text log is built up in
 * wizardDataSource.sum_report, which is cleared at the start of each run. The save path reads
 * wizardDataSource.SelectedFormats, which the format selection step sets during its validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class prepareing : Console.Wizard.BaseStep
	{
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblPreparing;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public prepareing()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Name = "step6";
			StepDescription = "Preparing, please wait";
			StepTitle = "Now preparing!";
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
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblPreparing = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(48, 184);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(376, 24);
			this.progressBar.TabIndex = 1;
			// 
			// lblPreparing
			// 
			this.lblPreparing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblPreparing.Location = new System.Drawing.Point(48, 160);
			this.lblPreparing.Name = "lblPreparing";
			this.lblPreparing.Size = new System.Drawing.Size(368, 16);
			this.lblPreparing.TabIndex = 2;
			this.lblPreparing.Text = "preparing ...";
			// 
			// prepareing
			// 
			this.Controls.Add(this.lblPreparing);
			this.Controls.Add(this.progressBar);
			this.Name = "prepareing";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.prepareing_ShowStep);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.lblPreparing, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void prepareing_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		{
			wizardDataSource.sum_report = "";
			progressBar.Visible = true;
			// With Minimum and Value at 1 and Step at 1, each PerformStep adds one; Delete or Save
			// sets Maximum.
			progressBar.Minimum = 1;
			progressBar.Value = 1;
			progressBar.Step = 1;
			if(wizardDataSource.editMode == "delete")
			{
				Delete();
			}
			else
			{
				Save();
			}
			NextStep = "step7";
			Wizard.MoveNext();
		}

		private void Delete()
		{
			// Starting from 1, the two PerformStep calls below bring Value to 3, this maximum.
			progressBar.Maximum = 3;
			wizardDataSource.sum_report += "Delete data source '" + wizardDataSource.ds.DataSourceName + "'";
			progressBar.PerformStep();
			bool retVal = wizardDataSource.ds.Delete();
			progressBar.PerformStep();
			if(retVal)
			{
				wizardDataSource.sum_report += " - OK";
			}
			else
			{
				wizardDataSource.sum_report += " - FAILED\r\n";
				wizardDataSource.sum_report += wizardDataSource.ds.GetLastErrorMsg();
			}
		}

		private void Save()
		{
			// One step for the save plus one per format; with two selected formats Maximum is 2 +
			// 2*2 = 6, and the save and each association each advance Value by one from 1.
			progressBar.Maximum = 2 + (wizardDataSource.SelectedFormats.Items.Count * 2);
			bool retVal = wizardDataSource.ds.SaveDataSource();
			wizardDataSource.sum_report += "Saved data source '" + wizardDataSource.ds.DataSourceName + "'";
			if(retVal)
			{
				wizardDataSource.sum_report += " - OK";
			}
			else
			{
				wizardDataSource.sum_report += " - FAILED\r\n";
				wizardDataSource.sum_report += wizardDataSource.ds.GetLastErrorMsg();
			}
			progressBar.PerformStep();
			string formatname = "";
			if(retVal)
			{
				// Existing format links are removed first so the loop rebuilds them from
				// SelectedFormats alone; if the removal fails, no formats are added.
				if(wizardDataSource.ds.RemoveFormatAssociation())
				{
					for(int x=0; x < wizardDataSource.SelectedFormats.Items.Count; x++)
					{
						formatname = wizardDataSource.SelectedFormats.Items[x].ToString();
						retVal = CStaticHelpers.AssociateDataSourceWithFormat(wizardDataSource.ds.ID, formatname);
						wizardDataSource.sum_report += "\r\nAdded format '" + formatname + "'";
						if(retVal)
						{
							wizardDataSource.sum_report += " - OK";
						}
						else
						{
							wizardDataSource.sum_report += " - FAILED";
						}
						progressBar.PerformStep();
					}
				}
				else
				{
					wizardDataSource.sum_report += "\r\nRemoving format assoication FAILED.";
				}
			}
		}
	}
}
