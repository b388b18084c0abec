using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Lists the licences whose upgrade insurance ends soon or has ended, with the renewal link,
	/// and lets the user stop this reminder (registry value bShowExpiryDialog).
	/// </summary>
	public class frmLicenseExpiry_MsgBox : System.Windows.Forms.Form
	{
		private Label lblInfo;
		private ListView lvwModules;
		private LinkLabel lnkRenew;
		private CheckBox chkDontShow;
		private Button cmdOK;

		public frmLicenseExpiry_MsgBox()
		{
			InitializeComponent();
			foreach (CLicenseDetails detail in new CLicenseUIReminder().getExpiryDaysAndRenwalLinks().Values)
			{
				ListViewItem item = new ListViewItem(detail.ModuleName);
				item.SubItems.Add(detail.UIEndDate.ToShortDateString());
				item.SubItems.Add(detail.DaysToExpiryOfUI < 0 ? "expired" : detail.DaysToExpiryOfUI.ToString());
				lvwModules.Items.Add(item);
			}
		}

		private void InitializeComponent()
		{
			this.lblInfo = new Label();
			this.lvwModules = new ListView();
			this.lnkRenew = new LinkLabel();
			this.chkDontShow = new CheckBox();
			this.cmdOK = new Button();
			this.lblInfo.Location = new Point(8, 8);
			this.lblInfo.Size = new Size(400, 32);
			this.lblInfo.Text = "The upgrade insurance of these licences ends soon or has ended:";
			this.lvwModules.Location = new Point(8, 44);
			this.lvwModules.Size = new Size(400, 120);
			this.lvwModules.View = View.Details;
			this.lvwModules.Columns.Add("Module", 200, HorizontalAlignment.Left);
			this.lvwModules.Columns.Add("Ends", 100, HorizontalAlignment.Left);
			this.lvwModules.Columns.Add("Days left", 80, HorizontalAlignment.Left);
			this.lnkRenew.Location = new Point(8, 172);
			this.lnkRenew.Size = new Size(400, 20);
			this.lnkRenew.Text = "Renew the upgrade insurance";
			this.lnkRenew.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRenew_LinkClicked);
			this.chkDontShow.Location = new Point(8, 196);
			this.chkDontShow.Size = new Size(300, 20);
			this.chkDontShow.Text = "Do not show this reminder again";
			this.cmdOK.Location = new Point(333, 196);
			this.cmdOK.Text = "OK";
			this.cmdOK.DialogResult = DialogResult.OK;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.AcceptButton = this.cmdOK;
			this.ClientSize = new Size(416, 226);
			this.Controls.AddRange(new Control[] { lblInfo, lvwModules, lnkRenew, chkDontShow, cmdOK });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "DalteTro Console - Upgrade Insurance";
		}

		private void lnkRenew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(CLicenseUIReminder.RenewalLink);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			if (!chkDontShow.Checked)
				return;
			CMWGlobals.bShowExpiryDialog = false;
			try
			{
				RegistryKey rk = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);
				rk.SetValue("bShowExpiryDialog", "false");
				rk.Close();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}
	}
}
