using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Wizard step where the user defines the template rules for the current key; at least one rule
	/// is required to go on.
	/// </summary>
	public class parsing_map_template : BaseStep
	{
		private ctlTemplateParser ctlTemplateParser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string associated_keylist_name = "";

		public parsing_map_template()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			base.StepTitle = "Template map";
			base.StepDescription = "Define a Template map which will be used to parse the logs.";
			base.NextStep = "assign_format";
			base.PreviousStep = "parsing_map_key";
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctlTemplateParser1 = new ctlTemplateParser();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Size = new System.Drawing.Size(504, 72);
			// 
			// ctlTemplateParser1
			// 
			this.ctlTemplateParser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlTemplateParser1.Location = new System.Drawing.Point(0, 0);
			this.ctlTemplateParser1.Name = "ctlTemplateParser1";
			this.ctlTemplateParser1.Size = new System.Drawing.Size(528, 312);
			this.ctlTemplateParser1.TabIndex = 1;
			// 
			// parsing_map_template
			// 
			this.Controls.Add(this.ctlTemplateParser1);
			this.Name = "parsing_map_template";
			this.Size = new System.Drawing.Size(528, 312);
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.parsing_map_template_ShowStep);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.parsing_map_template_ValidateStep);
			this.Controls.SetChildIndex(this.ctlTemplateParser1, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.ListView GetRules()
		{
			return ctlTemplateParser1.GetRules();
		}

		private void parsing_map_template_ShowStep(object sender, Telvizo.DalteTro.Console.Wizard.ShowStepEventArgs e)
		{
			// The map is reloaded only when the key differs from the one loaded last, so rules
			// edited here survive going back and forward with the same key.
			if (associated_keylist_name != wizardParserFormat.KeyName)
			{
				ctlTemplateParser1.LoadTemplateMap(wizardParserFormat.KeyName);
				associated_keylist_name = wizardParserFormat.KeyName;
			}
			ctlTemplateParser1.Focus();
		}

		private void parsing_map_template_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// An empty rule list blocks the step; the wizard does not move to assign_format until
			// a rule exists.
			if (ctlTemplateParser1.GetRulesCount() == 0)
			{
				CStaticHelpers.ShowInfoMessage("One rule have to exist at least.", "Missing rule");
				e.Cancel = true;
				ctlTemplateParser1.Focus();
			}
		}
	}
}
