using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telvizo.DalteTro.Console;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// This class represents the start step of the configuration wizard.
	/// </summary>
	public class start : BaseExteriorStep
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the start wizard class.
		/// </summary>
		public start()
		{
			//
			// Required for Windows Form Designer support
			//	
			
			InitializeComponent();
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from the finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// The base class is disposed last so its own controls still exist while this step
			// cleans up.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			// 
			// start
			// 
			this.Name = "start";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.start_ShowStep);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// This method updates all controls of this dialog sheet.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">The ShowStepEventArgs argument.</param>
		private void start_ShowStep(object sender, Telvizo.DalteTro.Console.Wizard.ShowStepEventArgs e)
		{
			this.StepTitle = "Welcome to the Format Wizard!";
			this.StepDescription = "This wizard will guide you through the steps configuring a Format in order to use it in DalteTro Console's parser.";
			// The wizard looks up the following step by this name, so it must match the Name of
			// the step that asks for the format name.
			this.NextStep = "define_name";
		}
	}
}
