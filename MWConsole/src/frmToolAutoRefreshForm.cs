using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Sets an event view's automatic refresh: on/off and the interval in seconds.
	/// </summary>
	public class frmToolAutoRefreshForm : System.Windows.Forms.Form
	{
		private CheckBox chkAutoRefresh;
		private Label lblInterval;
		private NumericUpDown nudInterval;
		private Button cmdOK;
		private Button cmdCancel;

		public frmToolAutoRefreshForm()
		{
			InitializeComponent();
		}

		public int RefreshInterval
		{
			get { return (int)nudInterval.Value; }
			set { nudInterval.Value = Math.Max(nudInterval.Minimum, Math.Min(nudInterval.Maximum, value)); }
		}

		public bool AutoRefreshOn
		{
			get { return chkAutoRefresh.Checked; }
			set { chkAutoRefresh.Checked = value; }
		}

		private void InitializeComponent()
		{
			this.chkAutoRefresh = new CheckBox();
			this.lblInterval = new Label();
			this.nudInterval = new NumericUpDown();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			this.chkAutoRefresh.Location = new System.Drawing.Point(12, 12);
			this.chkAutoRefresh.Size = new System.Drawing.Size(260, 20);
			this.chkAutoRefresh.Text = "Refresh the view automatically";
			this.chkAutoRefresh.CheckedChanged += new EventHandler(this.chkAutoRefresh_CheckedChanged);
			this.lblInterval.Location = new System.Drawing.Point(12, 42);
			this.lblInterval.Size = new System.Drawing.Size(150, 20);
			this.lblInterval.Text = "Interval (seconds):";
			this.nudInterval.Location = new System.Drawing.Point(170, 40);
			this.nudInterval.Size = new System.Drawing.Size(80, 20);
			this.nudInterval.Minimum = 5;
			this.nudInterval.Maximum = 86400;
			this.nudInterval.Value = 20;
			this.cmdOK.Location = new System.Drawing.Point(100, 76);
			this.cmdOK.Text = "OK";
			this.cmdOK.DialogResult = DialogResult.OK;
			this.cmdCancel.Location = new System.Drawing.Point(185, 76);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(272, 110);
			this.Controls.AddRange(new Control[] { this.chkAutoRefresh, this.lblInterval, this.nudInterval, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Auto Refresh";
		}

		private void chkAutoRefresh_CheckedChanged(object sender, EventArgs e)
		{
			nudInterval.Enabled = chkAutoRefresh.Checked;
		}
	}
}
