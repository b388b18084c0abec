using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// ICMP lookup (Tools > ICMP lookup): asks the lookup web service (CIcmpElementLookup) for
	/// an ICMP type and code and shows its description, see-also and copyright.
	/// </summary>
	public class frmICMPLookUpForm : Form
	{
		private NumericUpDown nmType = new NumericUpDown();
		private NumericUpDown nmCode = new NumericUpDown();
		private Button cmdLookup = new Button();
		private Button cmdClose = new Button();
		private TextBox txtDescription = new TextBox();
		private TextBox txtSeeAlso = new TextBox();
		private TextBox txtCopyright = new TextBox();

		public frmICMPLookUpForm()
		{
			this.nmType.Name = "nmType";
			this.nmType.Maximum = 255;
			this.nmCode.Name = "nmCode";
			this.nmCode.Maximum = 255;
			addRow("ICMP type", nmType, 8, 20);
			addRow("ICMP code", nmCode, 32, 20);
			this.cmdLookup.Name = "cmdLookup";
			this.cmdLookup.Text = "&Lookup";
			this.cmdLookup.SetBounds(240, 8, 75, 23);
			this.cmdLookup.Click += new System.EventHandler(this.cmdLookup_Click);
			this.cmdClose.Text = "&Close";
			this.cmdClose.DialogResult = DialogResult.Cancel;
			this.cmdClose.SetBounds(320, 8, 75, 23);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Multiline = true;
			addRow("Description", txtDescription, 64, 72);
			this.txtSeeAlso.Name = "txtSeeAlso";
			addRow("See also", txtSeeAlso, 144, 20);
			addRow("Copyright", txtCopyright, 168, 20);
			this.Controls.Add(this.cmdLookup);
			this.Controls.Add(this.cmdClose);
			this.AcceptButton = this.cmdLookup;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(404, 198);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "frmICMPLookUpForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "ICMP Lookup";
		}

		private void addRow(string caption, Control input, int y, int height)
		{
			Label lbl = new Label();
			lbl.Text = caption;
			lbl.SetBounds(8, y + 2, 80, 16);
			input.SetBounds(88, y, input is NumericUpDown ? 120 : 308, height);
			if (input is TextBox)
				((TextBox)input).ReadOnly = true;
			this.Controls.Add(lbl);
			this.Controls.Add(input);
		}

		private void cmdLookup_Click(object sender, System.EventArgs e)
		{
			string description = "", seeAlso = "", copyright = "";
			Cursor = Cursors.WaitCursor;
			try
			{
				int found = new CIcmpElementLookup().LookupElement("ICMP", nmType.Value.ToString(), nmCode.Value.ToString(),
					ref description, ref seeAlso, ref copyright);
				txtDescription.Text = found > 0 ? description : "No description found for ICMP type " + nmType.Value + ", code " + nmCode.Value + ".";
				txtSeeAlso.Text = seeAlso;
				txtCopyright.Text = copyright;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The ICMP lookup service could not be reached: " + ex.Message, "ICMP Lookup",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
	}
}
