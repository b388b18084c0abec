using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The mail server (SMTP) through which the Job Manager sends a report by e-mail.
	/// </summary>
	public class frmOptionsSMTPSettings : System.Windows.Forms.Form
	{
		private string serverName = "";
		private System.Windows.Forms.Label lblServerName;
		private System.Windows.Forms.TextBox txtServerName;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public frmOptionsSMTPSettings()
		{
			InitializeComponent();
		}

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}

		private void InitializeComponent()
		{
			this.lblServerName = new System.Windows.Forms.Label();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblServerName
			// 
			this.lblServerName.Location = new System.Drawing.Point(12, 15);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(110, 20);
			this.lblServerName.Text = "SMTP server:";
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new System.Drawing.Point(125, 12);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(200, 20);
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(169, 45);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(250, 45);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Text = "Cancel";
			// 
			// frmOptionsSMTPSettings
			// 
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(337, 80);
			this.Controls.Add(this.lblServerName);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptionsSMTPSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SMTP Settings";
			this.Load += new System.EventHandler(this.frmOptionsSMTPSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void frmOptionsSMTPSettings_Load(object sender, System.EventArgs e)
		{
			this.txtServerName.Text = serverName;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			serverName = this.txtServerName.Text.Trim();
		}
	}
}
