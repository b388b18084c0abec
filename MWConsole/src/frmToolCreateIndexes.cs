using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Creates the indexes that make the event views fast (opened from Tools > Database and from
	/// the views' index prompt): on the events table's FromHost, ReceivedAt and
	/// DeviceReportedTime and on the properties table's SystemEventID. Afterwards it records the
	/// user preference "indexOnFromhost" = "true", which stops the views' index prompt.
	/// </summary>
	public class frmToolCreateIndexes : Form
	{
		private Label lblInfo = new Label();
		private TextBox txtresult = new TextBox();
		private Button cmdCreate = new Button();
		private Button cmdClose = new Button();

		public frmToolCreateIndexes()
		{
			this.lblInfo.Text = "Creates indexes on the " + CMWGlobals.szTableName + " table (FromHost, ReceivedAt, DeviceReportedTime) and on the "
				+ CMWGlobals.szPropertiesTableName + " table (SystemEventID), so that the event views open faster. On a large table this may take a while.";
			this.lblInfo.SetBounds(8, 8, 376, 56);
			this.txtresult.Name = "txtresult";
			this.txtresult.Multiline = true;
			this.txtresult.ReadOnly = true;
			this.txtresult.ScrollBars = ScrollBars.Vertical;
			this.txtresult.SetBounds(8, 68, 376, 120);
			this.cmdCreate.Name = "cmdCreate";
			this.cmdCreate.Text = "&Create";
			this.cmdCreate.SetBounds(228, 196, 75, 23);
			this.cmdCreate.Click += new System.EventHandler(this.cmdCreate_Click);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Text = "C&lose";
			this.cmdClose.SetBounds(309, 196, 75, 23);
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			this.Controls.AddRange(new Control[] { lblInfo, txtresult, cmdCreate, cmdClose });
			this.AcceptButton = this.cmdCreate;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(392, 228);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmToolCreateIndexes";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Create Indexes";
		}

		private void cmdCreate_Click(object sender, System.EventArgs e)
		{
			string[,] indexes = {
				{ CMWGlobals.szTableName, "FromHost" },
				{ CMWGlobals.szTableName, "ReceivedAt" },
				{ CMWGlobals.szTableName, "DeviceReportedTime" },
				{ CMWGlobals.szPropertiesTableName, "SystemEventID" } };
			bool allDone = true;
			Cursor = Cursors.WaitCursor;
			cmdCreate.Enabled = false;
			txtresult.Text = "";
			CDatabaseQuery dbQuery = new CDatabaseQuery(CMWGlobals.ConnectionString);
			for (int i = 0; i < indexes.GetLength(0); i++)
			{
				string name = "IX_" + indexes[i, 0] + "_" + indexes[i, 1];
				try
				{
					dbQuery.executeNonSelectQuery("CREATE INDEX " + name + " ON " + indexes[i, 0] + " (" + indexes[i, 1] + ")");
					txtresult.AppendText(name + ": created\r\n");
				}
				catch (Exception ex)
				{
					// The providers word an existing index differently ("Duplicate key name",
					// "already exists").
					bool exists = ex.Message.IndexOf("uplicate") >= 0 || ex.Message.IndexOf("already") >= 0;
					allDone &= exists;
					txtresult.AppendText(name + ": " + (exists ? "already exists" : ex.Message) + "\r\n");
				}
				txtresult.Refresh();
			}
			if (allDone)
			{
				CUserPrefs pref = (CUserPrefs)CMWGlobals.Preferences["indexOnFromhost"];
				if (pref == null)
				{
					pref = new CUserPrefs();
					pref.IsNew = true;
					pref.Key = "indexOnFromhost";
					CMWGlobals.Preferences.Add(pref.Key, pref);
				}
				else
					pref.IsDirty = true;
				pref.DBValue = "true";
				txtresult.AppendText("Done.\r\n");
			}
			cmdCreate.Enabled = true;
			Cursor = Cursors.Default;
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
