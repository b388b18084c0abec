using System;
using System.Xml;
using BaseClassForReports;
using System.Data;
using System.Reflection;
using System.Collections;
using Microsoft.Win32;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public class SummaryByMessageType : ReportsBaseClass, IReportInterface
{
	private System.DateTime dateToGenerateReportOn;
	public System.DateTime DateToGenerateReportOn 
	{
		get
		{
			return dateToGenerateReportOn;
		}
		set 
		{
			dateToGenerateReportOn = value;
		}
	}

	public SummaryByMessageType()
	{
		// The defaults set here report on the current time and open in the viewer as a Crystal
		// report without exporting. A caller changes these properties before startAlgo runs.
		dateToGenerateReportOn = System.DateTime.Now;
		summaryData = null;
        this.logFileReport = true;
		this.reportVersion = 3;
		this.reportType = "PIX";
		this.reportTitle = "PIX Summary By Message Type";
		this.reportDescription = "It displays summary of different messages by their type and count";
		this.excludedFields = "SystemEvents.EventUser SystemEvents.FromHost SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType SystemEvents.GenericFileName";
		this.disableAdvancedFilters = true;
		this.disableSelectFormulaControl = false;
		this.SupportsCrystal = true;
		this.OpenInReportViewer = true;
		this.ExportIntoFile = false;
		// When open is false, startAlgo never calls openReport, whatever the export settings are.
		this.open = false;
		this.GenerateReportType = ReportsBaseClass.GenerationTypes.CrystalReport;
		this.RequiredSemObj = new string[] {"Firewall-Summary"};
	}

    ArrayList attackData;
	SortedList reportData;

	#region DataSet and DataTable

	// local reference to the dataset
	DataSet summaryData;

	#endregion

	/// <summary>
	/// Runs one report job: counts are gathered first, then output is built as either an HTML page
	/// or a Crystal report. The lists are always dropped in the finally block, even when a step
	/// throws.
	/// </summary>
	public override void startAlgo()
	{
		try 
		{
			attackData = new ArrayList();
			reportData = new SortedList();
			summaryData = new summarybymessagetype.SummaryByMessageTypeData();
		
			#region Crystal Report
			this.InitWaitHelper(5);
			// Initialize the report file;
			this.CheckAndCreateReportFile("SummaryByMessageType.SummaryByMessageTypeReport.rpt", "\\reports\\SummaryByMessageTypeReport.rpt", typeof(SummaryByMessageType).Assembly);
			
			this.IncrementWaitStatus("Getting Data ");
			// Get Information from the database
			getReportData();

			this.IncrementWaitStatus("Generating Report");
			this.IncrementWaitStatus("Creating Report");

			// Crystal report variables
			string dumpPath= "";
			// Only the HTML and Crystal types produce output. Any other type leaves dumpPath
			// empty.
			if(this.GenerateReportType == ReportsBaseClass.GenerationTypes.HTML_Report)
			{
				// Create the html report
				dumpPath = this.generateReport();
				this.HideWaitHelper();
			}
			else if(this.GenerateReportType == ReportsBaseClass.GenerationTypes.CrystalReport)
			{
                //Generate Report Name
                this.GenerateReportFileName("SummaryByMessageType");
                
                // Initialize report document from the file path
				CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
				rpt.Load(CurrentDirectory+"\\reports\\SummaryByMessageTypeReport.rpt");
					
				// Create Data Set for report
				this.IncrementWaitStatus("Filling Report with Data");
				DataSet ds = CreateDataSet();
					
				// Update Report Variables
				rpt.SummaryInfo.ReportTitle = this.reportTitle;
				rpt.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
				rpt.SummaryInfo.ReportComments = this.reportDescription;

				// Set Data Source for the report
				rpt.SetDataSource(ds);
				// Besides the whole set, the report's first table is bound directly to the first
				// data table.
				rpt.Database.Tables[0].SetDataSource(ds.Tables[0]);

				// Open the file in viewer if needed.
				if(bOpenInReportViewer && !(bRunsInJobManager))
				{
					this.HideWaitHelper();
					this.ShowReportInWindow(rpt);
				}

				// Create a report file and dump it into filesystem
				if(bExportIntoFile || bRunsInJobManager)
				{
					// The file name is savePath plus the extension for the chosen export format,
					// so savePath must already hold the base name without an extension.
					dumpPath = savePath + this.GetExtensionByFormat(this.ExportIntoFileType);
					rpt.ExportToDisk(this.ExportIntoFileType, dumpPath);
				}
				else
					open = false;

				rpt.Close();
			}

			// Open Report			
			if(open && !bRunsInJobManager)
				this.openReport(dumpPath);

			// Set the save path for the job manager
			savePathForJM = dumpPath;
			// savePath is cleared here and again in finally, so a later run never writes to this
			// run's path, whether this one succeeded or failed.
			this.savePath = "";
			#endregion
		
		}
		catch(Exception e)
		{
			#region catch clause
			throw e;
			#endregion
		}
		finally
		{
			this.savePath = "";
			// Only the lists are released. summaryData is kept because it is rebuilt at the start
			// of each run.
			this.attackData = null;
			this.reportData = null;
			GC.Collect();

			// remove the usercontrol
            UnloadWaitHelper();
		}
	}

	protected override string applyReportHeader()
	{
		
		string reportHeader = "";			
		reportHeader += "<table Class=\"ReportHeader1\" width=\"100%\">";
		reportHeader += "<tr>";

		reportHeader += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
		reportHeader += "<td width=\"100%\" nowrap align=\"center\">";
		reportHeader += this.reportTitle;
		reportHeader += "</td>";
		reportHeader += "<td rowspan=\"4\" nowrap align=\"right\">";

		// Attach Logo
		reportHeader += "<a href=\"http://www.vendor-site.example\"><img src=\"" + imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			
		reportHeader += "</td>";
		reportHeader += "</tr>\r\n";

		#region Details for Licensed/Unlicense only.

		reportHeader += "<tr>";
		reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
		reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" 
			+ licenseName.ToString() 
			+ "</td> ";
		reportHeader += "</tr>";

		// if the report is a modified report the show the input parameters
		if(whereClause.Length != 0)
		{
			reportHeader += "<tr>";
			reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";
			reportHeader += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" 
				+ whereClauseForHeader 
				+ "</td> ";
			reportHeader += "</tr>";
		}
		#endregion

		// The filter date row is shown only for log-file based reports, not for database reports.
		if(!IsDatabaseReport)
		{
			// if the printed report is LogFilebased, show Output of Filter
			reportHeader += "<tr>";
			reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
			reportHeader += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" 
				+ this.filterDate.ToString() 
				+ "</td> ";
			reportHeader += "</tr>";
		}

		reportHeader += "</table>";
		return reportHeader;
	}
	
	public void readXML(string xmlString)
	{}

	public void writeXML(XmlTextWriter x)
	{}

	public void showFilterForm(string advancedFilters)
	{}

	protected override void generateReportData(ref string reportBody)
	{
		try
		{
			reportBody = reportBody + "<BR><Center><H3>Summary by Message Type</H3></Center><BR>";

			Graph graph = new Graph();
			// The graph reads its series from reportData under the key "Events". That entry is the
			// same ArrayList passed to generateHTML below.
			reportData["Events"] = attackData;
			graph.Data = reportData;
			graph.SetHoriBars(true);
			graph.TableWidth = "900";
			graph.ImagePath = this.imageLocation;
			reportBody = reportBody + graph.generateGraphHTMLString();

			generateHTML(ref reportBody, attackData);
		}
		catch(Exception e)
		{
			throw e;
		}

	}

	/// <summary>
	/// Reads the report's records and counts them per syslog tag (addToList).
	/// </summary>
	private void getReportData()
	{
		foreach(Hashtable record in ReadRecords())
			addToList(Convert.ToString(record["message"]), Convert.ToString(record["syslogtag"]));
	}

	#region DataSet Creation Helper Methods
	private DataSet CreateDataSet()
	{
		try
		{
			// This returns the same dataset instance that addToList fills, so the report shows
			// whatever counts have built up in summaryData.
			return summaryData;
		}
		catch(Exception e)
		{
			throw e;
		}
	}

	/// <summary>
	/// Adds the message with the given message tag or increments th counter.
	/// </summary>
	/// <param name="message"></param>
	/// <param name="syslogtag"></param>
	private void addToList(string message, string syslogtag)
	{
		try
		{
			// Rows.Find looks up by the primary key, so the table's key must be the syslogtag
			// column. Each tag then gets exactly one row, and the message stored is the first one
			// seen for that tag.
			DataRow drSummaryData = summaryData.Tables["summarybymessagetypetable"].Rows.Find(syslogtag);

			if(drSummaryData == null)
			{
				// A new entry needs to be added.
				drSummaryData = summaryData.Tables["summarybymessagetypetable"].NewRow();
				
				drSummaryData["syslogtag"] = syslogtag;
				drSummaryData["message"] = message;
				drSummaryData["count"] = 1;

				// Add DataRow to the DataTable
				summaryData.Tables["summarybymessagetypetable"].Rows.Add(drSummaryData);
			}
			else
			{
				// This entry was already defined; just increment the counter.
				drSummaryData["count"] = int.Parse(drSummaryData["count"].ToString())+1;
			}
		}
		catch (Exception theException)
		{
			// Failures are handled per message and not rethrown, so one bad entry does not stop
			// the rest of the count.
			Telvizo.DalteTro.Console.CStaticHelpers.HandleException(theException, true, "SummaryByMessageType|addToList| ");
		}
	}
	#endregion

	private void generateHTML(ref string reportBody, ArrayList reportData)
	{
		// Rows alternate between the two CSS classes to stripe the table. The index flips 0, 1, 0,
		// ... after each row.
		string[] classNames = new string[]{"ReportEntryCell1", "ReportEntryCell2"};
		int index = 0;
		
		reportBody = reportBody + "<BR><table Class=\"ReportHeader2\" width=\"600\">";
		reportBody = reportBody + "<tr>";
		reportBody = reportBody + "<td width=\"100\" nowrap align=\"center\">Event Id</td>";
		reportBody = reportBody + "<td width=\"500\" nowrap align=\"center\">Message</td>";
		reportBody = reportBody + "<td width=\"100\" nowrap align=\"center\">Count</td>";
		reportBody = reportBody + "</tr>\r\n";
		reportBody = reportBody + "</table>";

		// This stays false only when the table has no rows, and that is what adds the no-results
		// explanation below.
		bool onePrinted = false;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		// Sort the datatable to see which message has the highest count.
		summaryData.Tables["summarybymessagetypetable"].DefaultView.Sort = "count";
		foreach(DataRow row in summaryData.Tables["summarybymessagetypetable"].Rows)
		{
			onePrinted = true;

			sb.Append("<table Class=\"" 
				+ classNames[index]		//.. css
				+ "\" width=\"600\">"
				+ "<tr>"
				 + "<td width=\"100\" nowrap align=\"center\">" //..
				  +     EncodeHtmlText(row["syslogtag"].ToString())
				   + "</td>"
				   + "<td width=\"500\" nowrap align=\"center\">" //..
				   +     EncodeHtmlText(row["message"].ToString())
			       +  "</td>"
				   +  "<td width=\"100\" nowrap align=\"center\">" //..
				   +     row["count"].ToString()
				   +  "</td>"
				   +"</tr>"
			       +"</table>");
			
			if(index == 0 )
			{
				index = 1;
			}
			else
			{
				index = 0;
			}
		}

		reportBody = reportBody + sb.ToString();
		sb = null;

		#region Text appended to report if report returned no results

		if(!onePrinted)
		{
			reportBody = reportBody + "<p><p><table Class=\"ReportHeader2\">" +
				"<tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr>" +
				"<tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
		       
			reportBody = reportBody + "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://www.product-help.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://www.product-help.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";
			
			reportBody = reportBody + "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
			reportBody = reportBody + "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";

			reportBody = reportBody + "<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";
		}
		#endregion
	}

	private static string EncodeHtmlText(string text)
	{
		// The ampersand must be replaced first. If it came later, the entities made by the other
		// replacements would be escaped again, so "<" would end up as "&amp;lt;".
		return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
	}

	private int find(ArrayList reportData, object k)
	{
		// Keys are compared by their string form, so 5 and "5" match. The first matching index is
		// returned, or -1 when nothing matches or the list is empty.
		string key = k.ToString();
		Data d = null;
		string testKey = "";
		for(int i=0; i<reportData.Count; i++)
		{
			d = (Data) reportData[i];
			testKey = d.Key.ToString();
			if(key.Equals(testKey))
				return i;
		}
		return -1;
	}
}
