using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Step that shows a read-only summary of wizardDataSource.ds before it is saved or deleted.
	/// </summary>
	public class confirm : Console.Wizard.BaseStep
	{
		private System.Windows.Forms.TextBox txtConfirm;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public confirm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Name = "step5";
			NextStep = "step6";
			PreviousStep = "step4";
			StepDescription = "Please confirm your data source settings. If you are satisfied with your choices click next to apply or back to justify the settings.";
			StepTitle = "Data source confirmation";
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
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtConfirm
			// 
			this.txtConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtConfirm.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtConfirm.Location = new System.Drawing.Point(40, 8);
			this.txtConfirm.Multiline = true;
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.ReadOnly = true;
			this.txtConfirm.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtConfirm.Size = new System.Drawing.Size(392, 216);
			this.txtConfirm.TabIndex = 1;
			// 
			// confirm
			// 
			this.Controls.Add(this.txtConfirm);
			this.Name = "confirm";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.confirm_ShowStep);
			this.Controls.SetChildIndex(this.txtConfirm, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void confirm_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		{
			if(wizardDataSource.editMode == "delete")
			{
				this.StepDescription = "Please confirm that you want to delete the following data source. Note that after deleting this data source is not longer available. It will automatically be removed from all reports!";
				// In delete mode Back returns to the picker, since the name, type and format steps
				// were skipped.
				this.PreviousStep = "selectDataSource";
			}
			FillConfirmationBox();
		}

		private void FillConfirmationBox()
		{
			// Text file sources only show their file name; every other type shows the user, table
			// and property table instead.
			CDataSource ds = wizardDataSource.ds;
			string confirmMessage = "";

			confirmMessage = "Data source name:  " + ds.DataSourceName;
			confirmMessage += "\r\nData source type:  " + Enum.GetName(typeof(DataSourceTypes), ds.Type);
			if(wizardDataSource.ds.Type == (int)DataSourceTypes.Textfile)
			{
				confirmMessage += "\r\nFile name:         " + ds.DataContainer;
			}
			else
			{
				confirmMessage += "\r\nUser:              " + ds.UID;
				// The password is never written into the summary.
				confirmMessage += "\r\nPassword:          <password is hidden>";
				confirmMessage += "\r\nTable name:        " + ds.DataContainer;
				confirmMessage += "\r\nProperty table:    " + ds.DetailPropertyTable;
			}
			// The format list is left out when deleting, because SelectedFormats is only set by
			// the format step, which the delete path skips.
			if(wizardDataSource.editMode != "delete")
			{
				confirmMessage += "\r\n\r\n";
				confirmMessage += "Used formats:";
				for(int i = 0; i < wizardDataSource.SelectedFormats.Items.Count; i++)
				{
					confirmMessage += "\r\n- " + wizardDataSource.SelectedFormats.Items[i].ToString();
				}
			}
			txtConfirm.Text = confirmMessage;
		}
		
	}
}
