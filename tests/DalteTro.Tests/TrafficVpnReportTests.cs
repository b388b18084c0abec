using System;
using System.Data;
using System.IO;
using System.Reflection;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>
	/// A report plug-in run the way the console runs it: its DLL loaded from out/Reports, its
	/// properties set as frmReportFilterForm sets them, a saved report (data source and semantic
	/// object linked) handed over as ReportProperties, startAlgo; the file it exports read back.
	/// </summary>
	public static class ReportRun
	{
		public static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		public static object Load(string typeName)
		{
			Assembly dll = Assembly.LoadFrom(Path.Combine(TestDatabase.InstallDir, "Reports", typeName + ".dll"));
			return Activator.CreateInstance(dll.GetType(typeName));
		}

		public static void Event(string columns, string values)
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (" + columns + ") VALUES (" + values + ")");
		}

		/// <summary>exports the report as format and returns the file</summary>
		public static string Run(object report, string semObject, ExportFormatType format)
		{
			TestDatabase.Execute("UPDATE DataSources SET DSN = '" + TestDatabase.Dsn + "'");
			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) VALUES (1, '')");
			int id = Convert.ToInt32(TestDatabase.Scalar("SELECT MAX(ID) FROM SavedReports"));
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (" + id + ", 1)");
			TestDatabase.Execute("INSERT INTO reportproperties_has_semobjlib (reportproperties_id, semobjlib_name) VALUES (" + id + ", '" + semObject + "')");
			string dir = Path.Combine(Path.GetTempPath(), "report-run-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Type type = report.GetType();
			object[,] properties = {
				{ "LogFilePath", "" }, { "CurrentDirectory", TestDatabase.InstallDir }, { "LicenseName", "Test" },
				{ "SystemEventsTableName", "SystemEvents" }, { "PropertiesTableName", "SystemEventsProperties" },
				{ "ImageLocation", "Images" }, { "ReportStyle", "default" }, { "OpenReport", false },
				{ "OpenInReportViewer", false }, { "ExportIntoFile", true }, { "ExportIntoFileType", format },
				{ "ConnectionString", TestDatabase.ConnectionString }, { "WhereClause", "" }, { "WhereClauseForHeader", "" },
				{ "UTCOffSet", 0 }, { "IsDatabaseReport", false }, { "ReportProperties", new CReportProperties(id) },
				{ "SavePath", dir } };
			for (int i = 0; i < properties.GetLength(0); i++)
				type.GetProperty((string) properties[i, 0]).SetValue(report, properties[i, 1], null);
			type.GetMethod("startAlgo").Invoke(report, null);
			return (string) type.GetProperty("SavePathForJM").GetValue(report, null);
		}

		/// <summary>the rows of a run exported as .rpt</summary>
		public static DataTable Rows(object report, string semObject, string table)
		{
			ReportDocument rpt = new ReportDocument();
			rpt.Load(Run(report, semObject, ExportFormatType.CrystalReport));
			return rpt.Database.Tables[table].Data;
		}

		public static void ReadXML(object report, string xml)
		{
			report.GetType().GetMethod("readXML").Invoke(report, new object[] { xml });
		}
	}

	public class TrafficVpnReportTests
	{
		public TrafficVpnReportTests()
		{
			TestDatabase.Reset();
		}

		static void Pix(string time, string tag, string message)
		{
			ReportRun.Event("FromHost, DeviceReportedTime, SysLogTag, Message", "'fw1', '" + time + "', '%" + tag + ":', '" + message + "'");
		}

		static void Inbound(int id, string time, int bytes)
		{
			Pix(time, "PIX-6-302013", "Built inbound TCP connection " + id + " for outside:192.0.2.7/443 (192.0.2.7/443) to inside:10.0.0.5/1025 (198.51.100.1/1025)");
			Pix(time, "PIX-6-302014", "Teardown TCP connection " + id + " for outside:192.0.2.7/443 to inside:10.0.0.5/1025 duration 0:00:05 bytes " + bytes + " TCP FINs");
		}

		static void Vpn(string time, string message)
		{
			ReportRun.Event("FromHost, DeviceReportedTime, Message", "'vpn1', '" + time + "', '" + message + "'");
		}

		const string Locked = "SEV=3 AUTH/36 RPT=1 192.0.2.20 Authentication rejected: Reason = Account locked handle = 7, server = Internal, user = carol, domain = <not specified>";
		const string Failed = "SEV=3 AUTH/5 RPT=2 192.0.2.21 Authentication rejected: Reason = User was not found handle = 8, server = Internal, user = dave, domain = <not specified>";
		const string Success = "SEV=4 IKE/52 RPT=3 192.0.2.22 Group [sales] User [erin] User (erin) authenticated.";

		[Fact]
		public void TrafficByPortSumsTheInboundBytesOfEachPort()
		{
			Inbound(1, ReportRun.Today, 3000);
			Inbound(2, ReportRun.Today, 2000);

			DataTable rows = ReportRun.Rows(ReportRun.Load("TrafficByPort"), "Traffic", "trafficbyporttable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("443", rows.Rows[0]["PortNumber"]);
			Assert.Equal("5000", rows.Rows[0]["Bytes"]);
		}

		[Fact]
		public void TrafficByPortCountsNeitherOutboundConnectionsNorOtherDays()
		{
			Inbound(1, ReportRun.Today, 100);
			Inbound(2, DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), 7000);
			Pix(ReportRun.Today, "PIX-6-302013", "Built outbound TCP connection 3 for outside:192.0.2.9/80 (192.0.2.9/80) to inside:10.0.0.5/1026 (198.51.100.1/1026)");
			Pix(ReportRun.Today, "PIX-6-302014", "Teardown TCP connection 3 for outside:192.0.2.9/80 to inside:10.0.0.5/1026 duration 0:00:01 bytes 9000 TCP FINs");

			DataTable rows = ReportRun.Rows(ReportRun.Load("TrafficByPort"), "Traffic", "trafficbyporttable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("100", rows.Rows[0]["Bytes"]);
		}

		[Fact]
		public void VPNLockedAccountsListsTheLockouts()
		{
			Vpn(ReportRun.Today, Locked);
			Vpn(ReportRun.Today, Failed);

			DataTable rows = ReportRun.Rows(ReportRun.Load("VPNLockedAccounts"), "VPN-User-Activity", "VPNLockedAccountTable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("192.0.2.20", rows.Rows[0]["SourceIP"]);
			Assert.Equal("carol", rows.Rows[0]["User"]);
		}

		[Fact]
		public void VPNLogonFailuresListsTheRejectedLogons()
		{
			Vpn(ReportRun.Today, Locked);
			Vpn(ReportRun.Today, Failed);
			Vpn(ReportRun.Today, Success);

			DataTable rows = ReportRun.Rows(ReportRun.Load("VPNLogonFailures"), "VPN-User-Activity", "VPNLogonFailuresTable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("192.0.2.21", rows.Rows[0]["SourceIP"]);
			Assert.Equal("dave", rows.Rows[0]["User"]);
		}

		[Fact]
		public void VPNSuccessfulSessionsListsUserAndGroup()
		{
			Vpn(ReportRun.Today, Failed);
			Vpn(ReportRun.Today, Success);

			DataTable rows = ReportRun.Rows(ReportRun.Load("VPNSuccessfulSessions.VPNSuccessfulSessions"), "VPN-User-Activity", "VPNSuccessfulSessionsTable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("erin", rows.Rows[0]["User"]);
			Assert.Equal("sales", rows.Rows[0]["GroupID"]);
		}

		[Theory]
		[InlineData("user", "bob", "zoe")]
		[InlineData("datetime", "zoe", "bob")]
		public void VPNRowsAreSortedOnTheChosenField(string sortOn, string first, string second)
		{
			Vpn(DateTime.Now.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss"), Failed.Replace("dave", "zoe"));
			Vpn(DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), Failed.Replace("dave", "bob"));
			object report = ReportRun.Load("VPNLogonFailures");
			ReportRun.ReadXML(report, "<AdvancedFilters><SortOn>" + sortOn + "</SortOn></AdvancedFilters>");

			DataTable rows = ReportRun.Rows(report, "VPN-User-Activity", "VPNLogonFailuresTable");

			Assert.Equal(first, rows.Rows[0]["User"]);
			Assert.Equal(second, rows.Rows[1]["User"]);
		}
	}
}
