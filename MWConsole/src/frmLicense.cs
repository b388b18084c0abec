using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The licences: one ctlLicenseControl row per module of CStaticHelpers.keys with its state; a
	/// licence text (typed into the box or taken from the clipboard) is checked by
	/// CLicenseStringValidator and CLicenseParser, and a module's key is stored through
	/// CLicenseDetails only when it decodes as that module's licence. A trial key is requested
	/// from the vendor's order page.
	/// </summary>
	public class frmLicense : Form
	{
		public Panel pnlModules;
		public TextBox txtLicense;
		private Label lblLicense;
		private Button cmdApply;
		private Button cmdTrial;
		private Button cmdClose;

		public frmLicense()
		{
			InitializeComponent();
			fillModules();
		}

		private void InitializeComponent()
		{
			this.pnlModules = new Panel();
			this.lblLicense = new Label();
			this.txtLicense = new TextBox();
			this.cmdApply = new Button();
			this.cmdTrial = new Button();
			this.cmdClose = new Button();
			this.pnlModules.AutoScroll = true;
			this.pnlModules.BorderStyle = BorderStyle.Fixed3D;
			this.pnlModules.Location = new Point(8, 8);
			this.pnlModules.Size = new Size(430, 300);
			this.lblLicense.Location = new Point(8, 316);
			this.lblLicense.Size = new Size(430, 16);
			this.lblLicense.Text = "License text (leave empty to use the clipboard):";
			this.txtLicense.Location = new Point(8, 334);
			this.txtLicense.Multiline = true;
			this.txtLicense.ScrollBars = ScrollBars.Vertical;
			this.txtLicense.Size = new Size(430, 60);
			this.cmdApply.Location = new Point(8, 402);
			this.cmdApply.Size = new Size(140, 24);
			this.cmdApply.Text = "&Enter License Key";
			this.cmdApply.Click += new EventHandler(this.cmdApply_Click);
			this.cmdTrial.Location = new Point(156, 402);
			this.cmdTrial.Size = new Size(140, 24);
			this.cmdTrial.Text = "Request &Trial...";
			this.cmdTrial.Click += new EventHandler(this.cmdTrial_Click);
			this.cmdClose.Location = new Point(363, 402);
			this.cmdClose.Text = "&Close";
			this.cmdClose.DialogResult = DialogResult.Cancel;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new Size(446, 434);
			this.Controls.AddRange(new Control[] { pnlModules, lblLicense, txtLicense, cmdApply, cmdTrial, cmdClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "DalteTro Console - License";
		}

		/// <summary>the module's state as CheckLicense gives it</summary>
		public static string describe(CLicenseDetails lic)
		{
			int state = lic.CheckLicense(int.Parse(CStaticHelpers.moduleCodes[lic.ModuleName].ToString()), CStaticHelpers.VERSION_MAJOR);
			switch (state)
			{
				case 1: return "Licensed to " + lic.LicName;
				case 2: return (lic.LicKey1 != 0 ? "Time-limited license: " : "Trial: ") + lic.DaysLeft + " day(s) left";
				case 3: return "The license is for an older version: an upgrade is required";
				default: return "Expired: request a trial or enter a license key";
			}
		}

		private void fillModules()
		{
			pnlModules.Controls.Clear();
			int y = 0;
			foreach (CLicenseDetails lic in CStaticHelpers.keys.Values)
			{
				if (!CStaticHelpers.moduleCodes.ContainsKey(lic.ModuleName))
					continue;
				ctlLicenseControl row = new ctlLicenseControl();
				row.Mylicense = lic;
				row.Description.Text = describe(lic);
				row.License_Check_box.Checked = lic.Enable;
				row.License_Check_box.AutoCheck = false;
				row.lblUID.Text = lic.ModuleName + (lic.UID.Trim().Length != 0 ? "  (upgrade insurance " + lic.UID + ")" : "");
				row.Location = new Point(0, y);
				row.Height = 52;
				pnlModules.Controls.Add(row);
				y += 52;
			}
		}

		/// <summary>true when the key decodes as this module's licence and is in force</summary>
		private static bool isValidKey(CLicenseDetails lic)
		{
			if (lic.RegistryPath.Length == 0 || !CStaticHelpers.moduleCodes.ContainsKey(lic.ModuleName))
				return false;
			int code = int.Parse(CStaticHelpers.moduleCodes[lic.ModuleName].ToString());
			if (lic.checkLicenseKey(lic.LicKey2, CStaticHelpers.FeatureMagic) != code)
				return false;
			int state = lic.CheckLicense(code, CStaticHelpers.VERSION_MAJOR);
			return state == 1 || state == 2;
		}

		/// <summary>
		/// Checks the licence text on the clipboard and stores each module key that is valid; returns
		/// what happened, for the user.
		/// </summary>
		public string enterLicense()
		{
			CLicenseStringValidator validator = new CLicenseStringValidator();
			CLicenseErrorCodes result = validator.isCorrectFormat();
			if (result == CLicenseErrorCodes.NoLicenseInfo)
				return "The text holds no license key.";
			if (result != CLicenseErrorCodes.CorrectFormat)
				return "The text is not a license in the right format.";
			CLicenseParser parser = new CLicenseParser();
			if (!parser.parseLicenseString(validator.getValidLicString()))
				return "The license could not be read: it is not a license of this product.";
			bool overwrite = false;
			if (parser.checkLicenseDuplicates())
				overwrite = MessageBox.Show(this, "A license as new or newer is already entered for a module. Overwrite it?", Text,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			string stored = "", refused = "";
			foreach (CLicenseDetails lic in parser.getKeys())
			{
				if (lic.Duplicate && !overwrite)
					continue;
				if (!isValidKey(lic))
				{
					refused += " " + lic.ModuleName;
					continue;
				}
				lic.insert();
				stored += " " + lic.ModuleName;
			}
			CStaticHelpers.keys = new CLicenseDetails().getAllLicKeys(CStaticHelpers.szRegKey + "\\General");
			fillModules();
			if (stored.Length == 0 && refused.Length == 0)
				return "No license was entered.";
			return (stored.Length != 0 ? "License entered for:" + stored + ". " : "")
				+ (refused.Length != 0 ? "The key is not valid for:" + refused + "." : "");
		}

		private void cmdApply_Click(object sender, EventArgs e)
		{
			try
			{
				if (txtLicense.Text.Trim().Length != 0)
					Clipboard.SetDataObject(txtLicense.Text, true);
				MessageBox.Show(this, enterLicense(), Text);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void cmdTrial_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, "A trial license key is requested on the vendor's order page. Enter the key you receive here.", Text);
			try
			{
				frmMainForm.OpenOrderWebsite();
			}
			catch (Exception)
			{
				MessageBox.Show(this, "The order page could not be opened: https://secure.vendor.example/eCommerce/MWConsProdOrder.asp", Text);
			}
		}
	}
}
