using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The login at start: the user ID and password are checked against Users (CUserCollection).
	/// cmdEnter is enabled once a user ID is given; the user the first-run wizard made is given
	/// already. Cancel ends the program (CMWGlobals.bExit).
	/// </summary>
	public class frmStartupLoginForm : System.Windows.Forms.Form
	{
		private Label lblUserID;
		private Label lblPassword;
		public TextBox txtUserID;
		public TextBox txtPassword;
		public Button cmdEnter;
		private Button cmdCancel;
		private CUser currentUser = null;

		public frmStartupLoginForm()
		{
			InitializeComponent();
			if (CMWGlobals.CurrentUser != null)
			{
				currentUser = CMWGlobals.CurrentUser;
				txtUserID.Text = currentUser.UserIDText;
				txtPassword.Text = currentUser.Password;
			}
			cmdEnter.Enabled = txtUserID.Text.Trim().Length > 0;
		}

		private void InitializeComponent()
		{
			this.lblUserID = new Label();
			this.lblPassword = new Label();
			this.txtUserID = new TextBox();
			this.txtPassword = new TextBox();
			this.cmdEnter = new Button();
			this.cmdCancel = new Button();
			this.lblUserID.Location = new Point(12, 18);
			this.lblUserID.Size = new Size(80, 20);
			this.lblUserID.Text = "User ID:";
			this.txtUserID.Location = new Point(96, 16);
			this.txtUserID.Size = new Size(180, 20);
			this.txtUserID.TextChanged += new EventHandler(this.txtUserID_TextChanged);
			this.lblPassword.Location = new Point(12, 48);
			this.lblPassword.Size = new Size(80, 20);
			this.lblPassword.Text = "Password:";
			this.txtPassword.Location = new Point(96, 46);
			this.txtPassword.Size = new Size(180, 20);
			this.txtPassword.PasswordChar = '*';
			this.cmdEnter.Location = new Point(120, 82);
			this.cmdEnter.Text = "Enter";
			this.cmdEnter.Click += new EventHandler(this.cmdEnter_Click);
			this.cmdCancel.Location = new Point(201, 82);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			this.AcceptButton = this.cmdEnter;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(290, 116);
			this.Controls.AddRange(new Control[] { lblUserID, txtUserID, lblPassword, txtPassword, cmdEnter, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "DalteTro Console - Login";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmStartupLoginForm_Closing);
		}

		/// <summary>the user logged in, null before</summary>
		public CUser CurrentUser
		{
			get { return currentUser; }
		}

		/// <summary>
		/// Checks the user ID and password given; on success the user becomes CurrentUser here and
		/// in CMWGlobals. Returns -1 when they do not match a user or the check fails.
		/// </summary>
		public int proceed()
		{
			try
			{
				CUser user = new CUserCollection(CMWGlobals.ConnectionString).verifyUser(txtUserID.Text.Trim(), txtPassword.Text);
				if (user == null)
					return -1;
				currentUser = user;
				CMWGlobals.CurrentUser = user;
				return 0;
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, false, "frmStartupLoginForm|proceed|");
				return -1;
			}
		}

		private void txtUserID_TextChanged(object sender, EventArgs e)
		{
			cmdEnter.Enabled = txtUserID.Text.Trim().Length > 0;
		}

		private void cmdEnter_Click(object sender, EventArgs e)
		{
			if (proceed() == -1)
			{
				MessageBox.Show(this, CMWGlobals.GetMsg("msg_login_failed"), CMWGlobals.GetMsg("cap_login_failed"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPassword.Focus();
				txtPassword.SelectAll();
				return;
			}
			CMWGlobals.bExit = false;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmStartupLoginForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK)
				CMWGlobals.bExit = true;
		}
	}
}
