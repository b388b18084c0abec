/*
 * A dialog that exports chosen groups of database settings tables to a file, or imports them back
 * from one. The Export/Import radio pair sets the mode; its handler relabels the table group and
 * action button and turns the file name box on or off. Browse fills txtFilePath with a folder when
 * exporting or a full file path when importing. The action button checks the inputs, asks for
 * confirmation where needed, copies the checkbox states into a new CDatabaseSettings and calls
 * save or restore on it, reporting success or passing any exception to
 * CStaticHelpers.HandleException.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for frmCDatabaseSettingsForm.
	/// </summary>
	public class frmCDatabaseSettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdExportImport;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkReports;
		private System.Windows.Forms.CheckBox chkJM;
		private System.Windows.Forms.CheckBox chkUsers;
		private System.Windows.Forms.CheckBox chkUserprefs;
		private System.Windows.Forms.CheckBox chkWebSearch;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rdoImport;
		private System.Windows.Forms.RadioButton rdoExport;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Holds a folder in export mode but the complete file path in import mode, so its meaning
		/// depends on which radio button is checked.
		/// </summary>
		private System.Windows.Forms.TextBox txtFilePath;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Owns toolTip1, which is built with this container, so disposing the container also
		/// releases the tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor - create form
		/// </summary>
		public frmCDatabaseSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// tidy up resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmdExportImport = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkWebSearch = new System.Windows.Forms.CheckBox();
			this.chkUserprefs = new System.Windows.Forms.CheckBox();
			this.chkUsers = new System.Windows.Forms.CheckBox();
			this.chkJM = new System.Windows.Forms.CheckBox();
			this.chkReports = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdoImport = new System.Windows.Forms.RadioButton();
			this.rdoExport = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdExportImport
			// 
			this.cmdExportImport.Location = new System.Drawing.Point(160, 296);
			this.cmdExportImport.Name = "cmdExportImport";
			this.cmdExportImport.Size = new System.Drawing.Size(72, 23);
			this.cmdExportImport.TabIndex = 18;
			this.cmdExportImport.Text = "Export";
			this.toolTip1.SetToolTip(this.cmdExportImport, "When pressed, it starts the operation which could be export or import depending u" +
				"pon the selection that the User has made at the top");
			this.cmdExportImport.Click += new System.EventHandler(this.cmdExportImport_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(240, 296);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 19;
			this.cmdCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.cmdCancel, "Closes the form");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkWebSearch);
			this.groupBox1.Controls.Add(this.chkUserprefs);
			this.groupBox1.Controls.Add(this.chkUsers);
			this.groupBox1.Controls.Add(this.chkJM);
			this.groupBox1.Controls.Add(this.chkReports);
			this.groupBox1.Location = new System.Drawing.Point(8, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 120);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select tables that you want to export";
			// 
			// chkWebSearch
			// 
			this.chkWebSearch.Location = new System.Drawing.Point(16, 80);
			this.chkWebSearch.Name = "chkWebSearch";
			this.chkWebSearch.Size = new System.Drawing.Size(160, 24);
			this.chkWebSearch.TabIndex = 4;
			this.chkWebSearch.Text = "Web Search Related";
			this.toolTip1.SetToolTip(this.chkWebSearch, "If checked, web search related tables will be exported");
			// 
			// chkUserprefs
			// 
			this.chkUserprefs.Location = new System.Drawing.Point(16, 56);
			this.chkUserprefs.Name = "chkUserprefs";
			this.chkUserprefs.Size = new System.Drawing.Size(160, 24);
			this.chkUserprefs.TabIndex = 3;
			this.chkUserprefs.Text = "User Preferences Related";
			this.toolTip1.SetToolTip(this.chkUserprefs, "If checked, User preferences related tables will be exported");
			// 
			// chkUsers
			// 
			this.chkUsers.Location = new System.Drawing.Point(224, 56);
			this.chkUsers.Name = "chkUsers";
			this.chkUsers.Size = new System.Drawing.Size(224, 24);
			this.chkUsers.TabIndex = 2;
			this.chkUsers.Text = "User Info Related (login, password etc)";
			this.toolTip1.SetToolTip(this.chkUsers, "If checked, Users info, including their login and passwords will be exported");
			// 
			// chkJM
			// 
			this.chkJM.Location = new System.Drawing.Point(224, 32);
			this.chkJM.Name = "chkJM";
			this.chkJM.Size = new System.Drawing.Size(136, 24);
			this.chkJM.TabIndex = 1;
			this.chkJM.Text = "Job Manager Related";
			this.toolTip1.SetToolTip(this.chkJM, "If checked, Job Manager related tables will be exported");
			// 
			// chkReports
			// 
			this.chkReports.Location = new System.Drawing.Point(16, 32);
			this.chkReports.Name = "chkReports";
			this.chkReports.Size = new System.Drawing.Size(112, 24);
			this.chkReports.TabIndex = 0;
			this.chkReports.Text = "Reports Related";
			this.toolTip1.SetToolTip(this.chkReports, "If checked, reports related tables will be exported");
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdoImport);
			this.groupBox2.Controls.Add(this.rdoExport);
			this.groupBox2.Location = new System.Drawing.Point(8, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 64);
			this.groupBox2.TabIndex = 21;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Select the operation that you would like to perform";
			// 
			// rdoImport
			// 
			this.rdoImport.Location = new System.Drawing.Point(224, 24);
			this.rdoImport.Name = "rdoImport";
			this.rdoImport.Size = new System.Drawing.Size(152, 24);
			this.rdoImport.TabIndex = 3;
			this.rdoImport.Text = "Import Database Settings";
			this.toolTip1.SetToolTip(this.rdoImport, "If selected, imports settings of the selected tables from selected xml file");
			// 
			// rdoExport
			// 
			this.rdoExport.Checked = true;
			this.rdoExport.Location = new System.Drawing.Point(16, 24);
			this.rdoExport.Name = "rdoExport";
			this.rdoExport.Size = new System.Drawing.Size(152, 24);
			this.rdoExport.TabIndex = 2;
			this.rdoExport.TabStop = true;
			this.rdoExport.Text = "Export Database Settings";
			this.toolTip1.SetToolTip(this.rdoExport, "If selected, exports settings of the selected tables to an xml file");
			this.rdoExport.CheckedChanged += new System.EventHandler(this.rdoExport_CheckedChanged_1);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmdBrowse);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.txtFilePath);
			this.groupBox3.Controls.Add(this.txtFileName);
			this.groupBox3.Location = new System.Drawing.Point(8, 216);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(456, 72);
			this.groupBox3.TabIndex = 22;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Enter file details";
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Location = new System.Drawing.Point(384, 32);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size(64, 20);
			this.cmdBrowse.TabIndex = 22;
			this.cmdBrowse.Text = "Browse...";
			this.toolTip1.SetToolTip(this.cmdBrowse, "When pressed, opens up a dialog box from where User can select the path");
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click_1);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 35);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 17);
			this.label5.TabIndex = 21;
			this.label5.Text = "FileName";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(200, 35);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 17);
			this.label4.TabIndex = 20;
			this.label4.Text = "File Path";
			// 
			// txtFilePath
			// 
			this.txtFilePath.Location = new System.Drawing.Point(256, 32);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.Size = new System.Drawing.Size(120, 20);
			this.txtFilePath.TabIndex = 19;
			this.txtFilePath.Text = "C:";
			this.toolTip1.SetToolTip(this.txtFilePath, "If User is exporting, this text field contains only the path to that file. If use" +
				"r is importing, this text field contains the path with the file name");
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(72, 32);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(120, 20);
			this.txtFileName.TabIndex = 18;
			this.txtFileName.Text = "Settings";
			this.toolTip1.SetToolTip(this.txtFileName, "The name of the file that is to be exported. This textfield will only be enabled " +
				"if the User wants to export");
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// frmCDatabaseSettingsForm
			// 
			this.AcceptButton = this.cmdExportImport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 325);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdExportImport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.helpProvider1.SetHelpKeyword(this, "ExportImportDatabaseSetti.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCDatabaseSettingsForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Settings Export/Import Form";
			this.Load += new System.EventHandler(this.frmCDatabaseSettingsForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fires on both check and uncheck of rdoExport, so the else branch covers the switch to
		/// import mode.
		/// </summary>
		private void rdoExport_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if(this.rdoExport.Checked)
			{
				this.groupBox1.Text = "Select tables that you want to export";
				this.cmdExportImport.Text = "Export";
				this.txtFileName.Enabled = true;
			}
			else
			{
				this.groupBox1.Text = "Select tables that you want to import";
				// Import reads everything from the chosen file path, so the separate name box is
				// disabled.
				this.txtFileName.Enabled = false;
				this.cmdExportImport.Text = "Import";
			}
		}

		private void cmdBrowse_Click_1(object sender, System.EventArgs e)
		{
			if(this.rdoExport.Checked)
			{
				// A blank path is not passed in, leaving the folder dialog at its default start
				// folder.
				if(this.txtFilePath.Text.Trim().Length != 0)
				{
					this.folderBrowserDialog1.SelectedPath = this.txtFilePath.Text;
				}
				DialogResult res = folderBrowserDialog1.ShowDialog();
				if(res == DialogResult.OK)
				{
					this.txtFilePath.Text = folderBrowserDialog1.SelectedPath;
				}
			}
			else
			{
				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					this.txtFilePath.Text = openFileDialog1.FileName;
				}
			}
		}

		private void cmdExportImport_Click(object sender, System.EventArgs e)
		{
			// Both boxes are checked in either mode, including the disabled name box during
			// import.
			if(this.txtFileName.Text.Trim().Length == 0 || this.txtFilePath.Text.Trim().Length == 0)
			{
				MessageBox.Show("Please enter both file name and file path", "Db Settings Import/Export Form",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}
			// At least one table group must be ticked, or the operation is refused.
			if(this.chkJM.Checked || this.chkReports.Checked || this.chkUserprefs.Checked || this.chkUsers.Checked || this.chkWebSearch.Checked)
			{
				if(this.rdoExport.Checked)
				{
					// Extra confirmation because the Users group includes logins and passwords;
					// any answer but Yes aborts.
					if(this.chkUsers.Checked)
					{
						DialogResult res = MessageBox.Show("You have selected to export settings of Users' table as well. This will export the passwords too. Do you want to continue", "Db Settings Import/Export Form",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if(res != DialogResult.Yes)
						{
							return;
						}
					}
					// The five flags mirror the checkboxes one to one.
					CDatabaseSettings settings = new CDatabaseSettings();
					settings.BackupJMRelated = this.chkJM.Checked;
					settings.BackupReportsRelated = this.chkReports.Checked;
					settings.BackupUserprefs = this.chkUserprefs.Checked;
					settings.BackupUsers = this.chkUsers.Checked;
					settings.BackupWebSearch = this.chkWebSearch.Checked;
					settings.ConnectionString = CMWGlobals.ConnectionString;
					// On export the file name and folder travel separately.
					settings.FileName = this.txtFileName.Text;
					settings.SaveLocation = this.txtFilePath.Text;
					try
					{
						settings.save();
						MessageBox.Show("Settings successfully exported","Db Settings Import/Export Form",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					catch(Exception ex)
					{
						// Failures are passed to the shared handler instead of showing the success
						// message.
						CStaticHelpers.HandleException(ex, true);
					}

				}
				else
				{
					// Import overwrites existing settings for the ticked groups, so the user must
					// answer Yes first.
					DialogResult res = MessageBox.Show("Previous settings of the selected tables will be overwritten by these new settings. Do you want to continue?", "Db Settings Import/Export Form", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(res != DialogResult.Yes)
					{
						return;
					}
					CDatabaseSettings settings = new CDatabaseSettings();
					settings.BackupJMRelated = this.chkJM.Checked;
					settings.BackupReportsRelated = this.chkReports.Checked;
					settings.BackupUserprefs = this.chkUserprefs.Checked;
					settings.BackupUsers = this.chkUsers.Checked;
					settings.BackupWebSearch = this.chkWebSearch.Checked;
					settings.ConnectionString = CMWGlobals.ConnectionString;
					// On import the full path chosen by Browse serves as FileName, and
					// SaveLocation is not set.
					settings.FileName = this.txtFilePath.Text;
					try
					{
						settings.restore();
						MessageBox.Show("Settings successfully restored", "Db Settings Import/Export Form",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					catch(Exception ex)
					{
						CStaticHelpers.HandleException(ex, true);
					}

				}
			}
			else
			{
				MessageBox.Show("Please select some table", "Db Settings Import/Export Form",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Runs on Load and does nothing, so the initial state is the one set in
		/// InitializeComponent.
		/// </summary>
		private void frmCDatabaseSettingsForm_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}
