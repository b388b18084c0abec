using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Wizard step that picks an existing data source to edit or delete, chosen by editMode when
	/// constructed.
	/// </summary>
	public class selectDataSource : Console.Wizard.BaseStep
	{
		private System.Windows.Forms.ComboBox cbSelectDataSource;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public selectDataSource()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			StepTitle = "Select a data source";

			// editMode is read once here, so the step must be created after the mode is set; edit
			// continues to step2, delete jumps straight to confirmation.
			if(wizardDataSource.editMode == "edit")
			{
				StepDescription = "Select the data source you want to edit.";
				NextStep = "step2";
			}
			else
			{
				StepDescription = "Select the data source you want to delete.";
				NextStep = "step5";
			}
			
			PreviousStep = "step1";
		}


		/// <summary>
		/// Refills the combo box on every show so it reflects the current table contents.
		/// </summary>
		private void FillSelectBox ()
		{
			DataTable dt = new DataTable();

			CDBLayer cDBObject = CDBHelperObject.CreateDBObject();
			cDBObject.FillDataTable(ref dt, "SELECT datasourcename FROM datasources ORDER BY datasourcename");

			cbSelectDataSource.DisplayMember = "datasourcename";
			cbSelectDataSource.DataSource = dt;
		
			// With no data sources there is nothing to edit or delete, so the step writes the
			// report text and moves on to the finish step on its own.
			if(checkEmptyDataSourceSelection())
			{
				cbSelectDataSource.Enabled = false;
				this.StepDescription = "There is no data source available.";
				wizardDataSource.sum_report = this.StepDescription;
				this.NextStep = "step7";
				this.Wizard.MoveNext();
			}
		}

		private bool checkEmptyDataSourceSelection ()
		{
			bool empty = false;
			if(cbSelectDataSource.Items.Count == 0)
				empty = true;
			return empty;
		}

		/// <summary>
		/// Loads the chosen source into wizardDataSource.ds by its name; that object is what every
		/// later step reads and saves.
		/// </summary>
		private bool SetSelectedDataSource ()
		{
			return wizardDataSource.ds.LoadDataSourceByName(cbSelectDataSource.Text);
		}

		private void selectDataSource_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The step is cancelled when a listed name did not load, so the wizard stays on this
			// step. With no data source at all it moves on to the finish step.
			if(!SetSelectedDataSource() && !checkEmptyDataSourceSelection())
				e.Cancel = true;
		}

		private void selectDataSource_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		
		{
			FillSelectBox();
		}
	
	


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
			this.cbSelectDataSource = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// cbSelectDataSource
			// 
			this.cbSelectDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbSelectDataSource.FormattingEnabled = true;
			this.cbSelectDataSource.Location = new System.Drawing.Point(152, 24);
			this.cbSelectDataSource.Name = "cbSelectDataSource";
			this.cbSelectDataSource.Size = new System.Drawing.Size(155, 21);
			this.cbSelectDataSource.TabIndex = 1;
			// 
			// selectDataSource
			// 
			this.Controls.Add(this.cbSelectDataSource);
			this.Name = "selectDataSource";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.selectDataSource_ShowStep);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.selectDataSource_ValidateStep);
			this.Controls.SetChildIndex(this.cbSelectDataSource, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}

	public class ctlDataSource : Telvizo.DalteTro.Console.ctlDataSourceDetails
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctlDataSource()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		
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
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
