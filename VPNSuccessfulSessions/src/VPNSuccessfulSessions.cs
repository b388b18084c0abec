using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Data.OleDb;
using System.Data.SqlClient;
using Telvizo.DalteTro.Console;
using BaseClassForReports;
using CrystalDecisions.CrystalReports.Engine;
using Parser;

namespace VPNSuccessfulSessions
{
	/// <summary>
	/// Report of successful Cisco VPN Concentrator sessions.
	/// </summary>
	public class VPNSuccessfulSessions : ReportsBaseClass, IReportInterface
	{
		private System.DateTime dateToGenerateReportOn;
		private string sortOn;
		private ArrayList vpnData;
		private SortedList inoutSortedList;
		
		// property for sortOn
		public string SortOn
		{
			get { return sortOn; }
			set { sortOn = value; }
		}

		// property for dateToGenerateReportOn
		public DateTime DateToGenerateReportOn
		{
			get { return dateToGenerateReportOn; }
			set { dateToGenerateReportOn = value; }
		}

		public VPNSuccessfulSessions()
		{
			// With no date set, the report defaults to the moment the instance is created.
			dateToGenerateReportOn = DateTime.Now;
			sortOn = "user";
			vpnData = new ArrayList();
			inoutSortedList = new SortedList();
			reportVersion = 3;
			reportType = "Bonus";
			reportTitle = "Cisco VPN Concentrator Successful Sessions";
			reportDescription = "It displays successful VPN sessions of various users (only Cisco IOS compatible format is supported)";
			// Disable Parser for Report
			excludedFields = "SystemEvents.EventUser " +
				"SystemEvents.Message " +
				"SystemEvents.ID " +
				"SystemEvents.Checksum " +
				"SystemEvents.SystemID " +
				"SystemEvents.EventBinaryData " +
				"SystemEvents.Facility " +
				"SystemEvents.Priority " +
				"SystemEvents.NTSeverity " +
				"SystemEvents.Importance " +
				"SystemEvents.EventSource " +
				"SystemEvents.EventCategory " +
				"SystemEvents.EventID " +
				"SystemEvents.CurrUsage " +
				"SystemEvents.MinUsage " +
				"SystemEvents.MaxUsage " +
				"SystemEvents.MaxAvailable " +
				"SystemEvents.InfoUnitID " +
				"SystemEvents.SysLogTag "+
				"SystemEvents.EventLogType "+
				"SystemEvents.GenericFileName";

			// Disable Advanced Filters for Report
			disableAdvancedFilters = false;
			disableSelectFormulaControl = false;

			SupportsCrystal = true;
			OpenInReportViewer = true; // When its not a bonus reports Set OpenInReportViewer = false;
			ExportIntoFile = false;
			open = false;

			//0 : HTML report
			//1 : Crystal Reports
			GenerateReportType = GenerationTypes.CrystalReport;

			// The report needs this semantic object to be present.
			string[] requiredSemObj = {"VPN-User-Activity"};
			RequiredSemObj = requiredSemObj;
		}
		// creates dataset and the xml required by the report
		public override void startAlgo()
		{

			try 
			{
				// Sizes the wait indicator for the status steps that follow. Four
				// IncrementWaitStatus calls come after it on the Crystal path and fewer on the
				// HTML path.
				InitWaitHelper(5);

				// Extracts the embedded .rpt template next to the program so that the Load call
				// below finds it under \reports.
				CheckAndCreateReportFile("VPNSuccessfulSessions.VPNSuccessfulSessionsReport.rpt","\\reports\\VPNSuccessfulSessionsReport.rpt", typeof(VPNSuccessfulSessions).Assembly);

				IncrementWaitStatus(@"Getting Data ");
				getReportData();

				IncrementWaitStatus(@"Generating Report");
				IncrementWaitStatus(@"Creating Report");

				string r = "";

				if(GenerateReportType == GenerationTypes.HTML_Report)
				{
					r = generateReport();
					HideWaitHelper();
				}
				else  if(GenerateReportType == GenerationTypes.CrystalReport)
				{
					// create crystal report
					GenerateReportFileName("VPNSuccessfulSessions");
					ReportDocument report = new ReportDocument();

					// The path must match the target path passed to CheckAndCreateReportFile
					// above.
					report.Load(CurrentDirectory + @"\reports\VPNSuccessfulSessionsReport.rpt");

					IncrementWaitStatus("Filling Report with Data");
						
					DataSet dSet = CreateDataSet();
						
					report.SummaryInfo.ReportTitle = reportTitle;
					report.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + licenseName;
					report.SummaryInfo.ReportComments = reportDescription;
						
					report.SetDataSource(dSet);
					// Binds the first table in the report template directly to the single table of
					// the data set, in addition to the data set as a whole.
					report.Database.Tables[0].SetDataSource(dSet.Tables[0]);

					// The viewer window is shown only for interactive runs. Under the job manager
					// nothing may wait on a UI window, so that run goes straight to export.
					if(bOpenInReportViewer && !bRunsInJobManager)
					{
						HideWaitHelper();
						ShowReportInWindow(report);
					}

					// A job manager run always exports, even when ExportIntoFile is off, because
					// the exported file is its only output.
					if(bExportIntoFile || bRunsInJobManager)
					{
						r = savePath + GetExtensionByFormat(ExportIntoFileType);
						report.ExportToDisk(ExportIntoFileType, r);
					}
					else
						open = false;
					report.Close();
				}

				if(open && !bRunsInJobManager)
					openReport(r);

				// Keeps the produced path for the job manager before savePath is cleared, so the
				// next run builds a new file name.
				savePathForJM = r;
				savePath = "";
			} 
			catch (System.Exception e1) 
			{
				throw e1;
			}
			finally
			{
				// Runs on failure as well, so a failed run never leaves a stale savePath for the
				// next one.
				savePath = "";
				UnloadWaitHelper();
			}
		}


