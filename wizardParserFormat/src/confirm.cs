/*
 * Shows a read-only summary of the format wizard's choices, between the assign_format and
 * preparing steps. Each time the step is shown, its handler rebuilds the text from the shared
 * wizardParserFormat names and from the objects picked on the assign_format step, one per line.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Telvizo.DalteTro.Console;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Summary description for confirm.
	/// </summary>
	public class confirm : BaseStep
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
			this.InitializeComponent();
			this.StepTitle       = "Confirm settings";
			this.StepDescription = "Please confirm your format settings. If you are satisfied with your choices click next to apply or back to justify the settings.";
			// These are step names the wizard resolves, so they must match the preparing and
			// assign_format step names.
			this.NextStep        = "preparing";
			this.PreviousStep    = "assign_format";
		}

		/// <summary>
		/// Clean up any resources being used.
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
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Description
			// 
			this.Description.Name = "Description";
			// 
			// txtConfirm
			// 
			this.txtConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtConfirm.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtConfirm.Location = new System.Drawing.Point(40, 10);
			this.txtConfirm.Multiline = true;
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.ReadOnly = true;
			this.txtConfirm.Size = new System.Drawing.Size(392, 216);
			this.txtConfirm.TabIndex = 2;
			this.txtConfirm.Text = "";
			this.Controls.Add(this.txtConfirm);
			// 
			// confirm
			// 
			this.Name = "confirm";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.confirm_ShowStep);
			this.Controls.SetChildIndex(this.Description, 0);
			this.Controls.SetChildIndex(this.txtConfirm, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void confirm_ShowStep(object sender, Telvizo.DalteTro.Console.Wizard.ShowStepEventArgs e)
		{
			// Plain assignment resets the text first, so going back and forth does not stack old
			// summaries.
			this.txtConfirm.Text  = "Format name: " + wizardParserFormat.FormatName;
			this.txtConfirm.Text += "\r\nKey name: " + wizardParserFormat.KeyName;
			this.txtConfirm.Text += "\r\nAssigned semantic object(s):";
			// If no assign_format step is registered under this name, the cast yields null and the
			// next line throws.
			assign_format afs = this.Wizard.GetStep("assign_format") as assign_format;
			string[] strNames = afs.GetSelectedObjectNames();
			for(int i = 0; i < strNames.Length; ++i)
			{
				this.txtConfirm.Text += "\r\n- "+strNames[i];
			}
		}
	}
}
