using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The current user's language: the languages CMiscLanguage finds in the start-up folder; the
	/// choice is saved to the user (Users.PrefCulture) and applies at the next start.
	/// </summary>
	public class frmOptionsLanguageForm : Form
	{
		private Label lblLang;
		public ComboBox cboLang;
		private Button cmdOK;
		private Button cmdCancel;

		public frmOptionsLanguageForm()
		{
			InitializeComponent();
			cboLang.DataSource = CMiscLanguage.enumerateLanguages(CStaticHelpers.StartupFolder);
			cboLang.DisplayMember = CMiscLanguage.DISPLAY_MEMBER;
			cboLang.ValueMember = CMiscLanguage.VALUE_MEMBER;
			if (CMWGlobals.CurrentUser != null)
				cboLang.SelectedValue = CMWGlobals.CurrentUser.UserLanguage;
		}

		private void InitializeComponent()
		{
			this.lblLang = new Label();
			this.cboLang = new ComboBox();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			this.lblLang.Location = new Point(8, 12);
			this.lblLang.Size = new Size(80, 20);
			this.lblLang.Text = "Language:";
			this.cboLang.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboLang.Location = new Point(92, 10);
			this.cboLang.Size = new Size(200, 21);
			this.cmdOK.Location = new Point(136, 44);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.Location = new Point(217, 44);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(302, 78);
			this.Controls.AddRange(new Control[] { lblLang, cboLang, cmdOK, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Language";
		}

		/// <summary>stores the chosen language for the current user through CUserCollection.update</summary>
		public bool saveLanguage()
		{
			CMiscLanguage lang = (CMiscLanguage)cboLang.SelectedItem;
			CUser user = CMWGlobals.CurrentUser;
			if (lang == null || user == null)
				return false;
			string old = user.UserLanguage;
			user.UserLanguage = lang.ShortName;
			if (new CUserCollection(CMWGlobals.ConnectionString).update(user))
				return true;
			user.UserLanguage = old;
			return false;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (saveLanguage())
				{
					MessageBox.Show(this, "The language will be used the next time you start DalteTro Console.", Text);
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}
	}
}
