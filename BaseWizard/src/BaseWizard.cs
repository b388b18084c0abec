using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telvizo.DalteTro.Console.Wizard;

namespace BaseWizard
{
	/// <summary>
	/// How the wizard window may be closed besides Finish: Never hides the close box, Cancel lets
	/// the close box and Escape act as the Cancel button.
	/// </summary>
	public enum AllowClose { Never, Cancel }

	/// <summary>
	/// Wizard form: a header (wizardTop) with the current step's title and description, the step
	/// in panelStep, and Back / Next / Cancel. Subclasses register their steps by name in the
	/// LoadSteps handler, which runs when the form loads (after EditMode was set by the caller).
	/// </summary>
	public class BaseWizard : Form
	{
		protected Panel wizardTop;
		protected Panel panelStep;
		protected Button back;
		protected Button next;
		protected Button cancel;
		private Panel buttonBar;
		private Label lblStepTitle;
		private Label lblStepDescription;
		private PictureBox sideBar;
		private Hashtable steps = new Hashtable();
		private BaseStep currentStep;
		private string firstStepName;
		private string editMode = "new";
		private bool sideBarVisible = true;

		public event EventHandler LoadSteps;

		public BaseWizard()
		{
			wizardTop = new Panel();
			panelStep = new Panel();
			buttonBar = new Panel();
			back = new Button();
			next = new Button();
			cancel = new Button();
			lblStepTitle = new Label();
			lblStepDescription = new Label();
			sideBar = new PictureBox();
			SuspendLayout();
			wizardTop.BackColor = SystemColors.Window;
			wizardTop.Dock = DockStyle.Top;
			wizardTop.Height = 64;
			lblStepTitle.Font = new Font(Font, FontStyle.Bold);
			lblStepTitle.SetBounds(16, 8, 540, 18);
			lblStepDescription.SetBounds(32, 28, 530, 34);
			wizardTop.Controls.Add(lblStepTitle);
			wizardTop.Controls.Add(lblStepDescription);
			panelStep.Dock = DockStyle.Fill;
			sideBar.Dock = DockStyle.Left;
			sideBar.Width = 164;
			sideBar.BackColor = SystemColors.ActiveCaption;
			buttonBar.Dock = DockStyle.Bottom;
			buttonBar.Size = new Size(576, 40);
			back.Text = "< &Back";
			next.Text = "&Next >";
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button[] buttons = new Button[] { back, next, cancel };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
				buttons[i].SetBounds(318 + i * 81 + (i == 2 ? 8 : 0), 8, 75, 23);
				buttonBar.Controls.Add(buttons[i]);
			}
			back.Click += new EventHandler(back_Click);
			next.Click += new EventHandler(next_Click);
			Controls.Add(panelStep);
			Controls.Add(sideBar);
			Controls.Add(buttonBar);
			Controls.Add(wizardTop);
			ClientSize = new Size(576, 404);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			AllowClose = AllowClose.Cancel;
			ResumeLayout(false);
		}

		/// <summary>"new", "edit" or "delete"; set by the caller before ShowDialog.</summary>
		public string EditMode
		{
			get { return editMode; }
			set { editMode = value; }
		}

		public string Title
		{
			set { Text = value; }
		}

		public string FirstStepName
		{
			set { firstStepName = value; }
		}

		public AllowClose AllowClose
		{
			set
			{
				ControlBox = value != AllowClose.Never;
				CancelButton = value == AllowClose.Cancel ? cancel : null;
			}
		}

		/// <summary>Shows or hides the side bar beside the exterior (first and last) steps.</summary>
		public void SideBarImageVisible(bool visible)
		{
			sideBarVisible = visible;
			sideBar.Visible = visible && currentStep is BaseExteriorStep;
		}

		public void AddStep(string name, BaseStep step)
		{
			step.Wizard = this;
			steps[name] = step;
		}

		public BaseStep GetStep(string name)
		{
			return (BaseStep)steps[name];
		}

