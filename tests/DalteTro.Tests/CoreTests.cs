using System;
using System.Collections;
using Xunit;
using Telvizo.DalteTro.Console;

namespace DalteTro.Tests
{
	/// <summary>ConCore's own classes as the console, the Job Manager and the parser use them.</summary>
	public class CoreTests
	{
		public CoreTests()
		{
			TestDatabase.Reset();
		}

		[Fact]
		public void JobManagerSettingsAreWrittenAndReadBack()
		{
			CJMSettings settings = new CJMSettings();
			settings.Add("-report1-format", "file");
			settings.Add("-report1-fileLocation", @"C:\out\it's");
			settings.write();
			settings.Add("-report1-format", "email");
			settings.write();

			CJMSettings read = new CJMSettings();
			read.read();
			Assert.Equal("email", ((CUserPrefs)read["-report1-format"]).DBValue.ToString());
			Assert.Equal(@"C:\out\it's", ((CUserPrefs)read["-report1-fileLocation"]).DBValue.ToString());
		}

		[Fact]
		public void DataSourceIsSavedLoadedAndDeleted()
		{
			CDataSource ds = new CDataSource("local events", (int)DataSourceTypes.MySQL, TestDatabase.Dsn, "", "", "SystemEvents", "SystemEventsProperties");
			Assert.True(ds.ValidateAll());
			Assert.True(ds.SaveDataSource());
			Assert.True(ds.ID > 0);

			CDataSource loaded = new CDataSource();
			Assert.True(loaded.LoadDataSourceByName("local events"));
			Assert.Equal("SystemEventsProperties", loaded.DetailPropertyTable);
			Assert.True(loaded.Delete());
			Assert.False(new CDataSource().LoadDataSourceByName("local events"));
			Assert.False(new CDataSource("", "x.log").ValidateDataSourceName());
		}

		[Fact]
		public void GlobalSettingsRoundTripThroughTheRegistry()
		{
			CGlobalSettings.DebugFile = "/tmp/dalte-debug.log";
			CGlobalSettings.DebugLogErrors = true;
			CGlobalSettings.Save();
			CGlobalSettings.DebugFile = "";
			CGlobalSettings.DebugLogErrors = false;
			CGlobalSettings.Load();
			Assert.Equal("/tmp/dalte-debug.log", CGlobalSettings.DebugFile);
			Assert.True(CGlobalSettings.DebugLogErrors);
			Assert.Equal(TestDatabase.Dsn, CGlobalSettings.DatabaseDSN);
		}

		// A saved report's Filter: host1 AND (priority > 3 OR NOT message contains "debug").
		private static readonly string SavedFilter = "<SavedFilter><Filter>"
			+ "<Condition0><IsRoot>True</IsRoot><ParentNodePath>Filter Conditions$ </ParentNodePath><IsLeaf>False</IsLeaf><BranchOperation>0</BranchOperation></Condition0>"
			+ Leaf(1, "Filter Conditions$ $a", "FromHost", 5, 1, "host1")
			+ "<Condition2><IsRoot>False</IsRoot><ParentNodePath>Filter Conditions$ $b</ParentNodePath><IsLeaf>False</IsLeaf><BranchOperation>1</BranchOperation></Condition2>"
			+ Leaf(3, "Filter Conditions$ $b$c", "Priority", 2, 0, "3")
			+ "<Condition4><IsRoot>False</IsRoot><ParentNodePath>Filter Conditions$ $b$d</ParentNodePath><IsLeaf>False</IsLeaf><BranchOperation>2</BranchOperation></Condition4>"
			+ Leaf(5, "Filter Conditions$ $b$d$e", "Message", 0, 1, "debug")
			+ "</Filter></SavedFilter>";

		private static string Leaf(int i, string path, string column, int op, int type, string value)
		{
			return "<Condition" + i + "><IsRoot>False</IsRoot><ParentNodePath>" + path + "</ParentNodePath><IsLeaf>True</IsLeaf>"
				+ "<ColumnName>" + column + "</ColumnName><OperatorIndex>" + op + "</OperatorIndex><IsValueSet>True</IsValueSet>"
				+ "<PropertyType>" + type + "</PropertyType><Values><Value0>" + value + "</Value0></Values></Condition" + i + ">";
		}

		[Fact]
		public void SavedReportFilterBecomesSqlAndChecksRecords()
		{
			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) VALUES (1, '" + SavedFilter + "')");
			int id = Convert.ToInt32(TestDatabase.Scalar("SELECT MAX(ID) FROM SavedReports"));
			CReportProperties props = new CReportProperties(id);
			CDBLayer db = CDBHelperObject.CreateDBObject((int)DataSourceTypes.MySQL, TestDatabase.Dsn, "", "");

			Assert.Equal("(fromhost='host1') AND ((priority>3) OR (NOT ((message LIKE '%debug%'))))",
				props.RecordFilter.CreateSQLofThisFilter(ref db));
			Assert.Equal(EVALSUM.TRUE, props.RecordFilter.ApplayFilters(Record("host1", "1", "all fine")));
			Assert.Equal(EVALSUM.FALSE, props.RecordFilter.ApplayFilters(Record("host1", "1", "debug on")));
			Assert.Equal(EVALSUM.TRUE, props.RecordFilter.ApplayFilters(Record("host1", "5", "debug on")));
			Assert.Equal(EVALSUM.FALSE, props.RecordFilter.ApplayFilters(Record("host2", "5", "x")));
			Hashtable noHost = Record("host1", "5", "x");
			noHost.Remove("fromhost");
			Assert.Equal(EVALSUM.PROP_NOT_FOUND, props.RecordFilter.ApplayFilters(noHost));

			props.SetReportPropertiesFilter("<SavedFilter/>");
			Assert.Equal("", props.RecordFilter.CreateSQLofThisFilter(ref db));
			Assert.Equal(EVALSUM.TRUE, props.RecordFilter.ApplayFilters(noHost));
		}

		private static Hashtable Record(string host, string priority, string message)
		{
			Hashtable r = new Hashtable();
			r["fromhost"] = host;
			r["priority"] = priority;
			r["message"] = message;
			return r;
		}
	}
}
