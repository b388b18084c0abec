using System;
using System.Collections;
using System.Text;
using Telvizo.DalteTro.Console;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms;
using System.Xml;
using BaseClassForReports;
// <summary>
// SummaryBySeverityLevel: Prints a summary of PIX messages grouped by their severity level.
// attackData holds one Data entry per severity level. Its value is a hashtable
// of Key objects, indexed by the hash code of the key, so equal messages
// (or equal syslogtags if groupOnSyslogTagOnly is set) are counted together.
// </summary>
namespace SummaryBySeverityLevel
{
public class SummaryBySeverityLevel : ReportsBaseClass,IReportInterface
{

		
	private bool removeURL;
    private bool removeIPs;
    private bool groupOnSyslogTagOnly;
    private bool removeTimeStamp;

    private bool alert;
    private bool critical;
    private bool error;
    private bool warning;
    private bool notification;
    private bool information;
    private bool debugging;
   
    private long recordCount; 
    private bool sortAscending;
 
    DateTime dateToGenerateReportOn;

    private ArrayList attackData = null;
    private SortedList reportData = null;
    private long total = 0;
    private long[] counts = null;

    public bool RemoveURL
    {
        get
        {
            return this.removeURL;
        }
        set
        {
            this.removeURL = value;
        }
    }
    public bool RemoveIPs
    {
        get
        {
            return this.removeIPs;
        }
        set
        {
            this.removeIPs = value;
        }
    }
    public bool SortAscending
    {
        get
        {
            return this.sortAscending;
        }
        set
        {
            this.sortAscending = value;
        }
    }
    public long RecordCount
    {
        get
        {
            return this.recordCount;
        }
        set
        {
            this.recordCount = value;
        }
    }


    public bool Alert
    {
        get
        {
            return this.alert;
        }
        set
        {
            this.alert = value;
        }
    }
    public bool Critical
    {
        get
        {
            return this.critical;
        }
        set
        {
            this.critical = value;
        }
    }
    public bool Error
    {
        get
        {
            return this.error;
        }
        set
        {
            this.error = value;
        }
    }
    public bool Warning
    {
        get
        {
            return this.warning;
        }
        set
        {
            this.warning = value;
        }
    }
    public bool Notification
    {
        get
        {
            return this.notification;
        }
        set
        {
            this.notification = value;
        }
    }
    public bool Information
    {
        get
        {
            return this.information;
        }
        set
        {
            this.information = value;
        }
    }
    public bool Debugging
    {
        get
        {
            return this.debugging;
        }
        set
        {
            this.debugging = value;
        }
    }

    
    
    /// <summary>
    /// Used in Job Management, to know when the user wants to to generate the report. 
    /// </summary>
    public DateTime DateToGenerateReportOn
    {
        get
        {
            return this.dateToGenerateReportOn;
        }
        set
        {
            this.dateToGenerateReportOn = value;
        }
    }


    public bool GroupOnSyslogTagOnly
    {
        get
        {
            return this.groupOnSyslogTagOnly;
        }
        set
        {
            this.groupOnSyslogTagOnly = value;
        }
    }

    public bool RemoveTimeStamp
    {
        get
        {
            return this.removeTimeStamp;
        }
        set
        {
            this.removeTimeStamp = value;
        }
    }

    public SummaryBySeverityLevel()
        : base()
    {
        removeURL = true;
        removeIPs = true;
        groupOnSyslogTagOnly = true;
        removeTimeStamp = false;
        
        alert = true;
        critical = true;
        error = true;
        warning = true;
        notification = true;
        information = true;
        debugging = true;
      
        // By default each level shows its 50 top groups. A value of 0 would show all of them.
        recordCount = 50;
        sortAscending = true;
        
        dateToGenerateReportOn = System.DateTime.Now;

        this.total = 0;
        // There is one counter per severity level, from 1 to 7.
        this.counts = new long[7];

        logFileReport = true;

        reportVersion = 3;
        reportType = "PIX";
        reportTitle = "PIX Summary By Severity Level";
        reportDescription = "It displays the summary of PIX messages by their Severity Levels";
        excludedFields = "SystemEvents.EventUser SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.EventLogType SystemEvents.GenericFileName";
        disableAdvancedFilters = false;
        disableSelectFormulaControl = false;

        SupportsCrystal = true;
        OpenInReportViewer = true;
        ExportIntoFile = false;
        open = false;
        GenerateReportType = (int)eReportGenerationType.ReportType_CrystalReport;
        RequiredSemObj = new string[] { "Firewall-Summary" };
    }

