using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The EventID.net licence name and key: kept in CMWGlobals.EventIDLicenseName/Key and in the
	/// registry values szEventIDLicName/szEventIDLicKey that CMWGlobals.LoadSettings reads.
	/// </summary>
	public class frmEventIdLicenseForm : Form
	{
		private Label lblName;
		private Label lblKey;
		public TextBox txtName;
		public TextBox txtKey;
		private Button cmdOK;
		private Button cmdDelete;
		private Button cmdCancel;

		public frmEventIdLicenseForm()
		{
			InitializeComponent();
			txtName.Text = CMWGlobals.EventIDLicenseName;
			txtKey.Text = CMWGlobals.EventIDLicenseKey;
		}

		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.lblKey = new Label();
			this.txtName = new TextBox();
			this.txtKey = new TextBox();
			this.cmdOK = new Button();
			this.cmdDelete = new Button();
			this.cmdCancel = new Button();
			this.lblName.Location = new Point(8, 12);
			this.lblName.Size = new Size(90, 20);
			this.lblName.Text = "License name:";
			this.txtName.Location = new Point(100, 10);
			this.txtName.Size = new Size(250, 20);
			this.lblKey.Location = new Point(8, 40);
			this.lblKey.Size = new Size(90, 20);
			this.lblKey.Text = "License key:";
			this.txtKey.Location = new Point(100, 38);
			this.txtKey.Size = new Size(250, 20);
			this.cmdOK.Location = new Point(113, 72);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdDelete.Location = new Point(194, 72);
			this.cmdDelete.Text = "&Delete";
			this.cmdDelete.Click += new EventHandler(this.cmdDelete_Click);
			this.cmdCancel.Location = new Point(275, 72);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(360, 106);
			this.Controls.AddRange(new Control[] { lblName, txtName, lblKey, txtKey, cmdOK, cmdDelete, cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "EventID.net License";
		}

		/// <summary>stores name and key where CMWGlobals.LoadSettings reads them</summary>
		public void saveLicense(string name, string key)
		{
			RegistryKey rk = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);
			rk.SetValue("szEventIDLicName", name);
			rk.SetValue("szEventIDLicKey", key);
			rk.Close();
			CMWGlobals.EventIDLicenseName = name;
			CMWGlobals.EventIDLicenseKey = key;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			try
			{
				saveLicense(txtName.Text.Trim(), txtKey.Text.Trim());
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void cmdDelete_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, CMWGlobals.GetMsg("msg_id_del"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				saveLicense("", "");
				txtName.Text = txtKey.Text = "";
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}
	}
}