		/// <summary>
		/// Validates the current step; if it is not vetoed, closes the wizard with OK after the
		/// last step, or shows the step named by NextStep. Steps may call this from their ShowStep
		/// handler to move on by themselves.
		/// </summary>
		public void MoveNext()
		{
			CancelEventArgs e = new CancelEventArgs();
			currentStep.OnValidateStep(e);
			if (e.Cancel)
				return;
			if (currentStep.IsFinished || currentStep.NextStep == "FINISHED")
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			ShowStep(currentStep.NextStep);
		}

		protected override void OnLoad(EventArgs e)
		{
			if (LoadSteps != null)
				LoadSteps(this, EventArgs.Empty);
			base.OnLoad(e);
			ShowStep(firstStepName);
		}

		private void ShowStep(string name)
		{
			BaseStep step = GetStep(name);
			if (step == null)
				throw new ArgumentException("The wizard has no step \"" + name + "\".");
			currentStep = step;
			panelStep.Controls.Clear();
			step.Dock = DockStyle.Fill;
			panelStep.Controls.Add(step);
			step.OnShowStep(new ShowStepEventArgs());
			// a ShowStep handler may have moved on already (MoveNext); the later step is shown then
			if (currentStep != step)
				return;
			lblStepTitle.Text = step.StepTitle;
			lblStepDescription.Text = step is BaseExteriorStep ? "" : step.StepDescription;
			step.Description.Text = step.StepDescription;
			sideBar.Visible = sideBarVisible && step is BaseExteriorStep;
			back.Enabled = !String.IsNullOrEmpty(step.PreviousStep) && !step.IsFinished;
			next.Text = step.IsFinished ? "&Finish" : "&Next >";
			cancel.Enabled = !step.IsFinished;
		}

		private void back_Click(object sender, EventArgs e)
		{
			ShowStep(currentStep.PreviousStep);
		}

		private void next_Click(object sender, EventArgs e)
		{
			MoveNext();
		}
	}
}

namespace Telvizo.DalteTro.Console.Wizard
{
	public class ShowStepEventArgs : EventArgs
	{
	}

	public delegate void ShowStepEventHandler(object sender, ShowStepEventArgs e);

	/// <summary>
	/// One page of a wizard. Description shows StepDescription on exterior steps; on the other
	/// steps the wizard's header shows it and Description stays hidden.
	/// </summary>
	public class BaseStep : UserControl
	{
		protected internal Label Description;
		private string stepTitle = "";
		private string stepDescription = "";
		private string nextStep = "";
		private string previousStep = "";
		private bool isFinished;
		private global::BaseWizard.BaseWizard wizard;

		public event ShowStepEventHandler ShowStep;
		public event CancelEventHandler ValidateStep;

		public BaseStep()
		{
			Description = new Label();
			Description.SetBounds(0, 0, 520, 48);
			Description.Visible = false;
			Controls.Add(Description);
			Size = new Size(560, 240);
		}

		public string StepTitle { get { return stepTitle; } set { stepTitle = value; } }
		public string StepDescription { get { return stepDescription; } set { stepDescription = value; } }
		public string NextStep { get { return nextStep; } set { nextStep = value; } }
		public string PreviousStep { get { return previousStep; } set { previousStep = value; } }
		public bool IsFinished { get { return isFinished; } set { isFinished = value; } }

		public global::BaseWizard.BaseWizard Wizard
		{
			get { return wizard; }
			internal set { wizard = value; }
		}

		protected internal virtual void OnShowStep(ShowStepEventArgs e)
		{
			if (ShowStep != null)
				ShowStep(this, e);
		}

		protected internal virtual void OnValidateStep(CancelEventArgs e)
		{
			if (ValidateStep != null)
				ValidateStep(this, e);
		}
	}

	/// <summary>The first and last page of a wizard: the description is shown on the page itself.</summary>
	public class BaseExteriorStep : BaseStep
	{
		public BaseExteriorStep()
		{
			Description.Visible = true;
			Size = new Size(560, 300);
		}
	}
}
