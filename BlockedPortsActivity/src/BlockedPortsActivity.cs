using System;
using System.Data;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Diagnostics;
using System.Collections;
using System.Text;
using Telvizo.DalteTro.Console;
using BaseClassForReports;
using Microsoft.Win32;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Windows.Forms;

/// <summary>
/// Report that groups blocked-port hits by port and source address; ports maps each port key to an
/// ArrayList of Data rows whose Value is the attempt count.
/// </summary>
public class BlockedPortsActivity:ReportsBaseClass , IReportInterface
{
	#region "private and public variables""
    private const int NetReportsType = 0;
    private const int CrystalReportType = 1;
    private const string ReportFilePath = "\\reports\\BlockedPortsActivityReportFile.rpt";

    /// <summary>
    /// Minimum attempt count a source needs to appear; shown as "Counts &gt;=" in the header and
    /// saved under the Count element of the advanced filters.
    /// </summary>
    private int count = 10;
    private SortedList ports = new SortedList();

    public int Count
    {
        get { return count; }
        set { count = value; }
    }
    #endregion
    #region "Constructor"
    public BlockedPortsActivity()
    {
        reportVersion = 3;
        reportType = "PIX";
        reportTitle = "Blocked Ports Activity";
        reportDescription = "This report tells you about the activity that is" +
            " going on your blocked ports and also tells the ip address" +
            " from where this activity is initiating.";
        excludedFields = "SystemEvents.EventUser " + 
            "SystemEvents.FromHost SystemEvents.Message " + 
            "SystemEvents.ID SystemEvents.Checksum " + 
            "SystemEvents.SystemID SystemEvents.EventBinaryData " + 
            "SystemEvents.Facility SystemEvents.Priority " + 
            "SystemEvents.NTSeverity SystemEvents.Importance " + 
            "SystemEvents.EventSource SystemEvents.EventCategory " + 
            "SystemEvents.EventID SystemEvents.CurrUsage " + 
            "SystemEvents.MinUsage SystemEvents.MaxUsage " + 
            "SystemEvents.MaxAvailable SystemEvents.InfoUnitID " + 
            "SystemEvents.SysLogTag SystemEvents.EventLogType " + 
            "SystemEvents.GenericFileName";
        disableAdvancedFilters = false;
        disableSelectFormulaControl = false;
		SupportsCrystal = true;
		OpenInReportViewer = true;
		ExportIntoFile = false;
		open = false;
		// Crystal output is the default; NetReportsType builds HTML through generateReport
		// instead.
		GenerateReportType = CrystalReportType;
		RequiredSemObj = new String[] {"Blocked by Firewall"};  
    }
    #endregion

    #region "Main Diving Functions"

	public override void startAlgo()
	{

        try
        {
            // The report object may run more than once, so entries left from an earlier run must
            // go before new data is read.
            ports.Clear();
            #region "Generate Report"
            {
                // Set to 5 because startAlgo raises the wait status up to five times on the
                // Crystal path.
                InitWaitHelper(5);
                // Makes sure the .rpt template is on disk before Load reads it from
                // CurrentDirectory plus ReportFilePath.
                CheckAndCreateReportFile
                    ("BlockedPortsActivityReport.BlockedPortsActivityReportFile.rpt",
                    ReportFilePath,
                    typeof(BlockedPortsActivity).Assembly);
                IncrementWaitStatus("Getting Data ");
                getReportData();

				IncrementWaitStatus("Generating Report");
				string strHtml ="";

				if (GenerateReportType == NetReportsType)
				{
					strHtml = generateReport();
					HideWaitHelper();
				}
				else if ( GenerateReportType == CrystalReportType)
				{
					IncrementWaitStatus("Creating Report");
					GenerateReportFileName("BlockedPortsActivity");

					ReportDocument myRpt = new ReportDocument();
					myRpt.Load(CurrentDirectory + ReportFilePath );
				
					IncrementWaitStatus("Filling Report with Data");
					DataSet dsReport = CreateDataSet();

						
					myRpt.SummaryInfo.ReportTitle = reportTitle;
					myRpt.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + licenseName;
					myRpt.SummaryInfo.ReportComments = reportDescription;
                        
					myRpt.SetDataSource(dsReport);
					// Binds the first report table directly as well, not only the whole DataSet.
					myRpt.Database.Tables[0].SetDataSource(dsReport.Tables[0]);

					// Inside the job manager no window is opened; the report is only exported.
					if (bOpenInReportViewer && !bRunsInJobManager)
					{
						HideWaitHelper(); 
						ShowReportInWindow(myRpt);
					}
					// Job manager runs always export, so savePathForJM gets the path of the
					// exported file.
					if (bExportIntoFile || bRunsInJobManager)
					{
						strHtml = savePath + GetExtensionByFormat(ExportIntoFileType);
						myRpt.ExportToDisk(ExportIntoFileType, strHtml);
					}
					else
						this.open = false;

					// Closing releases the report document once it is shown or exported.
					myRpt.Close();
				}
                
                if (open && !bRunsInJobManager)
                    openReport(strHtml);

				// On the Crystal path strHtml holds the export file path, not HTML.
				savePathForJM = strHtml;
				savePath = "";
                #endregion			
            }//end try
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            // Cleared again here so a failed run does not leave an old path for the next one.
            savePath = "";
            UnloadWaitHelper();
        }
	}
    #endregion