    /// <summary>
    /// This is the entrypoint to algorithm. It sorts out the procedure to be
    /// followed.Finally it produces the output as per the requirements
    /// of the user in the specified representation.
    ///   - read in the complete resultset
    ///   - either generate the HTML report file
    ///   - or fill a CrystalReport object with a dataset built from the data
    /// </summary>
    public override void startAlgo()
    {
        try
        {

            // The counters are reset on every run, so a reused instance does not carry counts over
            // from an earlier report.
            this.total = 0;
            for (int count = 0; count < 7; count++)
                counts[count] = 0;

            // need to initialize the AttackData arraylist here since it get's
            // cleared below after the report has been written ...
            attackData = new ArrayList();
            // Both collections are created here because the finally block sets them to null after
            // each run.
            reportData = new SortedList();

            InitWaitHelper(5); // 5 steps to be excuted

            CheckAndCreateReportFile("SummaryBySeverityLevel.SummaryBySeverityLevelReport.rpt", "\\reports\\SummaryBySeverityLevelReport.rpt",typeof(SummaryBySeverityLevel).Assembly);

            
            IncrementWaitStatus("Getting Data ");
            getReportData();
            
            IncrementWaitStatus("Generating Report");
            
            IncrementWaitStatus("Creating Report");
            
            string savePathReturned = "";

            // Only the log file type writes the HTML report. The Crystal Reports type builds the
            // dataset and loads the .rpt file written by CheckAndCreateReportFile.
            if (GenerateReportType == (int) eReportGenerationType.ReportType_LogFile)
            {
                savePathReturned = generateReport();
                HideWaitHelper();
            } else if (GenerateReportType == (int) eReportGenerationType.ReportType_CrystalReport)
            {
                GenerateReportFileName("SummaryBySeverityLevel");

                // now prepare the report object ...
                ReportDocument rptObj = new ReportDocument();
                rptObj.Load(CurrentDirectory + "\\reports\\SummaryBySeverityLevelReport.rpt");

                // set the parameterfield with the result from the query ...
                IncrementWaitStatus("Filling Report with Data");

                DataSet objDataSet = CreateDataSet();
                rptObj.SummaryInfo.ReportTitle = this.reportTitle;
                rptObj.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
                rptObj.SummaryInfo.ReportComments = this.reportDescription;
                rptObj.SetDataSource(objDataSet);
                // The first table of the report is bound directly to the first table of the
                // dataset, in addition to the data source of the whole document.
                rptObj.Database.Tables[0].SetDataSource(objDataSet.Tables[0]);

                // Output report to Viewer....
                if (bOpenInReportViewer && !bRunsInJobManager)
                {
                    HideWaitHelper();
                    ShowReportInWindow(rptObj);
                }

                /* Export to file if requested. Note that we don't abuse the complete report file engine
                 * of crystal reports, because I don't understand it enough ;) All we need is a PDF document.
                 */
                // if the report is to be run as a part of scheduled job
                if (bExportIntoFile || bRunsInJobManager)
                {
                    savePathReturned = savePath + GetExtensionByFormat(ExportIntoFileType);
                    rptObj.ExportToDisk(ExportIntoFileType, savePathReturned);
                    
                } else
                    open = false;

                rptObj.Close();
            }

            // Open report if requested
            if (open && !bRunsInJobManager)
                base.openReport(savePathReturned);

            // for the current job compleiton message transfer
            savePathForJM = savePathReturned;
        }
        catch (Exception er)
        {
            // bubble up exception
            throw(er);
        }
       	finally
        {
            // free ressources
        	savePath = "";
            // The per-run data is dropped even when the run fails, so the next run always starts
            // from new collections.
            attackData = null;
            reportData = null;

            // free memory ...
            GC.Collect();

            // disable the Wait - Message
            UnloadWaitHelper();
        }
    }


    /// <summary>
    /// Builds the standard report header and returns it
    /// </summary>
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
        reportHeader += "<a href=\"http://www.vendor.example\"><img src=\"" + imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
        reportHeader += "</td>";
        reportHeader += "</tr>\r\n";
        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString() + "</td> ";
        reportHeader += "</tr>";

        // The filter row appears only when a where clause is set.
        if (this.whereClause.Length != 0)
        {
            reportHeader += "<tr>";
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";
            reportHeader += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + this.whereClauseForHeader + "</td> ";
            reportHeader += "</tr>";
        }

        // The date filter row appears only for log file reports.
        if (!IsDatabaseReport)
        {
            reportHeader += "<tr>";
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
            reportHeader += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + filterDate.ToString() + "</td> ";
            reportHeader += "</tr>";
        }

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 1 (Alert) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.alert.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 2 (Critical) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.critical.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 3 (Error) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.error.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 4 (Warning) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.warning.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 5 (Notification) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.notification.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 6 (Informational) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.information.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Display Level 7 (Debugging) Messages</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.debugging.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">For each Severity Level, display </td>";

