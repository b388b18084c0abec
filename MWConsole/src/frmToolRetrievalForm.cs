using System;
using System.Collections;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Puts back the events of a backup file that the backup tool wrote (CDatabaseCompressor:
	/// root DbRecords, NoOfRecords, one Event element per record holding its columns under the
	/// backup's names plus a systemeventsproperties element with the event's properties) into
	/// the events table and the properties table.
	/// </summary>
	public class frmToolRetrievalForm : Form
	{
		/// <summary>The backup's element names and the events table's columns they came from.</summary>
		private static readonly string[,] columns = {
			{ "CustomerID", "CustomerID" }, { "syslogfacility", "Facility" }, { "syslogpriority", "Priority" },
			{ "severity", "NTSeverity" }, { "importance", "Importance" }, { "category", "EventCategory" },
			{ "systemId", "SystemID" }, { "id", "EventID" }, { "maxAvailable", "MaxAvailable" },
			{ "currusage", "CurrUsage" }, { "minusage", "MinUsage" }, { "maxusage", "MaxUsage" },
			{ "iut", "InfoUnitID" }, { "checksum", "Checksum" }, { "timegenerated", "ReceivedAt" },
			{ "timereported", "DeviceReportedTime" }, { "msg", "Message" }, { "sourceproc", "EventSource" },
			{ "User", "EventUser" }, { "bdata", "EventBinaryData" }, { "syslogtag", "SysLogTag" },
			{ "NTEventLogType", "EventLogType" }, { "genericfilename", "GenericFileName" }, { "source", "FromHost" } };

		private Label lblFileName = new Label();
		private TextBox txtFileName = new TextBox();
		private Button cmdBrowse = new Button();
		private Button cmdRetrieve = new Button();
		private Button cmdCancel = new Button();
		private Label lblMessages = new Label();
		private ProgressBar progressBar1 = new ProgressBar();
		private OpenFileDialog openFileDialog1 = new OpenFileDialog();
		private bool continueRetrieval;

		public frmToolRetrievalForm()
		{
			this.lblFileName.Text = "Backup file";
			this.lblFileName.SetBounds(16, 18, 72, 17);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.SetBounds(88, 16, 184, 23);
			this.cmdBrowse.Text = "Browse...";
			this.cmdBrowse.SetBounds(280, 15, 64, 23);
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			this.cmdRetrieve.Name = "cmdRetrieve";
			this.cmdRetrieve.Text = "&Retrieve";
			this.cmdRetrieve.SetBounds(192, 56, 75, 23);
			this.cmdRetrieve.Click += new System.EventHandler(this.cmdRetrieve_Click);
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.SetBounds(272, 56, 75, 23);
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			this.lblMessages.SetBounds(0, 92, 352, 23);
			this.progressBar1.Dock = DockStyle.Bottom;
			this.progressBar1.Visible = false;
			this.openFileDialog1.Filter = "Backup files (*.xml)|*.xml|All files (*.*)|*.*";
			this.Controls.AddRange(new Control[] { lblFileName, txtFileName, cmdBrowse, cmdRetrieve, cmdCancel, lblMessages, progressBar1 });
			this.AcceptButton = this.cmdRetrieve;
			this.ClientSize = new System.Drawing.Size(354, 140);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "frmToolRetrievalForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Retrieval Tool";
		}

		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				txtFileName.Text = openFileDialog1.FileName;
		}

		/// <summary>Stops a running retrieval after the current record, otherwise closes.</summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			if (continueRetrieval)
				continueRetrieval = false;
			else
				Close();
		}

		private void cmdRetrieve_Click(object sender, System.EventArgs e)
		{
			if (!System.IO.File.Exists(txtFileName.Text))
			{
				MessageBox.Show(this, "Please choose an existing backup file.", "Retrieval Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Cursor = Cursors.WaitCursor;
			cmdRetrieve.Enabled = false;
			try
			{
				int count = retrieve(txtFileName.Text);
				MessageBox.Show(this, count + " records were retrieved" + (continueRetrieval ? "." : " before the retrieval was cancelled."),
					"Retrieval Tool", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				continueRetrieval = false;
				progressBar1.Visible = false;
				lblMessages.Text = "";
				cmdRetrieve.Enabled = true;
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Inserts every event of the backup file (and its properties, under the event's new ID);
		/// returns the number of events inserted.
		/// </summary>
		public int retrieve(string fileName)
		{
			int count = 0;
			continueRetrieval = true;
			XmlTextReader reader = new XmlTextReader(fileName);
			reader.XmlResolver = null;
			OdbcConnection cn = new OdbcConnection(CMWGlobals.ConnectionString);
			try
			{
				cn.Open();
				progressBar1.Value = 0;
				progressBar1.Visible = true;
				reader.Read();
				while (continueRetrieval && !reader.EOF)
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == "NoOfRecords")
						progressBar1.Maximum = Math.Max(1, int.Parse(reader.ReadElementString()));
					else if (reader.NodeType == XmlNodeType.Element && reader.Name == "Event")
					{
						XmlDocument ev = new XmlDocument();
						ev.Load(reader.ReadSubtree());
						reader.Read();
						insertEvent(cn, ev.DocumentElement);
						count++;
						if (progressBar1.Value < progressBar1.Maximum)
							progressBar1.Value++;
						lblMessages.Text = count + " records have been retrieved so far";
						Application.DoEvents();
					}
					else
						reader.Read();
				}
			}
			finally
			{
				reader.Close();
				cn.Close();
			}
			return count;
		}

		private void insertEvent(OdbcConnection cn, XmlElement ev)
		{
			OdbcCommand cmd = new OdbcCommand("", cn);
			string names = "", marks = "";
			for (int i = 0; i < columns.GetLength(0); i++)
			{
				XmlNode node = ev[columns[i, 0]];
				if (node == null)
					continue;
				names += (names.Length > 0 ? ", " : "") + columns[i, 1];
				marks += (marks.Length > 0 ? ", " : "") + "?";
				// The backup wrote the dates as the reader's DateTime.ToString().
				if (columns[i, 1] == "ReceivedAt" || columns[i, 1] == "DeviceReportedTime")
					cmd.Parameters.AddWithValue(columns[i, 1], DateTime.Parse(node.InnerText));
				else
					cmd.Parameters.AddWithValue(columns[i, 1], node.InnerText);
			}
			cmd.CommandText = "insert into " + CMWGlobals.szTableName + " (" + names + ") values (" + marks + ")";
			cmd.ExecuteNonQuery();

			XmlNode properties = ev["systemeventsproperties"];
			if (properties == null || properties.ChildNodes.Count == 0)
				return;
			cmd = new OdbcCommand("select max(ID) from " + CMWGlobals.szTableName, cn);
			int id = Convert.ToInt32(cmd.ExecuteScalar());
			cmd.CommandText = "insert into " + CMWGlobals.szPropertiesTableName + " (SystemEventID, ParamName, ParamValue) values (?, ?, ?)";
			foreach (XmlNode property in properties.ChildNodes)
			{
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("SystemEventID", id);
				cmd.Parameters.AddWithValue("ParamName", property.Name);
				cmd.Parameters.AddWithValue("ParamValue", property.InnerText);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