	#region "Private Functions"

	protected override string applyReportHeader()
	{	
		string body = "";
		body = body +"<table Class=\"ReportHeader1\" width=\"100%\">";
		body += "<tr>";
		body += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
		body += "<td width=\"100%\" nowrap align=\"center\">";
		body += reportTitle;
		body += "</td>";
		body += "<td rowspan=\"4\" nowrap align=\"right\">";
					
		body = body + "<a href=\"http://www.reports-vendor.example\"><img src=\"" 
			+ imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
					body = body +"</td>";
					body = body +"</tr>\r\n";

					body = body +"<tr>";
					body = body +"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
					body = body +"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString()+"</td> ";
					body = body +"</tr>";

					body = body +"<tr>";
					body = body +"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 1</td>";
					body = body +"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Counts >="
						+ count.ToString()+"</td> ";
					body = body +"</tr>";

					// The second parameter row is shown only when a where clause was set.
					if (whereClause.Length != 0)
					{
					    body = body +"<tr>";
	                    body = body +"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 2</td>";
	                    body = body +"<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + whereClauseForHeader +"</td> ";
                        body = body +"</tr>";
					}

                    // The date filter applies only to log file reports, so database reports leave
                    // it out.
                    if (!IsDatabaseReport)
                    {
                        body = body + "<tr>";
                        body = body + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
                        body = body + "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + filterDate.ToString() + "</td> ";
                        body = body + "</tr>";
                    }
					
					body = body + "</table>";

					return body;
	}

    #endregion

	#region "Public Functions"

	public void readXML(string xmlString)
	{
		if(xmlString != null && xmlString.Trim().Length != 0)
		{
			string countStr = extractString("<Count>", "</Count>", xmlString);
			// int.Parse throws when the Count element is missing or not a number; a null or blank
			// string keeps the current count.
			count = int.Parse(countStr);
		}
	}

	public void writeXML(XmlTextWriter x)
	{
		x.WriteStartElement("AdvancedFilters");
		x.WriteElementString("Count", count.ToString());
		x.WriteEndElement();

	}
	
	//The method called by the program to get the advance filter form
	public void showFilterForm(string advancedFilters)
	{
		FilterForm f = new FilterForm(this);
		f.ShowDialog();
	}

	protected override void generateReportData(ref string reportBody)
	{
        try
        {
            Graph graph = new Graph();
            ArrayList sorted;
            // this aray list is acutally of list of ListDetails
            sorted = sortOnTotalAttempts(ports);
            generateHTML(ref reportBody, sorted);

        }
        catch (Exception e)
        {
            CStaticHelpers.HandleException(e, true);
        }
	}

