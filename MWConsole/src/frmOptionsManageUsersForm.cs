using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for frmOptionsManageUsersForm.
	/// </summary>
	public class frmOptionsManageUsersForm : System.Windows.Forms.Form
	{
		private frmMainForm main;
		protected CUserCollection uc;
		protected CTimeZoneCollection tzc;
		private System.Windows.Forms.Label lblUsrs;
		private System.Windows.Forms.ListBox lstUsers;
		private int iMode;                        // for enabling/disabling controls

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblTmZn;
		private System.Windows.Forms.ComboBox cboTmZn;
		private System.Windows.Forms.Button cmdCls;
		private System.Windows.Forms.Button cmdAdd;
		private System.Windows.Forms.Button cmdDel;
		private System.Windows.Forms.Button cmdUpd;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.ComboBox cboLang;
		private System.Windows.Forms.ComboBox cboUsrTyp;
			private System.Windows.Forms.TextBox txtDsplNm;
			private System.Windows.Forms.Label lblDName;
			private System.Windows.Forms.TextBox txtRePass;
			private System.Windows.Forms.Label lblRePass;
			private System.Windows.Forms.TextBox txtLstLgn;
			private System.Windows.Forms.TextBox txtLgn;
			private System.Windows.Forms.TextBox txtPass;
			private System.Windows.Forms.Label lblLogin;
			private System.Windows.Forms.Label lblLang;
			private System.Windows.Forms.Label lblTyp;
			private System.Windows.Forms.Label lblPass;
			private System.Windows.Forms.Label lblLgn;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button cmdRefresh;
		private bool getSystemTime;


		public frmOptionsManageUsersForm()
		{
			InitializeComponent();
		}
		public frmOptionsManageUsersForm(bool getSystemTime)
		{
			InitializeComponent();
			this.getSystemTime = getSystemTime;
		}
		public frmMainForm frmMainFormReference {
			set { main = value; }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmOptionsManageUsersForm));
			this.lstUsers = new System.Windows.Forms.ListBox();
			this.lblUsrs = new System.Windows.Forms.Label();
			this.cmdCls = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.cmdDel = new System.Windows.Forms.Button();
			this.cmdUpd = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cboLang = new System.Windows.Forms.ComboBox();
			this.cboUsrTyp = new System.Windows.Forms.ComboBox();
			this.txtDsplNm = new System.Windows.Forms.TextBox();
			this.lblDName = new System.Windows.Forms.Label();
			this.txtRePass = new System.Windows.Forms.TextBox();
			this.lblRePass = new System.Windows.Forms.Label();
			this.txtLstLgn = new System.Windows.Forms.TextBox();
			this.txtLgn = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.lblLogin = new System.Windows.Forms.Label();
			this.lblLang = new System.Windows.Forms.Label();
			this.lblTyp = new System.Windows.Forms.Label();
			this.lblPass = new System.Windows.Forms.Label();
			this.lblLgn = new System.Windows.Forms.Label();
			this.cboTmZn = new System.Windows.Forms.ComboBox();
			this.lblTmZn = new System.Windows.Forms.Label();
			this.cmdRefresh = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstUsers
			// 
			this.lstUsers.Location = new System.Drawing.Point(8, 24);
			this.lstUsers.Name = "lstUsers";
			this.helpProvider1.SetShowHelp(this.lstUsers, false);
			this.lstUsers.Size = new System.Drawing.Size(152, 264);
			this.lstUsers.TabIndex = 1;
			this.toolTip1.SetToolTip(this.lstUsers, "Displays the list of all Users");
			this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstUsers_SelectedIndexChanged);
			// 
			// lblUsrs
			// 
			this.lblUsrs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblUsrs.Location = new System.Drawing.Point(8, 8);
			this.lblUsrs.Name = "lblUsrs";
			this.helpProvider1.SetShowHelp(this.lblUsrs, false);
			this.lblUsrs.Size = new System.Drawing.Size(100, 16);
			this.lblUsrs.TabIndex = 0;
			this.lblUsrs.Text = "&Users ";
			// 
			// cmdCls
			// 
			this.cmdCls.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCls.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdCls.Location = new System.Drawing.Point(8, 296);
			this.cmdCls.Name = "cmdCls";
			this.helpProvider1.SetShowHelp(this.cmdCls, false);
			this.cmdCls.Size = new System.Drawing.Size(72, 24);
			this.cmdCls.TabIndex = 19;
			this.cmdCls.Text = "&New";
			this.toolTip1.SetToolTip(this.cmdCls, "Clears the text fields");
			this.cmdCls.Click += new System.EventHandler(this.cmdCls_Click);
			// 
			// cmdAdd
			// 
			this.cmdAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdAdd.Location = new System.Drawing.Point(88, 296);
			this.cmdAdd.Name = "cmdAdd";
			this.helpProvider1.SetShowHelp(this.cmdAdd, false);
			this.cmdAdd.Size = new System.Drawing.Size(72, 25);
			this.cmdAdd.TabIndex = 20;
			this.cmdAdd.Text = "&Add";
			this.toolTip1.SetToolTip(this.cmdAdd, "Adds a new User");
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// cmdDel
			// 
			this.cmdDel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdDel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdDel.Location = new System.Drawing.Point(168, 296);
			this.cmdDel.Name = "cmdDel";
			this.helpProvider1.SetShowHelp(this.cmdDel, false);
			this.cmdDel.Size = new System.Drawing.Size(72, 24);
			this.cmdDel.TabIndex = 21;
			this.cmdDel.Text = "&Delete";
			this.toolTip1.SetToolTip(this.cmdDel, "Deletes the selected User permanently from the database");
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			// 
			// cmdUpd
			// 
			this.cmdUpd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdUpd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdUpd.Location = new System.Drawing.Point(248, 296);
			this.cmdUpd.Name = "cmdUpd";
			this.helpProvider1.SetShowHelp(this.cmdUpd, false);
			this.cmdUpd.Size = new System.Drawing.Size(72, 25);
			this.cmdUpd.TabIndex = 22;
			this.cmdUpd.Text = "&Update";
			this.toolTip1.SetToolTip(this.cmdUpd, "Updates the selected User");
			this.cmdUpd.Click += new System.EventHandler(this.cmdUpd_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdClose.Location = new System.Drawing.Point(408, 296);
			this.cmdClose.Name = "cmdClose";
			this.helpProvider1.SetShowHelp(this.cmdClose, false);
			this.cmdClose.Size = new System.Drawing.Size(80, 24);
			this.cmdClose.TabIndex = 24;
			this.cmdClose.Text = "&Close";
			this.toolTip1.SetToolTip(this.cmdClose, "Closes this form");
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cboLang);
			this.groupBox1.Controls.Add(this.cboUsrTyp);
			this.groupBox1.Controls.Add(this.txtDsplNm);
			this.groupBox1.Controls.Add(this.lblDName);
			this.groupBox1.Controls.Add(this.txtRePass);
			this.groupBox1.Controls.Add(this.lblRePass);
			this.groupBox1.Controls.Add(this.txtLstLgn);
			this.groupBox1.Controls.Add(this.txtLgn);
			this.groupBox1.Controls.Add(this.txtPass);
			this.groupBox1.Controls.Add(this.lblLogin);
			this.groupBox1.Controls.Add(this.lblLang);
			this.groupBox1.Controls.Add(this.lblTyp);
			this.groupBox1.Controls.Add(this.lblPass);
			this.groupBox1.Controls.Add(this.lblLgn);
			this.groupBox1.Controls.Add(this.cboTmZn);
			this.groupBox1.Controls.Add(this.lblTmZn);
			this.groupBox1.Location = new System.Drawing.Point(168, 16);
			this.groupBox1.Name = "groupBox1";
			this.helpProvider1.SetShowHelp(this.groupBox1, false);
			this.groupBox1.Size = new System.Drawing.Size(320, 272);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "User &Information";
			// 
			// cboLang
			// 
			this.cboLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLang.ItemHeight = 13;
			this.cboLang.Items.AddRange(new object[] {
														 "(default)"});
			this.cboLang.Location = new System.Drawing.Point(144, 160);
			this.cboLang.Name = "cboLang";
			this.helpProvider1.SetShowHelp(this.cboLang, false);
			this.cboLang.Size = new System.Drawing.Size(170, 21);
			this.cboLang.TabIndex = 14;
			this.toolTip1.SetToolTip(this.cboLang, "Language of User");
			this.cboLang.Click += new System.EventHandler(this.cboUpdateEnabler_Click);
			// 
			// cboUsrTyp
			// 
			this.cboUsrTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUsrTyp.ItemHeight = 13;
			this.cboUsrTyp.Items.AddRange(new object[] {
														   "User",
														   "Administrator"});
			this.cboUsrTyp.Location = new System.Drawing.Point(144, 136);
			this.cboUsrTyp.Name = "cboUsrTyp";
			this.helpProvider1.SetShowHelp(this.cboUsrTyp, false);
			this.cboUsrTyp.Size = new System.Drawing.Size(170, 21);
			this.cboUsrTyp.TabIndex = 12;
			this.toolTip1.SetToolTip(this.cboUsrTyp, "Type of User");
			this.cboUsrTyp.Click += new System.EventHandler(this.cboUpdateEnabler_Click);
			// 
			// txtDsplNm
			// 
			this.txtDsplNm.Location = new System.Drawing.Point(144, 38);
			this.txtDsplNm.Name = "txtDsplNm";
			this.helpProvider1.SetShowHelp(this.txtDsplNm, false);
			this.txtDsplNm.Size = new System.Drawing.Size(170, 20);
			this.txtDsplNm.TabIndex = 4;
			this.txtDsplNm.Text = "textBox8";
			this.toolTip1.SetToolTip(this.txtDsplNm, "Display name of the User");
			this.txtDsplNm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUpdateEnabler_KeyPress);
			// 
			// lblDName
			// 
			this.lblDName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDName.Location = new System.Drawing.Point(8, 40);
			this.lblDName.Name = "lblDName";
			this.helpProvider1.SetShowHelp(this.lblDName, false);
			this.lblDName.Size = new System.Drawing.Size(100, 16);
			this.lblDName.TabIndex = 3;
			this.lblDName.Text = "Display Name";
			// 
			// txtRePass
			// 
			this.txtRePass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtRePass.Location = new System.Drawing.Point(144, 112);
			this.txtRePass.Name = "txtRePass";
			this.txtRePass.PasswordChar = '*';
			this.helpProvider1.SetShowHelp(this.txtRePass, false);
			this.txtRePass.Size = new System.Drawing.Size(170, 20);
			this.txtRePass.TabIndex = 10;
			this.txtRePass.Text = "textBox9";
			this.toolTip1.SetToolTip(this.txtRePass, "Password of the User");
			this.txtRePass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUpdateEnabler_KeyPress);
			// 
			// lblRePass
			// 
			this.lblRePass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblRePass.Location = new System.Drawing.Point(8, 112);
			this.lblRePass.Name = "lblRePass";
			this.helpProvider1.SetShowHelp(this.lblRePass, false);
			this.lblRePass.Size = new System.Drawing.Size(105, 16);
			this.lblRePass.TabIndex = 9;
			this.lblRePass.Text = "Re-enter Password";
			// 
			// txtLstLgn
			// 
			this.txtLstLgn.Enabled = false;
			this.txtLstLgn.Location = new System.Drawing.Point(144, 184);
			this.txtLstLgn.Name = "txtLstLgn";
			this.helpProvider1.SetShowHelp(this.txtLstLgn, false);
			this.txtLstLgn.Size = new System.Drawing.Size(170, 20);
			this.txtLstLgn.TabIndex = 16;
			this.txtLstLgn.Text = "textBox7";
			this.toolTip1.SetToolTip(this.txtLstLgn, "Last login date of the User");
			this.txtLstLgn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUpdateEnabler_KeyPress);
			// 
			// txtLgn
			// 
			this.txtLgn.Location = new System.Drawing.Point(144, 64);
			this.txtLgn.Name = "txtLgn";
			this.helpProvider1.SetShowHelp(this.txtLgn, false);
			this.txtLgn.Size = new System.Drawing.Size(170, 20);
			this.txtLgn.TabIndex = 6;
			this.txtLgn.Text = "textBox3";
			this.toolTip1.SetToolTip(this.txtLgn, "Login name of the User");
			this.txtLgn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUpdateEnabler_KeyPress);
			// 
			// txtPass
			// 
			this.txtPass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtPass.Location = new System.Drawing.Point(144, 88);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.helpProvider1.SetShowHelp(this.txtPass, false);
			this.txtPass.Size = new System.Drawing.Size(170, 20);
			this.txtPass.TabIndex = 8;
			this.txtPass.Text = "textBox2";
			this.toolTip1.SetToolTip(this.txtPass, "Password of the User");
			this.txtPass.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUpdateEnabler_KeyPress);
			// 
			// lblLogin
			// 
			this.lblLogin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLogin.Location = new System.Drawing.Point(8, 184);
			this.lblLogin.Name = "lblLogin";
			this.helpProvider1.SetShowHelp(this.lblLogin, false);
			this.lblLogin.Size = new System.Drawing.Size(100, 19);
			this.lblLogin.TabIndex = 15;
			this.lblLogin.Text = "Last Login";
			// 
			// lblLang
			// 
			this.lblLang.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLang.Location = new System.Drawing.Point(8, 160);
			this.lblLang.Name = "lblLang";
			this.helpProvider1.SetShowHelp(this.lblLang, false);
			this.lblLang.Size = new System.Drawing.Size(100, 21);
			this.lblLang.TabIndex = 13;
			this.lblLang.Text = "Language";
			// 
			// lblTyp
			// 
			this.lblTyp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTyp.Location = new System.Drawing.Point(8, 136);
			this.lblTyp.Name = "lblTyp";
			this.helpProvider1.SetShowHelp(this.lblTyp, false);
			this.lblTyp.Size = new System.Drawing.Size(100, 15);
			this.lblTyp.TabIndex = 11;
			this.lblTyp.Text = "User Type";
			// 
			// lblPass
			// 
			this.lblPass.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPass.Location = new System.Drawing.Point(8, 88);
			this.lblPass.Name = "lblPass";
			this.helpProvider1.SetShowHelp(this.lblPass, false);
			this.lblPass.Size = new System.Drawing.Size(112, 13);
			this.lblPass.TabIndex = 7;
			this.lblPass.Text = "Password";
			// 
			// lblLgn
			// 
			this.lblLgn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLgn.Location = new System.Drawing.Point(8, 64);
			this.lblLgn.Name = "lblLgn";
			this.helpProvider1.SetShowHelp(this.lblLgn, false);
			this.lblLgn.Size = new System.Drawing.Size(100, 15);
			this.lblLgn.TabIndex = 5;
			this.lblLgn.Text = "Login";
			// 
			// cboTmZn
			// 
			this.cboTmZn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTmZn.ItemHeight = 13;
			this.cboTmZn.Location = new System.Drawing.Point(8, 240);
			this.cboTmZn.Name = "cboTmZn";
			this.helpProvider1.SetShowHelp(this.cboTmZn, false);
			this.cboTmZn.Size = new System.Drawing.Size(304, 21);
			this.cboTmZn.TabIndex = 18;
			this.toolTip1.SetToolTip(this.cboTmZn, "Time zone for this User");
			this.cboTmZn.Click += new System.EventHandler(this.cboUpdateEnabler_Click);
			// 
			// lblTmZn
			// 
			this.lblTmZn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTmZn.Location = new System.Drawing.Point(8, 216);
			this.lblTmZn.Name = "lblTmZn";
			this.helpProvider1.SetShowHelp(this.lblTmZn, false);
			this.lblTmZn.Size = new System.Drawing.Size(100, 16);
			this.lblTmZn.TabIndex = 17;
			this.lblTmZn.Text = "Time Zone";
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdRefresh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdRefresh.Location = new System.Drawing.Point(328, 296);
			this.cmdRefresh.Name = "cmdRefresh";
			this.helpProvider1.SetShowHelp(this.cmdRefresh, false);
			this.cmdRefresh.Size = new System.Drawing.Size(72, 25);
			this.cmdRefresh.TabIndex = 23;
			this.cmdRefresh.Text = "&Refresh";
			this.toolTip1.SetToolTip(this.cmdRefresh, "Refreshes the list from the database");
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// frmOptionsManageUsersForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(498, 327);
			this.Controls.Add(this.cmdRefresh);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdUpd);
			this.Controls.Add(this.cmdDel);
			this.Controls.Add(this.cmdAdd);
			this.Controls.Add(this.cmdCls);
			this.Controls.Add(this.lblUsrs);
			this.Controls.Add(this.lstUsers);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "ManagingUsers.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptionsManageUsersForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " Manage Users ";
			this.Load += new System.EventHandler(this.frmOptionsManageUsersForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion

		//
		// Event Handlers
		//

		private void frmOptionsManageUsersForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				refreshUserList();

				// If the user is lower privileges, then need to disable certain buttons
				if (CMWGlobals.CurrentUser.UserType == 0)
				{
					SetButtons(false, false, false, false, false, true);
					cboUsrTyp.Enabled = false;
					txtLgn.Enabled = false;
					txtLstLgn.Enabled = false;
					lstUsers.Enabled = false;
					lstUsers.SelectedIndex = lstUsers.Items.IndexOf(CMWGlobals.CurrentUser.UserIDText);
				}
				else
					SetButtons(true, false, true, false, true, true);
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		/// <summary>
		/// Event handler for selecting a user
		/// </summary>
		private void lstUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (lstUsers.SelectedIndex != -1)
				{
					int iTemp=lstUsers.SelectedIndex;

					CUser u = (CUser)uc.GetByIndex(iTemp);

					txtDsplNm.Text = u.DisplayName;
					txtLgn.Text = u.UserIDText;
					txtLgn.Enabled = false;
					txtPass.Text = u.Password;
					txtRePass.Text = "";
					DateTime ldt = u.LastLogon;
					txtLstLgn.Text = ldt.ToString();
					if (u.UserType == (int)CUser.UserTypes.User)
						cboUsrTyp.SelectedIndex = 0;
					else
						cboUsrTyp.SelectedIndex = 1;

					cboLang.SelectedValue = u.UserLanguage;
					cboTmZn.SelectedValue = u.TimeZone;

					lstUsers.Focus();
				}
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		/// <summary>
		/// Event handler for updating user information
		/// </summary>
		private void cmdUpd_Click(object sender, System.EventArgs e)
		{
			string sPassword, sTempPass;
			bool bPass = false;

			try
			{
				// See if there's a valid user login
				if (txtLgn.Text != "")
				{
					// Get the Current user and the current password
					CUser u = (CUser)uc.GetByIndex(uc.IndexOfKey(txtLgn.Text));
					sPassword = u.Password;

					// Start copying in the values for the user to be updated
					u.DisplayName = txtDsplNm.Text;
					u.UserIDText  = txtLgn.Text;

					CMiscLanguage l = (CMiscLanguage)cboLang.SelectedItem;
					if (l != null)
						u.UserLanguage = l.ShortName;
					else
						u.UserLanguage = "en-US";
					u.TimeZone = ((CTimeZone)cboTmZn.SelectedItem).TimeZoneID;

					// Check for the user types
					if (cboUsrTyp.SelectedItem.ToString().ToLower() == "user")
						u.UserType = (int)CUser.UserTypes.User;
					else
						u.UserType = (int)CUser.UserTypes.Administrator;

					// Update password properly
					// 1. If the password and re-type boxes at not null and they match
					// 2. If the password box is null and the re-type box is not null then Password wrong
					// 3. If the password box is not null, but the re-type box IS null -> Do nothing
					sTempPass = txtPass.Text;
					if (txtRePass.Text != "" && txtPass.Text != "")
					{
						int iret = txtPass.Text.CompareTo(txtRePass.Text.ToString());
						if (iret == 0)
						{
							u.Password = sTempPass;
							bPass = true;
						}
						else
							MessageBox.Show(CMWGlobals.GetMsg("msg_pass_fail"), CMWGlobals.GetMsg("cap_mng_usr"));
					}
					else if (txtPass.Text != "" && txtRePass.Text == "")
					{
						// If both password are equal then do nothing else give error
						if (sPassword.CompareTo(sTempPass) == 0)
							bPass = true;
						else
							MessageBox.Show(CMWGlobals.GetMsg("msg_pass_fail"), CMWGlobals.GetMsg("cap_mng_usr"));
					}
					else if (txtPass.Text == "" && txtRePass.Text != "")
						MessageBox.Show(CMWGlobals.GetMsg("msg_pass_fail"), CMWGlobals.GetMsg("cap_mng_usr"));
					else
						MessageBox.Show(CMWGlobals.GetMsg("msg_nopass"), CMWGlobals.GetMsg("cap_mng_usr"));

					if (bPass == true)
					{
						bool iret = uc.update(u);
						if (iret == true)
						{
							MessageBox.Show(CMWGlobals.GetMsg("msg_upd_scs"), CMWGlobals.GetMsg("cap_mng_usr"));
							cmdUpd.Enabled = false;
						}
						else
							MessageBox.Show(CMWGlobals.GetMsg("msg_upd_fail"), CMWGlobals.GetMsg("cap_mng_usr"));
					}
				}
				else
					MessageBox.Show(CMWGlobals.GetMsg("msg_login"), CMWGlobals.GetMsg("cap_mng_usr"));
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		/// <summary>
		/// Event handler for closing this form
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				Close();
			}
			catch(Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		/// <summary>
		/// Clear all fields
		/// </summary>
		private void cmdCls_Click(object sender, System.EventArgs e)
		{
			try
			{
				clearFields();
				// Enable Add user
				SetButtons(false, true, false, false, true, true);
				iMode = 1;
			}
			catch(Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
					// A login id must be specified
					if (txtLgn.Text=="") 
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_login"), CMWGlobals.GetMsg("cap_mng_usr"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtLgn.Focus();
						return;
					}

					// Login ID must be unique
					if (!uc.isLoginIDAvailable(txtLgn.Text)) 
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_dup_login"), CMWGlobals.GetMsg("cap_mng_usr"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtLgn.Focus();
						return;
					}

					// Password and retype password must be valid
					if (txtPass.Text.CompareTo(txtRePass.Text)!=0) 
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_pass_fail"), CMWGlobals.GetMsg("cap_mng_usr"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtPass.Focus();
						txtPass.SelectAll();
						return;
					}

					// Copy in the values for the new user
					CUser u = new CUser();
					u.LastLogon = new DateTime(1900,1,1);
					u.DisplayName = txtDsplNm.Text;
					u.Password = txtPass.Text;
					u.UserIDText = txtLgn.Text;
					u.UserType = cboUsrTyp.SelectedIndex;
					u.UserLanguage = ((CMiscLanguage)cboLang.SelectedItem).ShortName;
					u.TimeZone = ((CTimeZone)cboTmZn.SelectedItem).TimeZoneID;

				uc.add(u);
				addEntryInUserPref(u.UserIDText);
				refreshUserList();
				MessageBox.Show(CMWGlobals.GetMsg("msg_usr_add"), CMWGlobals.GetMsg("cap_mng_usr"));
				SetButtons(true, false, true, false, true, true);
				iMode = 0;
			} 
			catch(Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		private void addEntryInUserPref(string login)
		{
			string sConnection = CMWGlobals.ConnectionString;
			System.Data.Odbc.OdbcConnection dbConn = new System.Data.Odbc.OdbcConnection(sConnection);
			
			try
			{
				System.Data.Odbc.OdbcCommand dbComm = new System.Data.Odbc.OdbcCommand();
				dbComm.CommandType = System.Data.CommandType.Text;
				dbComm.CommandTimeout = 0;
				
				string sql = "Insert into Userprefs (UserLogin,Name,PropValue) values (?,'AppWidth',?)";
				dbComm.CommandText = sql;
				dbComm.Parameters.Clear();
				dbComm.Parameters.AddWithValue("@login", login);
				dbComm.Parameters.AddWithValue("@value", main.Width.ToString());
				dbConn.Open();
				dbComm.Connection = dbConn;
				dbComm.ExecuteNonQuery();
				dbConn.Close();
				
				sql = "Insert into Userprefs (UserLogin,Name,PropValue) values (?,'AppHeight',?)";
				dbComm.CommandText = sql;
				dbComm.Parameters.Clear();
				dbComm.Parameters.AddWithValue("@login", login);
				dbComm.Parameters.AddWithValue("@value", main.Height.ToString());
				dbConn.Open();
				dbComm.Connection = dbConn;
				dbComm.ExecuteNonQuery();
				dbConn.Close();

				sql = "Insert into Userprefs (UserLogin,Name,PropValue) values (?,'AppTop',?)";
				dbComm.CommandText = sql;
				dbComm.Parameters.Clear();
				dbComm.Parameters.AddWithValue("@login", login);
				dbComm.Parameters.AddWithValue("@value", main.Top.ToString());
				dbConn.Open();
				dbComm.Connection = dbConn;
				dbComm.ExecuteNonQuery();
				dbConn.Close();

				sql = "Insert into Userprefs (UserLogin,Name,PropValue) values (?,'AppLeft',?)";
				dbComm.CommandText = sql;
				dbComm.Parameters.Clear();
				dbComm.Parameters.AddWithValue("@login", login);
				dbComm.Parameters.AddWithValue("@value", main.Left.ToString());
				dbConn.Open();
				dbComm.Connection = dbConn;
				dbComm.ExecuteNonQuery();
				dbConn.Close();
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (txtLgn.Text == "default")
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_usr_def"), CMWGlobals.GetMsg("cap_mng_usr"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (uc.ContainsKey(txtLgn.Text))
				{
					if (MessageBox.Show(CMWGlobals.GetMsg("msg_del_usr"), CMWGlobals.GetMsg("cap_mng_usr"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						int iIndex = lstUsers.Items.IndexOf(txtLgn.Text);
						lstUsers.Items.RemoveAt(iIndex);

						if (uc.remove(txtLgn.Text) == true)
						{
							removeFromUserprefs(txtLgn.Text);
							lstUsers.SelectedIndex = 0;
							SetButtons(true, false, true, false, true, true);
						}
						else
							MessageBox.Show(CMWGlobals.GetMsg("msg_usr_rmv_fail"), CMWGlobals.GetMsg("cap_mng_usr"));
					}
				}
				else
					MessageBox.Show(CMWGlobals.GetMsg("msg_no_usr"), CMWGlobals.GetMsg("cap_mng_usr"));
			}
			catch(Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		private void removeFromUserprefs(string login)
		{
			string sConnection = CMWGlobals.ConnectionString;
			System.Data.Odbc.OdbcConnection dbConn = new System.Data.Odbc.OdbcConnection(sConnection);
			
			try
			{
				System.Data.Odbc.OdbcCommand dbComm = new System.Data.Odbc.OdbcCommand();
				dbComm.CommandType = System.Data.CommandType.Text;
				dbComm.CommandTimeout = 0;
				
				string sql = "delete from Userprefs where UserLogin = ?";
				dbComm.CommandText = sql;
				dbComm.Parameters.AddWithValue("@login", login);
				dbConn.Open();
				dbComm.Connection = dbConn;
				dbComm.ExecuteNonQuery();
				dbConn.Close();
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}
		private void clearFields()
		{
			txtDsplNm.Text =  "";
			txtLgn.Text =  "";
			txtLgn.Enabled = true;
			txtPass.Text =  "";
			txtRePass.Text =  "";
			cboUsrTyp.SelectedIndex =  0;
			cboLang.SelectedIndex = 0;
			cboTmZn.SelectedIndex = 0;
			txtLstLgn.Text =  "";
			txtDsplNm.Focus();
		}

		/// <summary>
		/// Refresh the User list
		/// </summary>
		private void refreshUserList()
		{
			if (uc == null)
				uc = new CUserCollection(CMWGlobals.ConnectionString);

			uc.getAllUsers();
			lstUsers.Items.Clear();

			System.Collections.IList IL = uc.GetValueList();

			foreach (CUser i in IL)
			{
				lstUsers.Items.Add(i.UserIDText);
			}

			txtLgn.Enabled = false;
			txtLstLgn.Enabled = false;
			cboLang.DataSource = CMiscLanguage.enumerateLanguages(CStaticHelpers.StartupFolder);
			cboLang.DisplayMember = "NativeName";
			cboLang.ValueMember = "ShortName";

			cboTmZn.DataSource = CMWGlobals.TimeZones.enumerateTimeZone();
			cboTmZn.DisplayMember = "Name";
			cboTmZn.ValueMember = "TimeZoneID";

			lstUsers.SelectedIndex = 0;
		}

		/// <summary>
		/// Refresh the users
		/// </summary>

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				refreshUserList();
				SetButtons(true, false, true, false, true, true);
				iMode = 0;
			}
			catch (Exception x)
			{
				CStaticHelpers.HandleException(x, true);
			}
		}

		/// <summary>
		/// Event handler for enabling update button if any text has changed
		/// </summary>
		private void txtUpdateEnabler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (iMode == 0)
				cmdUpd.Enabled = true;
		}

		/// <summary>
		/// Event handler for enabling update button if any option has been changed
		/// </summary>
		private void cboUpdateEnabler_Click(object sender, System.EventArgs e)
		{
			if (iMode == 0)
				cmdUpd.Enabled = true;
		}

		/// <summary>
		/// Set the buttons to enable or disable according to value given
		/// </summary>
		private void SetButtons(bool bCls, bool bAdd, bool bDel, bool bUpd, bool bRefresh, bool bClose)
		{
			cmdCls.Enabled = bCls;
			cmdAdd.Enabled = bAdd;
			if (bDel == true && uc.Count > 1)
			cmdDel.Enabled = true;
			else
				cmdDel.Enabled = false;
			cmdUpd.Enabled = bUpd;
			cmdRefresh.Enabled = bRefresh;
			cmdClose.Enabled = bClose;
		}
	}
}
