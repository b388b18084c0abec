namespace Telvizo.DalteTro.Console.Wizard {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Wizard host. The static fields carry shared state between steps and stay set after the
    /// wizard closes, so a new run starts with the values of the last one.
    /// </summary>
    public class wizardParserFormat : BaseWizard.BaseWizard {
        private System.ComponentModel.IContainer components = null;
		internal static string FormatName= "";
		/// <summary>
		/// Empty until the format row is saved; preparing uses this to insert only once.
		/// </summary>
		internal static string TmpFormatName= "";
		internal static string KeyName= "";
		/// <summary>
		/// Empty until the key row is saved, with the same insert-once rule as TmpFormatName.
		/// </summary>
		internal static string TmpKeyName= "";
		

        public wizardParserFormat()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// Title of the Wizard
            this.Text = "Wizard: Creating a Format for parsing process";
			
			base.SideBarImageVisible(false);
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
			this.SuspendLayout();
			// 
			// wizardTop
			// 
			this.wizardTop.Name = "wizardTop";
			this.cancel.Name = "cancel";
			this.back.Name = "back";
			this.next.Name = "next";
			this.panelStep.BackColor = System.Drawing.SystemColors.Control;
			this.panelStep.DockPadding.All = 8;
			this.panelStep.Location = new System.Drawing.Point(0, 64);
			this.panelStep.Name = "panelStep";
			this.panelStep.Size = new System.Drawing.Size(576, 300);
			this.panelStep.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStep_Paint);
			// 
			// wizardParserFormat
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 404);
			this.Name = "wizardParserFormat";
			this.LoadSteps += new System.EventHandler(this.wizardParserFormat_LoadSteps);
			this.ResumeLayout(false);
		}
        #endregion

		private void panelStep_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void wizardParserFormat_LoadSteps(object sender, System.EventArgs e)
		{
			// Title for every stap
			base.Title = "Wizard: Creating a Format for parsing process";
			// I do not have any step for intro
			FirstStepName = "start";
			
            // Create steps
			// You have to add here your steps
            base.AddStep("start", new Telvizo.DalteTro.Console.Wizard.start());
            base.AddStep("define_name", new Telvizo.DalteTro.Console.Wizard.define_name());
            base.AddStep("define_key", new Telvizo.DalteTro.Console.Wizard.define_key());
            base.AddStep("parsing_map_key", new Telvizo.DalteTro.Console.Wizard.parsing_map_key());
            base.AddStep("parsing_map_template", new Telvizo.DalteTro.Console.Wizard.parsing_map_template());
            base.AddStep("assign_format", new Telvizo.DalteTro.Console.Wizard.assign_format());
            base.AddStep("confirm", new Telvizo.DalteTro.Console.Wizard.confirm());
            base.AddStep("preparing", new Telvizo.DalteTro.Console.Wizard.preparing());
			base.AddStep("finished", new Telvizo.DalteTro.Console.Wizard.finished());
		}
	}
}
