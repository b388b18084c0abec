using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace BaseClassForReports
{
	/// <summary>
	/// Base class for all report plug-ins
	/// </summary>
	public class ReportsBaseClass
	{
		/// <summary>
		/// Provides access to the database server that we are using. It can
		/// be JET, MSSQL, MYSQL
		/// </summary>
		protected string provider = "";
		

		/// <summary>
		/// Value that denotes if the report is a database report or
		/// if it is based on log files
		/// </summary>
		protected bool logFileReport = true;
		/// <summary>
		/// Provides access to the version of report we are using
		/// </summary>
		protected int reportVersion = 2;
		/// <summary>
		/// Provides access to the report type
		/// </summary>
		protected string reportType = "PIX";
		

		#region LogFileVariables
		protected string logFilePath="";
		protected string logFilePrefix="";
		protected string logFileNaming="single";
		protected string filterType="";
		public bool 	IsDatabaseReport
		{
			get
			{
				return isDatabaseReport;
			}
			set
			{
				isDatabaseReport = value;
			}
		}
		
		public string TimeFilter
		{
			set
			{
				timeFilter = value;
			}
		}
		public string SystemEventsTableName
		{
			set
			{
				systemEventsTableName = value;
				
			}
		}
		public string PropertiesTableName
		{
			set
			{
				propertiesTableName = value;
			}
		}
		public string LicenseName
		{
			set
			{
				licenseName = value;
			}
		}
		public bool LogFileReport
		{
			get
			{
				return logFileReport;
			}
		}
		/// <summary>
		/// Provides access to the report version
		/// </summary>

		public int ReportVersion
		{
			get
			{
				return reportVersion;
			}
		}
		public string ReportType
		{
			get
			{
				return reportType;
			}
		}
		public string LogFilePath
		{
			get
			{
				return logFilePath;
			}
			set
			{
				logFilePath = value;
			}
		}
		public string LogFilePrefix
		{
			get
			{
				return logFilePrefix;
			}
			set
			{
				logFilePrefix = value;
			}
		}
		public string LogFileNaming
		{
			get
			{
				return logFileNaming;
			}
			set
			{
				logFileNaming = value;
			}
		}

		
		protected string dllNameOfParserWithoutExtension ="";
		protected string dllNameOfParser="";
		protected string filePrefix="";
		protected DateTime filterDate;
		protected bool open=true;
		protected string savePath="";
		protected string savePathForJM="";
		protected string whereClauseForHeader="";

		protected const string ses_GenerateTime="generatetime";
		protected const string ses_FilterDate="filterdate";
		protected const string ses_Properties="properties";
		protected const string ses_SingleFile="singlefile";
		protected const string ses_TimeFilter="timefilter";
		protected const string ses_LastGenerated="lastgenerated";
		protected const string ses_TimeSpan="timespan";
		protected const string ses_DatabaseReport="databasereport";



		public DateTime LogFileFilterDate
		{
			get
			{
				return filterDate;
			}
			set
			{
				filterDate = value;
			}
		}

		public string FilterType
		{
			get
			{
				return filterType;
			}
			set
			{
				filterType = value;
			}
		}
		
		public string DLLNameOfParser
		{
			get
			{
				return dllNameOfParser;
			}
			set
			{
				dllNameOfParser = value;

				// A trailing backslash is dropped first so that the last segment is the file name.
				// Example: C:\x\parser.dll\ becomes C:\x\parser.dll with the short name "parser".
				// Every ".dll" in that segment is removed, not only the extension.
				if (dllNameOfParser.LastIndexOf("\\") == dllNameOfParser.Length-1)
				{
					dllNameOfParser = dllNameOfParser.Substring(0, dllNameOfParser.Length-1);
				}

				int nPos = dllNameOfParser.LastIndexOf("\\");
				dllNameOfParserWithoutExtension = dllNameOfParser.Substring(nPos+1);
				dllNameOfParserWithoutExtension = dllNameOfParserWithoutExtension.Replace(".dll", "");
			}
		}

		public string FilePrefix
		{
			get
			{
				return filePrefix;
			}
			set
			{
				filePrefix = value;
			}
		}
		public string SavePathForJM
		{
			get
			{
				return savePathForJM;
			}
		}
		public bool OpenReport
		{
			set
			{
				open = value;
			}
		}
		// Provides access to the save path of the report
		public string SavePath
		{
			get
			{
				return savePath;
			}
			set
			{
				savePath = value;
			}
		}

		public string PropertySinglePath
		{
			get
			{
				return propertySinglePath;
			}
			set
			{
				propertySinglePath = value;
			}
		}

		#endregion LogFileVariables
		/// <summary>
		/// A string that user want to insert in the report
		/// </summary>
		public string WhereClauseForHeader
		{
			get
			{
				return whereClauseForHeader;
			}
			set
			{
				whereClauseForHeader = value;
			}
		}


		protected int utcOffset = 0;

		public int UTCOffSet
		{
			get
			{
				return utcOffset;
			}
			set
			{
				utcOffset = value;
			}
		}


		protected bool disableAdvancedFilters = false;
		protected bool disableSelectFormulaControl = false;

		public bool DisableAdvancedFilters
		{
			get
			{
				return disableAdvancedFilters;
			}
		}
		
		public bool DisableSelectFormulaControl
		{
			get
			{
				return disableSelectFormulaControl;
			}
		}

		
		protected string cnStr = "dsn=MWDB; uid=mwcon; pwd=PASSWORD_PLACEHOLDER";

		/// <summary>
		/// Retrieves the current directory where the report is
		/// located
		/// </summary>
		public string CurrentDirectory
		{
			get
			{
				return currentDirectory;
			}
			set
			{
				currentDirectory = value;

				// An image location that is already set is kept.
				if (imageLocation.Length==0)
				{
					imageLocation = currentDirectory + "\\images";
				}
			}
		}

		/// <summary>
		/// Retrieves the tables that are used in this Report
		/// </summary>
		public string Tables
		{
			get
			{
				return tables;
			}
		}

		/// <summary>
		/// Retrieves the list of Tables and Fields that
		/// are not to be included in the Custom Select Statement
		/// </summary>
		public string ExcludedFields
		{
			get
			{
				return excludedFields;
			}
		}

		protected string whereClause = "";
		protected string reportContents = "";
		protected string reportStyle = "default";
		protected string imageLocation = "http://images.example/imagelib/mwcon/1.0";

		protected string reportTitle = "Accessed Web Sites Report";

		public string Title
		{
			get
			{
				return reportTitle;
			}
			set
			{
				reportTitle = value;
			}
		}

		protected string reportDescription = "This report tells you which Web Sites were accessed from your network and which ones were accessed the most";

		public string Description
		{
			get
			{
				return reportDescription;
			}
			set
			{
				reportDescription = value;
			}
		}

		protected string excludedFields = "SystemEvents.eventUser SystemEvents.FromHost SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType SystemEvents.GenericFileName SystemEvents.CustomerID";
		protected string tables ="SystemEvents";

		protected string currentDirectory;
		protected string licenseName="";
		protected string systemEventsTableName = "SystemEvents";
		protected string propertiesTableName = "SystemEventsProperties";

		protected string timeFilter="";
		protected string propertySinglePath="";
		protected bool isDatabaseReport = false;
		protected frmWaiting myFrmWait = null;

		public string ConnectionString
		{
			set
			{
				cnStr = value;
				// The connection is opened only to read the driver name for setProvider and is
				// closed again. An unreachable data source throws here and leaves provider
				// unchanged.
				cn = new OdbcConnection(cnStr);
				cn.Open();
				setProvider(cn.Driver);
				cn.Close();
			}
		}
		
		/// <summary>
		/// Returns the provider that is being used. The provider
		/// tells whether the database used is MS Access (JET), Microsoft
		/// SQL Server (MSSQL), or MySQL (MYSQL)
		/// </summary>
		public string Provider
		{
			get
			{
				return provider;
			}
			set
			{
				provider = value;
			}
		}

		public string ImageLocation
		{
			set
			{
				// Only the exact text "Local Path" selects the relative "Images" folder. Any other
				// value restores the default remote location.
				if (value.Equals("Local Path"))
					imageLocation = "Images";
				else
					imageLocation = "http://images.example/imagelib/mwcon/1.0";
			}
		}

		/// <summary>
		/// Sets up the style to use for the report
		/// </summary>
		public string ReportStyle
		{
			set
			{
				reportStyle = value;
			}
		}

		public string WhereClause
		{
			set
			{
				whereClause = value;
			}
		}
		/// <summary>
		/// Retrieves the contents of the report
		/// </summary>
		public string ReportContents
		{
			get
			{
				return reportContents;
			}
		}

		public int GenerateReportType
		{
			get
			{
				return bGenerateReportType;
			}
			set
			{
				bGenerateReportType = value;
			}
		}

		public bool DisableLegacyHTMLOption
		{
			get
			{
				return bDisableLegacyHTMLOption;
			}
			set
			{
				bDisableLegacyHTMLOption = value;
			}
		}

		public bool SupportsCrystal
		{
			get
			{
				return bSupportsCrystal;
			}
			set
			{
				bSupportsCrystal = value;
			}
		}

		public bool OpenInReportViewer
		{
			get
			{
				return bOpenInReportViewer;
			}
			set
			{
				bOpenInReportViewer = value;
			}
		}

		public bool ExportIntoFile
		{
			get
			{
				return bExportIntoFile;
			}
			set
			{
				bExportIntoFile = value;
			}
		}

		public ExportFormatType ExportIntoFileType
		{
			get
			{
				return myExportIntoFileType;
			}
			set
			{
				myExportIntoFileType = value;
			}
		}

		public bool RunsInJobManager
		{
			get
			{
				return bRunsInJobManager;
			}
			set
			{
				bRunsInJobManager = value;
			}
		}

		protected Telvizo.DalteTro.Console.CReportProperties oReportProperties = null;
		/// <summary>
		/// Gets or sets all report properties
		/// </summary>
		public Telvizo.DalteTro.Console.CReportProperties ReportProperties
		{
			get
			{
				return oReportProperties;
			}
			set
			{
				oReportProperties = value;
			}
		}

		public string[] RequiredSemObj
		{
			get
			{
				return arrRequiredSemObj;
			}
			set
			{
				arrRequiredSemObj = value;
			}
		}
		

		#region Generate PDF

		/// <summary>
		/// Determines if the legacy HTML option is disabled
		/// </summary>
		protected bool bDisableLegacyHTMLOption = false;
		/// <summary>
		/// Determines if the user should be able to generate the report inside of CR as well
		/// 0 - no, only legacy
		/// 1 - yes, only CR
		/// 2 - user may select
		/// </summary>
		protected int  bGenerateReportType = GenerationTypes.HTML_Report;
		/// <summary>
		/// Determines if the report supports Crystal Reports
		/// </summary>
		protected bool bSupportsCrystal = false;

		/// <summary>
		/// Determines if the report is opened in the report viewer
		/// </summary>
		protected bool bOpenInReportViewer = true;
		/// <summary>
		/// Determines if the report is exported into a file
		/// </summary>
		protected bool bExportIntoFile = false;
		/// <summary>
		/// The format used when exporting the report into a file
		/// </summary>
		protected ExportFormatType myExportIntoFileType = ExportFormatType.PortableDocFormat;

		/// <summary>
		/// Determines if the report plugin must be started by the job manager
		/// </summary>
		protected bool bRunsInJobManager = false;
		#endregion


		/// <summary>
		/// Holds the Database connection that the report object will use
		/// </summary>
		protected OdbcConnection cn;
		
		/// <summary>
		/// The required semantic objects for this report to run.
		/// Do not define if none.
		/// </summary>
		protected string[] arrRequiredSemObj = new string[0];

		/// <summary>
		/// Values of GenerateReportType: 0 = HTML, 1 = Crystal Reports
		/// </summary>
		public class GenerationTypes
		{
			public const int HTML_Report = 0;
			public const int CrystalReport = 1;
		}

		public enum ReportTypes
		{
			XML_FILE = GenerationTypes.HTML_Report,
			CRYSTAL_REPORTS = GenerationTypes.CrystalReport
		}




		public ReportsBaseClass()
		{

		}
		

		/// <summary>
		/// Every record of the report's data sources, parsed and filtered by the parser for this
		/// report's ReportProperties (one Hashtable per record).
		/// </summary>
		protected ArrayList ReadRecords()
		{
			ArrayList records = new ArrayList();
			Telvizo.DalteTro.Console.Parser.CUpperIO upperIO = new Telvizo.DalteTro.Console.Parser.CUpperIO(ref oReportProperties);
			Hashtable record;
			while ((record = upperIO.GetRecord()) != null)
				records.Add(record);
			return records;
		}

		/// <summary>
		/// The function where the Report Calculations are done
		/// </summary>
		public virtual void startAlgo()
		{
		}
		

		/// <summary>
		/// Takes the value of the connection.driver and sets the report
		/// provider
		/// </summary>
		/// <param name="p">
		/// The value of the driver print
		/// </param>
		protected void setProvider(string p)
		{
			p = p.ToLower();
			// Matched on fragments of the driver file name after lowercasing. Any other driver
			// gives "UnSupported".
			if (p.IndexOf("odbcjt32") >= 0)
				provider = "JET";
			else if (p.IndexOf("sqlsrv32") >= 0)
				provider = "MSSQL";
			else if (p.IndexOf("myodbc") >= 0)
				provider = "MYSQL";
			else
				provider = "UnSupported";
		}

		/// <summary>
		/// This will take the report style selection and return the style sheet
		/// located in the Templates directory
		/// </summary>
		/// <returns>The style sheet recovered from the template file</returns>
		protected string applyStyle()
		{

			string strFileToOpen = "";
			string strStyleSheet = "";
			string strStyleContent = "";
			//get the style sheet
			strFileToOpen = currentDirectory + "\\Templates\\" + reportStyle + ".css";
			FileStream fs = null;
			StreamReader sr = null;
			try
			{
				fs = new FileStream(strFileToOpen, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
				strStyleContent = sr.ReadToEnd();
				strStyleSheet += "<STYLE TYPE=\"text/css\">";
				strStyleSheet += strStyleContent;
				strStyleSheet += "</STYLE>";
				return strStyleSheet;

			}
			catch(Exception e)
			{
				return "ERROR Reading Stylesheet: " + e.ToString();
			}
			finally
			{
				if (sr != null)
					sr.Close();
				sr = null;
				if (fs != null)
					fs.Close();
				fs = null;
			}
		}


		/// <summary>
		/// Apply Javascript to the Report
		/// </summary>
		/// <returns></returns>
		protected virtual string applyJavaScript()
		{

			string strJSSection = "";
			
			strJSSection += "<SCRIPT LANGUAGE=\"JavaScript\">";
			
			strJSSection += "function outliner() {}";
			strJSSection += "function CollapseAll() {}";
			strJSSection += "function ExpandAll(){}";

			strJSSection += "</SCRIPT>";
			return strJSSection;
		}

		#region Report Header
		/// <summary>
		/// Applies the headers to the report.
		/// </summary>
		/// <returns></returns>
		protected virtual string applyReportHeader()
		{
			return "";
		}
		#endregion
		

		/// <summary>
		/// Converts local date/time to UTC time....
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public DateTime localToUTCTime(DateTime dt)
		{
			// utcOffset is in minutes, with local time equal to UTC plus the offset. Example: an
			// offset of 120 turns 14:00 local into 12:00 UTC. UTCToLocalTime reverses this.
			dt = dt.AddMinutes(-utcOffset);
			return dt;


		}

		/// <summary>
		/// Reads in the template specified in the style
		/// into a string
		/// </summary>
		/// <returns>
		/// The string containing the template file
		/// </returns>
		protected string readTemplate()
		{
			string strFileToOpen = "";
			string strReportTemplate = "";
			
			FileStream fs = null;
			StreamReader sr = null;

			strFileToOpen = currentDirectory + "\\Templates\\" + this.reportStyle + ".html";
	
			//open template for reading
			try
			{
				fs = new FileStream(strFileToOpen, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
				strReportTemplate = sr.ReadToEnd();
			}
			catch(Exception e)
			{
				throw e;
				
			}
			finally
			{
				if (sr != null)
					sr.Close();
				sr = null;
				if (fs != null)
					fs.Close();
				fs = null;
			}
			return strReportTemplate;
		}

		protected void openReport(string fileName)
		{
			try 
			{
				System.Diagnostics.Process.Start(fileName);
			}
			catch (Exception err)
			{
				// Detected by message prefix, so a message in another language falls through to
				// the generic handler.
				if(err.Message.StartsWith("No application is associated"))
				{
					Telvizo.DalteTro.Console.CStaticHelpers.ShowErrorMessage("The report could not be opened. It is no application associated with " + myExportIntoFileType.ToString() +" format.\r\n Please either link an application to this file format or choose another report format.", "Error opening report");
				}
				else
					Telvizo.DalteTro.Console.CStaticHelpers.HandleException(err, true);
			}	
		}

		/// <summary>
		/// Adds or subtracts offset to get the time available in the database
		/// </summary>
		/// <param name="dt">The date time to be converted</param>
		/// <returns>String representation of the local time</returns>
		public string UTCToLocalTime(DateTime dt)
		{
			dt = dt.AddMinutes(utcOffset);
			// Uses a 12-hour clock with the AM/PM marker, and month names come from the current
			// culture.
			return dt.ToString("MMM dd, yyyy hh:mm:ss tt");
		}

		/// <summary>
		/// Adds or subtracts offset to get the time available in the database
		/// </summary>
		/// <param name="dt">DateTime to be converted(reference type)</param>
		public void UTCToLocalTimeMod(ref DateTime dt)
		{
			dt = dt.AddMinutes(utcOffset);
		}

		/// <summary>
		/// Verifies if the file is in the allowable date range
		/// </summary>
		/// <param name="logFilePaths"></param>
		/// <param name="fullName"></param>
		/// <param name="noOfDays"></param>
		/// <param name="fileDate"></param>
		protected virtual void processLogFileEntry(ref ArrayList logFilePaths, string fullName, double noOfDays, DateTime fileDate)
		{
			//filterDate is in UTC, we must convert this to local time
			DateTime dt = DateTime.Now;
			// A day count of zero is how the "lastGenerated" filter arrives. filterDate is then in
			// UTC and is shifted by utcOffset minutes to local time. Any other count is measured
			// back from the current local time.
			if (noOfDays == 0)
			{
				dt = filterDate.AddMinutes(utcOffset);
			}
			else
			{				
				dt = DateTime.Now.Subtract(TimeSpan.FromDays(noOfDays));
			}

			//check if the log file is in a given range
			//only date is checked because the time is not indicated in the logfiles
			//and then the evaluation would be incorrect
			if(fileDate.Date.CompareTo( dt.Date) >= 0)
			{
				// Reached only when the file date is on or after the cutoff date. The comparison
				// is inclusive, so with "week" a file dated exactly seven days back is kept. The
				// list is created on first use and stays null if nothing matches.
				if (logFilePaths == null)
					logFilePaths = new ArrayList();

				logFilePaths.Add(fullName);
			}
		}

		/// <summary>
		/// Adds a return of log files retrieved from the physical location of the log files to the arrayList
		/// </summary>
		/// <param name="logFilePaths">an Arraylist of logfile paths</param>
		/// <param name="fiViews">an array of log files</param>
		protected virtual void addToArrayList(ref ArrayList logFilePaths, FileInfo[] fiViews)
		{
			//load files into view or drill report
			string strFileName="";
			DateTime fileDate;

			if (fiViews != null)
			{
				for(int i=0; i<fiViews.Length; i++)
				{
					strFileName = fiViews[i].Name;
					fileDate = getDateTimeOfLogFile(strFileName);
					// Each filter is a day count back from now: day 1, week 7, month 30, year 365.
					// Any other timeFilter value adds nothing.
					if (timeFilter.Equals("day"))
					{
						processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 1, fileDate);

					}
					else if (timeFilter.Equals("week"))
					{
						processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 7, fileDate);
					}
					else if (timeFilter.Equals("month"))
					{
						processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 30, fileDate);

					}
					else if (timeFilter.Equals("year"))
					{
						processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 365, fileDate);
					}
					else if (timeFilter.Equals("lastGenerated"))
					{
						processLogFileEntry(ref logFilePaths, fiViews[i].FullName, 0, fileDate);
					}
				}
			}
		}

		/// <summary>
		/// checks the file and gets the date of the file
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns>
		/// year = yyyy
		/// 0=01,1=02,2=03,3=04,4=05,5=06,6=07,7=08,8=09,9=10,10=11,11=12
		/// </returns>
		protected virtual DateTime getDateTimeOfLogFile(string fileName)
		{
			
			// Walks back from the last dot over three hyphens, so a name shaped
			// prefix-YYYY-MM-DD.ext yields "YYYY-MM-DD". With fewer than three hyphens before the
			// dot the result is DateTime(1,1,1). A section that is not exactly in yyyy-MM-dd form
			// makes ParseExact throw FormatException.
			int dot = fileName.LastIndexOf(".");
			int indx = fileName.LastIndexOf("-", dot);
			string dateTimeComb="";
			if (indx != -1)
			{
				indx = fileName.LastIndexOf("-", indx-1);
				if (indx!=-1)
				{
					indx = fileName.LastIndexOf("-", indx-1);
					if (indx != -1)
					{
						//get the date of the log file
						if (dot == -1)
							dateTimeComb = fileName.Substring(indx+1);
						else
						{
							int len = dot - indx -1;
							dateTimeComb = fileName.Substring(indx+1, len);
						}
					}
				}
			}

			if (dateTimeComb.Trim().Length==0)
				return new DateTime(1,1,1);
			else
			{
				DateTime dtVal = DateTime.ParseExact(dateTimeComb, "yyyy-MM-dd", null);
				return dtVal;
			}

		}

		protected virtual ArrayList getLogFilePaths()
		{
			ArrayList logFilePaths = null;
			// "single" returns only propertySinglePath, with no date filtering. Otherwise the
			// files in logFilePath whose names start with logFilePrefix are listed. "all" takes
			// every one of them, and the other filters go through addToArrayList. The result is
			// null when no file qualifies, so callers must check for null.
			if(logFileNaming.Equals("single"))
			{
				if (logFilePaths == null)
					logFilePaths = new ArrayList();

				//produce the report
				FileInfo fi = new FileInfo(this.propertySinglePath);
				logFilePaths.Add(fi.FullName);
			}
			else
			{
				DirectoryInfo di = new DirectoryInfo(this.logFilePath);
			
				FileInfo[] fiViews = di.GetFiles(logFilePrefix + "*");
				//make sure that fiViews has a reference
				if (fiViews == null)
					return null;

				if (timeFilter.Equals("all"))
				{

					//produce report with all log files
					if (fiViews!=null)
					{
						for(int i=0; i<fiViews.Length; i++)
						{
							if (logFilePaths == null)
								logFilePaths = new ArrayList();

							logFilePaths.Add(fiViews[i].FullName);
						}//for(int i=0; i<fiView.Length; i++)
					}
				}
				else
				{
					addToArrayList(ref logFilePaths, fiViews);
				}
			}

			return logFilePaths;
		}

		/// <summary>
		/// virtual function to generate report data
		/// </summary>
		/// <param name="reportBody"></param>
		protected virtual void generateReportData(ref string reportBody)
		{

			//generate report contents and place into reportBody
			//virtual function
		}

		/// <summary>
		/// Generates the report strContents
		/// </summary>
		/// <returns>the Path where the report is saved at</returns>
		protected virtual string generateReport()
		{
			string strReportBody = "";
			string strContents = "";

			//read the contents of the template into the strContents variable
			strContents = readTemplate();

			if (savePath.Trim().Length==0)
			{
				// Spaces in the title become hyphens. Day and month are not zero-padded, so day 5
				// of month 3 gives "-5-3-" followed by the year. savePath is replaced by the full
				// file path, which is also the return value.
				this.savePath = currentDirectory + "\\"+ filePrefix + this.Title.Replace(' ', '-') + "-" + DateTime.Today.Day + "-"+DateTime.Today.Month + "-" + DateTime.Today.Year+ ".html";
			}
			else
			{
				//This is code added in version 2.3.4 because we found that Daltetro Console uses one saveframe for all report plugins
				//This means that the savepath is set for all report plugins by defalt. 
				//So we will check here if savePath ends with a "\" then we presume no file name was given.
				//In this case we add the default filename and create the complete path...
				if (savePath.EndsWith("\\"))
				{
					this.savePath = savePath + filePrefix + this.Title.Replace(' ', '-') + "-" + DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year + ".html";
				}
				else
				{
					this.savePath = savePath + "\\"+ filePrefix + this.Title.Replace(' ', '-') + "-" + DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year + ".html";
				}
			}
			
			//create the file if it does not exist
			FileStream fs = new FileStream(savePath, FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs);
			try
			{

				//replace the placeholders with the actual values
				strContents = strContents.Replace("<%TITLE%>", this.licenseName + " - " + this.reportTitle);
				
				//Apply stylesheets 
				string styleSheet = applyStyle();
				// applyStyle returns error text instead of throwing, so a missing stylesheet shows
				// up as text in the page.
				strContents = strContents.Replace("<%STYLESHEET%>", styleSheet);

				//Apply Javascript
				string javaScript = applyJavaScript();
				strContents = strContents.Replace("<%JAVASCRIPT%>", javaScript);

				strContents = strContents.Replace("<%REPORTHEADER%>", applyReportHeader());

				generateReportData(ref strReportBody);
				strContents = strContents.Replace("<%REPORTCONTENT%>", strReportBody);

				sw.WriteLine(strContents);
				sw.Flush();//to make sure the streamwriter has flushed all values to the file stream
				// Set only after the write has succeeded.
				this.reportContents = strContents;//store this so we don't have to recreate it when converting it into PDF
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				sw.Close();
				sw = null;
				fs.Close();
				fs = null;
			}
			return savePath;
		}

		#region ReportHelpers
		/// <summary>
		/// Extracts a string from the xml file 
		/// </summary>
		/// <param name="beginTag"></param>
		/// <param name="endTag"></param>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		protected string extractString(string beginTag, string endTag, string xmlString)
		{
			// Uses the first occurrence of each tag, so the end tag must come after the begin tag.
			// Example: "<a>xy</a>" with "<a>" and "</a>" gives begin 0+3=3, end 5, length 2 and
			// result "xy". A missing tag makes Substring throw.
			int nPosBegin = xmlString.IndexOf(beginTag);
			int nPosEnd = xmlString.IndexOf(endTag);
		
			nPosBegin = nPosBegin + beginTag.Length;
			int nLength = nPosEnd - nPosBegin;

			return xmlString.Substring(nPosBegin, nLength);
		}
		#endregion


		/// <summary>
		/// IF we have a compatibility issue with .NET Framwework
		/// show the report in a window instead
		/// </summary>
		/// <param name="myRep">myRep = The reportObject</param>
		protected void ShowReportInWindow(ReportDocument myRep)
		{
			frmReport myFrm = new frmReport();
			myFrm.myRep = myRep;
			// Modal, so the call blocks until the window is closed.
			myFrm.ShowDialog();
		}

		/// <summary>
		/// Compares the the content of a file with a resource.
		/// </summary>
		/// <param name="resourceName">the name of the resource file within the embedded types of this assembly</param>
		/// <param name="szFileName">The filename where the embedded file could be written if different</param>
		/// <param name="myAssem">the assembly object</param>
		/// <returns></returns>
		protected bool CheckIfRessourceIsDifferent(string resourceName, string szFileName, Assembly myAssem)
		{
			FileStream f = null;
			using(Stream s = myAssem.GetManifestResourceStream(resourceName))
			{
				try
				{
					int resourceByte = 0;
					int fileByte = 0;
					f = File.OpenRead(szFileName);
					// Equal lengths are checked first, so the byte loop ends with both streams
					// returning -1 together. Any failure, including a missing file or resource,
					// reports "not different".
					if(s.Length != f.Length)
						return true;
					else
					{
						while(resourceByte!=-1 && fileByte!=-1)
						{
							resourceByte = s.ReadByte();
							fileByte = f.ReadByte();
							if(resourceByte != fileByte)
								return true;
						}
						return false; //both must be equal for reaching this point
					}
				}
				catch
				{
					return false; //There was an error
				}
				finally
				{
					if (f!=null)
						f.Close();
                    
				}
			}
		}


		/// <summary>
		/// Creates all report files 
		/// </summary>
		/// <param name="szRessourceName"></param>
		/// <param name="szRessourceFileName"></param>
		/// <param name="myAssem"></param>
		protected void CheckAndCreateReportFile(string szRessourceName, string szRessourceFileName, Assembly myAssem)
		{
			if (CurrentDirectory == "")
				return;

			// The resource is written when the file is missing or differs from it. An identical
			// existing file is left alone. The file name is appended to CurrentDirectory directly,
			// so it must begin with a backslash.
			if (!(File.Exists(CurrentDirectory+szRessourceFileName) && !CheckIfRessourceIsDifferent(szRessourceName, CurrentDirectory+szRessourceFileName, myAssem)))
				WriteBinaryFromResources(szRessourceName, szRessourceFileName, myAssem);
		}

        

		/// <summary>
		/// Writes a file to disc using a
		/// specific ressource and storing that ressource on the disc
		/// </summary>
		/// <param name="resourceName">the resource name embedded in the report assembly</param>
		/// <param name="szFileName">the filename used for storing the report statically</param>
		/// <param name="myAssem">the Assembly.executeingassembly</param>
		/// <returns></returns>
		protected bool WriteBinaryFromResources(string resourceName, string szFileName, Assembly myAssem)
		{
			
			using(Stream s = myAssem.GetManifestResourceStream(resourceName))
			{
				FileStream f = null;
				try
				{
					f = File.Create(CurrentDirectory+szFileName);
					BinaryWriter br = new BinaryWriter(f);
					// Copies exactly s.Length bytes. On failure the partial file is deleted and
					// the error is rethrown with the attempted path.
					for(int i=0; i<s.Length; i++)
					{
						br.Write((byte)s.ReadByte());
					}
					br.Close();
					f.Close();
					return true;
				}
				catch(Exception e)
				{
					if (f!=null)
						f.Close();

					try
					{
						File.Delete(CurrentDirectory+szFileName);
					}
					catch (Exception)
					{
					}
					throw new Exception("Error creating Binary from Resources. Tried '"+CurrentDirectory+szFileName+"'\r\n"+e.ToString());
				}
				finally
				{
					if (f!=null)
						f.Close();
				}
			}
		}

		/// <summary>
		/// Useful to pack a report file with it's designated dataset into a assembly
		/// this must be a assembly compressed with zip
		/// </summary>
		/// <param name="myRep"></param>
		/// <param name="myDataSet"></param>
		/// <param name="myExpType"></param>
		/// <param name="szFileName"></param>
		/// <returns></returns>
		protected string CheckandPackData2Report(ReportDocument myRep, DataSet myDataSet, ExportFormatType myExpType, string szFileName)
		{
			// Both derived names depend on szFileName containing ".rpt". Example: "a.rpt" gives
			// "a.xml" and "a.zpt".
			string szFileName4Assem = szFileName.Replace(".rpt", ".xml");
			string szReturnFileName = szFileName.Replace(".rpt", ".zpt");
			
			ICSharpCode.SharpZipLib.Zip.ZipOutputStream zStream = null;
			try
            {
                // Packing happens only for reports that have subreports and are exported as
                // CrystalReport. Otherwise "" is returned and nothing is written.
                if (myRep.Subreports.Count == 0)
                    return "";

				if (myExpType != ExportFormatType.CrystalReport)
					return "";

				//We have to add some data to the dataset.. in the case it has more
				//than one table.
				if (myDataSet.Tables.Count>1)
				{
					// When there is more than one table, each empty table gets one placeholder
					// row. Int32 columns get -1 and every other column gets "".
					foreach (DataTable myTable in myDataSet.Tables)
					{
						if (myTable.Rows.Count==0)
						{
							DataRow myRow = myTable.NewRow();
							for(int i=0; i < myTable.Columns.Count; i++)
							{
								if (myTable.Columns[i].DataType == System.Type.GetType("System.Int32"))
									myRow[i] = -1;
								else
									myRow[i] = "";
							}
							myTable.Rows.Add(myRow);
						}
						
					}
				}
				myDataSet.WriteXml(szFileName4Assem);
				ICSharpCode.SharpZipLib.Checksums.Crc32 crc = new ICSharpCode.SharpZipLib.Checksums.Crc32();

				zStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(szReturnFileName));
				zStream.SetLevel(6); //don't use 9 compression because it is extremely slow on systems with l-1k memory clock rate..
			
				
				//append .rpt file
				AppendFileToZip(szFileName, zStream, crc);

				//append rpt4ass
				AppendFileToZip(szFileName4Assem, zStream, crc);

				// Finish writes the zip directory. Only after that are the .xml and .rpt deleted,
				// which leaves the .zpt as the single output.
				zStream.Finish();
				zStream.Close();

				//remove the two other files
				File.Delete(szFileName4Assem);
				File.Delete(szFileName);

				return szReturnFileName;


			}
			catch(Exception ee)
			{
				// On failure the .rpt is kept, while the .xml and the partial .zpt are removed. ""
				// tells the caller that no package exists.
				Telvizo.DalteTro.Console.CStaticHelpers.HandleException(ee, false);

				if (zStream!=null)
				{
					try
					{
						zStream.Close();
					}
					catch(Exception)
					{
					}
				}
				
				//delete files if needed
				try
				{
					File.Delete(szFileName4Assem);
					File.Delete(szReturnFileName);
				}
				catch (Exception)
				{
				}

				return "";
			}
		}

		/// <summary>
		/// Private sub to append a file to a zip stream
		/// </summary>
		/// <param name="szFileName"></param>
		/// <param name="zStream"></param>
		/// <param name="myCrc"></param>
		private void AppendFileToZip(string szFileName, ICSharpCode.SharpZipLib.Zip.ZipOutputStream zStream, ICSharpCode.SharpZipLib.Checksums.Crc32 myCrc)
		{
			FileStream fs = File.OpenRead(szFileName);

			// The whole file is held in memory so that size and CRC can be set on the entry before
			// PutNextEntry. The CRC object is shared across entries, hence the Reset.
			byte[] buffer = new byte[fs.Length];
			fs.Read(buffer, 0, buffer.Length);
			// The entry is named with the path exactly as passed.
			ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(szFileName);

			entry.DateTime = DateTime.Now;
			entry.Size = fs.Length;
			fs.Close();

			myCrc.Reset();
			myCrc.Update(buffer);

			entry.Crc = myCrc.Value;

			zStream.PutNextEntry(entry);



			zStream.Write(buffer, 0, buffer.Length);
		}
		#region Wait Helpers

		/// <summary>
		/// Initializes the Wait Hub
		/// </summary>
		/// <param name="iMyMaxProgressValue"></param>
		public void InitWaitHelper(int iMyMaxProgressValue)
		{
			// In the job manager every wait helper does nothing, so no window appears.
			if (RunsInJobManager)
				return;
			
			if (myFrmWait == null)
				myFrmWait = new frmWaiting();

			myFrmWait.InitPBBar(0, iMyMaxProgressValue, 0);
			myFrmWait.Show();
		}

		/// <summary>
		/// Shows the status window
		/// </summary>
		public void ShowWaitHelper()
		{
			if (RunsInJobManager)
				return;

			if (myFrmWait != null)
				myFrmWait.Show();
		}
		/// <summary>
		/// Hides the status window
		/// </summary>
		public void HideWaitHelper()
		{
			if (RunsInJobManager)
				return;

			if (myFrmWait != null)
				myFrmWait.Hide();
		}
		/// <summary>
		/// Cleans up the status window
		/// </summary>
		public void UnloadWaitHelper()
		{
			if (RunsInJobManager)
				return;
			
			// Under Mono a wait window closed while a modal form (the filter form) is active stays
			// on screen: it is hidden and disposed as well.
			if (myFrmWait != null)
			{
				myFrmWait.Hide();
				myFrmWait.Close();
				myFrmWait.Dispose();
			}

			// Cleared so that the next InitWaitHelper builds a new form.
			myFrmWait = null;
		}

		/// <summary>
		/// Increments the Wait Window
		/// </summary>
		/// <param name="szText"></param>
		public void IncrementWaitStatus(string szText)
		{
			if (RunsInJobManager)
				return;

			// Needs a prior call to InitWaitHelper, since the form is null otherwise.
			myFrmWait.SetStatusText(szText);
		}
		#endregion
		/// <summary>
		/// Determines the extension depending on the report type
		/// </summary>
		/// <param name="myType"></param>
		/// <returns></returns>
		public string GetExtensionByFormat(ExportFormatType myType)
		{
			switch(myType)
			{
				case CrystalDecisions.Shared.ExportFormatType.CrystalReport:
					return ".rpt";
				case CrystalDecisions.Shared.ExportFormatType.Excel:
					return ".xls";
				case CrystalDecisions.Shared.ExportFormatType.HTML40:
					return ".htm";
				case CrystalDecisions.Shared.ExportFormatType.PortableDocFormat:
					return ".pdf";
				case CrystalDecisions.Shared.ExportFormatType.RichText:
					return ".rtf";
				case CrystalDecisions.Shared.ExportFormatType.WordForWindows:
					return ".doc";
				case CrystalDecisions.Shared.ExportFormatType.Text:
					return ".txt";
				// Unlisted formats fall back to ".pdf", the same as the default export format.
				default:
					return ".pdf";
			}
		}
		/// <summary>
		/// Sets the save filename for the save path with the current day of month
		/// </summary>
		/// <param name="szBaseName"></param>
		public void GenerateReportFileName(string szBaseName)
		{
			// No extension is added here. The branch for an empty savePath also leaves out
			// filePrefix.
			if (savePath.Trim().Length==0)
			{
				this.savePath = currentDirectory + "\\"+ szBaseName + "-" + DateTime.Today.Day + "-"+DateTime.Today.Month + "-" + DateTime.Today.Year;
			}
			else
			{
                if (savePath.EndsWith("\\"))
				{
					this.savePath = savePath + filePrefix + szBaseName + "-" + DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year;
				}
				else
				{
					this.savePath = savePath + "\\" + filePrefix + szBaseName + "-" + DateTime.Today.Day + "-" + DateTime.Today.Month + "-" + DateTime.Today.Year;
				}
			}
		}
	}
}