    private DataSet CreateDataSet()
    {
        // The typed DataSet must contain a BlockedPortsTable whose columns match the four names
        // set below.
        DataSet dsReport = new BlockedPortsActivityReport.BlockedPortsActivityReport();
        try
        {
            int count = 0;
            int colorDecider = 0;
            ArrayList rows;
            ArrayList sorted = sortOnTotalAttempts(ports);
            DataRow myRow = null;

            // Ports are visited in descending order of total attempts, which gives the row order
            // of the Crystal report.
            foreach (ListDetails current in sorted)
            {
                // get rows for this header
                rows = current.list;

                foreach (Data data in rows)
                {
                    // Each sublist is sorted with the highest counts first, so the first deleted
                    // entry marks the point where every later entry is below the threshold.
                    if (data.Deleted)
                        break;
                    myRow = dsReport.Tables["BlockedPortsTable"].NewRow();
                    myRow["BlockedPort"] = current.port;
                    myRow["FromIP"] = data.Key.ToString();
                    myRow["AttemptCount"] = data.Value.ToString();
                    // Takes turns between 0 and 1 on every row so the report can shade rows in
                    // alternating colours.
                    myRow["ColorDecider"] = colorDecider;
                    if (colorDecider == 0)
                        colorDecider = 1;
                    else
                        colorDecider = 0;
                    dsReport.Tables["BlockedPortsTable"].Rows.Add(myRow);
                    count++;
                }
            }

            return dsReport;
        }
        catch (Exception e)
        {
            throw e;
        }
    }
    
    //This will basically calculate the total of all the
    // sublists with in the sortedlist
	private ArrayList calculateTotals(SortedList ports)
	{
		ArrayList masterList = new ArrayList();
		ArrayList list = null;
		Data data = null;
		long total = 0;
		ListDetails detailList = null;
		string key = null;
		for(int i=0; i<ports.Count; i++)
		{
			total = 0;
			list = (ArrayList)ports.GetByIndex(i);
			// Sublists cleared by modifyLists hold no rows, so their port gets no ListDetails
			// entry.
			if(list.Count == 0)
				continue;
            // IndexOfValue compares by reference and finds the first match, so it returns i here
            // because each port has its own list.
            int index = ports.IndexOfValue(list);
			key = ports.GetKey(index).ToString();
			for(int j=0; j<list.Count; j++)
			{
				data = (Data)list[j];
				// Only counts above the threshold are added up. Example: counts 50, 20, 3 with
				// count 10 give a total of 70.
				if(data.Deleted)
					break;
				// Value can be any object; it must print as a whole number or long.Parse throws.
				total = total + long.Parse(data.Value.ToString());
			}
			detailList = new ListDetails(total, list, key);
			masterList.Add(detailList);
		}
		return masterList;
	}

	private ArrayList sortOnTotalAttempts(SortedList ports)
	{
		// calculate the totals of each list....
		ArrayList masterList = calculateTotals(ports);
		// a list containing the lists sorted on the total
		masterList.Sort();
		return masterList;
	}

    //remove those lists which dont fall under the given allowed
    // totals
    private void modifyLists()
    {
        Data data = null;
        bool allSubsDeleted = false;
        int allSubsDeletedCount = 0;
        for (int i = 0; i < ports.Count; i++)
        {
            ArrayList subList = (ArrayList)ports.GetByIndex(i);
            // Sorting first (highest count first, see Data.CompareTo) lets the loop stop at the
            // first value below count.
            subList.Sort();
            for (int j = 0; j < subList.Count; j++)
            {
                data = (Data)subList[j];
                // Only the first entry below the threshold is marked Deleted; readers stop at that
                // entry, so the ones after it are dropped too.
                if (int.Parse(data.Value.ToString()) < count)
                {
                    allSubsDeleted = true;
                    data.Deleted = true;
                    break;
                }
                else
                    allSubsDeletedCount++;
            }

            // if none of the items of that subarray lie in the allowed
            // values then the whole sublist will get cleared
            if (allSubsDeletedCount == subList.Count && !allSubsDeleted)
            {
            }
            else if (allSubsDeletedCount == 0 && allSubsDeleted)
            {

                subList.Clear();
            }
            // Both flags are reset so each port is judged on its own.
            allSubsDeleted = false;
            allSubsDeletedCount = 0;
        }
    }
		
