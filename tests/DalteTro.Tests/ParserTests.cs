using System;
using System.Collections;
using System.IO;
using BaseClassForReports;
using Xunit;
using Telvizo.DalteTro.Console;
using Telvizo.DalteTro.Console.Parser;

namespace DalteTro.Tests
{
	/// <summary>The parser (008) as the reports use it: a saved report's properties into CUpperIO, parsed records out.</summary>
	public class ParserTests
	{
		private static readonly string Now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

		public ParserTests()
		{
			TestDatabase.Reset();
			TestDatabase.Execute("UPDATE DataSources SET DSN = '" + TestDatabase.Dsn + "'"); // the seeded source of the local tables
		}

		private static int SavedReport(string xml, params string[] semObjects)
		{
			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) VALUES (1, '" + xml + "')");
			int id = Convert.ToInt32(TestDatabase.Scalar("SELECT MAX(ID) FROM SavedReports"));
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (" + id + ", 1)");
			foreach (string name in semObjects)
				TestDatabase.Execute("INSERT INTO reportproperties_has_semobjlib (reportproperties_id, semobjlib_name) VALUES (" + id + ", '" + name + "')");
			return id;
		}

		private static void PixEvent(string host, string time, string tag, string message)
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, SysLogTag, Message) VALUES ('" + host + "', '" + time + "', '" + tag + "', '" + message + "')");
		}

		private static ArrayList Records(int savedReportId)
		{
			CReportProperties properties = new CReportProperties(savedReportId);
			CUpperIO io = new CUpperIO(ref properties);
			ArrayList records = new ArrayList();
			for (Hashtable record = io.GetRecord(); record != null; record = io.GetRecord())
				records.Add(record);
			return records;
		}

		[Fact]
		public void EventsComeOutParsedByTheSeededKeysAndTemplates()
		{
			int report = SavedReport("", "Blocked by Firewall", "WindowsEvents-General");
			PixEvent("fw1", Now, "%PIX-4-106023:", " Deny tcp src outside:192.0.2.7/4711 dst inside:10.0.0.5/80 by access-group outside_in");
			// a PIX line no key of these semantic objects takes
			PixEvent("fw1", Now, "%PIX-6-302013:", " Built outbound TCP connection 17 for outside:192.0.2.9/80 (192.0.2.9/80) to inside:10.0.0.5/1025 (198.51.100.1/1025)");
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, EventLogType, EventSource, EventID, EventUser, Message) VALUES ('dc1', '" + Now + "', 'Security', 'Security', 528, 'bob', 'Successful Logon')");
			TestDatabase.Execute("INSERT INTO SystemEventsProperties (SystemEventID, ParamName, ParamValue) SELECT MAX(ID), 'param0', 'bob' FROM SystemEvents");

			ArrayList records = Records(report);
			Assert.Equal(2, records.Count);
			Hashtable pix = (Hashtable)records[0], windows = (Hashtable)records[1];
			if (windows.ContainsKey("syslogtag")) { pix = windows; windows = (Hashtable)records[0]; }
			Assert.Equal("PIX-4-106023", pix["syslogtag"]);
			Assert.Equal("192.0.2.7", pix["sourceip"]);
			Assert.Equal(80, pix["destport"]);
			Assert.Equal("fw1", pix["fromhost"]);
			Assert.IsType<DateTime>(pix["devicereportedtime"]);
			Assert.Equal(528, Convert.ToInt32(windows["eventid"]));
			Assert.Equal("Security", windows["eventlogtype"]);
			Assert.Equal("bob", windows["param0"]);
		}

		[Fact]
		public void ReportFilterKeepsOnlyRecentEventsOfTheHost()
		{
			string filter = "<SavedFilter><Filter>"
				+ "<Condition0><IsRoot>True</IsRoot><IsLeaf>False</IsLeaf><BranchOperation>0</BranchOperation><ParentNodePath>$</ParentNodePath></Condition0>"
				+ "<Condition1><IsRoot>False</IsRoot><IsLeaf>True</IsLeaf><ColumnName>DeviceReportedTime</ColumnName><TimeFilter>day</TimeFilter><OperatorIndex>2</OperatorIndex><IsValueSet>False</IsValueSet><ParentNodePath>$0$</ParentNodePath><PropertyType>3</PropertyType><Values /></Condition1>"
				+ "<Condition2><IsRoot>False</IsRoot><IsLeaf>True</IsLeaf><ColumnName>FromHost</ColumnName><OperatorIndex>5</OperatorIndex><IsValueSet>True</IsValueSet><ParentNodePath>$0$</ParentNodePath><PropertyType>1</PropertyType><Values><Value0>fw1</Value0></Values></Condition2>"
				+ "</Filter></SavedFilter>";
			int report = SavedReport(filter, "Firewall-Summary");
			PixEvent("fw1", Now, "%PIX-2-106016:", " Deny IP spoof from (10.0.0.1) to 192.0.2.1 on interface outside");
			PixEvent("fw1", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss"), "%PIX-2-106016:", " old");
			PixEvent("fw2", Now, "%PIX-2-106016:", " other host");

			ArrayList records = Records(report);
			Assert.Equal(1, records.Count);
			Assert.Equal("fw1", ((Hashtable)records[0])["fromhost"]);
			Assert.Equal("PIX-2-106016", ((Hashtable)records[0])["syslogtag"]);
		}

		/// <summary>a report plug-in reading its records through the base class</summary>
		class RecordsReport : ReportsBaseClass
		{
			public ArrayList Read() { return ReadRecords(); }
		}

		/// <summary>the records a report gets when the seeded data source 1 is today's text file holding these lines</summary>
		private static ArrayList TextFileRecords(int savedReportId, params string[] lines)
		{
			string dir = Path.Combine(Path.GetTempPath(), "parser-text-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(Path.Combine(dir, "vpn-" + DateTime.Now.ToString("yyyyMMdd") + ".log"), lines);
			TestDatabase.Execute("UPDATE DataSources SET DataSourceType = 0, DataContainer = '" + dir + "/vpn-%Y%m%d.log' WHERE ID = 1");
			RecordsReport report = new RecordsReport();
			report.ReportProperties = new CReportProperties(savedReportId);
			return report.Read();
		}

		[Fact]
		public void TextFileRecordsFailingTheReportFilterAreLeftOut()
		{
			string filter = "<SavedFilter><Filter>"
				+ "<Condition0><IsRoot>True</IsRoot><IsLeaf>False</IsLeaf><BranchOperation>0</BranchOperation><ParentNodePath>$</ParentNodePath></Condition0>"
				+ "<Condition1><IsRoot>False</IsRoot><IsLeaf>True</IsLeaf><ColumnName>Message</ColumnName><OperatorIndex>0</OperatorIndex><IsValueSet>True</IsValueSet><ParentNodePath>$0$</ParentNodePath><PropertyType>1</PropertyType><Values><Value0>alice</Value0></Values></Condition1>"
				+ "</Filter></SavedFilter>";
			int report = SavedReport(filter, "VPN-User-Activity");

			ArrayList records = TextFileRecords(report,
				"SEV=3 AUTH/5 RPT=1 192.0.2.5 Authentication rejected: Reason = User was not found handle = 1, server = (none), user = alice, domain = <not specified>",
				"SEV=3 AUTH/5 RPT=2 192.0.2.6 Authentication rejected: Reason = User was not found handle = 2, server = (none), user = bob, domain = <not specified>");

			Assert.Equal(1, records.Count);
			Assert.Contains("user = alice", (string)((Hashtable)records[0])["message"]);
		}

		[Fact]
		public void TextFileRecordsFailingARequiredTemplateStepAreDropped()
		{
			TestDatabase.Execute("INSERT INTO keylist (name, format_formatname) VALUES ('PIX-Text', 'MonitorWare SystemEvents')");
			TestDatabase.Execute("INSERT INTO keyoperations (keylist_name, property, operationtype, stringval, pos) VALUES ('PIX-Text', 'message', " + (int)OperationTypes.UpTo + ", '%PIX-', 1)");
			TestDatabase.Execute("INSERT INTO templates (keylist_name, property, operationtype, stringval, pos, propertyout, intval, optional) VALUES ('PIX-Text', 'message', " + (int)OperationTypes.Character_Match + ", '%', 1, 'filler', 0, 0)");
			TestDatabase.Execute("INSERT INTO templates (keylist_name, property, operationtype, stringval, pos, propertyout, intval, optional) VALUES ('PIX-Text', 'message', " + (int)OperationTypes.UpTo + ", ':', 2, 'syslogtag', 0, 0)");
			TestDatabase.Execute("INSERT INTO semobjlib_has_keylist (semobjlib_name, keylist_name) VALUES ('Firewall-Summary', 'PIX-Text')");
			int report = SavedReport("", "Firewall-Summary");

			ArrayList records = TextFileRecords(report, "%PIX-4-106023: Deny tcp src outside:192.0.2.7/4711", "%PIX-4-106023 no colon after the tag");

			Assert.Equal(1, records.Count);
			Assert.Equal("PIX-4-106023", ((Hashtable)records[0])["syslogtag"]);
		}

		[Fact]
		public void EachParseOperationTakesWhatFitsAndRejectsWhatDoesNot()
		{
			CTemplate t = new CTemplate();
			string line = "42 192.0.2.7 %PIX-6 Mar  5 14:07:09 2024-03-05T14:07:09.5 05/03/2024 <u>bob</u>a;b rest";
			string match = " %PIX-", delim = "<", element = "u", format = "dd/MM/yyyy", s;
			int pos = 0, i;
			DateTime dt;
			Assert.True(t.ParseInteger(ref pos, ref line, out i)); Assert.Equal(42, i);
			Assert.True(t.ParseIPV4Address(ref pos, ref line, out s)); Assert.Equal("192.0.2.7", s);
			Assert.True(t.ParseCharMatch(ref pos, ref line, ref match));
			Assert.True(t.ParseWord(ref pos, ref line, out s)); Assert.Equal("6", s);
			Assert.True(t.ParseUnixTimestamp(ref pos, ref line, out dt)); Assert.Equal(new DateTime(DateTime.Now.Year, 3, 5, 14, 7, 9), dt);
			Assert.True(t.ParseISODateTime(ref pos, ref line, out dt)); Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9, 500), dt);
			Assert.True(t.ParseDateTimeByFormat(ref pos, ref line, ref format, out dt)); Assert.Equal(new DateTime(2024, 3, 5), dt);
			Assert.True(t.ParseUpTo(ref pos, ref line, ref delim, out s)); Assert.Equal(" ", s);
			Assert.True(t.ParseXMLElement(ref pos, ref line, ref element, out s)); Assert.Equal("bob", s);
			Assert.True(t.ParseCSV(ref pos, ref line, ';', out s)); Assert.Equal("a", s);
			Assert.True(t.ParseRestOfMessage(pos, ref line, out s)); Assert.Equal("b rest", s);

			string bad = "x 300.1.2.3 Mar 32 2024-13-05";
			pos = 0;
			Assert.False(t.ParseInteger(ref pos, ref bad, out i));
			Assert.False(t.ParseCharMatch(ref pos, ref bad, ref match));
			Assert.False(t.ParseUpTo(ref pos, ref bad, ref delim, out s));
			Assert.False(t.ParseXMLElement(ref pos, ref bad, ref element, out s));
			Assert.False(t.ParseUnixTimestamp(ref pos, ref bad, out dt));
			Assert.False(t.ParseISODateTime(ref pos, ref bad, out dt));
			Assert.False(t.ParseDateTimeByFormat(ref pos, ref bad, ref format, out dt));
			Assert.Equal(0, pos);
			pos = 1;
			Assert.False(t.ParseIPV4Address(ref pos, ref bad, out s));
			pos = bad.Length;
			Assert.False(t.ParseWord(ref pos, ref bad, out s));
			Assert.False(t.ParseCSV(ref pos, ref bad, ';', out s));
			Assert.False(t.ParseRestOfMessage(pos, ref bad, out s));
		}
	}
}
