using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Asks for a title and a description. The caller sets LabelText (and the fields' texts to
	/// edit), shows it modally and reads TextFieldText and TextFieldDescription after OK.
	/// </summary>
	public class frmMiscInputBoxForm : System.Windows.Forms.Form
	{
		public string LabelText = "";
		public string TextFieldText = "";
		public string TextFieldDescription = "";

		private Label lblTitle;
		private TextBox txtTitle;
		private TextBox txtDescription;

		public frmMiscInputBoxForm()
		{
			Text = "DalteTro Console";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(380, 190);

			lblTitle = new Label();
			lblTitle.Location = new Point(10, 10);
			lblTitle.Size = new Size(360, 18);
			txtTitle = new TextBox();
			txtTitle.Location = new Point(10, 30);
			txtTitle.Size = new Size(360, 20);
			Label lblDescription = new Label();
			lblDescription.Text = "Description";
			lblDescription.Location = new Point(10, 58);
			lblDescription.Size = new Size(360, 18);
			txtDescription = new TextBox();
			txtDescription.Multiline = true;
			txtDescription.Location = new Point(10, 78);
			txtDescription.Size = new Size(360, 64);

			Button cmdOK = new Button();
			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Location = new Point(214, 154);
			Button cmdCancel = new Button();
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(295, 154);
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;

			Controls.AddRange(new Control[] { lblTitle, txtTitle, lblDescription, txtDescription, cmdOK, cmdCancel });
			Load += new EventHandler(frmMiscInputBoxForm_Load);
			Closing += new System.ComponentModel.CancelEventHandler(frmMiscInputBoxForm_Closing);
		}

		private void frmMiscInputBoxForm_Load(object sender, EventArgs e)
		{
			lblTitle.Text = LabelText;
			txtTitle.Text = TextFieldText;
			txtDescription.Text = TextFieldDescription;
		}

		private void frmMiscInputBoxForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				return;
			TextFieldText = txtTitle.Text;
			TextFieldDescription = txtDescription.Text;
		}
	}
}