	//generates the html
	private void generateHTML(ref string reportBody, ArrayList ports)
	{
		IncrementWaitStatus("Creating Report");
		// Port headers and data rows switch between these two cell styles to give alternating
		// shading.
		string[] classes = new String[]{ "ReportEntryCell1","ReportEntryCell2" };
		int topDecider = 0;

		reportBody = reportBody +"<BR><table Class=\"ReportHeader2\" width=\"900\">";
		reportBody = reportBody +"<tr>";
		reportBody = reportBody +"<td width=\"300\" nowrap align=\"center\">Blocked Port Number</td>";
		reportBody = reportBody +"<td width=\"300\" nowrap align=\"center\">From IP Address</td>";
		reportBody = reportBody +"<td width=\"300\" nowrap align=\"center\">Total Attempts</td></tr>\r\n";
		reportBody = reportBody +"</table>";

		Data data = null;
		string headerKey = null;
		StringBuilder result = new StringBuilder();
		bool addRow = false;
        ListDetails list = null;
        for (int index = 0; index < ports.Count; index++)
        {
            // get rows for this header
            list = (ListDetails)ports[index];
            ArrayList rows = list.list;
            // Ports with no remaining rows get no header and no total.
            if (rows.Count == 0)
                continue;

            headerKey = list.port;
            result.Append("<table Class=\"");
            result.Append(classes[topDecider]);
            result.Append("\" width=\"600\"><tr><td width=\"300\" nowrap align=\"center\">" + headerKey + "</td><td width=\"300\" nowrap align=\"center\"> </td><td width=\"300\" nowrap align=\"center\"> </td></tr></table>");

            for (int j = 0; j < rows.Count; j++)
            {
                // Set as soon as any port has rows, even if its first row is deleted, so the
                // no-results notice is skipped.
                addRow = true;
                if (topDecider == 0)
                    topDecider = 1;
                else
                    topDecider = 0;

                data = (Data)rows[j];
                if (data.Deleted)
                    break;
                result.Append("<table Class=\"");
                result.Append(classes[topDecider]);
                result.Append("\" width=\"600\"><tr><td width=\"300\" nowrap align=\"center\"> </td><td width=\"300\" nowrap align=\"center\">" + data.Key + "</td><td width=\"300\" nowrap align=\"center\">" + data.Value + "</td></tr></table>");
            }
            result.Append("<table Class=\"");
            result.Append(classes[topDecider]);
            // The total row keeps the style of the last data row.
            result.Append("\" width=\"600\"><tr><td width=\"300\" nowrap align=\"center\"> </td><td width=\"300\" nowrap align=\"center\"><B>Total</B></td><td width=\"300\" nowrap align=\"center\"><B>" + list.total + "</B></td></tr></table>");
        }

        reportBody = reportBody + result.ToString();
        
        result = null;
        // The notice appears only when no port had any rows at all.
        if (!addRow)
        {
            reportBody = reportBody + "<p><p><table Class=\"ReportHeader2\"><tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr><tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://docs.reports-vendor.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://docs.reports-vendor.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";
            reportBody = reportBody + "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
            reportBody = reportBody + "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";
            reportBody = reportBody + "<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";

        }
    }

    // Reads the report's records (PIX deny messages, parsed into sourceip and destport) and counts,
    // per blocked destination port, the attempts of each source address; then drops the addresses
    // below count.
    private void getReportData()
    {
        foreach (Hashtable record in ReadRecords())
        {
            if (record["sourceip"] == null || record["destport"] == null)
                continue;
            string port = record["destport"].ToString();
            ArrayList list = (ArrayList)ports[port];
            if (list == null)
            {
                list = new ArrayList();
                ports[port] = list;
            }
            int index = find(list, record["sourceip"]);
            if (index == -1)
                list.Add(new Data(record["sourceip"].ToString(), 1));
            else
                ((Data)list[index]).Value = int.Parse(((Data)list[index]).Value.ToString()) + 1;
        }
        modifyLists();
    }

    // FInd an object in a arraylist
    private int find(ArrayList reportData, object k)
    {
        // Matching is by the text of the key, so keys of different types with the same text count
        // as equal.
        string adr = k.ToString();
        Data data = null;
        string thisAddr = "";
        for (int p = 0; p < reportData.Count; p++)
        {
            data = (Data)reportData[p];
            thisAddr = data.Key.ToString();
            if (adr.Equals(thisAddr))
                return p;
        }
        // -1 means no Data entry has that key.
        return -1;
    }
	#endregion
}
