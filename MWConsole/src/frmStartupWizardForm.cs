using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The first-run setup: connects through the DSN, creates the schema and its seed rows
	/// (CDatabaseUpdater), and makes the first user (an administrator) with the home time zone.
	/// On OK the user is CMWGlobals.CurrentUser and the time zones are CMWGlobals.TimeZones.
	/// </summary>
	public class frmStartupWizardForm : System.Windows.Forms.Form
	{
		private Panel pnlDatabase;
		private Panel pnlUser;
		private Label lblTitle;
		private Label lblDSN;
		private Label lblDBUser;
		private Label lblDBPass;
		private TextBox txtDSN;
		private TextBox txtDBUser;
		private TextBox txtDBPass;
		private Label lblProgress;
		private ProgressBar progressBar;
		private Label lblTimeZone;
		private ComboBox cboTimeZone;
		private Label lblUserID;
		private Label lblDisplayName;
		private Label lblPassword;
		private Label lblConfirm;
		private TextBox txtUserID;
		private TextBox txtDisplayName;
		private TextBox txtPassword;
		private TextBox txtConfirm;
		private Button cmdBack;
		private Button cmdNext;
		private Button cmdCancel;
		private CTimeZoneCollection timeZones;

		public frmStartupWizardForm()
		{
			InitializeComponent();
			txtDSN.Text = CMWGlobals.DSN;
			txtDBUser.Text = CMWGlobals.User;
			txtDBPass.Text = CMWGlobals.Pass;
			showPage(false);
		}

		private Label label(string text, int x, int y, int w)
		{
			Label l = new Label();
			l.Text = text;
			l.Location = new Point(x, y);
			l.Size = new Size(w, 20);
			return l;
		}

		private TextBox textBox(int x, int y, bool password)
		{
			TextBox t = new TextBox();
			t.Location = new Point(x, y);
			t.Size = new Size(220, 20);
			if (password)
				t.PasswordChar = '*';
			return t;
		}

		private void InitializeComponent()
		{
			this.lblTitle = label("", 12, 10, 420);
			this.lblTitle.Font = new Font("Arial", 11F, FontStyle.Bold);
			this.lblTitle.Size = new Size(420, 24);

			this.pnlDatabase = new Panel();
			this.pnlDatabase.Location = new Point(0, 40);
			this.pnlDatabase.Size = new Size(444, 190);
			this.lblDSN = label("ODBC data source (DSN):", 12, 12, 160);
			this.txtDSN = textBox(180, 10, false);
			this.lblDBUser = label("Database user:", 12, 42, 160);
			this.txtDBUser = textBox(180, 40, false);
			this.lblDBPass = label("Database password:", 12, 72, 160);
			this.txtDBPass = textBox(180, 70, true);
			this.lblProgress = label("Next connects to the database and creates its tables.", 12, 110, 420);
			this.progressBar = new ProgressBar();
			this.progressBar.Location = new Point(12, 136);
			this.progressBar.Size = new Size(420, 20);
			this.progressBar.Maximum = 100;
			this.progressBar.Step = 2;
			this.progressBar.Visible = false;
			this.pnlDatabase.Controls.AddRange(new Control[] { lblDSN, txtDSN, lblDBUser, txtDBUser, lblDBPass, txtDBPass, lblProgress, progressBar });

			this.pnlUser = new Panel();
			this.pnlUser.Location = new Point(0, 40);
			this.pnlUser.Size = new Size(444, 190);
			this.lblTimeZone = label("Home time zone:", 12, 12, 160);
			this.cboTimeZone = new ComboBox();
			this.cboTimeZone.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboTimeZone.Location = new Point(180, 10);
			this.cboTimeZone.Size = new Size(250, 21);
			this.lblUserID = label("User ID:", 12, 42, 160);
			this.txtUserID = textBox(180, 40, false);
			this.txtUserID.Text = "admin";
			this.lblDisplayName = label("Display name:", 12, 72, 160);
			this.txtDisplayName = textBox(180, 70, false);
			this.txtDisplayName.Text = "Administrator";
			this.lblPassword = label("Password:", 12, 102, 160);
			this.txtPassword = textBox(180, 100, true);
			this.lblConfirm = label("Confirm password:", 12, 132, 160);
			this.txtConfirm = textBox(180, 130, true);
			this.pnlUser.Controls.AddRange(new Control[] { lblTimeZone, cboTimeZone, lblUserID, txtUserID, lblDisplayName, txtDisplayName, lblPassword, txtPassword, lblConfirm, txtConfirm });

			this.cmdBack = new Button();
			this.cmdBack.Text = "< Back";
			this.cmdBack.Location = new Point(196, 240);
			this.cmdBack.Click += new EventHandler(this.cmdBack_Click);
			this.cmdNext = new Button();
			this.cmdNext.Location = new Point(277, 240);
			this.cmdNext.Click += new EventHandler(this.cmdNext_Click);
			this.cmdCancel = new Button();
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Location = new Point(358, 240);
			this.cmdCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.cmdNext;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(444, 276);
			this.Controls.AddRange(new Control[] { lblTitle, pnlDatabase, pnlUser, cmdBack, cmdNext, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "DalteTro Console - Startup Wizard";
		}

		private void showPage(bool userPage)
		{
			pnlDatabase.Visible = !userPage;
			pnlUser.Visible = userPage;
			cmdBack.Enabled = userPage;
			cmdNext.Text = userPage ? "Finish" : "Next >";
			lblTitle.Text = userPage ? "Step 2 of 2: time zone and first user" : "Step 1 of 2: database";
		}

		/// <summary>
		/// Stores the DSN and its login in the settings and checks that the database answers; the
		/// provider is taken from its ODBC driver.
		/// </summary>
		public bool ConnectDatabase(string dsn, string user, string pass)
		{
			CMWGlobals.DSN = dsn;
			CMWGlobals.User = user;
			CMWGlobals.Pass = pass;
			CMWGlobals.BuildConnectionString();
			try
			{
				CMWGlobals.GetDatabaseProvider("startup");
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true, "frmStartupWizardForm|ConnectDatabase|");
				return false;
			}
			CMWGlobals.SaveSettings();
			return true;
		}

		/// <summary>
		/// Creates the tables and seed rows that are missing, brings the schema to the current
		/// version and loads the time zones.
		/// </summary>
		public bool CreateSchema(ProgressBar progress)
		{
			CDatabaseUpdater updater = new CDatabaseUpdater(CMWGlobals.ConnectionString, CMWGlobals.Provider, progress);
			updater.findExistingFields();
			if (updater.startUpdation(currentSchemaVersion()) < 0)
				return false;
			try
			{
				updater.addSchemaVersionToDatabase();
				timeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
				timeZones.getAllTimeZone();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true, "frmStartupWizardForm|CreateSchema|");
				return false;
			}
			return timeZones.Count > 0;
		}

		/// <summary>the DBSchemaVersion row of Userprefs; 0 where there is none (or no table)</summary>
		private int currentSchemaVersion()
		{
			try
			{
				CDBLayer db = CDBHelperObject.CreateDBObject();
				db.CommandText = "SELECT propvalue FROM userprefs WHERE name = 'DBSchemaVersion'";
				object version = db.ExecuteScalar();
				db.CloseRead();
				return version == null || version == DBNull.Value ? 0 : int.Parse(version.ToString());
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Makes the first user, an administrator in the given home time zone, and logs it in
		/// (CMWGlobals.CurrentUser, CMWGlobals.TimeZones). A user that exists already is logged
		/// in when the password matches.
		/// </summary>
		public bool CreateFirstUser(string userID, string displayName, string password, int timeZoneID)
		{
			CUser user = new CUser();
			user.UserIDText = userID;
			user.DisplayName = displayName;
			user.Password = password;
			user.UserType = (int)CUser.UserTypes.Administrator;
			user.TimeZone = timeZoneID;
			user.UserLanguage = "en-US";
			user.LastLogon = DateTime.Now;
			CMWGlobals.TimeZones = timeZones;
			// LocalTimeToUTC, which add uses, converts with the current user's time zone.
			CMWGlobals.CurrentUser = user;
			try
			{
				CUserCollection users = new CUserCollection(CMWGlobals.ConnectionString);
				if (!users.add(user))
					user = users.verifyUser(userID, password);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true, "frmStartupWizardForm|CreateFirstUser|");
				user = null;
			}
			CMWGlobals.CurrentUser = user;
			return user != null;
		}

		private void cmdBack_Click(object sender, EventArgs e)
		{
			showPage(false);
		}

		private void cmdNext_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				if (pnlDatabase.Visible)
				{
					lblProgress.Text = "Creating the database tables ...";
					lblProgress.Refresh();
					if (!ConnectDatabase(txtDSN.Text.Trim(), txtDBUser.Text.Trim(), txtDBPass.Text))
						return;
					if (!CreateSchema(progressBar))
					{
						MessageBox.Show(this, "The database tables could not be created.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					lblProgress.Text = "The database is ready.";
					cboTimeZone.DataSource = timeZones.enumerateTimeZone();
					cboTimeZone.DisplayMember = CTimeZone.DISPLAY_MEMBER;
					cboTimeZone.ValueMember = CTimeZone.VALUE_MEMBER;
					showPage(true);
				}
				else
				{
					if (txtUserID.Text.Trim().Length == 0 || txtDisplayName.Text.Trim().Length == 0)
					{
						MessageBox.Show(this, CMWGlobals.GetMsg("msg_no_usr"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (txtPassword.Text != txtConfirm.Text)
					{
						MessageBox.Show(this, CMWGlobals.GetMsg("msg_pass_fail"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (cboTimeZone.SelectedValue == null)
					{
						MessageBox.Show(this, CMWGlobals.GetMsg("msg_vld_tz"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (!CreateFirstUser(txtUserID.Text.Trim(), txtDisplayName.Text.Trim(), txtPassword.Text, (int)cboTimeZone.SelectedValue))
						return;
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}
}
