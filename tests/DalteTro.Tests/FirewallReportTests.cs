using System;
using System.IO;
using Xunit;
using CrystalDecisions.Shared;
using Telvizo.DalteTro.Console;

namespace DalteTro.Tests
{
	/// <summary>
	/// The PIX summary reports (001 004 009 011 012) as the console runs them: the DLL from
	/// Reports/, its properties set as frmReportFilterForm sets them, startAlgo over the events of a
	/// saved report, the figures read from the exported text file.
	/// </summary>
	public class FirewallReportTests
	{
		private static readonly DateTime Today = DateTime.Now;

		public FirewallReportTests()
		{
			TestDatabase.Reset();
		}

		private static void Pix(string tag, string message, DateTime time)
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, SysLogTag, Message) VALUES ('fw1', '"
				+ time.ToString("yyyy-MM-dd HH:mm:ss") + "', '%" + tag + ":', ' " + message + "')");
		}

		/// <summary>runs the report for its semantic object as the console does and returns the exported text</summary>
		private static string Run(object report)
		{
			Type type = report.GetType();
			type.GetProperty("GenerateReportType").SetValue(report, 1, null);
			string semObject = ((string[])type.GetProperty("RequiredSemObj").GetValue(report, null))[0];
			return File.ReadAllText(ReportRun.Run(report, semObject, ExportFormatType.Text));
		}

		[Fact]
		public void AccessedWebSitesCountsAccessesPerSiteAndSource()
		{
			Pix("PIX-5-304001", "10.0.0.5 Accessed URL 192.0.2.10:/index.html", Today);
			Pix("PIX-5-304001", "10.0.0.5 Accessed URL 192.0.2.10:/index.html", Today);
			Pix("PIX-5-304001", "10.0.0.6 Accessed URL 192.0.2.10:/index.html", Today);
			Pix("PIX-6-302013", "Built outbound TCP connection 17 for outside:192.0.2.9/80 (192.0.2.9/80) to inside:10.0.0.5/1025 (10.0.0.5/1025)", Today);

			string text = Run(ReportRun.Load("AccessedWebSitesReport.AccessedWebSitesReport"));

			Assert.Contains("192.0.2.10\t/index.html\t10.0.0.5\t2", text);
			Assert.Contains("192.0.2.10\t/index.html\t10.0.0.6\t1", text);
			Assert.DoesNotContain("192.0.2.9", text);
		}

		[Fact]
		public void BlockedPortsListsSourcesWithAtLeastCountAttempts()
		{
			for (int i = 0; i < 3; i++)
				Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.7/4711 dst inside:10.0.0.5/23 by access-group outside_in", Today);
			Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.8/4712 dst inside:10.0.0.5/23 by access-group outside_in", Today);
			Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.9/4713 dst inside:10.0.0.5/80 by access-group outside_in", Today);
			object report = ReportRun.Load("BlockedPortsActivity");
			report.GetType().GetProperty("Count").SetValue(report, 2, null);

			string text = Run(report);

			Assert.Contains("23\t192.0.2.7\t3", text);
			Assert.DoesNotContain("192.0.2.8", text);
			Assert.DoesNotContain("192.0.2.9", text);
		}

		[Fact]
		public void PossibleAttacksCountsTheAttackMessagesOfTheChosenDate()
		{
			Pix("PIX-2-106016", "Deny IP spoof from (10.0.0.1) to 192.0.2.1 on interface outside", Today);
			Pix("PIX-2-106016", "Deny IP spoof from (10.0.0.2) to 192.0.2.1 on interface outside", Today);
			Pix("PIX-1-106021", "Deny TCP reverse path check from 10.0.0.3 to 192.0.2.1 on interface outside", Today.AddDays(-1));
			Pix("PIX-6-302013", "Built outbound TCP connection 18", Today);

			string text = Run(ReportRun.Load("PossibleAttacksReport.PossibleAttacksReport"));

			Assert.Contains("PIX-2-106016\tDeny IP spoof from (IP_addr) to IP_addr on interface int_name\t2", text);
			Assert.DoesNotContain("PIX-1-106021", text);
			Assert.DoesNotContain("PIX-6-302013", text);
		}

		[Fact]
		public void SummaryByMessageTypeCountsEachTagWithItsFirstMessage()
		{
			Pix("PIX-6-302013", "Built outbound TCP connection 17", Today);
			Pix("PIX-6-302013", "Built outbound TCP connection 18", Today);
			Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.7/4711 dst inside:10.0.0.5/23", Today);

			string text = Run(ReportRun.Load("SummaryByMessageType"));

			Assert.Contains("PIX-6-302013\t Built outbound TCP connection 17\t2", text);
			Assert.Contains("PIX-4-106023\t Deny tcp src outside:192.0.2.7/4711 dst inside:10.0.0.5/23\t1", text);
		}

		[Fact]
		public void SummaryBySeverityLevelGroupsMaskedMessagesPerLevel()
		{
			Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.7/4711 dst inside:10.0.0.5/23 by access-group outside_in", Today.AddHours(-1));
			Pix("PIX-4-106023", "Deny tcp src outside:192.0.2.8/4712 dst inside:10.0.0.5/23 by access-group outside_in", Today);
			Pix("PIX-6-302013", "Built outbound TCP connection 17", Today);

			string text = Run(ReportRun.Load("SummaryBySeverityLevel.SummaryBySeverityLevel"));

			Assert.Contains("Warning\tPIX-4-106023\t" + Today.AddHours(-1).ToString() + "\t", text);
			Assert.Contains("outside:xxxx/xxxx dst inside:10.0.0.5/23 by access-group outside_in\t2", text);
			Assert.Contains("Informational\tPIX-6-302013\t", text);
		}

		[Fact]
		public void SummaryBySeverityLevelKeepsTheTopGroupsOfEachLevel()
		{
			Pix("PIX-6-302013", "Built outbound TCP connection 17", Today);
			Pix("PIX-6-302013", "Built outbound TCP connection 18", Today);
			Pix("PIX-6-302015", "Built outbound UDP connection 19", Today);
			object report = ReportRun.Load("SummaryBySeverityLevel.SummaryBySeverityLevel");
			report.GetType().GetProperty("RecordCount").SetValue(report, 1L, null);
			report.GetType().GetProperty("SortAscending").SetValue(report, false, null);

			string text = Run(report);

			Assert.Contains("Informational\tPIX-6-302013\t", text);
			Assert.DoesNotContain("PIX-6-302015", text);
		}
	}
}
