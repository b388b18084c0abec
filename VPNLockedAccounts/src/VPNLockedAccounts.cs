using System;
using BaseClassForReports; //It contains the base functionalities for reports
using System.Text;
using System.Net;
using System.Xml;
using System.Data;
using System.Collections;
using Parser;
using vpnlockedaccounts;

/// <summary>
/// Summary description for VPN-Locked-Accounts.
/// </summary>
public partial class VPNLockedAccounts : ReportsBaseClass, IReportInterface
{
	private DateTime dateToGenerateReportOn;
	private string sortOn;
	ArrayList vpnData; 
	private SortedList inoutSortedList;


	public string SortOn
	{
		get 
		{
			return sortOn;
		}

		set 
		{
			sortOn = value;
		}
	}
	
	public DateTime DateToGenerateReportOn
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

	public VPNLockedAccounts() : base()
	{
		dateToGenerateReportOn = DateTime.Now;
		// Default sort key; readXML replaces it only when the saved filter text is not blank.
		sortOn = "user";
		vpnData = new ArrayList();
		inoutSortedList = new SortedList();
        
		logFileReport = false;
		reportVersion = 3;
		reportType = "Bonus";
		reportTitle =  "Cisco VPN Concentrator Locked Accounts";
		reportDescription = "It displays locked accounts of various users (only Cisco IOS compatible format is supported)";
		// Space-separated list of SystemEvents columns hidden from this report's field choices.
		excludedFields = "SystemEvents.EventUser SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType SystemEvents.GenericFileName";
		disableAdvancedFilters = false;
		disableSelectFormulaControl = false;
		
		SupportsCrystal = true;
		OpenInReportViewer = true;
		
		ExportIntoFile = false;
		
		open = false;
		// Crystal output is the default; startAlgo builds no output for any other report type.
		GenerateReportType = (int)genReportType.genCrystalReport;

		// The report needs the "VPN-User-Activity" semantic object.
		RequiredSemObj = new string[] { "VPN-User-Activity"};
	}

	public override void startAlgo()
	{
		try
		{
			// The wait helper is set up for five steps, and this method advances it three times.
			InitWaitHelper(5);
			
			// Ensures the layout file exists under the reports folder before the Load call below
			// reads it from disk.
			CheckAndCreateReportFile("VPNLockedAccounts.VPNLockedAccountsReport.rpt", @"\reports\VPNLockedAccountsReport.rpt", typeof(VPNLockedAccounts).Assembly);

			IncrementWaitStatus("Getting Data ");
			// Fills vpnData, which both the HTML and the Crystal paths read.
			getReportData();
            
			IncrementWaitStatus("Generating Report");
			IncrementWaitStatus("Creating Report");
			
			CrystalDecisions.CrystalReports.Engine.ReportDocument rpt;
			System.Data.DataSet ds;
			string saveFile = "";
			
			if(GenerateReportType == (int)genReportType.genHTML) 
			{
				saveFile = generateReport();
				HideWaitHelper();
			}
			else
			{
				if(GenerateReportType == (int)genReportType.genCrystalReport) 
				{
					GenerateReportFileName("VPNLockedAccounts");
					rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
					rpt.Load(CurrentDirectory + @"\reports\VPNLockedAccountsReport.rpt");
					IncrementWaitStatus("Filling Report with Data");
					ds = CreateDataSet();
				 
					rpt.SummaryInfo.ReportTitle = reportTitle;
					rpt.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + licenseName;
					rpt.SummaryInfo.ReportComments = reportDescription;
                    // The data set is bound to the document and then its first table is bound
                    // again directly, so the first table in the layout must match
                    // VPNLockedAccountTable.
                    rpt.SetDataSource(ds);
                    rpt.Database.Tables[0].SetDataSource(ds.Tables[0]);
					// prepare for preview screen; if we do not wish to preview the report, simply comment those lines

					if(bOpenInReportViewer && !bRunsInJobManager) 
					{
						HideWaitHelper();
						ShowReportInWindow(rpt);
					}

					// export to disk
					if(bExportIntoFile || bRunsInJobManager) {
						// The file name is savePath plus the extension of the chosen export
						// format, so savePath must already be set by GenerateReportFileName.
						saveFile = savePath + GetExtensionByFormat(ExportIntoFileType);
						rpt.ExportToDisk(ExportIntoFileType, saveFile);
					}
					else open = false;
					rpt.Close();
				}
			}
			if(open && !bRunsInJobManager) openReport(saveFile); //location of the file to open
			// Keeps the output path for the job manager before savePath is cleared.
			savePathForJM = saveFile;
			savePath = "";
		}
		catch (Exception ex)
		{
			throw ex;
		}
		finally
		{
			// savePath is cleared on both success and failure, so a later run cannot reuse a stale
			// path.
			savePath = "";
			UnloadWaitHelper();
		}
	}