		// Sessions the VPN Concentrator authenticated ("User (x) authenticated.").
		private void getReportData()
		{
			vpnData = Key.FromRecords(ReadRecords(), @"\bauthenticated\b", sortOn);
		}

		protected override string applyReportHeader()
		{
			string r = "";
			//Write report header table.
			r +="<table Class=\"ReportHeader1\" width=\"100%\">";
			r +="<tr>";
			r +="<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
			r +="<td width=\"100%\" nowrap align=\"center\">";
			r +=reportTitle;
			r +="</td>";			
			r +="<td rowspan=\"4\" nowrap align=\"right\">";
			r = r + "<a href=\"http://www.vendor.example\"><img src=\""+imageLocation+"/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			r +="</td>";	
			r +="</tr>\r\n";
			r +="<tr>";
			r +="<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";			
			r = r + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString() + "</td> ";
			r +="</tr>";
			// The input parameter row appears only when a filter is set. Without a filter the
			// header has three rows.
			if((whereClause.Length != 0))
			{
				r +="<tr>";
				r +="<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";			
				r = r + "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + whereClauseForHeader+ "</td> ";
				r +="</tr>";
			}
			r +="<tr>";
			r +="<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Sort on</td>";			
			// sortOn comes from saved XML or the filter dialog, so it is escaped before it goes
			// into the HTML.
			r = r + "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + HtmlText(sortOn)+ "</td> ";
			r +="</tr>";
			r +="</table>";

			return r;
		}

		public void readXML(string xmlString)
		{	
			// Null or blank settings leave sortOn at its current value, which is "user" on a new
			// instance.
			if(xmlString == null || xmlString.Trim().Length == 0)
				return;

			string val = extractString("<SortOn>", "</SortOn>", xmlString);
			sortOn = val;
		}

		public void writeXML(XmlTextWriter x)
		{		
			// The element name must stay "SortOn" so that readXML can find the value again.
			x.WriteStartElement("AdvancedFilters");		
			x.WriteElementString("SortOn", sortOn);
			x.WriteEndElement();
		}

		public void showFilterForm(string advancedFilters)
		{
			FilterForm f = new FilterForm(this);
			f.ShowDialog();
		}

		protected override void generateReportData(ref string reportBody)
		{
			try
			{
				reportBody += "<BR><Center><H3>VPN - Successful Sessions</H3></Center><BR>";
				generateHTML(ref reportBody);
			}
			catch(Exception e)
			{
				// Exceptions are handled here and not passed on, so the caller gets whatever body
				// was built before the failure.
				CStaticHelpers.HandleException(e, true,"VPNSuccessfulSessions|generateReportData| ");
			}
		}