        // A record count of 0 is shown as "all records", the same rule sortAndGetRequiredData
        // applies.
        if (recordCount == 0)
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\"> all records </td> ";
        else
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.recordCount.ToString() + " records</td> ";
        reportHeader += "</tr>";
        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Sort Data in </td>";

        if (sortAscending)
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Ascending order</td> ";
        else
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Descending order</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Group on the basis of </td>";

        if (groupOnSyslogTagOnly)
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Syslogtag only</td> ";
        else
            reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Syslogtag and Message</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Remove TimeStamp from message</td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.removeTimeStamp.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "<tr>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Remove outside IP addresses </td>";
        reportHeader += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.removeIPs.ToString() + "</td> ";
        reportHeader += "</tr>";

        reportHeader += "</table>";
        return reportHeader;
    }

    public void showFilterForm(string advancedFilters)
    {
        FilterForm objForm = new FilterForm(this);
        objForm.ShowDialog();
    }

    /// <summary>
    /// Appends the summary tables to the report body
    /// </summary>
    /// <param name="reportBody"></param>
    protected override void generateReportData(ref string reportBody)
    {
        try
        {
        
            Graph graph = new Graph();

            // generate the complete HTML report and store it to the holding variable
            reportBody += "<BR>" + "<Center>" + "<H3>Summary by Message Type</H3>" + "</Center>" + "<BR>";

            generateHTML(ref reportBody, attackData);
        }
        catch (Exception er)
        {
            CStaticHelpers.HandleException(er, true, "SummaryBySeverityLevel|generateReportData ");
        }
    }


    private DataSet CreateDataSet()
    {

        DataSet objDataSet = new summarybyseveritylevel.SummaryBySeverityLevelData();

        try
        {
            DataRow row;
            ArrayList data;

            foreach (Data d in attackData)
            {
                // Value must already be the ArrayList made by sortAndGetRequiredData. A Hashtable
                // still in place would fail this cast.
                data = (ArrayList) d.Value;
                foreach (Key k in data)
                {
                    row = objDataSet.Tables["SummaryBySeverityLeveltable"].NewRow();
                    row["Severity"] = d.Severity.ToString();
                    row["Code"] = k.EventId.ToString();                   
                    row["FirstOccurence"] = k.MinDate.ToString();
                    row["LastOccurence"] = k.MaxDate.ToString();                 
                    row["Message"] = k.Message.ToString();
                    row["Count"] = k.Counter.ToString();                    
                    objDataSet.Tables["SummaryBySeverityLeveltable"].Rows.Add(row);
                }
            }
            return objDataSet;
        }
        catch (Exception er)
        {
            // throw the encountered exec	   
            throw (er);
        }
    }

    /// <summary>
    /// reads the given xmlstring and fills the variables
    /// </summary>
    /// <param name="xmlString">The XML string that was returned by the HTML form</param>
    /// <returns>Nothing - object data is affected!</returns>
    public void readXML(string xmlString)
    {
        // An empty or null string leaves every setting unchanged. Otherwise every element written
        // by writeXML must be present and hold a value that Parse accepts, or the parse throws.
        if (!(xmlString == null || xmlString.Trim().Length == 0))
        {
            string temp = this.extractString("<GroupOnSyslogTagOnly>", "</GroupOnSyslogTagOnly>",xmlString);
            groupOnSyslogTagOnly = Boolean.Parse(temp);

            temp = this.extractString("<RemoveTimeStamp>", "</RemoveTimeStamp>", xmlString);
            removeTimeStamp = Boolean.Parse(temp);


            temp = this.extractString("<Alert>", "</Alert>", xmlString);
            this.alert = Boolean.Parse(temp);

            temp = this.extractString("<Critical>", "</Critical>", xmlString);
            this.critical = Boolean.Parse(temp);

            temp = this.extractString("<Warning>", "</Warning>", xmlString);
            this.warning = Boolean.Parse(temp);

            // The element names must match writeXML exactly, including "Informational" and
            // "RemoveURLs", which differ from the property names.
            temp = this.extractString("<Informational>", "</Informational>", xmlString);
            this.information = Boolean.Parse(temp);

            temp = this.extractString("<Debugging>", "</Debugging>", xmlString);
            this.debugging = Boolean.Parse(temp);

            temp = this.extractString("<Notification>", "</Notification>", xmlString);
            this.notification = Boolean.Parse(temp);

            temp = this.extractString("<Error>", "</Error>", xmlString);
            this.error = Boolean.Parse(temp);

          
            // A RecordCount of 0 stands for all records per level.
            temp = this.extractString("<RecordCount>", "</RecordCount>", xmlString);
            this.recordCount = Int64.Parse(temp);

            temp = this.extractString("<SortAscending>", "</SortAscending>", xmlString);
            this.sortAscending = Boolean.Parse(temp);


            temp = this.extractString("<RemoveIPs>", "</RemoveIPs>", xmlString);
            this.RemoveIPs = Boolean.Parse(temp);

            temp = this.extractString("<RemoveURLs>", "</RemoveURLs>", xmlString);
            this.RemoveURL = Boolean.Parse(temp);
        }
    }

