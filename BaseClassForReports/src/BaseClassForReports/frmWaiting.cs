using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseClassForReports
{
	/// <summary>
	/// The wait window a report shows while it gathers its data: a status text and a progress
	/// bar that moves one step with each status text (ReportsBaseClass' wait helpers).
	/// </summary>
	public class frmWaiting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar PBStatus;

		public frmWaiting()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.PBStatus = new System.Windows.Forms.ProgressBar();
			this.lblStatus.Location = new System.Drawing.Point(12, 12);
			this.lblStatus.Size = new System.Drawing.Size(336, 20);
			this.lblStatus.Text = "Please wait, the report is being generated...";
			this.PBStatus.Location = new System.Drawing.Point(12, 40);
			this.PBStatus.Size = new System.Drawing.Size(336, 18);
			this.ClientSize = new System.Drawing.Size(360, 72);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.PBStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Generating Report";
		}

		public void InitPBBar(int nMin, int nMax, int nValue)
		{
			PBStatus.Minimum = nMin;
			PBStatus.Maximum = nMax;
			PBStatus.Value = nValue;
		}

		/// <summary>
		/// Shows the text and moves the bar one step; pending paints run at once, as the report
		/// keeps the UI thread busy.
		/// </summary>
		public void SetStatusText(string szText)
		{
			lblStatus.Text = szText;
			if (PBStatus.Value < PBStatus.Maximum)
				PBStatus.Value++;
			Application.DoEvents();
		}
	}
}
