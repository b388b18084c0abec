using System;
using System.Data;
using System.IO;
using System.Reflection;
using BaseClassForReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;

namespace DalteTro.Tests
{
	public class ReportEngineTests
	{
		/// <summary>a report plug-in's view of the base class' packing</summary>
		class PackingReport : ReportsBaseClass
		{
			public string Pack(ReportDocument rep, DataSet ds, string rptFile)
			{
				return CheckandPackData2Report(rep, ds, ExportFormatType.CrystalReport, rptFile);
			}
		}

		static string NewDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "report-engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		static DataSet Sample()
		{
			DataSet ds = new DataSet("WebSites");
			DataTable t = ds.Tables.Add("AccessedSites");
			t.Columns.Add("webserver");
			t.Columns.Add("accesscount", typeof(int));
			t.Rows.Add("www.example.org", 7);
			t.Rows.Add("mail.example.net", 3);
			return ds;
		}

		/// <summary>like the reports: load the layout, bind the data, export it as .rpt</summary>
		static ReportDocument Report(string layout, DataSet ds)
		{
			ReportDocument rep = new ReportDocument();
			rep.Load(layout);
			rep.SummaryInfo.ReportTitle = "Accessed Web Sites Report";
			rep.SetDataSource(ds);
			foreach (DataTable t in ds.Tables)
				rep.Database.Tables[t.TableName].SetDataSource(t);
			return rep;
		}

		[Fact]
		public void PackedReportOpensInTheReportViewerWithItsData()
		{
			string dir = NewDir();
			File.WriteAllText(Path.Combine(dir, "layout.rpt"), "<Report><Subreport /></Report>");
			DataSet ds = Sample();
			ReportDocument rep = Report(Path.Combine(dir, "layout.rpt"), ds);
			string rpt = Path.Combine(dir, "AccessedWebSitesReport-1-2-2025.rpt");
			rep.ExportToDisk(ExportFormatType.CrystalReport, rpt);

			string zpt = new PackingReport().Pack(rep, ds, rpt);

			Assert.Equal(Path.ChangeExtension(rpt, ".zpt"), zpt);
			Assert.False(File.Exists(rpt));
			ReportViewer.frmDummy viewer = new ReportViewer.frmDummy();
			viewer.szReportFile = zpt;
			ReportDocument shown = new ReportDocument();
			typeof(ReportViewer.frmDummy).GetMethod("LoadReportByFileExtension", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(viewer, new object[] { shown });
			File.Delete(viewer.szXmlFile);
			File.Delete(viewer.szZipReportFile);

			Assert.Equal("Accessed Web Sites Report", shown.SummaryInfo.ReportTitle);
			Assert.Equal(1, shown.Subreports.Count);
			DataTable back = shown.Database.Tables["AccessedSites"].Data;
			Assert.Equal(2, back.Rows.Count);
			Assert.Equal("mail.example.net", back.Rows[1]["webserver"]);
			Assert.Equal("3", back.Rows[1]["accesscount"].ToString());
		}
	}
}