    public void writeXML(System.Xml.XmlTextWriter x)
    {
        // These element names are the ones readXML extracts. Renaming one here needs the same
        // change there.
        x.WriteStartElement("AdvancedFilters");
        x.WriteElementString("GroupOnSyslogTagOnly", this.groupOnSyslogTagOnly.ToString());
        x.WriteElementString("RemoveTimeStamp", this.removeTimeStamp.ToString());

        x.WriteElementString("Alert", this.alert.ToString());
        x.WriteElementString("Critical", this.critical.ToString());
        x.WriteElementString("Warning", this.warning.ToString());
        x.WriteElementString("Informational", this.information.ToString());
        x.WriteElementString("Debugging", this.debugging.ToString());
        x.WriteElementString("Notification", this.notification.ToString());
        x.WriteElementString("Error", this.error.ToString());
     
        x.WriteElementString("RecordCount", this.recordCount.ToString());
        x.WriteElementString("SortAscending", this.SortAscending.ToString());

        x.WriteElementString("RemoveIPs", this.removeIPs.ToString());
        x.WriteElementString("RemoveURLs", this.RemoveURL.ToString());

        x.WriteEndElement();
    }

    /// <summary>
    /// Reads the report's records: each PIX message is counted under its severity level (with the
    /// time stamp cut off and addresses masked as set), then every level keeps its top groups.
    /// </summary>
    private void getReportData()
    {
        foreach (Hashtable record in ReadRecords())
        {
            string syslogtag = Convert.ToString(record["syslogtag"]);
            string message = Convert.ToString(record["message"]);
            DateTime time = Convert.ToDateTime(record["devicereportedtime"]);
            if (removeTimeStamp && message.IndexOf("%PIX") != -1)
                message = removeTimeStampFromMessage(message);
            addToList(determineSeverityLevel(syslogtag), syslogtag, preProcessMessage(message, syslogtag), time, time);
        }
        attackData = sortAndGetRequiredData(attackData);
    }

    private string removeTimeStampFromMessage(string message)
    {
        // Keeps the message from the first "%PIX" onward, so a syslog timestamp in front of it no
        // longer makes otherwise equal messages differ.
        int index = message.IndexOf("%PIX");
        message = message.Substring(index);
        return message;
    }

    private void incrementLevelCounter(string level)
    {
        // Level strings map to counts[0] for "Level 1" through counts[6] for "Level 7". Any other
        // string changes no counter.
        if (level.Equals("Level 1"))
            counts[0]++;
        else if (level.Equals("Level 2"))
            counts[1]++;
        else if (level.Equals("Level 3"))
            counts[2]++;
        else if (level.Equals("Level 4"))
            counts[3]++;
        else if (level.Equals("Level 5"))
            counts[4]++;
        else if (level.Equals("Level 6"))
            counts[5]++;
        else if (level.Equals("Level 7"))
            counts[6]++;
    }

