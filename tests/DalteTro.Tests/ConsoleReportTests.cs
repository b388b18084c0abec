using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>
	/// Reports in the console: the templates registered from Reports/, a report's filter built in
	/// ctlSelectFormula and saved, and a run from the report filter form.
	/// </summary>
	public class ConsoleReportTests
	{
		public ConsoleReportTests()
		{
			TestDatabase.Reset();
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.BuildConnectionString();
			CMWGlobals.GetDatabaseProvider(null);
			CMWGlobals.CurrentDirectory = TestDatabase.InstallDir;
			CMWGlobals.TemplatesPath = Path.Combine(TestDatabase.InstallDir, "Templates") + "/";
			CStaticHelpers.ReportsPath = Path.Combine(TestDatabase.InstallDir, "Reports") + "/";
		}

		private static void Pix(string host, string tag, string message)
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, SysLogTag, Message) VALUES ('" + host + "', '"
				+ DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', '%" + tag + ":', ' " + message + "')");
		}

		/// <summary>a report whose filter may use FromHost (the others exclude it)</summary>
		private const string Dll = "SummaryBySeverityLevel.SummaryBySeverityLevel.dll";

		private static object Report()
		{
			Assembly dll = Assembly.LoadFrom(CStaticHelpers.ReportsPath + Dll);
			return Activator.CreateInstance(dll.GetType(Dll.Replace(".dll", "")));
		}

		private static void RegisterTemplate()
		{
			CReportsTemplate t = new CReportsTemplate();
			t.Path = Dll;
			t.ReportHeading = "PIX Summary By Severity Level";
			t.fillJoinList((string)Report().GetType().GetProperty("ExcludedFields").GetValue(Report(), null));
			t.save();
		}

		private static CReportsTemplate Template(CReportsTemplateCollection templates, string path)
		{
			foreach (CReportsTemplate t in templates.GetValueList())
				if (t.Path == path)
					return t;
			return null;
		}

		/// <summary>a filter builder offering the event table's columns, as the filter form sets it up</summary>
		private static ctlSelectFormula Formula(CReportsTemplate template)
		{
			ctlSelectFormula formula = new ctlSelectFormula();
			new CMiscSelectControlInitializer(formula, new ArrayList(new string[] { CMWGlobals.szTableName }), template.JoinConditions).InitializeDataSet();
			return formula;
		}

		private static void AddLeaf(ctlSelectFormula formula, string column, int op, string value)
		{
			formula.AddCondition(formula.BuildLeaf(formula.ColumnNames.IndexOf(column), op, value));
		}

		/// <summary>saves a report of the template with the filter "FromHost = host", linked to the local data source</summary>
		private static CReportsSaved SaveReport(CReportsTemplate template, string host, string[] semObj)
		{
			ctlSelectFormula formula = Formula(template);
			AddLeaf(formula, "FromHost", 2, host);
			CReportsSaved saved = new CReportsSaved(formula.RootCondition, template);
			saved.FilterTitle = "Only " + host;
			saved.FilterDescription = "";
			saved.ReportViewer = 0;
			saved.ExportAs = "Text (*.txt)";
			Assert.True(saved.save(template.Id, formula.RootCondition, true, null, null, semObj));
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (" + saved.ID + ", 1)");
			return saved;
		}

		[Fact]
		public void TheReportDllsAreRegisteredAsTemplatesOnceAtStart()
		{
			frmMainForm main = new frmMainForm(); // registers Reports/*.dll
			main.saveDLLReportsToDataBase(); // the next start adds nothing

			CReportsTemplateCollection templates = new CReportsTemplateCollection();
			templates.loadAll();
			Assert.Equal(Directory.GetFiles(CStaticHelpers.ReportsPath, "*.dll").Length, templates.Count);
			Assert.Equal("PIX Summary By Severity Level", Template(templates, Dll).ReportHeading);
		}

		[Fact]
		public void ASavedFilterIsReadBackIntoTheSameSqlAndSelectsItsEvents()
		{
			RegisterTemplate();
			CReportsTemplateCollection templates = new CReportsTemplateCollection();
			templates.loadAll();
			ctlSelectFormula formula = Formula(Template(templates, Dll));
			AddLeaf(formula, "FromHost", 2, "fw1");
			CFilterCondition or = new CFilterCondition();
			or.BranchOperation = 1;
			or.NodesList.Add(formula.BuildLeaf(formula.ColumnNames.IndexOf("SystemID"), 4, "5"));
			or.NodesList.Add(formula.BuildLeaf(formula.ColumnNames.IndexOf("SysLogTag"), 0, "302013"));
			formula.AddCondition(or);
			CReportsSaved saved = new CReportsSaved(formula.RootCondition, Template(templates, Dll));
			saved.FilterTitle = "fw1";
			saved.FilterDescription = "";
			saved.save(saved.ParentTemplate.Id, formula.RootCondition, true, null, null, new string[] { "pix" });

			templates.loadAll();
			CReportsSaved read = (CReportsSaved)Template(templates, Dll).SavedReports[0];
			ctlSelectFormula again = Formula(read.ParentTemplate);
			again.MakeANewTree(read.root);
			again.MakeSqlStringA();
			Assert.Equal(formula.SQLDbString, again.SQLDbString);
			Assert.Equal("SystemEvents.FromHost = 'fw1' AND (SystemEvents.SystemID > 5 OR SystemEvents.SysLogTag LIKE '%302013%')", again.SQLDbString);

			// the parser's SQL of the same filter selects the same events
			Pix("fw1", "PIX-4-106023", "Deny tcp");
			Pix("fw2", "PIX-4-106023", "Deny tcp");
			Pix("fw1", "PIX-6-302013", "Built outbound");
			CDBLayer db = CDBHelperObject.CreateDBObject();
			string sql = new CReportProperties(read.ID).RecordFilter.CreateSQLofThisFilter(ref db);
			Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM SystemEvents WHERE " + sql)));
			Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM SystemEvents WHERE " + CMWGlobals.removeTableNamesForMySQL(again.SQLDbString, again))));
		}

		[Fact]
		public void AReportIsReadBackWithItsLogFileItsTimeFilterAndItsDates()
		{
			RegisterTemplate();
			CReportsTemplateCollection templates = new CReportsTemplateCollection();
			templates.loadAll();
			CMWGlobals.TimeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CMWGlobals.TimeZones.getAllTimeZone();
			CMWGlobals.CurrentUser = new CUser();
			CMWGlobals.CurrentUser.TimeZone = 3; // CET, 60 minutes from UTC
			ctlSelectFormula formula = Formula(Template(templates, Dll));
			AddLeaf(formula, "DeviceReportedTime", 8, "day"); // a time filter: a leaf without values
			CFilterCondition since = new CFilterCondition(); // a date condition, marked by '!'
			since.IsLeaf = true;
			since.ColumnName = "!devicereportedtime";
			since.OperatorName = ">";
			since.ValueList.Add(new DateTime(2026, 3, 5, 14, 7, 9));
			formula.AddCondition(since);
			CReportsSaved saved = new CReportsSaved(formula.RootCondition, Template(templates, Dll));
			saved.FilterTitle = "Last day";
			saved.FilterDescription = "";
			saved.SingleLogFilePath = "/var/log/fw1.log";
			saved.save(saved.ParentTemplate.Id, formula.RootCondition, true, null, null, new string[] { "pix" });

			templates.loadAll();
			CReportsSaved read = (CReportsSaved)Template(templates, Dll).SavedReports[0];

			Assert.Equal("/var/log/fw1.log", read.SingleLogFilePath);
			Assert.Equal(2, read.root.NodesList.Count);
			Assert.Equal("day", ((CFilterCondition)read.root.NodesList[0]).TimeFilter);
			Assert.Equal(new DateTime(2026, 3, 5, 14, 7, 9), ((CFilterCondition)read.root.NodesList[1]).ValueList[0]);
			Assert.True(read.save(read.ParentTemplate.Id, read.root, false, null, null, new string[] { "pix" }));
		}

		[Fact]
		public void GeneratingASavedReportFromTheFilterFormCountsOnlyItsHost()
		{
			TestDatabase.Execute("UPDATE DataSources SET DSN = '" + TestDatabase.Dsn + "'");
			RegisterTemplate();
			CReportsTemplateCollection templates = new CReportsTemplateCollection();
			templates.loadAll();
			CReportsTemplate template = Template(templates, Dll);
			SaveReport(template, "fw1", (string[])Report().GetType().GetProperty("RequiredSemObj").GetValue(Report(), null));
			templates.loadAll();
			template = Template(templates, Dll);
			CMWGlobals.TimeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CMWGlobals.TimeZones.getAllTimeZone();
			CMWGlobals.CurrentUser = new CUser();
			CMWGlobals.CurrentUser.TimeZone = (int)CMWGlobals.TimeZones.GetKey(0);
			Pix("fw1", "PIX-6-302013", "Built outbound TCP connection 17");
			Pix("fw1", "PIX-6-302013", "Built outbound TCP connection 18");
			Pix("fw2", "PIX-4-106023", "Deny tcp src outside:192.0.2.7/4711");

			frmReportFilterForm form = new frmReportFilterForm((CReportsSaved)template.SavedReports[0], templates, template);
			form.Show(); // Load: the data sources in use and the filter
			typeof(frmReportFilterForm).GetMethod("btnGenerateReport_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
			object ran = typeof(frmReportFilterForm).GetField("obj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			form.Close();
			string file = (string)ran.GetType().GetProperty("SavePathForJM").GetValue(ran, null);
			string text = File.ReadAllText(file);
			File.Delete(file);

			Assert.Contains("Informational\tPIX-6-302013\t", text);
			Assert.DoesNotContain("PIX-4-106023", text);
		}

		[Fact]
		public void DeletingASavedReportRemovesItAndItsLinks()
		{
			RegisterTemplate();
			CReportsTemplateCollection templates = new CReportsTemplateCollection();
			templates.loadAll();
			CReportsTemplate template = Template(templates, Dll);
			CReportsSaved saved = SaveReport(template, "fw1", new string[] { "pix" });
			int changes = 0;
			templates.TemplateCollectionChanged += delegate { changes++; };
			templates.add(saved);

			templates.delete(saved, saved.ID);

			Assert.Equal(2, changes);
			Assert.Empty(template.SavedReports);
			Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM SavedReports")));
			Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM reportproperties_has_datasources")));
			Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM reportproperties_has_semobjlib")));
		}
	}
}