	protected override string applyReportHeader() 
	{
		string sb = "";

		sb += "<table Class=\"ReportHeader1\" width=\"100%\">";
		sb += "<tr>";
		sb += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
		sb += "<td width=\"100%\" nowrap align=\"center\">";
		sb += reportTitle;
		sb += "</td>";
		sb += "<td rowspan=\"4\" nowrap align=\"right\">";
		sb += "<a href=\"http://www.reports.example\"><img src=\"" + imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
		sb += "</td>";
		sb += "</tr>\r\n";

		sb += "<tr>";
		sb += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
		sb += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString() + "</td> ";
		sb += "</tr>";
		
		// The filter row is shown only when a where clause exists.
		if(whereClause.Length != 0) 
		{
			sb += "<tr>";
			sb += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";
			sb += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + whereClauseForHeader + "</td> ";
			sb += "</tr>";
		}
		
		sb += "<tr>";
		sb += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Sort on</td>";
		// sortOn comes from saved XML or the filter dialog, so it is encoded before it goes into
		// the HTML.
		sb += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + WebUtility.HtmlEncode(sortOn) + "</td> ";
		sb += "</tr>";
		
		sb += "</table>";
                     
		return sb;
	}

	#region Methods and Functions which should be modified for vpnlockedaccounts
	public void readXML(string xmlString)
	{
        
		// Blank or missing XML leaves the current sort key unchanged.
		if(xmlString == null || xmlString.Trim().Length == 0) return;

		string sortOn = extractString("<SortOn>","</SortOn>",xmlString);
        
		this.sortOn = sortOn;
	}
	public void writeXML(XmlTextWriter  x)
	{
		x.WriteStartElement("AdvancedFilters");
		
		// This must stay in step with the <SortOn> tag that readXML extracts.
		x.WriteElementString("SortOn",sortOn);
		x.WriteEndElement();
	}

	/// <summary>
	/// The advancedFilters argument is not used; the dialog works on this instance directly.
	/// </summary>
	public void showFilterForm(string advancedFilters)
	{
		FilterForm form = new FilterForm(this);
		form.ShowDialog();
	}

	protected override void generateReportData(ref string reportBody)
	{
		try 
		{
			reportBody = reportBody + "<BR><Center><H3>VPN - Locked Accounts</H3></Center><BR>";
			generateHTML(ref reportBody);
                
		}
		catch(Exception e) 
		{
			// Errors are passed to the console's handler rather than thrown, so the HTML body may
			// be left partly built.
			Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e,true,"VPNLockedAccounts|generateReportData| ");
		} 
	}

	private DataSet CreateDataSet()
	{
		DataSet ds = new VPNLockedAccountData();
		try
		{
			// Every item in vpnData must be a Key, or the cast in the foreach throws.
			foreach(Key entry in vpnData)
			{
				DataRow row = ds.Tables["VPNLockedAccountTable"].NewRow();
                // The timestamp is stored as text, so the report's sorting on this column follows
                // string order rather than time order.
                row["DateTime"] = entry.DateTimeStamp.ToString();
				row["SourceIP"] = entry.IP;
				row["User"] = entry.User;

				ds.Tables["VPNLockedAccountTable"].Rows.Add(row);
			}
			return ds;
		}
		catch(Exception ex)
		{
			throw ex;
		}
	}

	private void generateHTML(ref string reportBody)
	{
		// Sorting relies on how Key compares its items; if that comparison fails, Sort throws.
		vpnData.Sort();
		string[] classes = new string[2];
		int lastColorUsed = 0;
		classes[0] = "ReportEntryCell1";
		classes[1] = "ReportEntryCell2";

		//---Start building up with header

		reportBody += "<BR><table Class=\"ReportHeader2\" width=\"600\">";
		reportBody += "<tr>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">Date Time</td>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">Source IP</td>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">User</td>";
		reportBody += "</tr>\r\n";
		reportBody += "</table>";

		StringBuilder sb = new StringBuilder();
		bool hasRows = false;

		// Each row is its own table, and the class alternates between the two cell classes to make
		// striped rows; for example, rows 1, 2 and 3 get Cell1, Cell2 and Cell1.
		foreach(Key it in vpnData)
		{
			hasRows = true;
			sb.Append("<table Class=\""
				+ classes[lastColorUsed]
				+ "\" width=\"600\">"
				+ "<tr><td width=\"300\" nowrap align=\"center\">");
			sb.Append(it.DateTimeStamp.ToString());
			sb.Append("</td><td width=\"300\" nowrap align=\"center\">");
			// The IP and user values come from log data, so they are encoded before they go into
			// the HTML.
			sb.Append(WebUtility.HtmlEncode(Convert.ToString(it.IP)));
			sb.Append("</td><td width=\"300\" nowrap align=\"center\">");
			sb.Append(WebUtility.HtmlEncode(Convert.ToString(it.User)));
			sb.Append("</td></tr></table>");
			if(lastColorUsed == 0)
			{
				lastColorUsed = 1;
			}
			else
			{
				lastColorUsed = 0;
			}

		}

		reportBody += sb.ToString();
		sb = null;
		// When there are no rows, a list of likely causes replaces the empty table.
		if(!hasRows) 
		{
			//no results!

			reportBody = reportBody + "<p><p><table Class=\"ReportHeader2\"><tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr><tr>"
				+ " <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
			
			reportBody += "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
			
			reportBody += "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.manual.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.manual.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";

			reportBody += "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";

			reportBody = reportBody + "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
			reportBody += "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
			reportBody += "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";

			reportBody = reportBody + "<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";
		}
	}
    
	#endregion 
}
