/*
 * Wizard step that hosts the key parser control filling the step. Each time the step is shown it
 * reloads the rules when the wizard's key name has changed, and it refuses to move on while no
 * rule exists.
 */
namespace Telvizo.DalteTro.Console.Wizard {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	public class parsing_map_key : BaseStep
	{
		private ctlKeyParser ctlKeyParser1;
		private System.ComponentModel.IContainer components = null;
		
		public parsing_map_key()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			base.StepTitle = "Key map";
			base.StepDescription = "Define a Key map in order to identify the format.";
			base.NextStep = "parsing_map_template";
			base.PreviousStep = "define_key";
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctlKeyParser1 = new ctlKeyParser();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size(504, 72);
			// 
			// ctlKeyParser1
			// 
			this.ctlKeyParser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlKeyParser1.KeyName = "";
			this.ctlKeyParser1.Location = new System.Drawing.Point(0, 0);
			this.ctlKeyParser1.Name = "ctlKeyParser1";
			this.ctlKeyParser1.Size = new System.Drawing.Size(504, 256);
			this.ctlKeyParser1.TabIndex = 1;
			this.ctlKeyParser1.Load += new EventHandler(ctlKeyParser1_Load);
 	
			// 
			// parsing_map_key
			// 
			this.Controls.Add(this.ctlKeyParser1);
			this.Name = "parsing_map_key";
			this.Size = new System.Drawing.Size(504, 256);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.parsing_map_key_ValidateStep);
			this.Load += new System.EventHandler(this.parsing_map_key_Load);
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.parsing_map_key_ShowStep);
			this.Controls.SetChildIndex(this.ctlKeyParser1, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);
			
		}
		#endregion
		public ListView GetRules()
		{
			return ctlKeyParser1.GetRules();
		}

		private void ctlKeyParser1_Load(object sender, System.EventArgs e)
		{
		}

		private void parsing_map_key_Load(object sender, System.EventArgs e)
		{
		}

		private void parsing_map_key_ShowStep(object sender, ShowStepEventArgs e)
		{
			// Setting KeyName after loading records which key the list holds, so showing the step
			// again for the same key skips the database read and keeps the user's edits.
			if( ctlKeyParser1.KeyName != wizardParserFormat.KeyName )
			{
				ctlKeyParser1.LoadKeyMap(wizardParserFormat.KeyName);
				ctlKeyParser1.KeyName = wizardParserFormat.KeyName;
			}
			ctlKeyParser1.Focus();
		}

		private void parsing_map_key_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( ctlKeyParser1.GetRulesCount() == 0 )
			{
				CStaticHelpers.ShowInfoMessage("One rule have to exist at least.", "Missing rule");
				// Cancelling keeps the wizard on this step until a rule is added.
				e.Cancel = true;
				ctlKeyParser1.Focus();
			}
		}
	}
}
