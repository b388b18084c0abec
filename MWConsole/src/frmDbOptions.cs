using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The database connection settings (DSN, user, password): tested and saved as the database
	/// group of frmOptionsGeneralForm does it; a changed DSN asks for a restart.
	/// </summary>
	public class frmDbOptions : Form
	{
		private Label lblDSN;
		private Label lblUser;
		private Label lblPassword;
		public TextBox txtDSN;
		public TextBox txtUser;
		public TextBox txtPassword;
		private Button cmdTest;
		private Button cmdOK;
		private Button cmdCancel;
		private string initialDSN = "";

		public frmDbOptions()
		{
			InitializeComponent();
			txtDSN.Text = CMWGlobals.DSN;
			txtUser.Text = CMWGlobals.User;
			txtPassword.Text = CMWGlobals.Pass;
			initialDSN = txtDSN.Text;
		}

		private void InitializeComponent()
		{
			this.lblDSN = new Label();
			this.lblUser = new Label();
			this.lblPassword = new Label();
			this.txtDSN = new TextBox();
			this.txtUser = new TextBox();
			this.txtPassword = new TextBox();
			this.cmdTest = new Button();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			this.lblDSN.Location = new Point(8, 12);
			this.lblDSN.Size = new Size(100, 20);
			this.lblDSN.Text = "DSN:";
			this.txtDSN.Location = new Point(112, 10);
			this.txtDSN.Size = new Size(200, 20);
			this.lblUser.Location = new Point(8, 40);
			this.lblUser.Size = new Size(100, 20);
			this.lblUser.Text = "User:";
			this.txtUser.Location = new Point(112, 38);
			this.txtUser.Size = new Size(200, 20);
			this.lblPassword.Location = new Point(8, 68);
			this.lblPassword.Size = new Size(100, 20);
			this.lblPassword.Text = "Password:";
			this.txtPassword.Location = new Point(112, 66);
			this.txtPassword.Size = new Size(200, 20);
			this.txtPassword.PasswordChar = '*';
			this.cmdTest.Location = new Point(8, 100);
			this.cmdTest.Size = new Size(120, 24);
			this.cmdTest.Text = "&Test Connection";
			this.cmdTest.Click += new EventHandler(this.cmdTest_Click);
			this.cmdOK.Location = new Point(156, 100);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.Location = new Point(237, 100);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(322, 134);
			this.Controls.AddRange(new Control[] { lblDSN, txtDSN, lblUser, txtUser, lblPassword, txtPassword, cmdTest, cmdOK, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Database Settings";
		}

		/// <summary>
		/// Opens a connection with the entered values; the current connection settings are put
		/// back afterwards.
		/// </summary>
		public bool testConnection()
		{
			string dsn = CMWGlobals.DSN, user = CMWGlobals.User, pass = CMWGlobals.Pass, provider = CMWGlobals.Provider;
			CMWGlobals.DSN = txtDSN.Text;
			CMWGlobals.User = txtUser.Text;
			CMWGlobals.Pass = txtPassword.Text;
			CMWGlobals.BuildConnectionString();
			bool ok = CMWGlobals.GetDatabaseProvider(null);
			CMWGlobals.DSN = dsn;
			CMWGlobals.User = user;
			CMWGlobals.Pass = pass;
			CMWGlobals.BuildConnectionString();
			CMWGlobals.Provider = provider;
			return ok;
		}

		private void cmdTest_Click(object sender, EventArgs e)
		{
			if (testConnection())
				MessageBox.Show(this, CMWGlobals.GetMsg("msg_DbConnect"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show(this, CMWGlobals.GetMsg("exception_db_con"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>writes the settings where frmOptionsGeneralForm.saveSettings does</summary>
		public void saveSettings()
		{
			CGlobalSettings.DatabaseDSN = txtDSN.Text;
			CGlobalSettings.DatabaseUser = txtUser.Text;
			CGlobalSettings.DatabasePass = txtPassword.Text;
			CGlobalSettings.Save();
			CMWGlobals.User = txtUser.Text;
			CMWGlobals.Pass = txtPassword.Text;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (txtDSN.Text.Trim().Length == 0)
			{
				MessageBox.Show("DSN field cannot be left blank.", Text);
				return;
			}
			if (!testConnection())
			{
				MessageBox.Show(this, CMWGlobals.GetMsg("exception_db_con"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				saveSettings();
				if (!txtDSN.Text.Equals(initialDSN))
				{
					// as frmOptionsGeneralForm.cmdOK_Click: the new DSN takes effect after a restart
					if (MessageBox.Show(this, "MWConsole needs to be restarted because you changed the DSN.\r\nDo you want to restart now?",
						"DalteTro Console", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						CMWGlobals.DSN = txtDSN.Text;
						CMWGlobals.BuildConnectionString();
						if (CMWGlobals.GetDatabaseProvider("yesstart"))
						{
							System.Diagnostics.Process.Start(Application.ExecutablePath);
							Close();
							Application.Exit();
							return;
						}
					}
				}
				else
					CMWGlobals.BuildConnectionString();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
