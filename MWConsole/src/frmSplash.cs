using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The window shown while the console starts: product name, version and what it is doing.
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Label lblStatus;

		public frmSplash()
		{
			InitializeComponent();
			lblVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
		}

		private void InitializeComponent()
		{
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.lblStatus = new Label();
			this.lblProduct.Font = new Font("Arial", 20F, FontStyle.Bold);
			this.lblProduct.Location = new Point(16, 24);
			this.lblProduct.Size = new Size(368, 40);
			this.lblProduct.Text = "DalteTro Console";
			this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
			this.lblVersion.Location = new Point(16, 68);
			this.lblVersion.Size = new Size(368, 20);
			this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
			this.lblStatus.BorderStyle = BorderStyle.Fixed3D;
			this.lblStatus.Location = new Point(16, 120);
			this.lblStatus.Size = new Size(368, 22);
			this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.BackColor = Color.White;
			this.ClientSize = new Size(400, 160);
			this.Controls.AddRange(new Control[] { lblProduct, lblVersion, lblStatus });
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "DalteTro Console";
		}

		/// <summary>shows the text at once: the start thread is busy until the main window runs</summary>
		public void SetStatusText(string text)
		{
			lblStatus.Text = text;
			lblStatus.Refresh();
			Application.DoEvents();
		}
	}
}
