using System;
using System.ComponentModel;
using System.Windows.Forms;
using BaseWizard;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// The first step of a wizard for creating or editing a data source.
	/// </summary>
	public class start : BaseExteriorStep
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public start()
		{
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
			this.SuspendLayout();
			// 
			// start
			//
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Name = "start";
			this.ShowStep += new ShowStepEventHandler(this.start_ShowStep);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The texts and NextStep are set on each show, not in the constructor, because editMode is
		/// only known once the wizard loads its steps.
		/// </summary>
		private void start_ShowStep(object sender, ShowStepEventArgs e)
		{
			this.StepTitle = "Welcome to the Data Source Wizard!";
			// Editing and deleting both go through selectDataSource first. An unknown mode leaves
			// NextStep unchanged.
			switch(wizardDataSource.editMode)
			{
				case "new":
					StepDescription = "This wizard will guide you through the steps configuring a Data Source in order to use it in DalteTro.";
					NextStep = "step2";
					break;
                case "edit":
                    StepDescription = "This wizard will guide you through the steps editing an existing Data Source.";
                    NextStep = "selectDataSource";
                    break;
                case "delete":
					StepDescription = "This wizard will guide you through the steps deleting an existing Data Source.";
					NextStep = "selectDataSource";
					break;
			}
		}
	}
}
