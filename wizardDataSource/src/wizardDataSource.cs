/*
 * Host form of the data source wizard. Its static fields are the state all step classes share: the
 * data source being built and the edit mode. LoadSteps resets that state, copies the base wizard's
 * EditMode, and registers eight steps under string keys. Steps use those keys as their NextStep
 * and PreviousStep values, and the wizard begins at "step1".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseWizard;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Summary description for wizardDataSource.
	/// </summary>
	public class wizardDataSource : BaseWizard.BaseWizard
	{
		/// <summary>
		/// This is static, so one instance is shared by every step. LoadSteps replaces it each time
		/// it runs.
		/// </summary>
		internal static CDataSource ds = null;
		internal static ListBox SelectedFormats = null;
		internal static string	sum_report = "";
		/// <summary>
		/// The start step reads this value. "new" leads to step2, while "edit" and "delete" lead to
		/// selectDataSource.
		/// </summary>
		internal static string	editMode = "new";
		internal static string  StatusMsg = "";
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public wizardDataSource()
		{
			CDebugLogger.WriteDebugLog("wizardDataSource|Constructor|", DebugLevel.CONSTRUCTER_CALL);
			InitializeComponent();

			base.SideBarImageVisible(false);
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
			// wizardTop
			// 
			this.wizardTop.Name = "wizardTop";

			// 
			// cancel
			// 
			this.cancel.Name = "cancel";

			// 
			// back
			// 
			this.back.Name = "back";

			// 
			// next
			// 
			this.next.Name = "next";

			// 
			// panelStep
			// 
			this.panelStep.BackColor = System.Drawing.SystemColors.Control;
			this.panelStep.DockPadding.All = 8;
			this.panelStep.Location = new System.Drawing.Point(0, 64);
			this.panelStep.Name = "panelStep";
			this.panelStep.Size = new System.Drawing.Size(576, 300);

			this.AllowClose = BaseWizard.AllowClose.Cancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 404);
			this.Name = "wizardDataSource";
			this.Text = "Wizard: Creating a Data Source";
			this.LoadSteps += new System.EventHandler(this.wizardDataSource_LoadSteps);
			this.ResumeLayout(false);

		}
		#endregion

		private void wizardDataSource_LoadSteps(object sender, EventArgs e)
		{
			// Fresh objects are created before the steps are added, so a new run does not see
			// values from an earlier one.
			ds = null;
			ds = new CDataSource();
			SelectedFormats = null;
			SelectedFormats = new ListBox();
			wizardDataSource.editMode = this.EditMode;
			
			Title = "Wizard: Creating a Data Source";
			FirstStepName = "step1";

			AddStep("step1", new start());
			AddStep("step2", new addDataSourceBase());
			AddStep("step3", new addDataSourceDetails());
			AddStep("step4", new selectFormat());
			AddStep("step5", new confirm());
			AddStep("step6", new prepareing());
			AddStep("step7", new finished());
			AddStep("selectDataSource", new selectDataSource());
		}
	}
}
