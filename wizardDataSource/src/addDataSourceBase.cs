/*
 * Collects a data source's name and type through an embedded ctlDataSource control and, once
 * validation passes, copies them into the shared wizardDataSource.ds. The constructor picks the
 * neighbouring steps from wizardDataSource.editMode, so editMode must be set before this step is
 * built. On show, the step fills the control from the shared data source unless it is creating a
 * new one, and shows only the name and type fields. Validation checks the name, then the type,
 * then, for a new data source only, that the datasources table has no row with that name.
 */
using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class addDataSourceBase : Console.Wizard.BaseStep
	{
		private ctlDataSource dsContainerBaseStep;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public addDataSourceBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.addDataSourceBase_ValidateStep);
			StepTitle = "Data Source";
			StepDescription = "Choose a name for the Data Source and specify its type.";
			// editMode is read once, at construction; any value other than "new" or "edit" leaves
			// NextStep and PreviousStep unset.
			if(wizardDataSource.editMode == "new")
			{
				NextStep = "step3";
				PreviousStep = "step1";
			}
			else if(wizardDataSource.editMode == "edit")
			{
				NextStep = "step3";
				PreviousStep = "selectDataSource";
			}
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
			this.dsContainerBaseStep = new Telvizo.DalteTro.Console.Wizard.ctlDataSource();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			// 
			// dsContainerBaseStep
			// 
			this.dsContainerBaseStep.DataSourceContainerVisible = true;
			this.dsContainerBaseStep.DataSourceDSNVisible = true;
			this.dsContainerBaseStep.DataSourceNameVisible = true;
			this.dsContainerBaseStep.DataSourcePassVisible = true;
			this.dsContainerBaseStep.DataSourcePropertyTableVisible = true;
			this.dsContainerBaseStep.DataSourceTypeVisible = true;
			this.dsContainerBaseStep.DataSourceUIDVisible = true;
			this.dsContainerBaseStep.Location = new System.Drawing.Point(152, 24);
			this.dsContainerBaseStep.Name = "dsContainerBaseStep";
			this.dsContainerBaseStep.Size = new System.Drawing.Size(272, 176);
			this.dsContainerBaseStep.TabIndex = 1;
			// 
			// addDataSourceBase
			// 
			this.Controls.Add(this.dsContainerBaseStep);
			this.Name = "addDataSourceBase";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.addDataSourceBase_ShowStep);
			this.ResumeLayout(false);

		}
		#endregion

		private void addDataSourceBase_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			if(dsContainerBaseStep.ValidateDataSourceName(e) == false)
				return;
			
			if(dsContainerBaseStep.ValidateDataSourceType(e) == false)
				return;
			
			if(wizardDataSource.editMode =="new")
			{
				CDBLayer DBObject = CDBHelperObject.CreateDBObject();
				// Single quotes are doubled, so a name a'b becomes a''b inside the SQL literal; a
				// null name is treated as empty.
				string escapedName = (dsContainerBaseStep.ds.DataSourceName ?? "").Replace("'", "''");
				DBObject.CommandText = "SELECT id FROM datasources WHERE datasourcename='" 
										+ escapedName + "'";
				// Any returned row means the name is already taken, so the step is cancelled and
				// the wizard stays here.
				if(DBObject.Read() == true)
				{
					MessageBox.Show("Data source name already exist, please choose a different one.", "Data source name conflict!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DBObject.CloseRead();
					e.Cancel = true;
					return;
				}
			}
	
			wizardDataSource.ds.DataSourceName = dsContainerBaseStep.ds.DataSourceName;
		
			wizardDataSource.ds.Type = dsContainerBaseStep.ds.Type;
			
		}

		private void addDataSourceBase_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		{
			if(wizardDataSource.editMode != "new")
			{
				dsContainerBaseStep.FillFields( wizardDataSource.ds);
			}
			dsContainerBaseStep.DataSourceNameVisible = true;
			// In edit mode the name field is disabled; the duplicate-name check in validation runs
			// only in "new" mode.
			if(wizardDataSource.editMode == "edit")
				dsContainerBaseStep.enableDataSourceName = false;

			dsContainerBaseStep.DataSourceTypeVisible = true;
			dsContainerBaseStep.DataSourceDSNVisible = false;
			dsContainerBaseStep.DataSourceUIDVisible = false;
			dsContainerBaseStep.DataSourcePassVisible = false;
			dsContainerBaseStep.DataSourceContainerVisible = false;
			dsContainerBaseStep.DataSourcePropertyTableVisible = false;
			dsContainerBaseStep.Focus();
		}

	}
}
