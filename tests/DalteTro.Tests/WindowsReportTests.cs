using System;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>The Windows event reports (006, 013, 015), run as the console runs them (ReportRun).</summary>
	public class WindowsReportTests
	{
		public WindowsReportTests()
		{
			TestDatabase.Reset();
		}

		static void Windows(string time, string log, string source, int eventId, string user, string message, params string[] param)
		{
			ReportRun.Event("FromHost, DeviceReportedTime, EventLogType, EventSource, EventID, EventUser, NTSeverity, Message",
				"'dc1', '" + time + "', '" + log + "', '" + source + "', " + eventId + ", '" + user + "', 8, '" + message + "'");
			for (int i = 0; i < param.Length; i++)
				TestDatabase.Execute("INSERT INTO SystemEventsProperties (SystemEventID, ParamName, ParamValue) SELECT MAX(ID), 'param" + i + "', '" + param[i] + "' FROM SystemEvents");
		}

		static string Ago(int hours)
		{
			return DateTime.Now.AddHours(-hours).ToString("yyyy-MM-dd HH:mm:ss");
		}

		[Fact]
		public void LogOnLogOffListsTheLogonsWithTheirParameters()
		{
			Windows(Ago(2), "Security", "Security", 528, "CORP\\\\bob", "Successful Logon", "bob", "CORP", "(0x0,0x3E7)", "2");
			Windows(Ago(1), "Security", "Security", 538, "CORP\\\\bob", "User Logoff", "bob", "CORP", "(0x0,0x3E7)", "2");

			DataTable rows = ReportRun.Rows(ReportRun.Load("LogOnLogOff"), "WindowsEvents-General", "LogOnLogOffReportTable");

			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal(new object[] { "dc1", "CORP\\bob", "bob", "CORP", "(0x0,0x3E7)", "2", "Log on (528)" },
				new object[] { rows.Rows[0]["Machine"], rows.Rows[0]["User"], rows.Rows[0]["UserName"], rows.Rows[0]["Domain"],
					rows.Rows[0]["LogonID"], rows.Rows[0]["LogonType"], rows.Rows[0]["LogonLogoff"] });
		}

		[Fact]
		public void LogOnLogOffSortsOnTheChosenFieldAndOrder()
		{
			Windows(Ago(3), "Security", "Security", 528, "bob", "Successful Logon");
			Windows(Ago(2), "Security", "Security", 538, "zoe", "User Logoff");
			Windows(Ago(1), "Security", "Security", 528, "bob", "Successful Logon");
			object report = ReportRun.Load("LogOnLogOff");
			// both kinds, descending, on user then time
			ReportRun.ReadXML(report, "<AdvancedFilters><LogOnLogOffValue>0</LogOnLogOffValue><SortOrder>2</SortOrder><SortField>4</SortField></AdvancedFilters>");

			DataTable rows = ReportRun.Rows(report, "WindowsEvents-General", "LogOnLogOffReportTable");

			Assert.Equal(new[] { "zoe", "bob", "bob" }, new[] { rows.Rows[0]["User"], rows.Rows[1]["User"], rows.Rows[2]["User"] });
			Assert.True((DateTime) rows.Rows[1]["DateTime"] > (DateTime) rows.Rows[2]["DateTime"]);
		}

		[Fact]
		public void SystemStatusGroupsEventsWithTheirNormalisedMessage()
		{
			Windows(Ago(2), "Application", "ESE", 1221, "", "DB has left 40 megabytes of free space");
			Windows(Ago(1), "Application", "ESE", 1221, "", "DB has left 12 megabytes of free space");
			Windows(Ago(1), "System", "Service Control Manager", 7036, "", "The Spooler service entered the running state.");
			Windows(Ago(2), "Application", "MSExchangeIS", 9533, "", "Backup for administration on DC01 indicates 50 days since last full backup.");
			Windows(Ago(1), "Application", "MSExchangeIS", 9533, "", "Backup for administration on DC01 indicates 3 days since last full backup.");

			string text = File.ReadAllText(ReportRun.Run(ReportRun.Load("SystemStatus"), "WindowsEvents-General", ExportFormatType.Text));

			// FromHost, EventLogType, EventSource, Message, ID, MaxID, EventID, GroupCount
			Assert.Contains("dc1\tApplication\tESE\tDB  of free space\t0\t0\t1221\t2\t", text);
			Assert.Contains("dc1\tApplication\tMSExchangeIS\tBackup for administration on DC01  since last full backup.\t1\t1\t9533\t2\t", text);
			Assert.Contains("dc1\tSystem\tService Control Manager\tThe Spooler service entered the running state.\t2\t2\t7036\t1\t", text);
		}

		[Fact]
		public void SystemStatusListsTheMostFrequentDetailsUpToTheLimit()
		{
			Windows(Ago(3), "System", "Srv", 7036, "", "rare message");
			Windows(Ago(2), "System", "Srv", 7036, "", "frequent message");
			Windows(Ago(1), "System", "Srv", 7036, "", "frequent message");
			object report = ReportRun.Load("SystemStatus");
			ReportRun.ReadXML(report, "<AdvancedFilters><Top>0</Top><DetailLimit>1</DetailLimit><RemoveMicrosoftLinks>True</RemoveMicrosoftLinks><RemoveLogonId>True</RemoveLogonId><RemoveLegacy>True</RemoveLegacy><RemoveId9533>True</RemoveId9533><RemoveId1221>True</RemoveId1221><RemoveId2028>True</RemoveId2028><RemoveId10>True</RemoveId10><RemoveId14079>True</RemoveId14079><RemoveESEEvents>True</RemoveESEEvents></AdvancedFilters>");
			report.GetType().GetProperty("GenerateReportType").SetValue(report, 0, null);

			string html = File.ReadAllText(ReportRun.Run(report, "WindowsEvents-General", ExportFormatType.HTML40));

			Assert.Contains("Details limited to <B>1</B>", html);
			Assert.Contains("frequent message", html);
			Assert.DoesNotContain("rare message", html);
		}

		[Fact]
		public void UserActivitiesListsTheSecurityEventsNewestFirst()
		{
			Windows(Ago(2), "Security", "Security", 528, "bob", "Successful Logon");
			Windows(Ago(1), "Security", "Security", 538, "bob", "User Logoff");
			Windows(Ago(1), "System", "Srv", 7036, "", "The Spooler service entered the running state.");

			DataTable rows = ReportRun.Rows(ReportRun.Load("UserActivities.UserActivities"), "WindowsEvents-General", "UserActivitiesTable");

			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal(538, Convert.ToInt32(rows.Rows[0]["EventID"]));
			Assert.Equal("bob", rows.Rows[0]["User"]);
			Assert.Equal(528, Convert.ToInt32(rows.Rows[1]["EventID"]));
		}
	}
}
