using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The mail in which the Job Manager sends a report: addresses, subject and text.
	/// </summary>
	public class frmOptionsMessageForm : System.Windows.Forms.Form
	{
		public string To = "";
		public string From = "";
		public string CC = "";
		public string BCC = "";
		public string Subject = "";
		public string Message = "";
		private System.Windows.Forms.TextBox txtTo;
		private System.Windows.Forms.TextBox txtFrom;
		private System.Windows.Forms.TextBox txtCC;
		private System.Windows.Forms.TextBox txtBCC;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public frmOptionsMessageForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.txtTo = new System.Windows.Forms.TextBox();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.txtCC = new System.Windows.Forms.TextBox();
			this.txtBCC = new System.Windows.Forms.TextBox();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			System.Windows.Forms.TextBox[] boxes = { txtTo, txtFrom, txtCC, txtBCC, txtSubject };
			string[] labels = { "To:", "From:", "CC:", "BCC:", "Subject:" };
			for(int i = 0; i < boxes.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.Location = new System.Drawing.Point(12, 15 + i * 28);
				label.Size = new System.Drawing.Size(70, 20);
				label.Text = labels[i];
				boxes[i].Location = new System.Drawing.Point(85, 12 + i * 28);
				boxes[i].Name = "txt" + labels[i].TrimEnd(':');
				boxes[i].Size = new System.Drawing.Size(330, 20);
				this.Controls.Add(label);
				this.Controls.Add(boxes[i]);
			}
			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(12, 155);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(403, 120);
			// 
			// cmdOK
			// 
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(259, 285);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(340, 285);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Text = "Cancel";
			// 
			// frmOptionsMessageForm
			// 
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(427, 320);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptionsMessageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "E-Mail Message";
			this.Load += new System.EventHandler(this.frmOptionsMessageForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void frmOptionsMessageForm_Load(object sender, System.EventArgs e)
		{
			txtTo.Text = To;
			txtFrom.Text = From;
			txtCC.Text = CC;
			txtBCC.Text = BCC;
			txtSubject.Text = Subject;
			txtMessage.Text = Message;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			To = txtTo.Text.Trim();
			From = txtFrom.Text.Trim();
			CC = txtCC.Text.Trim();
			BCC = txtBCC.Text.Trim();
			Subject = txtSubject.Text;
			Message = txtMessage.Text;
		}
	}
}
