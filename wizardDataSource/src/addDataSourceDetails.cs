/*
 * Wizard step that gathers a data source's connection details through an embedded ctlDataSource
 * control and keeps them in the wizard's shared wizardDataSource.ds. Each time the step is shown,
 * it fills the control from that shared object and shows the file-name legend only when the type
 * is 0. On validation, it copies the entered values back. It sits between "step2" and "step4".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BaseWizard;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Summary description for addDataSourceDetails.
	/// </summary>
	public class addDataSourceDetails : BaseStep
	{
		private ctlDataSource dsContainerDetailStep;
		private System.Windows.Forms.Panel panelLeagendForTextfile;
		private System.Windows.Forms.GroupBox gbHintForFileName;
		private System.Windows.Forms.Label lblHintForTextfile;
		private System.Windows.Forms.Label lblLegend;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public addDataSourceDetails()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This handler copies the control's values into the shared data source when the step
			// is validated.
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.addDataSourceDetails_ValidateStep);

			StepTitle = "Data Source details";
			StepDescription = "Insert information which are necessary in order to use the Data Source.";
			// These are keys registered in wizardDataSource_LoadSteps: "step4" is selectFormat and
			// "step2" is addDataSourceBase.
			NextStep = "step4";
			PreviousStep = "step2";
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(addDataSourceDetails));
			this.dsContainerDetailStep = new ctlDataSource();
			this.panelLeagendForTextfile = new System.Windows.Forms.Panel();
			this.gbHintForFileName = new System.Windows.Forms.GroupBox();
			this.lblLegend = new System.Windows.Forms.Label();
			this.lblHintForTextfile = new System.Windows.Forms.Label();
			this.panelLeagendForTextfile.SuspendLayout();
			this.gbHintForFileName.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeagendForTextfile
			// 
			this.panelLeagendForTextfile.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panelLeagendForTextfile.Controls.Add(this.gbHintForFileName);
			this.panelLeagendForTextfile.Location = new System.Drawing.Point(110, 37);
			this.panelLeagendForTextfile.Name = "panelLeagendForTextfile";
			this.panelLeagendForTextfile.Size = new System.Drawing.Size(380, 196);
			this.panelLeagendForTextfile.TabIndex = 2;
			// 
			// gbHintForFileName
			// 
			this.gbHintForFileName.Controls.Add(this.lblLegend);
			this.gbHintForFileName.Controls.Add(this.lblHintForTextfile);
			this.gbHintForFileName.ForeColor = System.Drawing.SystemColors.Desktop;
			this.gbHintForFileName.Location = new System.Drawing.Point(9, 9);
			this.gbHintForFileName.Name = "gbHintForFileName";
			this.gbHintForFileName.Size = new System.Drawing.Size(349, 184);
			this.gbHintForFileName.TabIndex = 0;
			this.gbHintForFileName.TabStop = false;
			this.gbHintForFileName.Text = "Hint for file name";
			// 
			// lblLegend
			// 
			this.lblLegend.AutoSize = true;
			this.lblLegend.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLegend.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLegend.Location = new System.Drawing.Point(9, 94);
			this.lblLegend.Name = "lblLegend";
			this.lblLegend.Size = new System.Drawing.Size(231, 84);
			this.lblLegend.TabIndex = 1;
			this.lblLegend.Text = "*   Zero or more characters\r\n?   Zero or one character\r\n%Y  Year with 4 digits\r\n%y  Year with two digits\r\n%m  Month with two digits \r\n%d  Day of month with two digits";
			// 
			// lblHintForTextfile
			// 
			this.lblHintForTextfile.AutoSize = true;
			this.lblHintForTextfile.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblHintForTextfile.Location = new System.Drawing.Point(9, 22);
			this.lblHintForTextfile.Name = "lblHintForTextfile";
			this.lblHintForTextfile.Size = new System.Drawing.Size(313, 65);
			this.lblHintForTextfile.TabIndex = 0;
			this.lblHintForTextfile.Text = resources.GetString("lblHintForTextfile.Text");
			// 
			// dsContainerDetailStep
			// 
			this.dsContainerDetailStep.CausesValidation = false;
			this.dsContainerDetailStep.DataSourceContainerVisible = true;
			this.dsContainerDetailStep.DataSourceDSNVisible = true;
			this.dsContainerDetailStep.DataSourceNameVisible = true;
			this.dsContainerDetailStep.DataSourcePassVisible = true;
			this.dsContainerDetailStep.DataSourcePropertyTableVisible = true;
			this.dsContainerDetailStep.DataSourceTypeVisible = true;
			this.dsContainerDetailStep.DataSourceUIDVisible = true;
			this.dsContainerDetailStep.enableDataSourceName = true;
			this.dsContainerDetailStep.Location = new System.Drawing.Point(152, 24);
			this.dsContainerDetailStep.Name = "dsContainerDetailStep";
			this.dsContainerDetailStep.Size = new System.Drawing.Size(380, 176);
			this.dsContainerDetailStep.TabIndex = 1;
			// 
			// addDataSourceDetails
			// 
			this.Controls.Add(this.panelLeagendForTextfile);
			this.Controls.Add(this.dsContainerDetailStep);
			this.Name = "addDataSourceDetails";
			this.ShowStep += new ShowStepEventHandler(this.addDataSourceDetails_ShowStep);
			this.Controls.SetChildIndex(this.dsContainerDetailStep, 0);
			this.Controls.SetChildIndex(this.panelLeagendForTextfile, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.panelLeagendForTextfile.ResumeLayout(false);
			this.gbHintForFileName.ResumeLayout(false);
			this.gbHintForFileName.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void addDataSourceDetails_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// ValidateAll receives the cancel arguments. The copying below runs whatever it sets
			// on e.
			dsContainerDetailStep.ValidateAll(e);
			// Only these five fields are copied. The name and type stay as the earlier step set
			// them.
			wizardDataSource.ds.DSN						= dsContainerDetailStep.ds.DSN;
			wizardDataSource.ds.UID						= dsContainerDetailStep.ds.UID;
			wizardDataSource.ds.Pass					= dsContainerDetailStep.ds.Pass;
			wizardDataSource.ds.DataContainer			= dsContainerDetailStep.ds.DataContainer;
			wizardDataSource.ds.DetailPropertyTable		= dsContainerDetailStep.ds.DetailPropertyTable;
		}

		private void addDataSourceDetails_ShowStep(object sender, ShowStepEventArgs e)
		{
			

			// The control is refilled from the shared object on every show, before PrepareFields
			// runs.
			dsContainerDetailStep.FillFields(wizardDataSource.ds);
			
			// If it's a textfile (Type = 0), we want to show the panel with the Legend
			if(wizardDataSource.ds.Type == 0)
			{
				panelLeagendForTextfile.Visible = true;
			}
			else
			{
				panelLeagendForTextfile.Visible = false;
			}

			dsContainerDetailStep.PrepareFields();
			// always hide the name and the type since we do it within the other step.
			dsContainerDetailStep.DataSourceNameVisible = false;
			dsContainerDetailStep.DataSourceTypeVisible = false;
			dsContainerDetailStep.Focus();
		}
	}
}
