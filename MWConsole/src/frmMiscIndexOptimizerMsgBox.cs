using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The index optimizer notice shown when building a view took longer than the set wait time:
	/// offers to create the indexes, or not to ask again.
	/// </summary>
	public class frmMiscIndexOptimizerMsgBox : Form
	{
		private Label lblMessage;
		private CheckBox chkDontAsk;
		private Button cmdCreate;
		private Button cmdClose;

		public frmMiscIndexOptimizerMsgBox()
		{
			this.lblMessage = new Label();
			this.chkDontAsk = new CheckBox();
			this.cmdCreate = new Button();
			this.cmdClose = new Button();
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Size = new System.Drawing.Size(360, 60);
			this.lblMessage.Text = "Building this view took more than " + CMWGlobals.nWaitTimeForOptimizer + " seconds. Indexes on the events table make views much faster. Do you want to create them now?";
			this.chkDontAsk.Location = new System.Drawing.Point(12, 76);
			this.chkDontAsk.Size = new System.Drawing.Size(360, 20);
			this.chkDontAsk.Text = "Don't ask me again";
			this.cmdCreate.Location = new System.Drawing.Point(156, 104);
			this.cmdCreate.Size = new System.Drawing.Size(130, 24);
			this.cmdCreate.Text = "Create Indexes...";
			this.cmdCreate.Click += new EventHandler(this.cmdCreate_Click);
			this.cmdClose.Location = new System.Drawing.Point(292, 104);
			this.cmdClose.Size = new System.Drawing.Size(80, 24);
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(384, 140);
			this.Controls.AddRange(new Control[] { this.lblMessage, this.chkDontAsk, this.cmdCreate, this.cmdClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Text = "Index Optimizer";
			this.Closed += new EventHandler(this.frmMiscIndexOptimizerMsgBox_Closed);
		}

		private void cmdCreate_Click(object sender, EventArgs e)
		{
			this.Close();
			new frmToolCreateIndexes().Show();
		}

		private void cmdClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void frmMiscIndexOptimizerMsgBox_Closed(object sender, EventArgs e)
		{
			if (chkDontAsk.Checked)
			{
				CMWGlobals.isIndexOptimizerRequired = false;
				CMWGlobals.SaveSettings();
			}
		}
	}
}