    private void addToList(string level, string syslogtag, string message, DateTime min, DateTime max)
    {

        // Levels the user switched off return here, before total and the per-level counters are
        // touched, so they never show up in any count of the report.
        if (level == "Level 1" && !alert)
            return;
        if (level == "Level 2" && !critical)
            return;
        if (level == "Level 3" && !error)
            return;
        if (level == "Level 4" && !warning)
            return;
        if (level == "Level 5" && !notification)
            return;
        if (level == "Level 6" && !information)
            return;
        if (level == "Level 7" && !debugging)
            return;

        Key key = new Key(syslogtag, message, min, max);
        key.SortAscending = sortAscending;
        key.GroupOnSyslogTagOnly = groupOnSyslogTagOnly;
        
        // Messages are grouped by the hash code of the Key, so two messages land in the same
        // bucket exactly when their Key hash codes match; the Key also gets the grouping mode
        // before hashing.
        int infoUnitID = key.GetHashCode();
        Key temp = key;
        // The grand total and the per-level counter both count every accepted message, not the
        // distinct groups.
        total++;
        incrementLevelCounter(level);
        int index = -1;
        bool neu = false;
        Data data;
        index = find(attackData, level);
        // This is the first message seen for this level, so a new Data entry is created holding a
        // fresh hashtable with this one key, and both counters start at one.
        if (index == -1)
        {
            neu = true;
            Hashtable hashTemp = new Hashtable();
            hashTemp.Add(infoUnitID, key);
            key.Counter = key.Counter + 1;
            data = new Data(level, hashTemp);
            data.Counter = data.Counter + 1;
            attackData.Add(data);
        }
        else
        {
            data = (Data)attackData[index];
            data.Counter = data.Counter + 1;
            Hashtable hash = (Hashtable)data.Value;
            // An equal message was already seen at this level: its counter goes up and its first
            // and last occurrence are taken from the new message's dates.
            if (hash.ContainsKey(infoUnitID))
            {
                key = (Key)hash[infoUnitID];
                key.Counter = key.Counter + 1;
                if (temp.MinDate.CompareTo(key.MinDate) <= 0)
                {
                    key.MinDate = temp.MinDate;
                }
                else if (temp.MaxDate.CompareTo(key.MaxDate) >= 0)
                {
                    key.MaxDate = temp.MaxDate;
                }
            }
            else
            {
                hash.Add(infoUnitID, key);
                key.Counter = key.Counter + 1;
            }
        }
        // Severity name and description are set only once, when the level's Data entry is created.
        // A level string outside "Level 1" to "Level 7" leaves them unset.
        if (neu == true)
        {
            if (level.CompareTo("Level 1") == 0)
            {
                // "Immediate Action Needed";
                data.Severity = "Alert";
                data.Description = "Immediate Action Needed";
            }
            else if (level.CompareTo("Level 2") == 0)
            {
                // "Critical Condition";
                data.Severity = "Critical";
                data.Description = "Critical Condition";
            }
            else if (level.CompareTo("Level 3") == 0)
            {
                // "Error Condition";
                data.Severity = "Error";
                data.Description = "Error Condition";
            }
            else if (level.CompareTo("Level 4") == 0)
            {
                // "Warning Condition";
                data.Severity = "Warning";
                data.Description = "Warning Condition";
            }
            else if (level.CompareTo("Level 5") == 0)
            {
                // "Normal but significant Condition";
                data.Severity = "Notification";
                data.Description = "Normal but significant condition";
            }
            else if (level.CompareTo("Level 6") == 0)
            {
                // "Informational Message";
                data.Severity = "Informational";
                data.Description = "Informational Message only";
            }
            else if (level.CompareTo("Level 7") == 0)
            {
                // "Appears during debugging only";
                data.Severity = "Debugging";
                data.Description = "Appears during debugging only";
            }
        }
    }

    private string determineSeverityLevel(string syslogtag)
    {

        try
        {
            // The level is the single character after the first dash of the tag. For example,
            // "PIX-3-106011" gives "Level 3".
            int index = syslogtag.IndexOf("-");
            // With no dash, or with a dash as the last character, the caught exception falls
            // through. In both cases the result is an empty string, which matches none of the
            // level filters or counters.
            if (index != -1)
            {
                string level = syslogtag.Substring(index + 1, 1);
                return "Level " + level;
            }
        }
        catch (Exception er)
        {
            CStaticHelpers.HandleException(er, true, "SummaryBySeverityLevel|determineSeverityLevel)");
        }
        return "";
    }

