using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Text;
using System.Net;
using System.Security;

using CrystalDecisions.CrystalReports.Engine;


using BaseClassForReports;

namespace AccessedWebSitesReport {
    /// <summary>
    /// Class for AccessedWebsites Report
    /// </summary>
    /// 

    #region Data
    /// Helper class Data
    public class Data : IComparable {
        /// <summary>
        /// This property provides access to the Key.
        /// </summary>
        public object Key {
            get {
                return key;
            }
            set {
                key = value;
            }
        }

        /// <summary>
        /// This property provides access to the Value.
        /// </summary>
        public object Value {
            get {
                return val;
            }
            set {
                val = value;
            }
        }

        private object key = null;
        private object val = null;

        public  Data(object key, object val) {
            this.key = key;
            this.val = val;
        }

        /// <summary>
        /// Sorts by Value in descending order, so ArrayList.Sort puts the largest count first:
        /// values 12 and 5 sort as 12, 5. Both Values must print as whole numbers that fit a long.
        /// Key is ignored, and equal counts compare as 0, so their order after Sort is not fixed.
        /// The argument must be a Data, or the cast throws.
        /// </summary>
        public int CompareTo(object key) {
            Data d = (Data)key;

            long l1 = long.Parse(val.ToString());
            long l2 = long.Parse(d.Value.ToString());

            if(l1 < l2)
                return 1;

            if(l1 > l2)
                return -1;

                
            return 0;
        }
    }
    #endregion Data

    /// <summary>
    /// Report Class Derived from ReportsBaseClass and IReportInterface
    /// </summary>
    public class AccessedWebSitesReport : ReportsBaseClass, IReportInterface {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AccessedWebSitesReport() {
            myDataSet = null;
            AccessedWebsites = null;
            Surfer = null;
            resolveHostNames = false;
            // The default of 10 matches the initial value of the filter form control, and 0 would
            // mean all records.
            topRecords = 10;

			
			this.logFileReport = true;
			this.reportVersion = 3;
            this.reportType = "PIX";
            this.reportTitle = "Accessed Web Sites Report";
            this.reportDescription = "This report tells you which Web Sites were accessed from your network and " +
                "which ones were accessed the most";
            
            this.excludedFields = 
                "SystemEvents.EventUser " +
                "SystemEvents.FromHost " +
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
                "SystemEvents.SysLogTag " +
                "SystemEvents.EventLogType " +
                "SystemEvents.GenericFileName";
                
            this.disableAdvancedFilters = true;
            this.disableSelectFormulaControl = false;

            base.SupportsCrystal = true;
            base.OpenInReportViewer = true;
            base.ExportIntoFile = false;
            open = false;

            // A value of 1 selects the Crystal Reports branch in startAlgo, and 0 selects the HTML
            // branch.
            base.GenerateReportType = GenerationTypes.CrystalReport;
            base.DisableLegacyHTMLOption = true;
            base.RequiredSemObj = new string[]{"Websites"};
        }

        #endregion Constructors

        #region Private Members
        private DataSet			myDataSet;
        private ArrayList		dataList;
        private ArrayList		AccessedWebsites;
        private ArrayList		Surfer;
        private bool resolveHostNames;
        private int topRecords;

        #endregion Private Members

        #region Properties
        /// <summary>
        /// This Property provides access to the resolveHostNames.
        /// </summary>
        public bool ResolveHostNames {
            get {
                return resolveHostNames;
            }
            set {
                resolveHostNames = value;
            }
        }

        /// <summary>
        /// This Property provides access to the topRecords.
        /// </summary>
        public int TopRecords {
            get {
                return topRecords;
            }
            set {
                topRecords = value;
            }
        }

        #endregion Properties
        
