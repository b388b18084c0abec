using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// About box showing the assembly description, the version and a per-machine ID kept in the
	/// registry.
	/// </summary>
	public class frmMiscAboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblReport;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel lnkTelvizo;
		private System.Windows.Forms.LinkLabel lnkReport;
		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblGuid;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox txtCopyrightThirdParty;
		private System.ComponentModel.Container components;

		public frmMiscAboutForm()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMiscAboutForm));
			this.lblDesc = new System.Windows.Forms.Label();
			this.lnkReport = new System.Windows.Forms.LinkLabel();
			this.lblReport = new System.Windows.Forms.Label();
			this.lnkTelvizo = new System.Windows.Forms.LinkLabel();
			this.lblVersion = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblGuid = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtCopyrightThirdParty = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDesc
			// 
			this.lblDesc.AutoSize = true;
			this.lblDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDesc.Location = new System.Drawing.Point(99, 1);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(217, 16);
			this.lblDesc.TabIndex = 0;
			this.lblDesc.Text = "Telvizo DalteTro Console";
			// 
			// lnkReport
			// 
			this.lnkReport.AutoSize = true;
			this.lnkReport.Location = new System.Drawing.Point(227, 7);
			this.lnkReport.Name = "lnkReport";
			this.lnkReport.Size = new System.Drawing.Size(113, 13);
			this.lnkReport.TabIndex = 1;
			this.lnkReport.TabStop = true;
			this.lnkReport.Text = "support@mwconsole.example";
			this.lnkReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkReport_LinkClicked);
			// 
			// lblReport
			// 
			this.lblReport.AutoSize = true;
			this.lblReport.Location = new System.Drawing.Point(67, 7);
			this.lblReport.Name = "lblReport";
			this.lblReport.Size = new System.Drawing.Size(146, 13);
			this.lblReport.TabIndex = 2;
			this.lblReport.Text = "Report bugs, feedback etc at";
			// 
			// lnkTelvizo
			// 
			this.lnkTelvizo.AutoSize = true;
			this.lnkTelvizo.Location = new System.Drawing.Point(227, 23);
			this.lnkTelvizo.Name = "lnkTelvizo";
			this.lnkTelvizo.Size = new System.Drawing.Size(110, 13);
			this.lnkTelvizo.TabIndex = 3;
			this.lnkTelvizo.TabStop = true;
			this.lnkTelvizo.Text = "www.mwconsole.example";
			this.lnkTelvizo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTelvizo_LinkClicked);
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(6, 18);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(400, 16);
			this.lblVersion.TabIndex = 4;
			this.lblVersion.Text = "label1";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(107, 51);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(200, 80);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// lblGuid
			// 
			this.lblGuid.Location = new System.Drawing.Point(6, 34);
			this.lblGuid.Name = "lblGuid";
			this.lblGuid.Size = new System.Drawing.Size(400, 16);
			this.lblGuid.TabIndex = 6;
			this.lblGuid.Text = "label1";
			this.lblGuid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(67, 39);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(272, 16);
			this.linkLabel1.TabIndex = 7;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Click here to join DalteTro Console\'s Mailing List";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(67, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(149, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "For more information, Click on ";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.linkLabel1);
			this.panel1.Controls.Add(this.lnkTelvizo);
			this.panel1.Controls.Add(this.lnkReport);
			this.panel1.Controls.Add(this.lblReport);
			this.panel1.Location = new System.Drawing.Point(3, 217);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 60);
			this.panel1.TabIndex = 10;
			// 
			// txtCopyrightThirdParty
			// 
			this.txtCopyrightThirdParty.BackColor = System.Drawing.Color.White;
			this.txtCopyrightThirdParty.Location = new System.Drawing.Point(8, 136);
			this.txtCopyrightThirdParty.Multiline = true;
			this.txtCopyrightThirdParty.Name = "txtCopyrightThirdParty";
			this.txtCopyrightThirdParty.ReadOnly = true;
			this.txtCopyrightThirdParty.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCopyrightThirdParty.Size = new System.Drawing.Size(395, 77);
			this.txtCopyrightThirdParty.TabIndex = 11;
			this.txtCopyrightThirdParty.Text = resources.GetString("txtCopyrightThirdParty.Text");
			// 
			// frmMiscAboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(410, 272);
			this.Controls.Add(this.txtCopyrightThirdParty);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblGuid);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblDesc);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMiscAboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About DalteTro Console";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMiscAboutForm_KeyDown);
			this.Load += new System.EventHandler(this.frmMiscAboutForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void lnkReport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link text is also the mail address, so editing the label changes where mail
			// goes.
			try
			{
				System.Diagnostics.Process.Start("mailto:" + this.lnkReport.Text);
			}
			catch(System.Exception)
			{
				MessageBox.Show("Error opening the link",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void lnkTelvizo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The label text is opened as given, so it must stay a valid address.
			System.Diagnostics.Process.Start(this.lnkTelvizo.Text);
		}

		private void frmMiscAboutForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				// KeyPreview lets the form see Escape before the focused control. Handled stops
				// further processing.
				e.Handled=true;
				Close();
			}
		}

		private void frmMiscAboutForm_Load(object sender, System.EventArgs e)
		{
			System.Reflection.Assembly asm=System.Reflection.Assembly.GetExecutingAssembly();
			
			System.Reflection.AssemblyDescriptionAttribute desc;
			object[] attribs=asm.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), true);
			
			// The assembly must carry an AssemblyDescriptionAttribute. Otherwise attribs is empty
			// and this index throws.
			desc=(System.Reflection.AssemblyDescriptionAttribute)attribs[0];

			this.lblDesc.Text = desc.Description;
			this.lblVersion.Text = "Version: " + asm.GetName().Version.ToString();

			this.lblGuid.Text="Machine ID: " + this.getGUID();
		}

		/// <summary>
		/// Returns the ID stored under the General subkey, creating the key and a new GUID on first
		/// use. Opening it writable needs write access to HKLM. On failure the error is reported
		/// and no stored ID is shown.
		/// </summary>
		private string getGUID()
		{
			Microsoft.Win32.RegistryKey k=null;
			string szGuid="";

			try
			{
				k=Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey + "\\General",true);

				if(k==null)
					k=Microsoft.Win32.Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey + "\\General");


				// A missing value reads as blank. A blank or whitespace-only value is replaced by
				// a fresh GUID.
				szGuid=k.GetValue("szGUID","").ToString();
				if(szGuid.Trim().Length==0)
				{
					//Get Guid
					szGuid=Guid.NewGuid().ToString();
				
					//Save it
					k.SetValue("szGUID",szGuid);
				}
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex,true);
			}
			finally
			{
				// Closed in finally so the handle is released after failures too.
				if(k!=null)
					k.Close();
				k=null;
			}
 
			
			return szGuid;
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://lists.mwconsole.example/cgi-bin/mailman/listinfo/mwcon");
			}
			catch(System.Exception)
			{
				MessageBox.Show("Error opening the link",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