		private DataSet CreateDataSet()
		{
			try
			{
				DataSet myDataSet = new vpnsuccessfulsessions.VPNSuccessfulSessionsData();

				// Every entry in vpnData must be a Key. Any other type makes the foreach cast
				// throw.
				foreach(Key k1 in vpnData)
				{		
					DataRow myDataRow;
					myDataRow = myDataSet.Tables["VPNSuccessfulSessionsTable"].NewRow();

					// The timestamp is stored as text in the format of the current culture, so the
					// report column does not sort as a date.
					myDataRow["DateTime"] = k1.DateTimeStamp.ToString();
					myDataRow["User"] = k1.User;
					myDataRow["GroupID"] = k1.GroupID;

					myDataSet.Tables["VPNSuccessfulSessionsTable"].Rows.Add(myDataRow);
				}

				return myDataSet;
			}
			catch (Exception e1)
			{		
				throw e1;
			}
		}

		private static string HtmlText(object value)
		{
			// Convert.ToString turns null into an empty string, so a missing user or group prints
			// as an empty cell.
			return System.Security.SecurityElement.Escape(Convert.ToString(value));
		}

		private void generateHTML(ref string reportBody)
		{
			// The row classes alternate. Rows 1, 2 and 3 get ReportEntryCell1, ReportEntryCell2
			// and ReportEntryCell1.
			string[] colors = new string[2];
			int colorIndex = 0;

			colors[0] = "ReportEntryCell1";
			colors[1] = "ReportEntryCell2";

			// The header is its own table, and each data row is a separate table of the same 600
			// width, so the columns line up only while these widths match.
			reportBody += "<BR><table Class=\"ReportHeader2\" width=\"600\">";

			reportBody +="<tr>";
			reportBody +="<td width=\"300\" nowrap align=\"center\">Date Time</td>";			
			reportBody +="<td width=\"300\" nowrap align=\"center\">User</td>";
			reportBody +="<td width=\"300\" nowrap align=\"center\">Group ID</td>";
			reportBody +="</tr>\r\n";
			reportBody +="</table>";

			// Rows are collected in a builder so that large result sets avoid repeated string
			// copies.
			System.Text.StringBuilder tempString = new System.Text.StringBuilder();

			bool foundRecords = false;

			foreach(Key k1 in vpnData)
			{	
				foundRecords = true;

				tempString.Append("<table Class=\"" + colors[colorIndex] + "\" width=\"600\"><tr>"
					+ "<td width=\"300\" nowrap align=\"center\">" + k1.DateTimeStamp
					+ "</td>"	
					+ "<td width=\"300\" nowrap align=\"center\">"  + HtmlText(k1.User) + "</td>"
					+ "<td width=\"300\" nowrap align=\"center\">" + HtmlText(k1.GroupID) + "</td>"
					+ "</tr></table>");

				// switch color
				if(colorIndex == 0)
					colorIndex = 1;
				else
					colorIndex = 0;
			}

			reportBody += tempString.ToString();
			tempString = null;

			// An empty vpnData produces the troubleshooting text instead of an empty table.
			if(foundRecords == false)
			{
				reportBody +="<p>";
				reportBody +="<p>";
				reportBody +="<table Class=\"ReportHeader2\">";
				reportBody +="<tr>";
				reportBody +="<td><B>FOR LOG FILES REPORTS:</B></td>";
				reportBody +="</tr>";
				reportBody +="<tr>";
				reportBody +="<td>=========================</td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">The report didnt return any results. This can happen when:</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">1. Log file path is not correct</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">4. Log file format is not correct</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">  <A HREF = \"http://www.manual.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">  <A HREF = \"http://www.manual.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">6. No records were returned because of the applied filter</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td>";
				reportBody +="</tr>";
				reportBody +="<tr>";
				reportBody +="<td>=========================</td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">1. DSN is not pointing to the correct database</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">2. SystemEvents table does not contain any records</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr> ";
				reportBody +="<td><p align = \"left\">3. No records were returned because of the applied filter</p></td>";
				reportBody +="</tr>";
				reportBody +="<tr>";
				reportBody +="<td>=========================</td>";
				reportBody +="</tr>";
				reportBody +="<tr><td></td></tr>";
				reportBody +=" <tr>";
				reportBody +="<td><p><p align = \"left\">For further details, please see the Application Event Log </p></td>";
				reportBody +="</tr>";
				reportBody +="</table>";
			}
		}
	}
}
