using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>The Tools: delete, back up and restore records, indexes, settings export/import, network tools, ICMP lookup.</summary>
	public class ToolsTests
	{
		public ToolsTests()
		{
			TestDatabase.Reset();
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.User = "";
			CMWGlobals.Pass = "";
			CMWGlobals.BuildConnectionString();
			CMWGlobals.GetDatabaseProvider(null);
			CMWGlobals.TimeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CMWGlobals.TimeZones.getAllTimeZone();
			CUser user = new CUser();
			user.UserIDText = "admin";
			user.TimeZone = 1; // UTC
			CMWGlobals.CurrentUser = user;
		}

		private static void AddEvent(string message, int daysAgo, string property)
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (ReceivedAt, DeviceReportedTime, FromHost, Message, Priority, SysLogTag) VALUES ('"
				+ DateTime.UtcNow.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss") + "', NOW(), 'host1', '" + message + "', 5, 'tag:')");
			if (property != null)
				TestDatabase.Execute("INSERT INTO SystemEventsProperties (SystemEventID, ParamName, ParamValue) SELECT MAX(ID), 'srcport', '"
					+ property + "' FROM SystemEvents");
		}

		/// <summary>Every event (but its ID) with its properties, one line each, in message order.</summary>
		private static string Events()
		{
			return Rows("SELECT CONCAT_WS('|', e.ReceivedAt, e.DeviceReportedTime, e.FromHost, e.Message, e.Priority, e.SysLogTag, p.ParamName, p.ParamValue) "
				+ "FROM SystemEvents e LEFT JOIN SystemEventsProperties p ON p.SystemEventID = e.ID ORDER BY e.Message");
		}

		private static string Rows(string sql)
		{
			string rows = "";
			using (System.Data.Odbc.OdbcConnection cn = new System.Data.Odbc.OdbcConnection(TestDatabase.ConnectionString))
			{
				cn.Open();
				using (System.Data.Odbc.OdbcDataReader r = new System.Data.Odbc.OdbcCommand(sql, cn).ExecuteReader())
					while (r.Read())
						rows += r.GetValue(0) + "\n";
			}
			return rows;
		}

		private static void WaitFor(Func<bool> done)
		{
			for (DateTime end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
		}

		/// <summary>The unattended run the idle timer starts (cStartup.BackGroundTasks).</summary>
		private static void RunUnattendedDelete(int days, string basis)
		{
			frmToolDeleteForm form = new frmToolDeleteForm();
			form.bUnAttendend = true;
			form.nDaysToDelete = days;
			form.szBasisIdleAutoDelete = basis;
			System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
			watchdog.Interval = 20000;
			watchdog.Tick += delegate { form.Close(); };
			watchdog.Start();
			form.ShowDialog();
			watchdog.Stop();
		}

		[Fact]
		public void TheUnattendedDeleteRemovesTheEventsOlderThanTheDaysAndKeepsTheNewer()
		{
			AddEvent("old", 100, null);
			AddEvent("new", 10, null);
			RunUnattendedDelete(30, "ReceivedAt");
			Assert.Equal("new\n", Rows("SELECT Message FROM SystemEvents"));
		}

		[Fact]
		public void LaterIdleEventsLeaveTheIdleDeadlineWhereTheFirstSetIt()
		{
			CStaticHelpers.ReportsPath = Path.Combine(TestDatabase.InstallDir, "Reports") + "/";
			CMWGlobals.myMainForm = new frmMainForm();
			CMWGlobals.myMainForm.bActiveForm = true;
			CMWGlobals.Initialized = true;
			CMWGlobals.nWaitTimeForAutoDelete = 10;
			CMWGlobals.nIdleStart = 0;
			CStartup.ApplicationIdle(null, EventArgs.Empty);
			long deadline = CMWGlobals.nIdleStart;
			Thread.Sleep(1100);
			CStartup.ApplicationIdle(null, EventArgs.Empty); // e.g. after a tick of the service-state timer
			long after = CMWGlobals.nIdleStart;
			CMWGlobals.Initialized = false;
			CMWGlobals.myMainForm = null;

			Assert.True(deadline > 0);
			Assert.Equal(deadline, after);
		}

		[Fact]
		public void AnUnknownBasisDeletesNothing()
		{
			AddEvent("old", 100, null);
			RunUnattendedDelete(30, "1=1 OR ReceivedAt");
			Assert.Equal("old\n", Rows("SELECT Message FROM SystemEvents"));
		}

		[Fact]
		public void ABackupRestoredGivesBackTheSameRows()
		{
			AddEvent("old1", 100, "1234");
			AddEvent("old2", 90, null);
			AddEvent("new", 10, "80");
			string before = Events();
			string dir = Path.Combine(Path.GetTempPath(), "daltetro-tools-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// as the delete form runs it with "Backup" ticked: back up, then delete
			string where = "ReceivedAt < " + CMWGlobals.ModifyString(DateTime.UtcNow.AddDays(-30));
			CDatabaseCompressor compressor = new CDatabaseCompressor(CMWGlobals.ConnectionString, where, false, Path.Combine(dir, "Backup"),
				true, new ProgressBar(), 2, new Button(), new Label(), false);
			compressor.startCompression();
			Assert.Equal("new", Rows("SELECT Message FROM SystemEvents").Trim());
			Assert.Equal("80", Rows("SELECT ParamValue FROM SystemEventsProperties").Trim());

			Assert.Equal(2, new frmToolRetrievalForm().retrieve(compressor.PathWithFileName));
			Assert.Equal(before, Events());
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ABackupCancelledBeforeItsEndDeletesNothing()
		{
			AddEvent("old1", 100, "1234");
			AddEvent("old2", 90, null);
			string before = Events();
			string file = Path.Combine(Path.GetTempPath(), "daltetro-cancelled-" + Guid.NewGuid().ToString("N"));
			string where = "ReceivedAt < " + CMWGlobals.ModifyString(DateTime.UtcNow.AddDays(-30));
			Label messages = new Label();
			CDatabaseCompressor compressor = new CDatabaseCompressor(CMWGlobals.ConnectionString, where, false, file,
				true, new ProgressBar(), 2, new Button(), messages, false);
			// the user presses Cancel while the backup runs
			messages.TextChanged += delegate { if (messages.Text.StartsWith("Backup")) compressor.ContinueBackup = false; };
			compressor.startCompression();
			File.Delete(file);
			Assert.Equal(before, Events());
		}

		[Fact]
		public void CreateIndexesMakesTheIndexesAndRecordsThePreferenceAlsoWhenTheyExist()
		{
			CMWGlobals.Preferences.Clear();
			for (int run = 0; run < 2; run++)
			{
				frmToolCreateIndexes form = new frmToolCreateIndexes();
				form.Show();
				((Button)form.Controls["cmdCreate"]).PerformClick();
				form.Close();
				Assert.Equal("true", ((CUserPrefs)CMWGlobals.Preferences["indexOnFromhost"]).DBValue);
			}
			string indexed = Rows("SELECT Column_name FROM information_schema.statistics WHERE table_schema = DATABASE() AND table_name IN ('SystemEvents', 'SystemEventsProperties') ORDER BY Column_name");
			Assert.Equal("DeviceReportedTime\nFromHost\nID\nID\nReceivedAt\nSystemEventID\n", indexed);
		}

		[Fact]
		public void SettingsExportedAndImportedRoundTrip()
		{
			TestDatabase.Execute("INSERT INTO Users (UserIDText, Password, DisplayName, UserType, HomeTZ, PrefCulture) VALUES ('admin', 'secret', 'O''Brien', 1, 3, 'de-DE')");
			TestDatabase.Execute("INSERT INTO Userprefs (UserLogin, Name, PropValue) VALUES ('admin', 'indexOnFromhost', 'true')");
			TestDatabase.Execute("INSERT INTO JMSettings (Name, PropValue) VALUES ('SMTPServer', 'localhost')");
			TestDatabase.Execute("INSERT INTO SavedTemplates (XML) VALUES ('<Template/>')");
			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) SELECT MAX(RTID), '<Report/>' FROM SavedTemplates");
			string query = "SELECT CONCAT_WS('|', UserIDText, Password, DisplayName, UserType, HomeTZ, PrefCulture) FROM Users UNION ALL SELECT CONCAT_WS('|', UserLogin, Name, PropValue) FROM Userprefs "
				+ "UNION ALL SELECT CONCAT_WS('|', Url, Title, Description) FROM WebSearch UNION ALL SELECT CONCAT_WS('|', ProfileName, ProfileDescription) FROM JMProfiles "
				+ "UNION ALL SELECT CONCAT_WS('|', Name, PropValue) FROM JMSettings UNION ALL SELECT CONCAT_WS('|', t.XML, r.XML) FROM SavedTemplates t JOIN SavedReports r ON r.RTID = t.RTID";
			string before = Rows(query);

			CDatabaseSettings settings = new CDatabaseSettings();
			settings.BackupJMRelated = settings.BackupReportsRelated = settings.BackupUserprefs = settings.BackupUsers = settings.BackupWebSearch = true;
			settings.ConnectionString = CMWGlobals.ConnectionString;
			settings.SaveLocation = Path.GetTempPath();
			settings.FileName = "daltetro-settings-" + Guid.NewGuid().ToString("N");
			settings.save();
			foreach (string table in new string[] { "Users", "Userprefs", "WebSearch", "JMProfiles", "JMSettings", "SavedReports", "SavedTemplates" })
				TestDatabase.Execute("DELETE FROM " + table);

			// the import form hands the chosen file's full path over as FileName
			settings.FileName = Path.Combine(Path.GetTempPath(), settings.FileName + ".xml");
			settings.restore();
			Assert.Equal(before, Rows(query));
			File.Delete(settings.FileName);
		}

		[Fact]
		public void PingingTheLoopbackGetsAReplyForEachPing()
		{
			frmNetPing form = new frmNetPing();
			form.Show();
			((NumericUpDown)form.Controls["nmCount"]).Value = 2;
			((Button)form.Controls["cmdPing"]).PerformClick();
			WaitFor(() => form.Controls["txtresult"].Text.Contains("Packets"));
			string result = form.Controls["txtresult"].Text;
			form.Close();
			Assert.Contains("Reply from 127.0.0.1", result);
			Assert.Contains("Sent = 2, Received = 2, Lost = 0", result);
		}

		[Fact]
		public void APortScanFindsTheOneListeningPort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			frmNetPortScanner form = new frmNetPortScanner();
			form.Show();
			((NumericUpDown)form.Controls["nmFromPort"]).Value = port - 2;
			((NumericUpDown)form.Controls["nmToPort"]).Value = port + 2;
			((Button)form.Controls["cmdScan"]).PerformClick();
			WaitFor(() => form.Controls["txtresult"].Text.Contains("Scan complete"));
			string result = form.Controls["txtresult"].Text;
			form.Close();
			listener.Stop();
			Assert.Contains("Port " + port + " is open", result);
			Assert.Contains("Scan complete: 1 open port(s) of 5 scanned.", result);
		}

		[Fact]
		public void TheIcmpLookupClientGetsTypeAndCodeFromTheService()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			IcmpElementLookup.CIcmpElementLookupServer.Listen(port);
			CIcmpElementLookup client = new CIcmpElementLookup();
			client.Url = "http://localhost:" + port + "/dictlookup/CIcmpElementLookup.asmx";
			string description = "", seeAlso = "", copyright = "";
			Assert.Equal(1, client.LookupElement("ICMP", "3", "3", ref description, ref seeAlso, ref copyright));
			Assert.Contains("Port Unreachable", description);
			Assert.Equal("RFC 792", seeAlso);
			Assert.Equal(0, client.LookupElement("ICMP", "3", "99", ref description, ref seeAlso, ref copyright));
			Assert.Equal("", description);
		}
	}
}