        #region Public Functions
        /// <summary>
        /// This method is the one and only method which will be exported by the IReport Interface
        /// and all the code for creating the Report should go here
        /// </summary>
        public override void startAlgo() {
            try {
                base.InitWaitHelper(5);
				// This path matches the one the Crystal branch loads below, and the two must stay
				// in step.
				base.CheckAndCreateReportFile("AccessedWebSitesReport.AccessedWebSitesReportFile.rpt", "\\reports\\AccessedWebSitesReportFile.rpt", typeof(AccessedWebSitesReport).Assembly);
                base.IncrementWaitStatus("Getting Data ");
                getReportData();
                base.IncrementWaitStatus("Generating Report");

                string exportFileName = "";
                
                base.IncrementWaitStatus("Creating Report");
                if(base.GenerateReportType == GenerationTypes.HTML_Report) {
                    exportFileName = this.generateReport();

                    base.HideWaitHelper();
                } else {
                
                    // CRYSTAL REPORTS
                    if(base.GenerateReportType == GenerationTypes.CrystalReport) {
                        base.GenerateReportFileName("AccessedWebSitesReport");

                        ReportDocument crystalReport = new ReportDocument();
						crystalReport.Load(base.CurrentDirectory + @"\reports\AccessedWebSitesReportFile.rpt");
                        base.IncrementWaitStatus("Filling Report with Data");
                        DataSet data = this.CreateDataSet();
                        crystalReport.SummaryInfo.ReportTitle = this.reportTitle;
                        crystalReport.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
                        crystalReport.SummaryInfo.ReportComments = this.reportDescription;
                        crystalReport.SetDataSource(data);

						// Each DataTable is bound by name, so every table in the data set needs a
						// table of the same name in the .rpt file. The subreports below get the
						// same binding.
						foreach (DataTable  temp in data.Tables) {
							crystalReport.Database.Tables[temp.TableName].SetDataSource(temp);
						}			

						for (int i = 0; i < crystalReport.Subreports.Count; i++) {
							crystalReport.Subreports[i].SetDataSource(data);							

							foreach (DataTable  temp in data.Tables) {
								crystalReport.Subreports[i].Database.Tables[temp.TableName].SetDataSource(temp);
							}						
						}

                        // The viewer is shown only for interactive runs. Under the job manager,
                        // the report is always exported instead, in the next block.
                        if(this.bOpenInReportViewer && !bRunsInJobManager) {
                            base.HideWaitHelper();
                            base.ShowReportInWindow(crystalReport);
                        }

                        if(this.bExportIntoFile || bRunsInJobManager) {
                            exportFileName = savePath + base.GetExtensionByFormat(base.ExportIntoFileType);
                            crystalReport.ExportToDisk(base.ExportIntoFileType, exportFileName);
                            string ret = base.CheckandPackData2Report(crystalReport, data, base.ExportIntoFileType, exportFileName);
                            // A non-empty result replaces the exported file name as the path that
                            // is opened and kept for the job manager.
                            if (ret.Length > 0)
                                exportFileName = ret;
                        }
							
                        else
                            open = false;

                        crystalReport.Close();
                    }
                    // CRYSTAL REPORTS
                }
                if(open && !bRunsInJobManager)
                    base.openReport(exportFileName);

                // savePathForJM keeps the output path after savePath is cleared here and again in
                // finally.
                this.savePathForJM = exportFileName;
                this.savePath = "";
            } catch(Exception e) {
                throw e;
            } finally {
                this.savePath = "";
                // This runs on success and on failure alike, so no path or list carries over into
                // the next run.
                this.dataList = null;

                GC.Collect();
                base.UnloadWaitHelper();
            }
        }

