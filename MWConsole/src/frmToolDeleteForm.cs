using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Dialog that deletes, or in backup mode archives, log records older than a given number of
	/// days. Unattended runs start by themselves and close on completion.
	/// </summary>
	public class frmToolDeleteForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown nudDays;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.ComboBox cboFieldValue;
		private System.Windows.Forms.CheckBox chkDeleteAll;
		private System.Windows.Forms.CheckBox chkBackup;
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.TextBox txtFilePath;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblMessages;

		private CDatabaseCompressor compressor;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private bool backupForm=false;
		public int nDaysToDelete = 60;
		public string szBasisIdleAutoDelete="ReceivedAt";
		public bool bUnAttendend=false;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Timer TAutoStart;
		private System.Windows.Forms.Label lblDays;
		private System.Windows.Forms.Label lblDays2;
		private System.Windows.Forms.Label lblOutOfbasis;
		private System.Windows.Forms.Label lblFilePath;
		private System.Windows.Forms.Label lblFileName;
		private System.ComponentModel.IContainer components;

		public frmToolDeleteForm()
		{
			InitializeComponent();
		}

		public frmToolDeleteForm(bool backupForm)
		{
			InitializeComponent();
			this.backupForm=backupForm;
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblDays = new System.Windows.Forms.Label();
			this.lblDays2 = new System.Windows.Forms.Label();
			this.nudDays = new System.Windows.Forms.NumericUpDown();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cboFieldValue = new System.Windows.Forms.ComboBox();
			this.lblOutOfbasis = new System.Windows.Forms.Label();
			this.chkDeleteAll = new System.Windows.Forms.CheckBox();
			this.chkBackup = new System.Windows.Forms.CheckBox();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.lblFilePath = new System.Windows.Forms.Label();
			this.lblFileName = new System.Windows.Forms.Label();
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblMessages = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.TAutoStart = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDays
			// 
			this.lblDays.Location = new System.Drawing.Point(16, 16);
			this.lblDays.Name = "lblDays";
			this.lblDays.Size = new System.Drawing.Size(136, 17);
			this.lblDays.TabIndex = 0;
			this.lblDays.Text = "Delete records older than";
			// 
			// lblDays2
			// 
			this.lblDays2.Location = new System.Drawing.Point(280, 16);
			this.lblDays2.Name = "lblDays2";
			this.lblDays2.Size = new System.Drawing.Size(56, 16);
			this.lblDays2.TabIndex = 1;
			this.lblDays2.Text = "days";
			// 
			// nudDays
			// 
			this.nudDays.Location = new System.Drawing.Point(152, 16);
			this.nudDays.Maximum = new System.Decimal(new int[] {
																	10000,
																	0,
																	0,
																	0});
			this.nudDays.Name = "nudDays";
			this.nudDays.TabIndex = 1;
			this.toolTip1.SetToolTip(this.nudDays, "The records older than this value would be deleted from the database permanently");
			this.nudDays.Value = new System.Decimal(new int[] {
																  60,
																  0,
																  0,
																  0});
			// 
			// cmdDelete
			// 
			this.cmdDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdDelete.Location = new System.Drawing.Point(192, 144);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.TabIndex = 2;
			this.cmdDelete.Text = "&Delete";
			this.toolTip1.SetToolTip(this.cmdDelete, "Once pressed, it deletes the records that are in the given range. If User has che" +
				"cked the Backup checkbox above, then it takes the backup too");
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Enabled = false;
			this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdCancel.Location = new System.Drawing.Point(88, 144);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(96, 23);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "&Cancel Delete";
			this.toolTip1.SetToolTip(this.cmdCancel, "When clicked, the backup process will be cancelled. Please note that it doesnt ca" +
				"ncel the deletion process.");
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cboFieldValue
			// 
			this.cboFieldValue.Items.AddRange(new object[] {
															   "ReceivedAt",
															   "DeviceReportedTime"});
			this.cboFieldValue.Location = new System.Drawing.Point(152, 40);
			this.cboFieldValue.Name = "cboFieldValue";
			this.cboFieldValue.Size = new System.Drawing.Size(121, 21);
			this.cboFieldValue.TabIndex = 4;
			this.cboFieldValue.Text = "ReceivedAt";
			this.toolTip1.SetToolTip(this.cboFieldValue, "The field which would be used for calculating the number of days in the above fie" +
				"ld");
			// 
			// lblOutOfbasis
			// 
			this.lblOutOfbasis.Location = new System.Drawing.Point(64, 40);
			this.lblOutOfbasis.Name = "lblOutOfbasis";
			this.lblOutOfbasis.Size = new System.Drawing.Size(80, 17);
			this.lblOutOfbasis.TabIndex = 5;
			this.lblOutOfbasis.Text = "On the basis of";
			// 
			// chkDeleteAll
			// 
			this.chkDeleteAll.Location = new System.Drawing.Point(16, 120);
			this.chkDeleteAll.Name = "chkDeleteAll";
			this.chkDeleteAll.Size = new System.Drawing.Size(128, 24);
			this.chkDeleteAll.TabIndex = 6;
			this.chkDeleteAll.Text = "Delete All records";
			this.toolTip1.SetToolTip(this.chkDeleteAll, "If checked, then it deletes all of the records from the database permanently");
			this.chkDeleteAll.CheckedChanged += new System.EventHandler(this.chkDeleteAll_CheckedChanged);
			// 
			// chkBackup
			// 
			this.chkBackup.Location = new System.Drawing.Point(152, 120);
			this.chkBackup.Name = "chkBackup";
			this.chkBackup.Size = new System.Drawing.Size(192, 24);
			this.chkBackup.TabIndex = 7;
			this.chkBackup.Text = "Backup deleted items in a text file";
			this.toolTip1.SetToolTip(this.chkBackup, "If checked, then it also takes the backup of the deleted items in the specified " +
				"file");
			this.chkBackup.CheckedChanged += new System.EventHandler(this.chkBackup_CheckedChanged);
			// 
			// txtFileName
			// 
			this.txtFileName.Enabled = false;
			this.txtFileName.Location = new System.Drawing.Point(152, 64);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(120, 20);
			this.txtFileName.TabIndex = 8;
			this.txtFileName.Text = "Backup";
			this.toolTip1.SetToolTip(this.txtFileName, "The name of the file in which to backup the data . This field will only be enable" +
				"d if User has checked the backup checkbox below");
			// 
			// txtFilePath
			// 
			this.txtFilePath.Enabled = false;
			this.txtFilePath.Location = new System.Drawing.Point(152, 88);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.Size = new System.Drawing.Size(120, 20);
			this.txtFilePath.TabIndex = 9;
			this.txtFilePath.Text = "C:";
			this.toolTip1.SetToolTip(this.txtFilePath, "The path of the file where the backup will be taken. This field will only be enab" +
				"led if the User has checked the backup checkbox below");
			// 
			// lblFilePath
			// 
			this.lblFilePath.Location = new System.Drawing.Point(96, 90);
			this.lblFilePath.Name = "lblFilePath";
			this.lblFilePath.Size = new System.Drawing.Size(56, 17);
			this.lblFilePath.TabIndex = 10;
			this.lblFilePath.Text = "File Path";
			// 
			// lblFileName
			// 
			this.lblFileName.Location = new System.Drawing.Point(96, 66);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(56, 17);
			this.lblFileName.TabIndex = 11;
			this.lblFileName.Text = "FileName";
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Enabled = false;
			this.cmdBrowse.Location = new System.Drawing.Point(280, 88);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.Size = new System.Drawing.Size(64, 20);
			this.cmdBrowse.TabIndex = 12;
			this.cmdBrowse.Text = "Browse...";
			this.toolTip1.SetToolTip(this.cmdBrowse, "When clicked, opens up a dialog box from where the User can select the path");
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar1.Location = new System.Drawing.Point(0, 200);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(354, 23);
			this.progressBar1.TabIndex = 13;
			this.progressBar1.Visible = false;
			// 
			// lblMessages
			// 
			this.lblMessages.Location = new System.Drawing.Point(0, 176);
			this.lblMessages.Name = "lblMessages";
			this.lblMessages.Size = new System.Drawing.Size(352, 23);
			this.lblMessages.TabIndex = 14;
			this.lblMessages.Visible = false;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// TAutoStart
			// 
			this.TAutoStart.Interval = 1000;
			this.TAutoStart.Tick += new System.EventHandler(this.TAutoStart_Tick);
			// 
			// frmToolDeleteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(354, 223);
			this.Controls.Add(this.lblMessages);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.cmdBrowse);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.lblFilePath);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.chkBackup);
			this.Controls.Add(this.chkDeleteAll);
			this.Controls.Add(this.lblOutOfbasis);
			this.Controls.Add(this.cboFieldValue);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdDelete);
			this.Controls.Add(this.nudDays);
			this.Controls.Add(this.lblDays2);
			this.Controls.Add(this.lblDays);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "DeleteRecordsTool.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmToolDeleteForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Deletion Tool";
			this.Load += new System.EventHandler(this.frmToolDeleteForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns 0 when the query throws.
		/// </summary>
		private int getCountOfRecordsToBeDeleted(string sql)
		{
			int count = 0;
			
			try
			{
				CDatabaseQuery dbQuery=new CDatabaseQuery(CMWGlobals.ConnectionString);
				count = dbQuery.executeScalar(sql);
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex,true);
			}
			
			return count;
		}

		/// <summary>
		/// Leaves cmdDelete and cmdCancel alone; the caller sets those itself.
		/// </summary>
		private void EnableDisableControls(bool bEnable)
		{
			this.lblDays.Enabled=bEnable;
			this.nudDays.Enabled=bEnable;
			this.lblDays2.Enabled=bEnable;
			this.lblOutOfbasis.Enabled=bEnable;
			this.cboFieldValue.Enabled=bEnable;
			this.lblFileName.Enabled=bEnable;
			this.txtFileName.Enabled=bEnable;
			this.lblFilePath.Enabled=bEnable;
			this.txtFilePath.Enabled=bEnable;
			this.cmdBrowse.Enabled=bEnable;
			this.chkDeleteAll.Enabled=bEnable;
			this.chkBackup.Enabled=bEnable;
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			string caption;
			DialogResult result;
			string sql;
			int count;
			DateTime dtNow;

			Cursor=Cursors.WaitCursor;
			EnableDisableControls(false);
			cmdDelete.Enabled=false;

			caption=(backupForm?"Backup Tool":"Deletion Tool");
		
			if(chkBackup.Checked)
				this.cmdCancel.Enabled=true;

			int days=(int)nudDays.Value;
			dtNow=System.DateTime.Now;
			string field = this.cboFieldValue.Text;
			// The cutoff keeps the current time of day. With 60 days, a record received 61 days
			// ago matches and one received 59 days ago does not. It is converted to UTC before the
			// comparison.
			DateTime dtRecivedAt=dtNow.Subtract(new TimeSpan(days,0,0,0,0));

			try
			{
				// The field name is placed into the SQL text as is, so only the two listed column
				// names get past here. Unattended runs close instead of showing a box.
				if (!this.cboFieldValue.Items.Contains(field))
				{
					if (!bUnAttendend)
						MessageBox.Show(this,"Invalid field: " + field,caption ,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					if (bUnAttendend)
						Close();
					return;
				}

				//Create and call the database compression engine to delete and backup the records

				sql=field + " < " + CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(dtRecivedAt));
				string strsql="";

				if (!chkDeleteAll.Checked)
					strsql="select count(*) from " + CMWGlobals.szTableName + " where " + sql;
				else
					strsql="select count(*) from " + CMWGlobals.szTableName + " ";
				
				// A failed count query is reported and yields 0, so it is treated as nothing to
				// delete.
				count =  getCountOfRecordsToBeDeleted(strsql);

				if (count==0)
				{

					if(!chkDeleteAll.Checked)
					{
						if (!bUnAttendend)
							MessageBox.Show(this,"No records exists that are older than " + nudDays.Value.ToString() + " day.",caption ,MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						if (!bUnAttendend)
							MessageBox.Show(this,"No records exists in " + CMWGlobals.szTableName + " Table.",caption ,MessageBoxButtons.OK,MessageBoxIcon.Information);
					}		
				
					if (bUnAttendend)
						Close();

					return;
				}
				
				// Only the interactive delete mode asks for confirmation. Answering No still runs
				// the finally block below.
				if(!backupForm)
				{
					if(!bUnAttendend)
					{
						result=MessageBox.Show(this,count + " records will be deleted. Are you sure you want to continue? ",
							"Deletion Tool",MessageBoxButtons.YesNo,MessageBoxIcon.Question);

						if(result == DialogResult.No)
							return;
					}
				}

				// With the defaults this gives "C:\Backup".
				string strPath=txtFilePath.Text + "\\" + txtFileName.Text;

				// The backup form always writes the text file. The delete form writes it only when
				// the checkbox is set.
				if(backupForm)
					this.compressor=new CDatabaseCompressor(CMWGlobals.ConnectionString,
						sql, chkDeleteAll.Checked,strPath,
						true,this.progressBar1,count,this.cmdCancel,lblMessages,true);
				else
					this.compressor=new CDatabaseCompressor(CMWGlobals.ConnectionString,
						sql, chkDeleteAll.Checked,strPath,
						chkBackup.Checked,this.progressBar1,count,this.cmdCancel,lblMessages,false);
				

				progressBar1.Value=0;
				progressBar1.Visible=true;
				lblMessages.Visible=true;

				if (bUnAttendend)
				{
					cmdCancel.Enabled=true;
					compressor.deleteMode=1;
				}

				compressor.startCompression();
				
				// cmdCancel_Click clears ContinueBackup while the compressor runs, so false here
				// means the user cancelled.
				if(this.compressor.ContinueBackup)
				{
					if (!bUnAttendend)
						MessageBox.Show(this,"Successfully completed",caption ,MessageBoxButtons.OK,MessageBoxIcon.Information);
					if (bUnAttendend)
						Close();
				}
				else
				{
					string msg=(backupForm?"Backup was canceled. Deletion was successfully done.":"Delete was canceled.");
					MessageBox.Show(this,msg,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex,true);
			}
			finally
			{
				progressBar1.Value=0;
				progressBar1.Visible=false;
				lblMessages.Visible=false;
				EnableDisableControls(true);
				cmdDelete.Enabled=true;
				Cursor=Cursors.Default;
			}
		}
		
		private void chkDeleteAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.chkDeleteAll.Checked)
			{
				nudDays.Enabled=false;
				cboFieldValue.Enabled=false;
			}
			else
			{
				nudDays.Enabled=true;
				cboFieldValue.Enabled=true;
			}
		}

		private void chkBackup_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.chkBackup.Checked)
			{
				cmdDelete.Text="Delete + Backup";
				// Paired with the -15 below, so the width returns to its original value after each
				// uncheck.
				cmdDelete.Width+=15;
				txtFileName.Enabled=true;
				txtFilePath.Enabled=true;
				cmdBrowse.Enabled=true;
				cmdCancel.Enabled=true;
			}
			else
			{
				cmdDelete.Text="Delete";
				cmdDelete.Width-=15;
				txtFileName.Enabled=false;
				txtFilePath.Enabled=false;
				cmdBrowse.Enabled=false;
				cmdCancel.Enabled=false;
			}
		}

		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			if(txtFilePath.Text.Trim().Length!=0)
				folderBrowserDialog1.SelectedPath=this.txtFilePath.Text;
			 
			DialogResult result=folderBrowserDialog1.ShowDialog();
			if(result==DialogResult.OK)
			{
				txtFilePath.Text=folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// compressor stays null until the first run, so before that the click does nothing.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			if(this.compressor!=null)
				this.compressor.ContinueBackup=false;
		}

		/// <summary>
		/// nDaysToDelete, szBasisIdleAutoDelete and bUnAttendend are applied here, so they must be
		/// set before the form is shown.
		/// </summary>
		private void frmToolDeleteForm_Load(object sender, System.EventArgs e)
		{
			CStaticHelpers.setToolTipForNumericUpDownControl(nudDays,this.toolTip1,
				"The records older than this value would be deleted from the database permanently");

			if(this.backupForm)
			{
				this.lblDays.Text="Backup records older than";
				this.txtFileName.Enabled=true;
				this.txtFilePath.Enabled=true;
				this.cmdDelete.Text="Backup";

				//Set the ToolTips for the backup mode
				this.toolTip1.SetToolTip(this.cmdDelete,
					"Once pressed, it backs up the records that are in the given range.");
				CStaticHelpers.setToolTipForNumericUpDownControl(this.nudDays,this.toolTip1,
					"The records older than this value would be backed up from the database");
				this.toolTip1.SetToolTip(this.cmdCancel,
					"When clicked, the backup process will be cancelled.");
				this.toolTip1.SetToolTip(this.txtFileName,
					"The name of the file in which to backup the data.");
				this.toolTip1.SetToolTip(this.txtFilePath,
					"The path of the file where the backup will be taken.");

				this.cmdCancel.Text="Cancel Backup";
				this.chkBackup.Visible=false;
				this.chkDeleteAll.Visible=false;
				this.cmdBrowse.Enabled=true;
				this.cmdCancel.Enabled=true;
				this.Text="Backup Tool";
			}
			// Must lie within 0..10000, the control's range, or setting Value throws.
			this.nudDays.Value=nDaysToDelete;
			// Sets the text only. A value outside the list is rejected when the run starts.
			this.cboFieldValue.Text=szBasisIdleAutoDelete;
			if(this.bUnAttendend)
			{
				// The 1000 ms delay lets the form appear before the run starts.
				this.TAutoStart.Enabled=true;
			}
		}

		private void TAutoStart_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the tick triggers the run only once.
			this.TAutoStart.Enabled=false;
			this.cmdDelete_Click(sender,e);

		}

		
	}
}