    private string preProcessMessage(string message, string syslogtag)
    {
        string preMessage = message;
        string from;
        int fromIndex;
        int startIndex;
        int endIndex;

        // Each known message type has its varying parts overwritten with "xxxx". This lets
        // messages that differ only in port, connection number or address fall into the same
        // group.
        if (syslogtag.IndexOf("PIX-3-106011") != -1) // <spaceip>/xxxx spaceip
        {
            if (message.IndexOf("icmp") == -1)
            {
                from = "src outside:";
                fromIndex = message.IndexOf(from);
                if (fromIndex == -1)
                {
                    from = "src inside:";
                    fromIndex = message.IndexOf(from);
                }
                if (fromIndex != -1)
                {
                    startIndex = message.IndexOf("/", fromIndex);
                    if (startIndex != -1)
                    {
                        endIndex = message.IndexOf(" ", startIndex);
                        if (endIndex != -1)
                        {
                            if (removeIPs)
                                preMessage = message.Substring(0, fromIndex + from.Length) + "xxxx/";
                            else
                                preMessage = message.Substring(0, startIndex + 1);

                            preMessage += "xxxx";
                            preMessage += message.Substring(endIndex);
                        }
                    }
                }
            }
            else
            {
                // For icmp messages there is no port part, so only the address after "src
                // outside:" is masked, and only when removeIPs is set.
                if (removeIPs)
                {
                    from = "src outside:";
                    fromIndex = message.IndexOf(from);
                    if (fromIndex != -1)
                    {
                        endIndex = message.IndexOf(" ", fromIndex + from.Length);
                        if (endIndex != -1)
                        {
                            preMessage = message.Substring(0, fromIndex + from.Length);
                            preMessage += "xxxx";
                            preMessage += message.Substring(endIndex);
                        }
                    }
                }
            }
        }
        else if (syslogtag.IndexOf("PIX-3-313001") != -1)
        {		//from <spaceip>
            if (removeIPs)
            {
                from = "from ";
                fromIndex = message.IndexOf(from);
                if (fromIndex != -1)
                {
                    endIndex = message.IndexOf(" ", fromIndex + from.Length);
                    if (endIndex != -1)
                    {
                        preMessage = message.Substring(0, fromIndex + from.Length);
                        preMessage += "xxxx";
                        preMessage += message.Substring(endIndex);
                    }
                }
            }
        }
        else if (syslogtag.IndexOf("PIX-4-106023") != -1)
        {

            // for request type icmp
            if (message.IndexOf("icmp") != -1 && removeIPs)
            {
                from = "src outside:";
                fromIndex = message.IndexOf(from);
                if (fromIndex != -1)
                {
                    endIndex = message.IndexOf(" ", fromIndex + from.Length);
                    if (endIndex != -1)
                    {
                        preMessage = message.Substring(0, fromIndex + from.Length);
                        preMessage += "xxxx";
                        preMessage += message.Substring(endIndex);
                    }
                }
            }
            else
            {
                // This branch also runs for icmp messages when removeIPs is off. It then tries the
                // "src outside:" and "dst outside:" address/port form.
                from = "src outside:";
                fromIndex = message.IndexOf(from);
                if (fromIndex == -1)
                {
                    from = "dst outside:";
                    fromIndex = message.IndexOf(from);
                }
                if (fromIndex != -1)
                {
                    if (fromIndex != -1)
                    {
                        startIndex = message.IndexOf("/", fromIndex);
                        if (startIndex != -1)
                        {
                            endIndex = message.IndexOf(" ", startIndex);
                            if (endIndex != -1)
                            {
                                if (removeIPs)
                                    preMessage = message.Substring(0, fromIndex + from.Length) + "xxxx/";
                                else
                                    preMessage = message.Substring(0, startIndex + 1);
                                preMessage += "xxxx";
                                preMessage += message.Substring(endIndex);
                            }
                        }
                    }
                }
            }
        }
        else if (syslogtag.IndexOf("PIX-6-302002") != -1)
        {
            //Teardown TCP connection xxxx 
            from = "Teardown TCP connection ";
            fromIndex = message.IndexOf(from);
            if (fromIndex != -1)
            {
                //ignore connection number
                startIndex = fromIndex + from.Length;
                endIndex = message.IndexOf(" ", startIndex);
                // startIndex - 1 drops the space that ends the "from" text, because " xxxx "
                // supplies its own spaces around the masked connection number.
                preMessage = message.Substring(0, startIndex - 1) + " xxxx ";
                //faddr <spaceip>/xxxx gaddr <spaceip>/xxxx laddr <spaceip>/xxxx

                int fIndex = message.IndexOf("faddr");
                int gIndex = message.IndexOf("gaddr");
                int length = gIndex - fIndex;

                // The faddr part is copied unchanged, up to "gaddr". If faddr is missing or comes
                // after gaddr, only the masked connection number is kept.
                if (length > 0)
                {
                    preMessage += message.Substring(fIndex, length);
                    startIndex = message.IndexOf("/", gIndex);
                    if (startIndex != -1)
                    {
                        endIndex = message.IndexOf(" ", startIndex);
                        if (endIndex != -1)
                        {
                            if (removeIPs)
                                preMessage += "gaddr xxxx/xxxx laddr xxxx/xxxx duration xxxx bytes xxxx (TCP xxxx)";
                            else
                            {
                                // Without removeIPs, the gaddr and laddr addresses are kept and
                                // only their ports are masked. Duration and byte counts are always
                                // masked.
                                preMessage += message.Substring(gIndex, startIndex - gIndex + 1) + "xxxx ";
                                int lIndex = message.IndexOf("laddr");
                                startIndex = message.IndexOf("/", lIndex);

                                if (startIndex != -1)
                                {
                                    endIndex = message.IndexOf(" ", startIndex);
                                    if (endIndex != -1)
                                    {
                                        length = startIndex - lIndex + 1;
                                        preMessage += message.Substring(lIndex, length) + "xxxx ";
                                    }
                                    // duration <spaceip> bytes <spaceip> (TCPFIN)
                                    preMessage += "duration xxxx bytes xxxx ";
                                    int rIndex = message.IndexOf("(");

                                    if (rIndex != -1)
                                    {
                                        endIndex = message.IndexOf(" ", rIndex);
                                        length = endIndex - rIndex;
                                        if (length > 0)
                                        {
                                            preMessage += message.Substring(rIndex, length);
                                            preMessage += " xxxx)";
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        else if (syslogtag.IndexOf("PIX-6-302005") != -1 || syslogtag.IndexOf("PIX-6-302006") != -1)
        {	//faddr <spaceip>/xxxx

            from = "faddr";
            fromIndex = message.IndexOf(from);
            if (fromIndex != -1)
            {
                startIndex = message.IndexOf("/", fromIndex);
                if (startIndex != -1)
                {
                    endIndex = message.IndexOf(" ", startIndex);
                    if (endIndex != -1)
                    {
                        if (removeIPs)
                            preMessage = message.Substring(0, fromIndex + from.Length + 1) + "xxxx/";
                        else
                            preMessage = message.Substring(0, startIndex + 1);

                        preMessage += "xxxx";
                        preMessage += message.Substring(endIndex);
                    }
                }

            }
        }
        else if (syslogtag.IndexOf("PIX-5-304001") != -1)
        {
            if (removeURL)
            {
                from = "URL";
                fromIndex = message.IndexOf(from);
                if (fromIndex != -1)
                {
                    // Everything after "URL" is dropped, not only the URL itself, so all such
                    // messages group together.
                    preMessage = message.Substring(0, fromIndex + from.Length);
                    preMessage += " xxxx";
                }
            }

        }


        // When no pattern matches, or a searched part is missing, the message is returned
        // unchanged.
        return preMessage;
    }

    /// <summary>
    ///  Sorts the entries of every severity level and keeps only the number of
    ///  records which are to be displayed in the report as top records.
    /// </summary>
    /// <returns>ArrayList</returns>
    private ArrayList sortAndGetRequiredData(ArrayList data)
    {
        ArrayList finalReportData = null;
        Hashtable tempCounts = null;

        ArrayList reportData = new ArrayList();
        foreach(Data d in data){
            reportData.Add(d);
            tempCounts = (Hashtable)d.Value;
            int size = tempCounts.Values.Count;
            finalReportData = new ArrayList();
            foreach (Key entry in tempCounts.Values)
            {
                finalReportData.Add(entry);
            }
            // The order comes from the Key comparison. The sort direction and grouping flags were
            // set on each Key in addToList.
            finalReportData.Sort();
            // A recordCount of 0 keeps every entry. Otherwise only the first recordCount entries
            // after sorting are kept. For example, 50 keeps entries 0 to 49 of a level with 120
            // groups.
            if (recordCount != 0 && recordCount < finalReportData.Count)
            {
                // GetRange takes an int. The check above makes recordCount smaller than Count
                // here, so it fits.
                finalReportData = finalReportData.GetRange(0, int.Parse(recordCount.ToString()));
            }
            d.Value = finalReportData;
        }
        return reportData;
    }

    private void generateSeverityHTML(ref string reportBody, ArrayList reportData, bool entered)
    {
        string[] eRows = new string[] { "ReportEntryCell1", "ReportEntryCell2" };
        int stripeCounter = 0;
        bool enteredNow = false;

        StringBuilder sb = new StringBuilder();

        foreach (Data d in reportData)
        {

            String key = d.Key.ToString();
            ArrayList value = (ArrayList)d.Value;

            // The anchor name is the severity name, which the summary table links to with "#" plus
            // the same name.
            sb.Append("<B><a name=\"" + d.Severity + "\">" + d.Severity + "</a></B><BR>" + "<table Class=\"ReportHeader2\"" + " width=\"100%\">" + "<tr>" + "<td width=\"100\" nowrap align=\"center\">" + "Code" + "</td>" + "<td width=\"150\" nowrap align=\"center\">" + "First Message" + "</td>" + "<td width=\"150\" nowrap align=\"center\">" + "Last Message" + "</td>" + "<td width=\"100%\" align=\"left\">" + "Message" + "</td>" + "<td width=\"100\" nowrap align=\"center\">" + "Count" + "</td>" + "</tr>\r\n" + "</table>");

            foreach (Key entry in value)
            {
                enteredNow = true;
                sb.Append("<table Class=\"" + eRows[stripeCounter] + "\" width=\"100%\">" + "<tr>" +
                    "<td width=\"100\" nowrap align=\"center\">" + System.Net.WebUtility.HtmlEncode(Convert.ToString(entry.EventId)) + "</td>" +
                    "<td width=\"150\" nowrap align=\"center\">" + entry.MinDate.ToString() + "</td>" +
                    "<td width=\"150\" nowrap align=\"center\">" + entry.MaxDate.ToString() + "</td>" +
                    "<td width=\"100%\" align=\"left\">" + System.Net.WebUtility.HtmlEncode(Convert.ToString(entry.Message)) + "</td>" +
                    "<td width=\"100\" nowrap align=\"center\">" + entry.Counter.ToString() + "</td>" +
                    "</tr></table>");
                // Rows alternate between the two cell styles to give the table stripes.
                if (stripeCounter == 0)
                {
                    stripeCounter = 1;
                }
                else
                {
                    stripeCounter = 0;
                }
            }
            sb.Append("<HR>");
        }

        reportBody += sb.ToString();
        sb = null;

        // The "no results" help text appears only when neither the summary nor any severity
        // section produced a row.
        if (!(entered || enteredNow))
        {
            reportBody += "<p><p><table Class=\"ReportHeader2\">" +
                "<tr><td><B>FOR LOG FILES REPORTS:</B></td></tr>" +
                "<tr><td>=========================</td></tr>" +
                "<tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>" +
                "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>" +
                "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>" +
                "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>" +
                "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>" +
                "<tr> <td><p align = \"left\">  <A HREF = \"http://www.vendor.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>" +
                "<tr> <td><p align = \"left\">  <A HREF = \"http://www.vendor.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>" +
                "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>" +
                "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>" +
                "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr>" +
                "<tr><td>=========================</td></tr>" +
                "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>" +
                "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>" +
                "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr>" +
                "<tr><td>=========================</td></tr>" +
                "<tr><td></td></tr>" +
                " <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr>" +
                "</table>";
        }
    }

    private void generateHTML(ref string reportBody, ArrayList reportData)
    {

        string[] eRows = new string[] { "ReportEntryCell1", "ReportEntryCell2" };
        int stripeCounter = 0;

        // Header line of the HTML table
        reportBody += "<BR>" + "<table Class=\"ReportHeader2\" width=\"600\">";
        reportBody += "<tr>";
        reportBody += "<td width=\"50\" nowrap align=\"center\">Level</td>";
        reportBody += "<td width=\"100\" nowrap align=\"center\">Severity</td>";
        reportBody += "<td width=\"300\" nowrap align=\"center\">Description</td>";
        reportBody += "<td width=\"100\" nowrap align=\"center\">Count</td>";
        reportBody += "</tr>\r\n";
        reportBody += "</table>";
        // line of the HTML table - end

        reportData.Sort();

        bool enteredNow = false;

        foreach (Data d in reportData)
        {
            enteredNow = true;
            String key = d.Key.ToString();
    
            reportBody += "<table Class=\"" + eRows[stripeCounter] + "\" width=\"600\">";
            reportBody += "<tr>";
            reportBody += "<td width=\"50\" nowrap align=\"center\">" + key + "</td>";
            reportBody += "<td width=\"100\" nowrap align=\"center\"><a href=\"#" + d.Severity + "\">" + d.Severity + "</td>";
            reportBody += "<td width=\"300\" nowrap align=\"center\">" + d.Description + "</td>";
            reportBody += "<td width=\"100\" nowrap align=\"center\">" + d.Counter.ToString() + "</td>";
            reportBody += "</tr></table>";
            
            if (stripeCounter == 0)
            {
                stripeCounter = 1;
            }
            else
            {
                stripeCounter = 0;
            }
        }

        //Row for total count
        reportBody += "<table Class=\"" + eRows[stripeCounter] + "\" width=\"600\">";
        reportBody += "<tr>";
        reportBody += "<td width=\"50\" nowrap align=\"center\"> </td>";
        reportBody += "<td width=\"100\" nowrap align=\"center\"> </td>";
        reportBody += "<td width=\"300\" nowrap align=\"center\">TOTAL</td>";
        reportBody += "<td width=\"100\" nowrap align=\"center\">" + total.ToString() + "</td>";
        reportBody += "</tr></table>";

        // Passes on whether any level row was written, so the detail part can decide about the "no
        // results" text.
        generateSeverityHTML(ref reportBody, reportData, enteredNow);
    }

    /// <summary>
    /// Linear search for the Data entry whose key equals the level string. It returns its index, or
    /// -1 when the level has not been seen yet.
    /// </summary>
    private int find(ArrayList reportData, object k /* here type of obj is always string*/ )
    {
        string key = k.ToString();
        Data d = null;
        string keyTemp = "";
        int index = 0;
        while (index < reportData.Count)
        {
            d = (Data)reportData[index];
            keyTemp = d.Key.ToString();
            if (key.Equals(keyTemp))
                return index;
            index++;
        }

        return -1;
    }
}
}
