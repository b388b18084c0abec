using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Diagnostics;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Microsoft.Win32;
using BaseClassForReports;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Xml;
using System.Drawing;


  public partial class SystemStatus : ReportsBaseClass, IReportInterface  
	{
		#region variable Declaration
		private int maxMessageToLogInEventLog = 50;
		private DefaultTraceListener myDebugger=new DefaultTraceListener();
		private bool removeMicrosoftLinks			=true;
		private bool removeLogonId					=true;
		private bool removeLegacy					=true;
		private bool removeId9533					=true;
		private bool removeId1221					=true;
		private bool removeId2028					=true;
		private bool removeId10						=true;
		private bool removeId14079					=true;
		private bool removeESEEvents				=true;
		private System.Collections.Hashtable hashTable;
		private Key[] keys;
		private int	top								=0;
		private int iDetailLimit						= 100;
		private string szTimeSQLQuery;
		private string szTimeGenerating;
		private string szTimeTotal;
		private DateTime dtStart,dtEnd;
		private TimeSpan tsDifsql,tsDifreport,tsFinal;
        //Declare the variables pertaining to eventid.net
        private string eventIdLicName					= "";
        private string eventIdLicCode					= "0";
        private	bool enableEventID						= false;
        private bool enableTelvizo						= false;
        private bool enableGoogle						= false;
        private	string primaryLookup					= "";

        private bool bAnalyzePropertiesTable			= true;
		#endregion
		
		#region public Properties
		public bool EnableEventIDLookup
		{
			set
			{enableEventID = value;}
		}
		
		public bool EnableTelvizoLookup
		{
			set
			{enableTelvizo = value;}
		}
		public bool EnableGoogleLookup
		{
			set
			{enableGoogle = value;}
		}
		public string PrimaryLookup
		{
			set
			{primaryLookup = value;}
        }
        public bool AnalyzePropertiesTable
		{
			get {return bAnalyzePropertiesTable;}
			set {bAnalyzePropertiesTable = value;}
		}

        public bool RemoveMicrosoftLinks
			{
            get {return removeMicrosoftLinks;}
            set {removeMicrosoftLinks = value;}
			}
		
		public bool RemoveLogonId
			{
            get {return removeLogonId;}
            set {removeLogonId = value;}
			}
		
		public bool RemoveLegacy
			{
			set {removeLegacy = value;}
			get {return removeLegacy;}
			}
		
		public bool RemoveId9533
			{
            get {return removeId9533;}
            set {removeId9533 = value;}
			}
		
		public bool RemoveId1221
			{
            get {return removeId1221;}
            set {removeId1221 = value;}
			}
		
		public bool RemoveId2028
			{
            get {return removeId2028;}
            set {removeId2028 = value;}
			}
		
		public bool RemoveId10
			{
            get {return removeId10;}
            set {removeId10 = value;}
			}
		
		public bool RemoveId14079
			{
            get {return removeId14079;}
            set {removeId14079 = value;}
			}
		
		public bool RemoveESEEvents
			{
            get {return removeESEEvents;}
            set {removeESEEvents = value;}
			}
		
		public int Top 
		{
			get{return top;}
			set{top = value;}
		}
		
		/// <summary>
		/// 0 means no limit on detail entries per event ID group.
		/// </summary>
		public int DetailLimit 
		{
			get{return iDetailLimit;}
			set{iDetailLimit = value;}
		}
		#endregion
		
		#region Constructor
		public SystemStatus()
		{
			Telvizo.DalteTro.Console.CDebugLogger.WriteDebugLog("SystemStatus|SystemStatus| in Constructor",Telvizo.DalteTro.Console.DebugLevel.Blocking);
			hashTable = new System.Collections.Hashtable();
			
			logFileReport = true;
			this.reportVersion = 2;

			reportType					= "Windows";
			reportTitle					= "System Status Report";
			reportDescription			= "It displays data in the form of heirarchies useful for Adminstrators.";
			// A space-separated list of Table.Field names.
			this.excludedFields			= "SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID SystemEvents.EventBinaryData "
								+ "SystemEvents.Facility SystemEvents.Priority SystemEvents.Importance "
								+ "SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage "
								+ "SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag "
								+ "SystemEvents.GenericFileName SystemEvents.CustomerID";
			this.disableAdvancedFilters = false;
			this.disableSelectFormulaControl = false;
			this.SupportsCrystal = true;
			this.OpenInReportViewer = true;
			this.ExportIntoFile = false;
			this.open = false;
			this.GenerateReportType = GenerationTypes.CrystalReport;
			String [] requiredReqSemObjList2= {"WindowsEvents-General"};
			this.RequiredSemObj = requiredReqSemObjList2;	
			

		}		
		
		#endregion

		/// <summary>
		/// Runs one report: settings, data, sorting, then HTML (GenerateReportType 0) or Crystal
		/// (1). noRecords true means no data was found, so sorting is skipped and keys are not
		/// built.
		/// </summary>
		public override void startAlgo()
		{
			try
			{
				InitWaitHelper(6);
				this.CheckAndCreateReportFile("SystemStatusReport.SystemStatusReport.rpt","\\reports\\SystemStatusReport.rpt", typeof(SystemStatus).Assembly);
				// loadSettings overwrites the four lookup settings, so values set through their
				// properties before a run do not last.
				this.loadSettings();
			
				// hashTable is set to null at the end of every run and in generateReport, so it
				// must be recreated here before each new run.
				if (this.hashTable == null)
				{
					this.hashTable = new System.Collections.Hashtable();
				}

				IncrementWaitStatus("Getting Data from the Database");
				bool noRecords = true;
				noRecords = this.generateHashTable();
				
				IncrementWaitStatus("Sorting Data");
				if(noRecords == false)
				{
					this.sortHashTable();
				}

				IncrementWaitStatus("Generating Report");
				string myReportPath = "";
				if(GenerateReportType == GenerationTypes.HTML_Report)
				{
					myReportPath = this.generateReport(noRecords);
				}
				else if(GenerateReportType == GenerationTypes.CrystalReport)
				{
					IncrementWaitStatus("Creating Report");
					this.GenerateReportFileName("SystemStatus");

					ReportDocument reportDoc = new ReportDocument();
					reportDoc.Load(this.CurrentDirectory +"\\reports\\SystemStatusReport.rpt");
				
					IncrementWaitStatus("Filling Report with Data");
					DataSet dataSet = this.CreateDataSet(noRecords);

					reportDoc.SummaryInfo.ReportTitle	= this.reportTitle;
					reportDoc.SummaryInfo.ReportAuthor	= "Telvizo GmbH | Licensed to " + this.licenseName;
					reportDoc.SummaryInfo.ReportComments= this.reportDescription;

					reportDoc.SetDataSource(dataSet);

					if(OpenInReportViewer == true && RunsInJobManager == false)
					{
						// The wait form is hidden before the report window is shown.
						this.HideWaitHelper();
						this.ShowReportInWindow(reportDoc);
					}
				
					if((ExportIntoFile == true) || (RunsInJobManager == true))
					{
						myReportPath = savePath + this.GetExtensionByFormat(this.ExportIntoFileType);
						reportDoc.ExportToDisk(this.ExportIntoFileType,myReportPath);
						// A non-empty returned path replaces the exported path.
						string newReportPath = this.CheckandPackData2Report(reportDoc,dataSet, this.ExportIntoFileType, myReportPath);
						if(newReportPath.Length > 0)
							myReportPath = newReportPath;
					}
					else
						open = false;

					reportDoc.Close();
				}
			
				//Unloading the WaitHelperForm
				this.HideWaitHelper();

				if(open == true && RunsInJobManager == false)
					this.openReport(myReportPath);
			
				// The job manager reads the final report path from savePathForJM.
				savePathForJM = myReportPath;
				savePath = "";

			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				savePath		= "";
				hashTable		= null;
				GC.Collect();
				UnloadWaitHelper();
			}
		}


		#region applyReportHeader
		/// <summary>
		/// The column widths here (140, 110, 160, 91 ...) match the cells written in
		/// applyGroupingAlgo, so both must change together.
		/// </summary>
		protected override string applyReportHeader()
		{
			string retVal = "";
			retVal += "<table Class=\"ReportHeader1\" width=\"100%\">";
			retVal += "<tr>";
			retVal += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
			retVal += "<td width=\"100%\" nowrap align=\"center\">";
			retVal += this.reportTitle;
			retVal += "</td>";
			retVal += "<td rowspan=\"3\" nowrap align=\"right\">";
			retVal += "<a href=\"http://www.eventtools.example\"><img src=\""+this.imageLocation+"/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			retVal += "</td>";
			retVal += "</tr>\r\n";
			retVal += "<tr>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">"+this.licenseName.ToString()+"</td> ";
			retVal += "</tr>";

			retVal += "<tr>";
			retVal += "<td nowrap align=\"center\">Additional functions: </td>";
			retVal += "<td nowrap align=\"center\">";
			retVal += "<a href=\"Javascript:CollapseAll();\">Collapse All Nodes</A>&nbsp;|";
			retVal += "<a href=\"Javascript:ExpandAll();\">Expand All Nodes</A>";
			retVal += "</td>";
			retVal += "</tr>\r\n";
			//Code to show Advanced Filters

			retVal += "<tr>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 1</td>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Number of records being displayed: "+this.giveTopStringForHeader()+"</td>";
			retVal += "</tr>";

			retVal += "<tr>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Input Parameter 2</td>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Limited DetailEvents: "+this.giveDetailLimitStringForHeader()+"</td>";
			retVal += "</tr>";
			
			// The filter row is shown only when a where clause is set; the date row only for log
			// file reports.
			if(this.whereClause.Length != 0)
			{
				retVal += "<tr>";
				retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 3</td>";
				retVal += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+this.whereClauseForHeader+"</td> ";
				retVal += "</tr>";	
			}
			
			if(this.IsDatabaseReport == false)
			{
				retVal += "<tr>";
				retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
				retVal += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+this.filterDate.ToString()+"</td> ";
				retVal += "</tr>";
			}
			
			retVal += "<tr>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Reported generated at:</td>";
			retVal += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\"><B>"+System.DateTime.Now.ToLongDateString()+" - "+System.DateTime.Now.ToLongTimeString()+ "</B></td>";
			retVal += "</tr>";
			retVal += "</table>";


			retVal += "<table Class=\"ReportHeader2\" width=\"100%\">";
			retVal += "<tr>";
			retVal += "<td width=\"140\" nowrap align=\"center\">From Host</td>";
			retVal += "<td width=\"110\" nowrap align=\"center\">Event Log Type</td>";
			retVal += "<td width=\"160\" nowrap align=\"center\">Event Source</td>";
			retVal += "<td width=\"91\" nowrap align=\"center\">Event Id</td>";
			retVal += "<td width=\"91\" nowrap align=\"center\">Min Date</td>";
			retVal += "<td width=\"91\" nowrap align=\"center\">Max Date</td>";
			retVal += "<td width=\"100%\" align=\"center\">Message</td>";
			retVal += "<td width=\"80\" nowrap align=\"center\">NT Severity</td>";
			retVal += "<td width=\"50\" nowrap align=\"center\">Count</td>";
			retVal += "</tr>\r\n";
			retVal += "</table>";

			return retVal;

		}
		#endregion

		#region ReadXML
		/// <summary>
		/// Null or blank input leaves the current settings. Each element must parse with int.Parse
		/// or bool.Parse, or that call throws.
		/// </summary>
		public void readXML(string xmlString)
		{
			if((xmlString != null) && (xmlString.Trim().Length != 0))
			{
				string szTopString = base.extractString("<Top>","</Top>",xmlString);
				top = 0;

				szTopString = base.extractString("<DetailLimit>","</DetailLimit>",xmlString);
				this.DetailLimit = int.Parse(szTopString);

				szTopString = base.extractString("<RemoveMicrosoftLinks>","</RemoveMicrosoftLinks>",xmlString);
				this.removeMicrosoftLinks = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveLogonId>","</RemoveLogonId>",xmlString);
				this.removeLogonId = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveLegacy>","</RemoveLegacy>",xmlString);
				this.removeLegacy = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveId9533>","</RemoveId9533>",xmlString);
				this.removeId9533 = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveId1221>","</RemoveId1221>",xmlString);
				this.removeId1221 = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveId2028>","</RemoveId2028>",xmlString);
				this.removeId2028 = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveId10>","</RemoveId10>",xmlString);
				this.removeId10 = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveId14079>","</RemoveId14079>",xmlString);
				this.removeId14079 = bool.Parse(szTopString);

				szTopString = base.extractString("<RemoveESEEvents>","</RemoveESEEvents>",xmlString);
				this.removeESEEvents = bool.Parse(szTopString);
			}
		}
		#endregion

		#region writeXML
		/// <summary>
		/// Element names must match the tags readXML extracts.
		/// </summary>
		public void writeXML(System.Xml.XmlTextWriter x)
		{
			x.WriteStartElement("AdvancedFilters");
			x.WriteElementString("Top",top.ToString());
			x.WriteElementString("DetailLimit",this.DetailLimit.ToString());
			x.WriteElementString("RemoveMicrosoftLinks",removeMicrosoftLinks.ToString());
			x.WriteElementString("RemoveLogonId",removeLogonId.ToString());
			x.WriteElementString("RemoveLegacy",removeLegacy.ToString());
			x.WriteElementString("RemoveId9533",removeId9533.ToString());
			x.WriteElementString("RemoveId1221",removeId1221.ToString());
			x.WriteElementString("RemoveId2028",removeId2028.ToString());
			x.WriteElementString("RemoveId10",removeId10.ToString());
			x.WriteElementString("RemoveId14079",removeId14079.ToString());
			x.WriteElementString("RemoveESEEvents",removeESEEvents.ToString());
			x.WriteEndElement();
		}
		#endregion

		#region showFilterForm
		public void showFilterForm(string advancedFilters)
		{
			FilterForm frmFilter = new FilterForm(this);
			frmFilter.ShowDialog();
		}
		#endregion

		#region Create DataSet
		/// <summary>
		/// One row per grouped key in sorted order. ID and MaxID both hold the row index, and
		/// PropertyCount is always 0. When there are no records, an empty typed data set is
		/// returned.
		/// </summary>
		private DataSet CreateDataSet(bool noRecords)
		{
			DataSet retVal = new SystemStatusReport.SystemStatusData();
			int i=0;

			try
			{
				if(noRecords == false)
				{
                    i= 0;
                    DataRow newRow = null;
                    foreach (Key current in keys)
                    {
                        newRow = retVal.Tables["SystemStatusSumTable"].NewRow();

                        newRow["ID"] = i;
                        newRow["FromHost"] = current.FromHost;
                        newRow["EventLogType"] = current.EventLogType;
                        newRow["EventSource"] = current.EventSource;

                        newRow["MaxID"] = i;

                        newRow["EventID"] = current.EventId;
                        newRow["Message"] = current.Message;
                        newRow["GroupCount"] = current.Counter;
                        newRow["MinDate"] = current.MinDate;
                        newRow["MaxDate"] = current.MaxDate;
                        newRow["NTSeverity"] = current.NTSeverity;
                        newRow["PropertyCount"] = 0;

                        retVal.Tables["SystemStatusSumTable"].Rows.Add(newRow);

                        i++;
                    }
				}

				return retVal;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region Load Settings
		/// <summary>
		/// Reads the lookup options from HKLM and creates the key if it is missing. By default all
		/// three lookups are enabled and "Telvizo" is the primary. Boolean.Parse throws if a
		/// stored value is not "True" or "False".
		/// </summary>
		public void loadSettings()
		{
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Telvizo\DalteTro\MWConsole", false);

            if (regKey == null)
            {
                regKey = Registry.LocalMachine.CreateSubKey(@"Software\Telvizo\DalteTro\MWConsole");
            }

            eventIdLicName = regKey.GetValue("szEventIDLicName", "").ToString();
            eventIdLicCode = regKey.GetValue("szEventIDLicKey", "").ToString();
			// An empty licence code becomes "0", matching the field default.
			if(eventIdLicCode.Trim().Length == 0)
				eventIdLicCode = "0";

            enableEventID = Boolean.Parse(regKey.GetValue("bEnableEventIDLookup", "true").ToString());
            enableTelvizo = Boolean.Parse(regKey.GetValue("bEnableTelvizoLookup", "true").ToString());
            enableGoogle = Boolean.Parse(regKey.GetValue("bEnableGoogleLookup", "true").ToString());

            primaryLookup = regKey.GetValue("szPrimaryLookup", "Telvizo").ToString();

			regKey.Close();
		}
		#endregion

		#region addToHashTable
		/// <summary>
		/// Groups are looked up only by Key.GetHashCode(). The first key for a hash code stays
		/// stored; later ones only raise its Counter and may move its dates.
		/// </summary>
		private void addToHashTable(Key key)
		{
			int hashcode = key.GetHashCode();
			Key local = key;

			if (hashTable.ContainsKey(hashcode))
			{
				key = (Key)hashTable[hashcode];
				key.Counter += 1;
				if(local.MinDate.CompareTo(key.MinDate) < 1)
				{
					key.MinDate = local.MinDate;
				}
				else if(local.MaxDate.CompareTo(key.MaxDate) >= 0)
				{
					key.MaxDate = local.MaxDate;

				}
			}
			else
			{
				hashTable.Add(hashcode, key);
			}
		}
		#endregion

		#region sort
		/// <summary>
		/// applyGroupingAlgo only closes a group when a field changes between neighbours. This sort
		/// must therefore keep keys with equal host, log type, source and event ID next to each
		/// other.
		/// </summary>
		private void sortHashTable()
		{
			int size = hashTable.Values.Count;
			keys = new Key[size];
			IDictionaryEnumerator enumerator = hashTable.GetEnumerator();
			int i = 0;
			while (enumerator.MoveNext())
			{
				keys[i++] = (Key)enumerator.Value;
			}

			Array.Sort(keys);
		}
		#endregion

		#region writeEventIdString
		/// <summary>
		/// Returns HTML that closes the caller's event ID cell and opens the next cells. The
		/// primary lookup site links the event ID text itself; the other enabled sites follow as
		/// bracketed links. If no site is enabled, only the bare ID is returned and no cells are
		/// closed.
		/// </summary>
		private string writeEventIdString(string eventSource, string eventId, string eventLogType,int iDataCounter,int iMyCounter)
		{
			string tempEventIdString = "";
			string sampleString		 = "";
			string finalString		 = "";
			string eventStringFinal  = "";
			// Log type and source are URL-escaped because they go into query strings; the event ID
			// is numeric text.
			string logTypeParam		 = Uri.EscapeDataString(eventLogType ?? "");
			string sourceParam		 = Uri.EscapeDataString(eventSource ?? "");

			if(!enableTelvizo && !enableEventID && !enableGoogle)
				return eventId;
            else
            {
				if(enableTelvizo && primaryLookup == "Telvizo")
				{
					eventStringFinal = "<a class=\"ReportLinks\" href= \"http://www.eventtools.example/en/events/details.asp?L2="+logTypeParam+"&L3="+sourceParam+"&event_id="+eventId+"\" target=\"_blank\">"+eventId+"</a>";
				}
                else if (enableTelvizo)
                    tempEventIdString = "&nbsp;<a class=\"ReportLinks\" href= \"http://www.eventtools.example/en/events/details.asp?L2=" + logTypeParam + "&L3=" + sourceParam + "&event_id=" + eventId + "\" target=\"_blank\">[Telvizo]</a>";

				if(enableGoogle && primaryLookup == "Google")
				{
					eventStringFinal  = "<a class=\"ReportLinks\" href= \"http://www.google.com/search?q=Event ID "+eventId+"\" target=\"_blank\">"+eventId+"</a>";
				}
				else if(enableGoogle)
					sampleString = "&nbsp;<a class=\"ReportLinks\" href= \"http://www.google.com/search?q=Event ID "+eventId+"\" target=\"_blank\">[Google]</a>";

                if (enableEventID && primaryLookup == "Eventid.net")
                {
                    eventStringFinal = "<a class=\"ReportLinks\" href= \"http://www.eventid.net/display.asp?app=MWConsole&code=" + eventIdLicCode + "&source=" + sourceParam + "&eventid=" + eventId + "\" target=\"_blank\">" + eventId + "</a>";
                }
                else if (enableEventID)
                    finalString = "&nbsp;<a class=\"ReportLinks\" href= \"http://www.eventid.net/display.asp?app=MWConsole&code=" + eventIdLicCode + "&source=" + sourceParam + "&eventid=" + eventId + "\" target=\"_blank\">[EventId.net]</a>";


				eventStringFinal += "</td><td width=182 nowrap align=\"center\" colspan=\"2\">";

				// Only the links that are not the primary one are appended here. For a
				// primaryLookup other than "Telvizo" or "Google", the Telvizo and Google links
				// are used.
				if(primaryLookup == "Telvizo")
					eventStringFinal += sampleString+finalString;
				else if(primaryLookup == "Google")
					eventStringFinal += tempEventIdString+finalString;
				else
					eventStringFinal += tempEventIdString+sampleString;

				eventStringFinal += "</td><td width=100% nowrap align=\"center\">";
                // Shown only when the group reached the detail limit. With limit 100 and 250
                // entries the cell reads "Details limited to 100".
                if (iDataCounter >= iDetailLimit && iDetailLimit != 0)
                {
                    eventStringFinal += "&nbsp;Details limited to <B>" + iMyCounter + "</B>";
                }
                else
                    eventStringFinal += "&nbsp;";
	
				return eventStringFinal;
            }
		}
		#endregion

		#region applyJavaScript
		/// <summary>
		/// Uses document.all and the global event object. outliner toggles the span named by the
		/// clicked element's "child" attribute and swaps its plus or minus image.
		/// </summary>
		protected override string applyJavaScript()
		{
			string str1 = "";
			str1 += "<SCRIPT LANGUAGE=\"JavaScript\">";
			str1 += "function outliner() {";
			str1 += "var image = window.document.images[event.srcElement.getAttribute(\"id\", false)];";
			str1 += "var child = document.all[event.srcElement.getAttribute(\"child\", false)];";
			str1 += "if (null != image)image.src = child.className == \"collapsed\" ? \""+this.imageLocation+"/Minus.gif\" : \""+this.imageLocation+"/Plus.gif\";";
			str1 += "if (null != child)child.className = child.className == \"collapsed\" ? \"expanded\" : \"collapsed\";";
			str1 += "}";
			str1 += "function CollapseAll() { var count = document.all.tags(\"span\").length; var x; var image;";
			str1 += "for (x=0;x<count;x++) {";
			str1 += "image = window.document.images[document.all.tags(\"span\")[x].id+\"IMAGE\"]; if (null != image)image.src = \""+this.imageLocation+"/Plus.gif\";";
			str1 += "if (null != document.all.tags(\"span\")[x]) document.all.tags(\"span\")[x].className = \"collapsed\"; }";
			str1 += "}";
			str1 += "function ExpandAll(){ var count = document.all.tags(\"span\").length; var x; var image;";
			str1 += "for (x=0;x<count;x++) {";
			str1 += "image = window.document.images[document.all.tags(\"span\")[x].id+\"IMAGE\"]; if (null != image)image.src = \""+this.imageLocation+"/Minus.gif\";";
			str1 += "if (null != document.all.tags(\"span\")[x]) document.all.tags(\"span\")[x].className = \"expanded\"; }";
			str1 += "}";
			str1 += "</SCRIPT>";
			return str1;
		}
		#endregion


		#region giveTopStringForHeader
		/// <summary>
		/// A Top of 0 means all records.
		/// </summary>
		private string giveTopStringForHeader()
		{
			if(this.top == 0)
				return "All";
			else
				return "Top <B>"+this.top.ToString()+"</B>";
		}
		#endregion

		#region giveDetailLimitStringForHeader()
		/// <summary>
		/// A DetailLimit of 0 means detail records are not limited.
		/// </summary>
		private string giveDetailLimitStringForHeader()
		{
			if(this.DetailLimit == 0)
				return "none";
			else
				return "Limited to <B>"+this.DetailLimit+"</B> detail records";
		}
		#endregion

		#region generateReport
		/// <summary>
		/// Writes the HTML page to savePath + ".html" and keeps its text in reportContents.
		/// hashTable and keys are cleared afterwards, so this can only run once per startAlgo.
		/// </summary>
		private string generateReport(bool noRecords)
		{
			string  hashTableString = "";
			string  strPath			= base.readTemplate();

			this.GenerateReportFileName("SystemStatus");
			savePath += ".html";
			FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write );
			StreamWriter sw = new StreamWriter(fs);

			strPath = strPath.Replace("<%TITLE%>",this.licenseName + " - "+ reportTitle);
			string styleString		= base.applyStyle();
			
			strPath = strPath.Replace("<%STYLESHEET%>",styleString);
			
			string JavaScriptString = this.applyJavaScript();
			strPath					= strPath.Replace("<%JAVASCRIPT%>",JavaScriptString);


			if(noRecords == false)
			{
				// Needs sortHashTable to have filled keys; only called when records exist.
				this.applyGroupingAlgo(ref hashTableString);
			}
			else
			{
				hashTableString += "<p><p><table Class=\"ReportHeader2\"><tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr><tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
				hashTableString	+= "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.eventtools.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.eventtools.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";
				hashTableString += "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
				hashTableString += "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";
				hashTableString += "<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";
			}
			/*
			 * Create the Report-header
			 */
			strPath = strPath.Replace("<%REPORTHEADER%>",this.applyReportHeader());

			strPath = strPath.Replace("<%REPORTCONTENT%>",hashTableString);

			sw.WriteLine(strPath);
			sw.Flush();	
			sw.Close();
		
			this.reportContents = strPath;

			// Empty the hashtable,array and filestream
			hashTable = null;
			keys = null;
			sw = null;
			fs = null;
			GC.Collect();
		
			return savePath;
		}
		
		#endregion

		/// <summary>
		/// Host, log type and source compare trimmed and case-insensitive; event ID compares
		/// exactly.
		/// </summary>
		private bool level1Test(Key current, Key prev)
		{
			if (current.FromHost.ToLower().Trim() == prev.FromHost.ToLower().Trim())
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		private bool level2Test(Key current, Key prev)
		{
			if (current.EventLogType.ToLower().Trim() == prev.EventLogType.ToLower().Trim())
			{
				return true;
			}
			else
			{
				return false;
			}
        }

        private bool level3Test(Key current, Key prev)
        {
            if (current.EventSource.ToLower().Trim() == prev.EventSource.ToLower().Trim())
            {
                return true;
            }
            else
            {
                return false;
            }
        }


       

        private bool level4Test(Key current, Key prev)
        {

            if (current.EventId == prev.EventId)

            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
		#region applyGroupingAlgo
		/// <summary>
		/// Builds the collapsible HTML tree host &gt; log type &gt; source &gt; event ID from the
		/// sorted keys. Each loop level exits when its field differs between current (the next
		/// unread key) and localCurrent (the group being written). The loop then writes that
		/// group's block and copies the changed field from current into localCurrent, so the
		/// enclosing loop's test passes again for the next group. Keys must be non-empty, and
		/// hashTable must still be set, because it sizes dataArray.
		/// </summary>
		private void applyGroupingAlgo(ref string reportBody)
		{
			int keyCounter		= 0;
			int level1Counter	= 0;	
			int level2Counter	= 0;
			int level3Counter	= 0;
			int level4Counter	= 0;
			int grandCounter	= 0;

			Key firstKey		= keys[keyCounter++];		

			string output		= "";
			string eventId		= "";
			string level1data	= "";
			string level2data	= "";
			string level3data	= "";
			string finalString	= "";

			DetailedData[] dataArray = new DetailedData[hashTable.Keys.Count];
			int dataCounter          = 0;
			int MyCounter            = 0;

			string childTagsString   = "";
			string quickExpandString = "";
			try
			{
				Key current			= new Key(firstKey);
				Key localCurrent	= new Key(firstKey);
				string treeNodeName	= "";

				dtStart				= DateTime.Now;

				// Once the last key is consumed, current.EOF is set to true while localCurrent.EOF
				// stays false. Every loop condition then fails and all open groups are written out
				// in turn.
				while(current.EOF == localCurrent.EOF)
				{
					while(current.EOF == localCurrent.EOF && level1Test(current,localCurrent))
					{
						while(current.EOF == localCurrent.EOF && level1Test(current,localCurrent) && level2Test(current,localCurrent))
						{
							while(current.EOF == localCurrent.EOF && level1Test(current, localCurrent) && level2Test(current, localCurrent) && level3Test(current, localCurrent))
							{
								while(current.EOF == localCurrent.EOF && level1Test(current,localCurrent) && level2Test(current,localCurrent) && level3Test(current,localCurrent) && level4Test(current,localCurrent))
								{
									System.Windows.Forms.Application.DoEvents();
									// keyCounter was already advanced past the current key, so
									// keyCounter-1 is its index in keys.
									DetailedData data = new DetailedData(current.Counter,keyCounter-1);
						
									dataArray[dataCounter++]	= data;
									level4Counter				+= current.Counter;

									if(keyCounter == keys.Length)
									{
										current.EOF = true;
									}
									else
									{
										current		= new Key(keys[keyCounter++]);
									}
								}
								// The span id and the image id (span id + "IMAGE") must match,
								// because CollapseAll and ExpandAll look the image up by that
								// suffix.
								treeNodeName = EncodeHtml(localCurrent.FromHost + localCurrent.EventLogType +localCurrent.EventSource + localCurrent.EventId);
								// A DetailLimit of 0 means no limit. With a limit of 100 and 250
								// entries, MyCounter is 100 and the rest are not listed.
								if(dataCounter >= iDetailLimit && iDetailLimit != 0)
									MyCounter = iDetailLimit;
								else
									MyCounter = dataCounter;

								// Groups with fewer than 5 detail entries start expanded (minus
								// icon); larger groups start collapsed.
								if(dataCounter < 5)
								{
									quickExpandString		= this.imageLocation+"/Minus.gif";
									childTagsString			= "expandable";
								}
								else
								{
									quickExpandString		= this.imageLocation+"/Plus.gif";
									childTagsString			= "collapsed";
								}

								output		= "<table Class=\"ReportLevel4\" width=\"100%\"><tr><td width=140 nowrap align=\"center\">&nbsp;</td>" +
									"<td width=110 nowrap align=\"center\">&nbsp;</td>" +
									"<td width=160 nowrap align=\"center\">&nbsp;</td>"+
									"<td width=91 nowrap align=\"left\" class=\"expandable\" id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\"><img src=\""+quickExpandString+"\" border=0 width=9 height=9 align=middle id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\">&nbsp;&nbsp;"+
									this.writeEventIdString(localCurrent.EventSource,localCurrent.EventId.ToString(),localCurrent.EventLogType,dataCounter,MyCounter)+
									"</td>" +
									"<td width=80 nowrap align=\"center\">&nbsp;</td>"	+
									"<td width=50 nowrap align=\"center\" Class=\"ReportLevel4_HighLight\">"+level4Counter.ToString()	+
									"</td></tr></table>"									+
									"<span class=\""+childTagsString+"\" id =\""+treeNodeName+"\">\r\n" 						+
									this.generateDetailedLevelSortedString(dataArray,MyCounter,dataCounter)					+
									"</span>";
								level3data			+= output;

								//Initialize some local Variables to be reused again.
								eventId				= "";
								// Per-event-ID counters are reset here so the next event ID group
								// starts from zero. level4Counter is rolled into level3Counter
								// first.
								dataCounter			= 0;
								level3Counter		+= level4Counter;
								localCurrent.EventId		= current.EventId;
								level4Counter		= 0;
							}

							treeNodeName		= EncodeHtml(localCurrent.FromHost + localCurrent.EventLogType + localCurrent.EventSource);

							output			= "<table Class=\"ReportLevel3\" width=\"100%\"><tr><td width=140 nowrap align=\"center\">&nbsp;</td>" +
								"<td width=110 nowrap align=\"center\">&nbsp;</td>" +
								"<td width=160 nowrap align=\"left\" class=\"expandable\" id=\"" + treeNodeName + "IMAGE\" child=\"" + treeNodeName + "\"><img src=\"" + imageLocation + "/Minus.gif\" border=0 width=9 height=9 align=middle id=\"" + treeNodeName + "IMAGE\" child=\"" + treeNodeName + "\">&nbsp;&nbsp;" +
								EncodeHtml(localCurrent.EventSource) +
								"</td><td width = 91 nowrap align=\"center\">&nbsp;</td>" +
								"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
								"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
								"<td width=100% nowrap align=\"center\">&nbsp;</td>"	+
								"<td width=80 nowrap align=\"center\">&nbsp;</td>"	+
								"<td width=50 nowrap align=\"center\" Class=\"ReportLevel3_HighLight\">"+level3Counter.ToString()	+
								"</td></tr></table>" +
								"<span id=\"" + treeNodeName + "\">\r\n" +
								level3data			+
								"</span>";
							level3data			= "";
							level2data			+= output;
							level2Counter		+= level3Counter;

							localCurrent.EventSource		= current.EventSource;
							level3Counter		= 0;
						}

						treeNodeName		= EncodeHtml(localCurrent.FromHost + "Type" + localCurrent.EventLogType);

						output			= "<table Class=\"ReportLevel2\" width=\"100%\"><tr><td width=140 nowrap align=\"center\">&nbsp;</td>" +
							"<td width=110 nowrap align=\"left\" class=\"expandable\" id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\"><img src=\""+imageLocation+"/Eventlog.gif\" border=0 width=16 height=16 align=middle>&nbsp;<img src=\""+imageLocation+"/Minus.gif\" border=0 width=9 height=9 align=middle id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\">&nbsp;&nbsp;"+
							EncodeHtml(localCurrent.EventLogType) +
							"</td><td width=160 nowrap align=\"center\">&nbsp;</td>" +
							"<td width = 91 nowrap align=\"center\">&nbsp;</td>"	+
							"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
							"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
							"<td width=100% nowrap align=\"center\">&nbsp;</td>"	+
							"<td width=80 nowrap align=\"center\">&nbsp;</td>"	+
							"<td width=50 nowrap align=\"center\" Class=\"ReportLevel2_HighLight\">"+level2Counter.ToString()	+
							"</td></tr></table>" +
							"<span id =\""+treeNodeName+"\">\r\n" +					
							level2data			+
							"</span>";
						level2data			= "";
						level1data			+= output;
						level1Counter		+= level2Counter;

						localCurrent.EventLogType   = current.EventLogType;
						level2Counter       = 0;
					}

					treeNodeName        = EncodeHtml(localCurrent.FromHost);

					finalString			= "<table Class=\"ReportLevel1\" width=\"100%\"><tr><td width=140 nowrap align=\"left\" class=\"expandable\" id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\"><img src=\""+imageLocation+"/Computer.gif\" border=0 width=16 height=16 align=middle>&nbsp;<img src=\""+imageLocation+"/Minus.gif\" border=0 width=9 height=9 align=middle id=\""+treeNodeName+"IMAGE\" child=\""+treeNodeName+"\">&nbsp;&nbsp;"+
						EncodeHtml(localCurrent.FromHost) +
						"</td><td width=110 nowrap align=\"center\">&nbsp;</td>" +
						"<td width=160 nowrap align=\"center\">&nbsp;</td>" +
						"<td width = 91 nowrap align=\"center\">&nbsp;</td>"	+
						"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
						"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
						"<td width=100% nowrap align=\"center\">&nbsp;</td>"	+
						"<td width=80 nowrap align=\"center\">&nbsp;</td>"	+
						"<td width=50 nowrap align=\"center\" Class=\"ReportLevel1_HighLight\">"+level1Counter.ToString()	+
						"</td></tr></table>" +
						"<span id =\""+treeNodeName+"\">\r\n" +					
						level1data			+
						"</span>";

					reportBody = reportBody + finalString;

					finalString			= "";
					level1data			= "";
					level2data			= "";
					level3data			= "";
					eventId				= "";

					grandCounter		+= level1Counter;

					myDebugger.WriteLine("Internal Memory usage: "+GC.GetTotalMemory(true) + " KB");
					localCurrent.FromHost		= current.FromHost;
					level1Counter       = 0;
				}

				#region Report Total
			
				finalString		= "<table Class=\"ReportLevelFinal\" width=\"100%\"><tr><td width=140 nowrap align=\"center\">&nbsp;</td>" +
					"<td width=110 nowrap align=\"center\">&nbsp;</td>" +
					"<td width=160 nowrap align=\"center\">&nbsp;</td>" +
					"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
					"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
					"<td width=91 nowrap align=\"center\">&nbsp;</td>"	+
					"<td width=100% nowrap align=\"center\">&nbsp;</td>"	+
					"<td width=80 nowrap align=\"center\">&nbsp;</td>"	+
					"<td width=50 nowrap align=\"center\" Class=\"ReportLevelFinal_HighLight\">"+
					grandCounter            +
					"</td></tr></table>\r\n";
			
				dtEnd					= DateTime.Now;
				tsDifreport				= new TimeSpan(dtEnd.Ticks-dtStart.Ticks);

				tsFinal					= tsDifsql + tsDifreport;
				szTimeSQLQuery			= "<B>"+tsDifsql.Minutes+" </B> minutes, <B>"+tsDifsql.Seconds+" </B> seconds";
				szTimeGenerating		= "<B>"+tsDifreport.Minutes+" </B> minutes, <B>"+tsDifreport.Seconds+" </B> seconds";
				szTimeTotal				= "<B>"+tsFinal.Minutes+" </B> minutes, <B>"+tsFinal.Seconds+" </B> seconds";

				finalString	= finalString+ "<BR><table Class=\"ReportLevelFinal\" width=\"400\" align=\"center\"><tr><td colspan=2 nowrap align=\"center\" Class=\"NTSeverityInformation\"><B>Timeanalysis</B></td></tr><tr><td width=180 nowrap align=\"right\"><B>Database Query Time:</B></td><td nowrap align=\"right\">"+this.szTimeSQLQuery+"</td></tr><tr><td width=180 nowrap align=\"right\"><B>Report Processing Time:</B></td><td nowrap align=\"right\">"+this.szTimeGenerating+"</td></tr><tr><td width=180 nowrap align=\"right\"><B>Total Processing Time:</B></td><td nowrap align=\"right\">"+this.szTimeTotal+"</td></tr></table><BR>\r\n";

				reportBody	= reportBody + finalString;
				#endregion
			}
			catch(Exception ex)
			{
				myDebugger.WriteLine("Exception in applyGroupingAlgo: " + ex.Message);
				reportBody	+= "<BR><B>" + ex.Message + "</B><BR>";
			}
			finally
			{
				dataArray	= null;
				GC.Collect();
			}
		}

		#endregion

		/// <summary>
		/// Null gives "". The ampersand is replaced first so the entities added later are not
		/// escaped again.
		/// </summary>
		private static string EncodeHtml(string text)
		{
			if(text == null)
				return "";
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}

		#region decodeNTSeverity
		/// <summary>
		/// Unknown values give an empty string.
		/// </summary>
		private string decodeNTSeverity(int val)
		{
			string retValue = "";
			if(val == (int)NTSeverityType.SUCCESS)
				retValue = "Success";
			else if (val == (int)NTSeverityType.ERROR)
				retValue = "Error";
			else if (val == (int)NTSeverityType.WARNING)
				retValue = "Warning";
			else if (val == (int)NTSeverityType.INFORMATION)
				retValue = "Information";
			else if (val == (int)NTSeverityType.AUDIT_SUCCESS)
				retValue = "Audit_Success";
			else if (val == (int)NTSeverityType.AUDIT_FAILURE)
				retValue = "Audit_Failure";

			return retValue;	
		}
		#endregion

		#region returnNTSeverityStyle
		/// <summary>
		/// Unknown values give an empty string, so no severity style is applied.
		/// </summary>
		private string returnNTSeverityStyle(int val)
		{
			string retValue = "";
			if(val == (int)NTSeverityType.SUCCESS)
				retValue = "NTSeveritySuccess";
			else if (val == (int)NTSeverityType.ERROR)
				retValue = "NTSeverityError";
			else if (val == (int)NTSeverityType.WARNING)
				retValue = "NTSeverityWarning";
			else if (val == (int)NTSeverityType.INFORMATION)
				retValue = "NTSeverityInformation";
			else if (val == (int)NTSeverityType.AUDIT_SUCCESS)
				retValue = "NTSeverityAuditSuccess";
			else if (val == (int)NTSeverityType.AUDIT_FAILURE)
				retValue = "NTSeverityAuditFailure";

			return retValue;	

		}
		#endregion

		/// <summary>
		/// Each enabled rule works on the result of the previous one, so the order of the blocks
		/// changes the output. A rule whose marker text is absent leaves the message unchanged.
		/// </summary>
		private string preProcessMessage(string message, int eventId, string eventSource)
		{
			string output	= "";
			string temp		= "";
			try
			{
				//EventId --528, 538 or 540 --Logon ID:(0x0,0x1234)-- Remove this part if this option is applied.
				if(this.removeLogonId)
				{
					if(eventId == 538 || eventId == 528 || eventId == 540)
					{
						int firstPos = message.IndexOf("Logon ID:");
						if(firstPos != -1)
						{
							output = message.Substring(0,firstPos);
							int secondPos = message.IndexOf(")",firstPos);
							// secondPos+2 skips the closing bracket and the one character after
							// it.
							temp = message.Substring(secondPos+2);
							
							message = output + temp;
						}

					}

				}

				//EVnt--S--Log ID:(0x0,0x1223)-- Remove the First and Last Misc.EvntSlog:"..."
				if(this.removeLegacy)
				{
					if(message.IndexOf("EvntSLog:") != -1)
					{
						// Drops everything up to and including the first quote, then one trailing
						// quote if present.
						int fourthPos = message.IndexOf("\"");
						message = message.Substring(fourthPos+1);
						if(message.EndsWith("\""))
						{
							message = message.Substring(0,message.Length - 1);
						}

					}
				}

				//http://www.microsoft.com/contentredirect.asp.Help....
				if(this.removeMicrosoftLinks)
				{
					int MicrosoftPos = message.IndexOf("http://www.microsoft.com/contentredirect.asp.");
					if(MicrosoftPos != -1)
					{
						message = message.Substring(0,MicrosoftPos);
					}

				}

				//Removes EventID =====     14079 "This occurred...hours." part has been removed.
				if(this.RemoveId14079 && eventId == 14079)
				{
					int occurredPos = message.IndexOf("This occurred");
					if(occurredPos != -1)
					{
						output = message.Substring(0,occurredPos);
						int hoursPos = message.IndexOf("hours.",occurredPos);
						// Cuts from "This occurred" through "hours" but keeps the final period:
						// "Disk full. This occurred 3 hours." becomes "Disk full. .".
						temp = message.Substring(hoursPos+"hours".Length);
						message = output + temp;
						output	= null;
						temp	= null;

					}
				}

				//Remove EventId = 1221 "has left %2 megabytes of free space available."
				//Remove EventId = 9533 "Backup for %1 indicates %2 days since last full backup. Hope this helps..."
	
				if(this.removeESEEvents && eventSource.ToLower().Equals("ese"))
				{
					int InformationStorePos	= message.IndexOf("Information Store");
					int SRSPos				= message.IndexOf("MSExchangeSRS");
					// Applies only when the message begins with "Information Store" or
					// "MSExchangeSRS". It removes the first bracketed part, brackets included.
					if(InformationStorePos == 0 || SRSPos == 0)
					{
						int bracketPos = message.IndexOf("(");
						if(bracketPos != -1)
						{
							output = message.Substring(0,bracketPos); 
							int fooPos = message.IndexOf(")",bracketPos);
							temp = message.Substring(fooPos+1);
							message = output + temp;
							output				= null;
							temp				= null;
						}
					}

				}

				if(this.removeId9533 && eventId == 9533)
				{
					//Backup for administration on \\DC01 indicates 50 days since last full backup.
					int daysPos = message.IndexOf("days");
					if(daysPos != -1)
					{
						// Looks for "in" (of "indicates") within the 25 characters ending at
						// "days"; if none is found the message is kept.
						int indicatesPos = message.LastIndexOf("in",daysPos,Math.Min(25,daysPos+1));
						if(indicatesPos != -1)
						{
							output = message.Substring(0,indicatesPos);
							temp = message.Substring(daysPos+"days".Length);
							message = output + temp;
						}
					}

				}
				if(this.removeId1221 && eventId == 1221)
				{
					//"has left %2 megabytes of free space available."
					int megabytesPos = message.IndexOf("megabytes of free space");
					if(megabytesPos != -1)
					{
						// Keeps the text after "megabytes" and cuts back to a "has" within 25
						// characters before it. "DB has left 40 megabytes of free space" becomes
						// "DB  of free space".
						temp = message.Substring(megabytesPos+"megabytes".Length);
						int hasLeftPos = message.LastIndexOf("has",megabytesPos,Math.Min(25,megabytesPos+1));
						if(hasLeftPos != -1)
						{
							output = message.Substring(0,hasLeftPos);
							message = output + temp;
						}
					}
				}

				//Event id 2028 removes the email addresses
				if(this.removeId2028 && eventId == 2028)
				{
					int toPos = message.IndexOf("To:");
					if(toPos != -1)
					{
						output = message.Substring(0,toPos);
						int ccPos = message.IndexOf("Cc:");
						// The address part is removed only when both "To:" and "Cc:" are found;
						// otherwise the message is unchanged.
						if(ccPos != -1)
						{
							temp = message.Substring(ccPos);
							message = output + temp;
						}
					}
				}

				//Removes "size in bytes " from the excess part of the data.
				if(this.removeId10 && eventId == 10)
				{
					int sizeInBytes = message.IndexOf("Size in bytes:");
					if(sizeInBytes != -1)
					{
						// Everything from "Size in bytes:" onward is dropped.
						message = message.Substring(0,sizeInBytes);
					}
				}

				output				= null;
				temp				= null;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return message;
		}


		/// <summary>
		/// A line is accepted only if, once trimmed, it starts with &lt;event&gt;, ends with
		/// &lt;/event&gt; and holds each tag exactly once. Null or blank lines are rejected.
		/// </summary>
		private bool isCorrectString(string completeLine)
		{
			bool retVal	= false;

			if(completeLine == null)
				retVal = false;
			else if(completeLine.Trim().Length == 0)
				retVal = false;
			else if(completeLine.Trim().StartsWith("<event>") == true && completeLine.Trim().EndsWith("</event>")==true)
			{
				retVal = this.isThereOnlyOneOccurance(completeLine);				
			}

			return retVal;
		}


		private bool isThereOnlyOneOccurance(string completeLine)
		{
			if( (completeLine.IndexOf("<event>") == completeLine.LastIndexOf("<event>")) &&
				(completeLine.IndexOf("</event>") == completeLine.LastIndexOf("</event>")))
				return true;
			else
				return false;
		}				

		/// <summary>
		/// A noOfDays of 0 means "since last generated": the cutoff is filterDate shifted by
		/// utcOffset minutes. Only the date parts are compared, so a file dated on the cutoff day
		/// is included. For "week" on the 10th, files dated the 3rd or later are kept.
		/// </summary>
		protected override void processLogFileEntry(ref ArrayList logFilePaths, string fullName, double noOfDays, DateTime fileDate)
		{
			DateTime beforeDate = DateTime.Now;
			if(noOfDays == 0)
			{
				beforeDate = this.filterDate.AddMinutes(this.utcOffset);
			}
			else
			{
				beforeDate = DateTime.Now.Subtract(TimeSpan.FromDays(noOfDays));
			}

			if(fileDate.Date.CompareTo(beforeDate.Date) >= 0 )
			{
				// The list is created on first use, so a caller still gets null when no file
				// qualifies.
				if(logFilePaths == null)
					logFilePaths = new ArrayList();

				LogFile logFile = new LogFile();
				logFile.Name = fullName;
				logFilePaths.Add(logFile);
			}
		}
		
		protected override void addToArrayList(ref ArrayList logFilePaths, FileInfo[] fiViews)
		{
			string fileName = "";
			if(fiViews  != null)
			{
				for(int i = 0; i < fiViews.Length; i++)
				{
					fileName			= fiViews[i].Name;
					DateTime fileDate	= this.getDateTimeOfLogFile(fileName);

					// Any timeFilter other than these values adds no files; "all" is handled in
					// getLogFilePaths.
					if(this.timeFilter.Equals("day"))
					{
						this.processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 1, fileDate);
					}
					else if(this.timeFilter.Equals("week"))
					{
						this.processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 7, fileDate);
					}
						
					else if(this.timeFilter.Equals("month"))
					{
						this.processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 30, fileDate);
					}
					else if(this.timeFilter.Equals("year"))
					{
						this.processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 365, fileDate);
					}
					else if(this.timeFilter.Equals("lastGenerated"))
					{
						this.processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 0, fileDate);
					}
				}
			}

		}

		/// <summary>
		/// Takes the text between the third-last dash and the extension as the date.
		/// "app-2005-06-30.log" yields "2005-06-30". With no extension, the text runs to the end of
		/// the name. Fewer than three dashes gives DateTime(1,1,1). Text that is not yyyy-MM-dd
		/// makes ParseExact throw a FormatException.
		/// </summary>
		protected override DateTime getDateTimeOfLogFile(string fileName)
		{
			//Remove the Prefix path from the complete path of the log file.
			//First remove the LogFileExtension
			int pointLocation			= fileName.LastIndexOf(".");
			int logFileNamePartLocation	= pointLocation == -1 ? fileName.LastIndexOf("-") : fileName.LastIndexOf("-",pointLocation);
			string fileNameTemp			= "";

			if(logFileNamePartLocation != -1)
			{
				logFileNamePartLocation		= fileName.LastIndexOf("-",logFileNamePartLocation-1);
				if(logFileNamePartLocation	!= -1)
				{
					logFileNamePartLocation		= fileName.LastIndexOf("-",logFileNamePartLocation-1);
					if(logFileNamePartLocation	!= -1)
					{
						if(pointLocation == -1)
							fileNameTemp      = fileName.Substring(logFileNamePartLocation+1);
						else
						{
							int length = pointLocation - logFileNamePartLocation - 1;
							fileNameTemp	  = fileName.Substring(logFileNamePartLocation+1,length);
						}
					}
				}
			}

			if(fileNameTemp.Trim().Length == 0)
				return new DateTime(1,1,1);

			DateTime logFileDateTime	= DateTime.ParseExact(fileNameTemp,"yyyy-MM-dd",null);	
						
			return logFileDateTime;
		}			


		/// <summary>
		/// Returns null, not an empty list, when no file is found. In "single" naming mode the one
		/// configured path is added whether or not the file exists.
		/// </summary>
		protected override ArrayList getLogFilePaths()
		{
			ArrayList retValue		= null;
			
			LogFile lfTemp			= null;

			//for PIX single File Logging.
			if(this.logFileNaming.Equals("single"))
			{
				if(retValue == null)
					retValue = new ArrayList();

				FileInfo fi			= new FileInfo(this.propertySinglePath);
				lfTemp				= new LogFile();
				lfTemp.Name			= fi.FullName;

				retValue.Add(lfTemp);								
			}
			else
			{
				DirectoryInfo di	= new DirectoryInfo(this.logFilePath);
				FileInfo[] fiViews  = di.GetFiles(this.logFilePrefix+"*");

				if(fiViews == null)
					return null;

				if(this.timeFilter.Equals("all"))
				{
					if(fiViews != null)
					{
						for(int i = 0; i < fiViews.Length; i++)
						{
							if(retValue == null)
								retValue = new ArrayList();

							lfTemp				= new LogFile();
							lfTemp.Name			= fiViews[i].FullName;

							retValue.Add(lfTemp);
						}
					}
				}
				else
				{
					this.addToArrayList(ref retValue,fiViews);
				}
			}// if single then end.

			// Sorting relies on LogFile's own comparison.
			if(retValue != null)
				retValue.Sort();

			return retValue;
		}
	}