        /// <summary>
        /// This method creates a dataset to mirror a database
        /// </summary> 
        /// <returns>DataSet</returns>
        private DataSet CreateDataSet() {
            try {
                return myDataSet;
            } catch(Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Reads the report's records and counts each PIX URL access ("source Accessed URL
        /// server:url") per web server, web site address and source address into myDataSet.
        /// </summary>
        /// <returns>void</returns>
        private void getReportData() {
            myDataSet = new AccessedWebSitesReportData();
            DataTable table = myDataSet.Tables[0];
            Hashtable rows = new Hashtable();

            foreach(Hashtable record in ReadRecords()) {
                string message = Convert.ToString(record["message"]);
                int index = message.IndexOf(" Accessed ");
                if(index == -1 || message.IndexOf("URL", index) == -1)
                    continue;

                string source = message.Substring(0, index);
                source = source.Substring(source.LastIndexOf(" ") + 1);
                string webserver = getIP(message, "URL");
                string websiteaddress = getURL(message.Substring(message.IndexOf("URL", index)), ":").Substring(1).Trim();

                string key = webserver + ":" + websiteaddress + " " + source;
                DataRow row = (DataRow)rows[key];
                if(row == null) {
                    row = table.NewRow();
                    row["webserver"] = webserver;
                    row["websiteaddress"] = websiteaddress;
                    row["source_address"] = source;
                    row["accesscount"] = 0;
                    table.Rows.Add(row);
                    rows[key] = row;
                }
                row["accesscount"] = (int)row["accesscount"] + 1;
            }
        }

        //-------------------------------------------------------------------

        /// <summary>
        /// Generates the REPORT HEADER
        /// </summary> 
        /// <returns>string</returns>
        protected override string applyReportHeader() {
            string retStr = "";
            
            retStr += "<table Class=\"ReportHeader1\" width=\"100%\">";
            retStr += "<tr>";
            retStr += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
            retStr += "<td width=\"100%\" nowrap align=\"center\">";
            retStr += this.reportTitle;
            retStr += "</td>";
            retStr += "<td rowspan=\"4\" nowrap align=\"right\">";
            retStr += "<a href=\"http://www.product-home.example\"><img src=\"" + this.imageLocation + "/Telvizo-logo.gif\"" + " border=0 width=100 height=41>" + "</a><br>";
            retStr += "</td>";
            retStr += "</tr>\r\n";
            retStr += "<tr>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString() + "</td> ";
            retStr += "</tr>";

            // The filter row appears only when a where clause is set, and the date row appears
            // only for reports that are not database reports.
            if (this.whereClause.Length != 0) {
                retStr += "<tr>";
                retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 1</td>";
                retStr += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + this.whereClauseForHeader + "</td> ";
                retStr += "</tr>";
            }
            
            if(!IsDatabaseReport) {
                retStr += "<tr>";
                retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
                retStr += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + this.filterDate.ToString() + "</td> ";
                retStr += "</tr>";
            }

            // advanced filters
            retStr += "<tr>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 2</td>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Resolve Hostnames = " + this.resolveHostNames.ToString() + "</td> ";
            retStr += "</tr>";
            retStr += "<tr>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 3</td>";
            retStr += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\"> " + this.getTopStringForHeader() + "</td> ";
            retStr += "</tr>";
            retStr += "</table>";

            return retStr;
        }

        //-------------------------------------------------------------------

        /// <summary>
        /// Reads the Extended Report Options
        /// </summary> 
        /// <returns>void</returns>
        public void readXML(string xmlString) {
            // Null or blank input keeps the current settings. Otherwise both elements must be
            // present and hold text that bool.Parse and int.Parse accept, as writeXML produces
            // ("True"/"False" and a plain integer).
            if(xmlString != null && xmlString.Trim().Length != 0) {
                string sTemp;
                sTemp = this.extractString("<ResolveHostName>", "</ResolveHostName>", xmlString);
                this.resolveHostNames = bool.Parse(sTemp);
                sTemp = this.extractString("<TopRecords>", "</TopRecords>", xmlString);
                this.topRecords = int.Parse(sTemp);
            }
        }

        //-------------------------------------------------------------------

        /// <summary>
        /// Writes the Extended Report Specific Options
        /// </summary> 
        /// <returns>void</returns>
        public void writeXML(XmlTextWriter x) {
            x.WriteStartElement("AdvancedFilters");
            // These element names must match the tags readXML extracts, or saved settings cannot
            // be read back.
            x.WriteElementString("ResolveHostName", this.resolveHostNames.ToString());
            x.WriteElementString("TopRecords", this.topRecords.ToString());
            x.WriteEndElement();
        }

        //-------------------------------------------------------------------

        /// <summary>
        /// Shows the Report Advanced Filter form for setting the extended report options
        /// </summary> 
        /// <returns>void</returns>
        public void showFilterForm(string advancedFilters) {
           // The form writes the new settings straight into this report when Set is pressed, and
           // the dialog result is not checked here.
           FilterForm f = new FilterForm(this);
           f.ShowDialog();
        }

        //-------------------------------------------------------------------

        /// <summary>
        /// Generates the Report into a String 
        /// </summary>
        /// <param name="reportBody" type="string">
        ///     <para>
        ///     The string into which to write the report.
        /// </para>
        /// </param>
        /// <returns>void</returns>
        protected override void generateReportData(ref string reportBody) {
            try {
                this.prepareDataForHTMLReport();
                base.IncrementWaitStatus("Filling Report with Data");	
							
                // One Graph instance is reused for both charts. Its Data is replaced and the other
                // settings are set again before the second chart.
                Graph g = new Graph();
                SortedList hash = new SortedList();
                hash["WebSites"] = AccessedWebsites; // ArrayList of Data
                g.Data = hash;
                g.TableWidth = "600";
                g.ImagePath = this.imageLocation;
                g.ResolveHostNames = this.resolveHostNames;
                g.SetHoriBars(true);
                reportBody = reportBody + "<BR><Center><H3>Web Sites Vs Count</H3></Center><BR>";
                reportBody = reportBody + g.generateGraphHTMLString();
                
                this.generateHTML(ref reportBody, this.dataList);	
                
                SortedList hash2 = new SortedList();
                hash2["Surfer"] = Surfer; // ArrayList of Data
                g.Data = hash2;
                g.TableWidth = "600";
                g.ImagePath = this.imageLocation;
                g.ResolveHostNames = this.resolveHostNames;
                g.SetHoriBars(true);
                reportBody = reportBody + "<BR><Center><H3>Top Web Surfer</H3></Center><BR>";
                reportBody = reportBody + g.generateGraphHTMLString();
                
                this.generateHTML(ref reportBody, this.dataList);	
                
            } catch(Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Returns the string that is placed in the report header
        /// </summary> 
        /// <returns>string</returns>
        private string getTopStringForHeader() {
            // 0 is the value for no limit, matching the truncation in prepareDataForHTMLReport.
            if(topRecords == 0)
                return "Display All Records";
            else
                return "Display Top " + topRecords + " Records";
        }

        /// <summary>
        /// Extracts the IP Address of the server from the given message string
        /// </summary> 
        /// <param name="message" type="string">
        ///     <para>
        ///     The block of string in which to search
        ///     </para>
        /// </param>
        /// <param name="field" type="string">
        ///     <para>
        ///     The field for which to search i.e. server;
        ///     </para>
        /// </param>
        /// <returns>string</returns>
        private string getIP(string message, string field) {
            int start = message.IndexOf(field);
            int end, len;

            start += (field.Length + 1);
            end = message.IndexOf(":", start);

            len = end - start;
			return message.Substring(start, len);
		}

        /// <summary>
        /// Extracts the URL of the accessed WebSite in the given block of string
        /// </summary> 
        /// <param name="message" type="string">
        ///     <para>
        ///     The block of string in which to search
        ///     </para>
        /// </param>
        /// <param name="field" type="string">
        ///     <para>
        ///     The field for which to search
        ///     </para>
        /// </param>
        /// <returns>string</returns>
        private string getURL(string message, string field) {
            // The result starts at the field name itself and runs to the end of message. If field
            // is absent, IndexOf gives -1 and Substring throws.
            int start = message.IndexOf(field);

			return message.Substring(start);
		}

        /// <summary>
        /// This function prepares the data to be fed to the graph class
        /// </summary>
        /// <returns>void</returns>
        private void prepareDataForHTMLReport() {
            AccessedWebsites = new ArrayList();
            Surfer = new ArrayList();
            int index = -1;
            Data d = null;

            // An empty filter selects every row. This sort order only fixes the order of visits,
            // since the totals are sorted again by count at the end.
            DataRow[] rows = myDataSet.Tables[0].Select("", "webserver, websiteaddress, accesscount DESC");

            string full_url = "";

            foreach(DataRow row in rows) {
                // The website key is webserver and websiteaddress joined by a colon. SplitFullUrl
                // later splits it back at the first colon, which restores both parts only when
                // webserver holds no colon.
                full_url = row["webserver"] + ":" + row["websiteaddress"];
                // Rows with the same key are summed: (a, /x, 3) and (a, /x, 2) give one entry
                // "a:/x" with 5. find is a linear scan, so this loop grows with the number of rows
                // times the number of distinct keys.
                index = find(AccessedWebsites, full_url);
                if(index == -1) {
                    // Values are stored as boxed int, and CompareTo reads them back through
                    // ToString.
                    d = new Data(full_url, Convert.ToInt32(row["accesscount"].ToString()));
                    AccessedWebsites.Add(d);
                } else {
                    d = (Data)AccessedWebsites[index];
                    d.Value = Convert.ToInt32(d.Value.ToString()) + Convert.ToInt32(row["accesscount"].ToString());
                }

                // Per-client totals are kept apart from the website totals, and the same row
                // counts toward both lists.
                index = find(Surfer, row["source_address"].ToString());

                if(index == -1) {
                    d = new Data(row["source_address"].ToString(), Convert.ToInt32(row["accesscount"].ToString()));
                    Surfer.Add(d);
                } else {
                    d = (Data)Surfer[index];
                    d.Value = Convert.ToInt32(d.Value.ToString()) + Convert.ToInt32(row["accesscount"].ToString());
                }
            } // foreach

            AccessedWebsites.Sort();
            Surfer.Sort();
            // Truncation happens only after sorting, so the kept entries are the largest totals. A
            // value of 0 keeps everything. A negative value passes the Count test, and GetRange
            // then throws.
            if(topRecords != 0 && TopRecords < AccessedWebsites.Count)
                AccessedWebsites = AccessedWebsites.GetRange(0, topRecords);

            if(topRecords != 0 && TopRecords < Surfer.Count)
                Surfer = Surfer.GetRange(0, topRecords);
        }

        /// <summary>
        /// This function splits the url into the webserver and the websiteaddress
        /// at the first colon
        /// </summary>
        /// <param name="url" type="string">
        ///     <para>
        ///     The url to split i.e. webserver:websiteaddress
        ///     </para>
        /// </param>
        /// <param name="webserver" type="string">
        ///     <para>
        ///     The webserver part of the URL
        ///     </para>
        /// </param>
        /// <param name="websiteaddress" type="string">
        ///     <para>
        ///     The website address part of the URL
        ///     </para>
        /// </param>
        /// <returns>void</returns>
        private void SplitFullUrl(string url, ref string webserver, ref string websiteaddress) {
            // Only the first colon splits, so any later colons stay in websiteaddress. Without a
            // colon, the whole string becomes the webserver.
            int spaceIndex = url.IndexOf(":");

            if(spaceIndex != -1 ) {
                webserver = url.Substring(0, spaceIndex);
                websiteaddress = url.Substring(spaceIndex+1).Trim();
            } else {
                webserver = url;
                websiteaddress = "";
            }
        }

        /// <summary>
        /// This function generates the report from the information that has been passed to
        /// it via the ArrayList
        /// </summary>
        /// <param name="reportBody" type="string">
        ///     <para>
        ///     the string to which the generated HTML is appended
        ///     </para>
        /// </param>
        /// <param name="reportData" type="ArrayList">
        ///     <para>
        ///     an arraylist containing the information to be generated into HTML
        ///     </para>
        /// </param>
        /// <returns>void</returns>
        private void generateHTML(ref string reportBody, ArrayList reportData) {
            string[] cssClass = new string[2];
            int cssIndex = 0;
            cssClass[0] = "ReportEntryCell1";
            cssClass[1] = "ReportEntryCell2";

            string webserver = "";
            string websiteaddress = "";

            reportBody = reportBody + "<BR><table Class=\"ReportHeader2\" width=\"600\">";
            reportBody = reportBody + "<tr>";
            reportBody = reportBody + "<td width=\"300\" nowrap align=\"center\">WebSite URL</td>";
            reportBody = reportBody + "<td width=\"300\" nowrap align=\"center\">Count</td>";
            reportBody = reportBody + "</tr>\r\n";
            reportBody = reportBody + "</table>";

            bool bThereAreResults = false;

            StringBuilder sb = new StringBuilder();

            foreach(Data d in this.AccessedWebsites) {
                bThereAreResults = true;
                cssIndex = 0;
                string tableString = "<table width=\"600\">";
                string key = d.Key.ToString();
                this.SplitFullUrl(key, ref webserver, ref websiteaddress);
                // The detail rows must be selected with the raw webserver, before the lookup below
                // replaces it. Single quotes are doubled because the filter is a DataTable
                // expression string literal.
                DataRow[] rows = myDataSet.Tables[0].Select("webserver='" + webserver.Replace("'", "''") + "' AND websiteaddress='" + websiteaddress.Replace("'", "''") + "'", "accesscount DESC");

                if(resolveHostNames) {
                    // This is one blocking DNS lookup per listed site, which is why the form warns
                    // that resolving is slow. A failed lookup throws, and the exception ends the
                    // whole report.
                    IPHostEntry h = Dns.GetHostEntry(webserver);
                    webserver = h.HostName;
                    key = webserver + ":" + websiteaddress;
                }

                // table header
                tableString = tableString
                    + "<tr bgcolor=\"#008B8B\"><td width=\"300\" nowrap align=\"center\"><font color=\"#ffffff\">"
                    + WebUtility.HtmlEncode(key) + "</font></td>"
                    + "<td width=\"300\" nowrap align=\"center\"><font color=\"#ffffff\">Total: "
                    + d.Value + "</font></td></tr>";


                // cssIndex was reset above, so every site table starts with ReportEntryCell1 and
                // then alternates rows.
                for(int i=0; i<rows.Length; ++i) {
                    tableString += "<tr  Class=\"" + cssClass[cssIndex] + "\">"
                        + "<td width=\"300\" nowrap align=\"left\">From: " + WebUtility.HtmlEncode(rows[i]["source_address"].ToString()) + "</td>"
                        + "<td width=\"300\" nowrap align=\"center\">" + WebUtility.HtmlEncode(rows[i]["accesscount"].ToString()) + "</td></tr>";


                    if(cssIndex == 0) {
                        cssIndex = 1;
                    } else {
                        cssIndex = 0;
                    }
                }

                tableString += "</table>";

                sb.Append(tableString);
            }

            reportBody = reportBody + sb.ToString();
            sb = null;

            // When there are no site entries at all, the help text is emitted instead of tables.
            if(bThereAreResults==false ) {
				reportBody = reportBody + "<p><p><table Class=\"ReportHeader2\"><tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr><tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://www.product-manual.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">  <A HREF = \"http://www.product-manual.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";
				reportBody = reportBody + "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
				reportBody = reportBody + "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";
				reportBody = reportBody + "<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";
			}
        }

        /// <summary>
        /// This function finds out whether the key passed exists in the reportData, if the key
        /// exists then it returns the index of the key, -1 if not
        /// </summary>
        /// <param name="reportData" type="ArrayList">
        ///     <para>
        ///     the list of Data entries to search
        ///     </para>
        /// </param>
        /// <param name="k" type="object">
        ///     <para>
        ///     the key to be searched
        ///     </para>
        /// </param>
        /// 
        /// <returns>int</returns>
        private int find(ArrayList reportData, object k) {
            string key = k.ToString();
            Data d = null;
            string temp = "";

            for(int i=0; i<reportData.Count; ++i) {
                d = (Data)reportData[i];
                temp = d.Key.ToString();

                // This is an exact, case-sensitive string match on the ToString form of both keys,
                // and the first match wins.
                if(key.Equals(temp)) {
                    return i;
                }
            }

            return -1;
        }
        #endregion
    }
}
