using System;
using System.Diagnostics;
using System.Collections;
using System.ServiceProcess;
using System.Reflection;
using System.Runtime.InteropServices;
using Telvizo.DalteTro.Console;
using System.Configuration.Install;
using System.Data;
using System.IO;
using System.Timers;
using System.ComponentModel;
using Microsoft.Win32;

namespace Telvizo.DalteTro.JobManager
{
    /// <summary>
    /// Summary description for MWCJobManager: MWConsole JobManager
    /// </summary>
    public class MWCJobManager : System.ServiceProcess.ServiceBase
    {
        #region private members
		
		private System.ComponentModel.IContainer components;
        protected System.Timers.Timer timer1;
        string licenseName = "";
        /// <summary>
        /// obj, type and assem hold the plugin most recently loaded by executeReport, and
        /// sendReportThruEmail reads them.
        /// </summary>
        object obj = null;
        Type type = null;
        Assembly assem = null;
        string provider = "";
        CJMSettings jmSettings = new CJMSettings();
        /// <summary>
        /// Report names extracted from the jmsettings keys, filled once in start() and walked on
        /// each tick.
        /// </summary>
        SortedList reportNames = new SortedList();
        #endregion
        #region constructor

        public MWCJobManager()
        {
            InitializeComponent();
        }
		
        #endregion
        #region starting of service point

        // The main entry point for the process
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
        
            // More than one user Service may run within the same process. To add
            // another service to this process, change the following line to
            // create a second service object. For example,
            //
            //   ServicesToRun = new System.ServiceProcess.ServiceBase[] {new Service1(), new MySecondUserService()};
            //
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new MWCJobManager() };

            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }

        #endregion
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // MWCJobManager
            // 
            
            CGlobalSettings.Load();
            CStaticHelpers.CurrentRunMode = RunMode.JobManager;

            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Timers.Timer();
            RegistryKey rk = null;
            string key = @"Software\Telvizo\DalteTro\MWConsole";
            int interval =1;
            double milisecInMin = 60000;
            try
            {
                rk = Registry.LocalMachine.OpenSubKey(key, false);
                if (rk == null)
                {
                    timer1.Interval = milisecInMin; // one minute, hard coded but if the key doesnt exist, it means that the user
                    // never opened the MWConsole, so let's just make sure that it doesnt crash
                    // BTW: its in milliseconds, not in minutes.
                }
                else
                {
                    interval = int.Parse(rk.GetValue("jmInterval", "1").ToString());
                    milisecInMin = interval * 60 * 1000;
                    timer1.Interval = milisecInMin;
                    JMGlobals.szTableName = rk.GetValue("szTableName", "SystemEvents").ToString();
                    JMGlobals.szPropertiesTableName = rk.GetValue("szPropertiesTableName", "SystemEventsProperties").ToString();
                }
            }
            catch (Exception exp)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|InitializeComponent| exception occured: " + exp.ToString(), DebugLevel.Normal);
                CStaticHelpers.WriteEventLogEntry(exp.ToString(),System.Diagnostics.EventLogEntryType.Error);
            }
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);

            ServiceName = "ObdaRex";
            CStaticHelpers.szServiceName = "ObdaRex";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override void OnStart(string[] args)
        {
            start();
        }

        protected override void OnStop()
        {
            stop();
        }
        #region private helper methods
        ///<summary>
        /// returns true if report is deleted
        /// that means if the report's id
        /// is not longer present in the savedreports
        /// table
        ///<summary>
        private bool isDeletedReport(string reportName)
        {
            bool isDeleted = false;
            string nameKey = reportName + "-id";
            try
            {
                // Only a report with an "-id" key can be found deleted. If the check throws, the
                // report is treated as existing.
                if (jmSettings.ContainsKey(nameKey))
                {
                    CDBLayer localDB = CDBHelperObject.CreateDBObject();
                    CUserPrefs pref = (CUserPrefs)jmSettings[nameKey];
                    int reportIdValue = int.Parse(pref.DBValue.ToString());
                    localDB.CommandText = "SELECT id FROM SavedReports WHERE id = " + reportIdValue;
                    if (!localDB.Read())
                    {
                        isDeleted = true;
                        // Every jmsettings row whose name starts with the report name is removed.
                        // The in-memory jmSettings still holds those keys until the next start,
                        // but the report is kept out of reportNames, so it is not run.
                        localDB.executeNonSelectQuery("DELETE FROM jmsettings WHERE name like '" + reportName.Replace("'", "''") + "%'");
                    }
                }
            }
            catch (Exception ex)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isDeletedReport| " + ex.ToString(), DebugLevel.Normal);
            }
            return isDeleted;
        }
        ///<summary>
        /// this method actually extract
        /// only report names i.e. keys 
        /// from the jmsettings variable
        /// these keys are the name of each 
        /// report and look up
        /// ex report key names : test_NT-id, sample_PIX-format
        /// this method extract keys
        /// (actually the keys with the portion starting at "-" removed)
        /// and place in the reportNames list
        ///<summary>
        private void extractReportNames()
        {
            string tempKey = "";
            CDebugLogger.WriteDebugLog("MWCJobManager|extractReportNames| count: " + jmSettings.Count.ToString(), DebugLevel.Debug);
            
            foreach (string key in jmSettings.GetKeyList())
            {
                // The report name is everything before the first "-", so the name itself cannot
                // contain "-". For example, "test_NT-id" and "sample_PIX-format" give "test_NT"
                // and "sample_PIX". Keys without "-", such as "startupPath", are skipped.
                int indexOfReportType = key.IndexOf("-");
                if (indexOfReportType != -1)
                {
                    tempKey = key.Substring(0, indexOfReportType);
                    if (isDeletedReport(tempKey))
                        continue;
                    // A report has many keys, so the same name turns up many times. The SortedList
                    // keeps one entry per name and makes OnTimer check reports in name order.
                    if (!reportNames.ContainsKey(tempKey))
                    {
                        reportNames.Add(tempKey, tempKey);
                    }
                }
            }
        }

        ///<summary>
        /// returns the report type of the report dll
        /// as string, e.g. "PIX", "Windows" or "Bonus"
        ///<summary>
        private string pixOrWindowsReports(string reportName)
        {
            string type = "";
            try
            {
                string dllFileName = ((CUserPrefs)jmSettings["startupPath"]).DBValue.ToString();
                string tempKey = reportName + "-dllFileName";
                string dllName = ((CUserPrefs)jmSettings[tempKey]).DBValue.ToString();
                string fileName = dllName;
                string fileName1 = fileName.Replace(".dll", "");
                Assembly assem = Assembly.LoadFrom(dllFileName + "\\Reports\\" + fileName);
                Type reportClass = assem.GetType(fileName1);
                object obj = System.Activator.CreateInstance(reportClass);
                PropertyInfo pi = reportClass.GetProperty("ReportType");
                type = pi.GetValue(obj, null).ToString();
            }
            catch (Exception ex)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|pixOrWindowsReports| exception occured: " + ex.ToString(), DebugLevel.Normal);
                throw ex;
            }
            return type;
        }
        #endregion
        #region event handling
        /// <summary>
        /// This is raised on a thread-pool thread every timer interval. It runs every report that
        /// is due now and has a valid license.
        /// </summary>
        protected void OnTimer(Object source, ElapsedEventArgs e)
        {
            string morm = "";
            try
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| time to check ...", DebugLevel.Info);
                foreach (string report in reportNames.GetValueList())
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| check report: " + report, DebugLevel.Info);
                    if (isReportTimeValid(report))
                    {
                        CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| inside valid report", DebugLevel.Debug);
                        // The timer is stopped before a due report runs. Report generation can
                        // take longer than the interval, and System.Timers.Timer would otherwise
                        // raise Elapsed again on another thread while this pass is still going.
                        timer1.Enabled = false;

                        if (CStaticHelpers.keys == null)
                        {
                            string msg = "Could not find License Info. " + report + " cannot be generated";
                            CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Warning);
                            CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                        }
                        else
                        {
                            // Loading the plugin just to read ReportType happens before the
                            // license check. If it throws, control goes to the outer catch below
                            // and the remaining reports are not checked in this pass.
                            morm = pixOrWindowsReports(report);
                            // Only "PIX" and "Windows" need an enabled license module. "Bonus"
                            // needs none, and any other ReportType value makes the report run
                            // nothing.
                            if (morm == "PIX")
                            {
                                CLicenseDetails pixModule = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_pixReports];
                                if (pixModule == null)
                                {
                                    string msg = "PIX Reports module has been expired. " + report + " cannot be generated";
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| pixModule == null, " + msg, DebugLevel.Warning);
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Normal);
                                    CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                                }
                                else if (pixModule.Enable)
                                {
                                    // licenseName is a field, so it must be set right before
                                    // executeReport, which passes it to the plugin.
                                    licenseName = pixModule.LicName;
                                    executeReport(report);
                                }
                                else
                                {
                                    string msg = "PIX Reports module has been expired. " + report + " cannot be generated";
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Warning);
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Normal);
                                    CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                                }
                            }
                            else if (morm == "Windows")
                            {
                                CLicenseDetails winModule = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports];
                                if (winModule == null)
                                {
                                    string msg = "Windows Reports module has been expired. " + report + " cannot be generated";
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| winModule == null, " + msg, DebugLevel.Warning);
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Normal);
                                    CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                                }
                                else if (winModule.Enable)
                                {
                                    licenseName = winModule.LicName;
                                    executeReport(report);
                                }
                                else
                                {
                                    string msg = "Windows Reports module has been expired. " + report + " cannot be generated";
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| winModule" + msg, DebugLevel.Warning);
                                    CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| " + msg, DebugLevel.Normal);
                                    CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                                }
                            }
                            else if (morm == "Bonus")
                            {
                                // don't require a license at all here.
                                executeReport(report);
                            }
                        }
                    }
                    // This runs after every report in the list, whether it was due or not.
                    GC.Collect();
                }
                // The timer is re-enabled only after every report in the list has been checked, so
                // the next interval counts from the end of this pass.
                timer1.Enabled = true;
            }
            catch (Exception ex)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|OnTimer| exception occured: " + ex.ToString(), DebugLevel.Normal);
                CStaticHelpers.WriteEventLogEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                timer1.Enabled = true;
            }
        }
        /*
         * 
         * 
            || Label              || Purpose                          || Example
            || -lastGenerated     || last report run date             || 20071205102200 (5th Dec 07 10:22:00 am) 
            || -<day>             || Should report be run on that day or not true/false || 
            || -<day>Time         || time at which report should be run for today, This label is set when report is saved
                                    if label is not checked , it contains hour, min, sec = 0, (midnight) || 
            || -<day>ReRun        || if report should be re-run on the same day in case of delayed execution true/false.        || 
        * 
        * */
        private bool isReportTimeValid(string reportName)
        {
            // The weekday name is lowercased, so on a Monday the keys read are "<report>-monday",
            // "-mondayTime" and "-mondayReRun". A report with no key for today never runs that
            // day.
            string day = System.DateTime.Now.DayOfWeek.ToString().ToLower();

            string nameKey = reportName + "-" + day;
            if (!jmSettings.ContainsKey(nameKey))
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| key " + nameKey + " is not present, invalid", DebugLevel.Info);
                return false;
            }

            bool isRun = bool.Parse(((CUserPrefs)jmSettings[nameKey]).DBValue.ToString());
            if (!isRun)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| run attribute is false, invalid", DebugLevel.Info);
                return false;
            }

            nameKey = reportName + "-" + day + "Time";
            if (!jmSettings.ContainsKey(nameKey))
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| key " + nameKey + " is not present, invalid", DebugLevel.Info);
                return false;
            }

            //get the time at whichthe job should be run
            CUserPrefs pref = (CUserPrefs)jmSettings[nameKey];
            string dbValue = pref.DBValue.ToString();
            int year = 0;
            int month = 0;
            int date = 0;
            int hour = 0;
            int min = 0;
            int secs = 0;
            // The stored value is yyyyMMddHHmmss, and only its time of day is compared. For
            // example, "20071205102200" means due from 10:22:00 on any enabled day. The date part
            // is ignored but must still form a valid date, or the constructor throws.
            year = int.Parse(dbValue.Substring(0, 4));
            month = int.Parse(dbValue.Substring(4, 2));
            date = int.Parse(dbValue.Substring(6, 2));
            hour = int.Parse(dbValue.Substring(8, 2));
            min = int.Parse(dbValue.Substring(10, 2));
            secs = int.Parse(dbValue.Substring(12, 2));
            DateTime scheduleTimeValue = new DateTime(year, month, date, hour, min, secs);

            // A report becomes due on the first tick at or after its scheduled time. With a 5
            // minute interval it can start up to about 5 minutes late.
            if (System.DateTime.Now.TimeOfDay < scheduleTimeValue.TimeOfDay)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| TimeOfDay(" + System.DateTime.Now.TimeOfDay.ToString() +
                    ") < scheduleTimeValue(" + scheduleTimeValue.TimeOfDay.ToString() + "), invalid", DebugLevel.Info);
                return false;
            }

            nameKey = reportName + "-lastGenerated";
            //check if the job already run before or not
            dbValue = ((CUserPrefs)jmSettings[nameKey]).DBValue.ToString();
            year = int.Parse(dbValue.Substring(0, 4));
            month = int.Parse(dbValue.Substring(4, 2));
            date = int.Parse(dbValue.Substring(6, 2));
            hour = int.Parse(dbValue.Substring(8, 2));
            min = int.Parse(dbValue.Substring(10, 2));
            secs = int.Parse(dbValue.Substring(12, 2));
            DateTime lastGeneratedDate = new DateTime(year, month, date, hour, min, secs);
            
            //if date is different , then fine let run report
            if (!(System.DateTime.Now.Date == lastGeneratedDate.Date))
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| first run today, valid", DebugLevel.Info);
                return true;
            }

            /*
             * Report has been already run today, now must check if rerun flag 
             * is true or not if true then must be run again else not
             * */

            nameKey = reportName + "-" + day + "ReRun";
            if (!jmSettings.ContainsKey(nameKey))
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| key " + nameKey + " is not present, invalid", DebugLevel.Info);
                return false;
            }
            pref = (CUserPrefs)jmSettings[nameKey];
            bool isReRun = bool.Parse(pref.DBValue.ToString());
            // updateLastGeneratedValue writes ReRun back to false after each run, so a set flag
            // allows one extra run that day, not one per tick.
            if (isReRun)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| it is not the first run, but rerun attribut is set, valid", DebugLevel.Info);
                return true;
            }

            CDebugLogger.WriteDebugLog("MWCJobManager|isReportTimeValid| report already run today, invalid", DebugLevel.Info);
            return false;

        }

        //check from database what user has provided and based on that invokes specific report
        private void executeReport(string reportName)
        {
            using (System.Data.DataSet reportNames = null)
            {
                #region _declarations_
                string key = "";
                #endregion

                #region _execute report_
                try
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|executeReport| executing " + reportName, DebugLevel.Debug);

                    // The -utcOffset, -reportType, -dllFileName and -format keys are required. If
                    // one is missing, the run stops at that point and is only logged.
                    string dllFileName = ((CUserPrefs)jmSettings["startupPath"]).DBValue.ToString();
                    
                    key = reportName + "-utcOffset";
                    int temp = int.Parse(((CUserPrefs)jmSettings[key]).DBValue.ToString());
                    
                    key = reportName + "-reportType";
                    string reportType = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                    key = reportName + "-dllFileName";
                    string fileName = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                    string dllName = fileName;
                    // The DLL file name without ".dll" must be the full type name inside it. For
                    // example, "Reports.Sample.dll" is searched for type "Reports.Sample".
                    string fileName1 = dllName.Replace(".dll", "");
                    PropertyInfo pi = null;
                    // assem, type and obj stay in fields after this call, because
                    // sendReportThruEmail uses the same plugin instance.
                    assem = Assembly.LoadFrom(dllFileName + "\\Reports\\" + dllName);
                    type = assem.GetType(fileName1);
                    obj = System.Activator.CreateInstance(type);
                    pi = type.GetProperty("UTCOffSet");
                    pi.SetValue(obj, temp, null);

                    // ExportAs is optional. Without it, the plugin keeps its own export format.
                    if (jmSettings[reportName + "-ExportAs"] != null)
                    {
                        object ExportType = ((CUserPrefs)jmSettings[reportName + "-ExportAs"]).DBValue;

                        pi = type.GetProperty("ExportIntoFileType");
                        pi.SetValue(obj, CStaticHelpers.GetCrystalTypeAsExportFormatType((string)ExportType), null);
                    }

                    //Indication for the DLL that we are running in the Job Manager

                    pi = type.GetProperty("RunsInJobManager");
                    pi.SetValue(obj, true, null);

                    //Pass the current directory to the DLL

                    pi = type.GetProperty("CurrentDirectory");
                    pi.SetValue(obj, dllFileName, null);

                    //Pass the license name to the DLL

                    pi = type.GetProperty("LicenseName");
                    pi.SetValue(obj, licenseName, null);

                    PropertyInfo pi1 = type.GetProperty("SystemEventsTableName");
                    pi1.SetValue(obj, JMGlobals.szTableName, null);

                    PropertyInfo pi2 = type.GetProperty("PropertiesTableName");
                    pi2.SetValue(obj, JMGlobals.szPropertiesTableName, null);

                    

                    key = reportName + "-advancedFilterString";
                    string filterString = "";
                    if (jmSettings.ContainsKey(key))
                    {
                        filterString = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                        
                    }
                    // readXML is called only for a filter that is not blank. It runs after all
                    // properties are set and before startAlgo, so the filter applies to this run.
                    if (filterString.Trim().Length != 0)
                    {
                        MethodInfo mi2 = type.GetMethod("readXML");
                        object[] arguments2 = new object[1];
                        arguments2[0] = filterString;
                        //filterString is a xml
                        object ob2 = mi2.Invoke(obj, arguments2);
                    }

                    // Only "email" and "file" produce output. Any other value configures the
                    // plugin but generates nothing and leaves -lastGenerated unchanged.
                    key = reportName + "-format";
                    string temp1 = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                    //if the user wants to open report in email
                    if (temp1 == "email")
                    {
                        //send report by email
                        sendReportThruEmail(null, reportName, reportType, obj, dllFileName);
                    }
                    else if (temp1 == "file")
                    {
                        key = reportName + "-fileName";
                        string fileName2 = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                        key = reportName + "-fileLocation";
                        string filePath = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                        key = reportName + "-id";
                        int reportId = int.Parse(((CUserPrefs)jmSettings[key]).DBValue.ToString());
                        CReportProperties reportProp = new CReportProperties(reportId);
                        //build the file prefix, it must not start with "-"
                        int endOfReportName = reportName.IndexOf("_");
                        string reportPrefix = reportName.Substring(0, endOfReportName);

                        string fileNamePrefix = fileName2 + "-" + reportPrefix + "-";
                        if (fileNamePrefix.StartsWith("-"))
                            fileNamePrefix = fileNamePrefix.Substring(1);

                        pi = type.GetProperty("SavePath");
                        pi.SetValue(obj, filePath, null);

                        pi = type.GetProperty("ReportProperties");
                        pi.SetValue(obj, reportProp, null);

                        pi = type.GetProperty("FilePrefix");
                        pi.SetValue(obj, fileNamePrefix, null);

                        pi = type.GetProperty("OpenReport");
                        pi.SetValue(obj, false, null);

                        MethodInfo mi = type.GetMethod("startAlgo");
                        object ob = mi.Invoke(obj, null);
                        // -lastGenerated is written only after startAlgo returns. If generation
                        // throws, the report stays due and is tried again on the next tick.
                        updateLastGeneratedValue(reportName);
                    }
                }
                catch (Exception exp)
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|executeReport| exception: " + exp.ToString(), DebugLevel.Normal);
                    CStaticHelpers.WriteEventLogEntry(exp.ToString(), System.Diagnostics.EventLogEntryType.Error);
                }
                #endregion
            }
        }

        private void updateLastGeneratedValue(string reportName)
        {
            try
            {
                string key = reportName + "-lastGenerated";
                DateTime current = DateTime.Now;
                // This format must stay the same as the yyyyMMddHHmmss layout that
                // isReportTimeValid slices by position. Otherwise the next check reads wrong
                // digits or throws.
                string value = current.ToString("yyyyMMddHHmmss");
                //if no then insert new into the jmsettings hashtable and system table
                string query = "update jmsettings set propvalue = '" + value + "' where name = '" + key.Replace("'", "''") + "'";
                jmSettings.executeQuery(query);
                jmSettings.Add(key, value);
                if (jmSettings.ContainsKey(key))
                {
                    string day = System.DateTime.Now.DayOfWeek.ToString().ToLower();
                    key = reportName + "-" + day;

                    key = reportName + "-" + day + "ReRun";
                    // Concatenating the bool writes the text "False". isReportTimeValid reads it
                    // back with bool.Parse, which accepts it regardless of case.
                    query = "update jmsettings set propvalue = '" + false + "' where name = '" + key.Replace("'", "''") + "'";
                    jmSettings.executeQuery(query);
                    jmSettings.Add(key, false);
                }
            }
            catch (Exception exp)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|updateLastGeneratedValue| exception: " + exp.ToString(), DebugLevel.Normal);
                CStaticHelpers.WriteEventLogEntry(exp.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }
        private string appendExtension(string savePath, string reportName)
        {
            // A missing -dataType key makes the cast fail. Any value other than Word, Excel, PDF
            // or RTF leaves the path without an extension.
            string key = reportName + "-dataType";
            string dataType = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
            if (dataType == "Word")
            {
                savePath += ".doc";
            }
            else if (dataType == "Excel")
            {
                savePath += ".xls";
            }
            else if (dataType == "PDF")
            {
                savePath += ".pdf";
            }
            else if (dataType == "RTF")
            {
                savePath += ".rtf";
            }
            return savePath;
        }

        ///part of file includes the type of file , extension like .doc, .xls
        private void sendReportThruEmail(object report, string reportName, string reportType, object obj, string path)
        {
            #region __Declarations___
            string key="";
            #endregion
            try
            {
                #region _initializations_
                string embedded = "";
                string saveFilePath = "";
                CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| enter method", DebugLevel.Info);
                key = reportName + "-fileName";
                string fileName = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                // The prefix is built the same way as in executeReport, and the same rule applies:
                // a report name without "_" throws here.
                int endOfReportName = reportName.IndexOf("_");
                string reportPrefix = reportName.Substring(0, endOfReportName);

                string fileNamePrefix = fileName + "-" + reportPrefix + "-";
                if (fileNamePrefix.StartsWith("-"))
                {
                    fileNamePrefix = fileNamePrefix.Substring(1);
                }

                key = reportName + "-id";
                int reportId = int.Parse(((CUserPrefs)jmSettings[key]).DBValue.ToString());
                CReportProperties reportProp = new CReportProperties(reportId);

                // This uses the type field, not a parameter, so it depends on executeReport having
                // loaded this report's plugin just before this call.
                PropertyInfo pi = type.GetProperty("OpenReport");
                pi.SetValue(obj, false, null);

                pi = type.GetProperty("ReportProperties");
                pi.SetValue(obj, reportProp, null);

                pi = type.GetProperty("FilePrefix");
                pi.SetValue(obj, fileNamePrefix, null);

                MethodInfo mi = type.GetMethod("startAlgo");
                object ob = mi.Invoke(obj, null);

                // SavePathForJM is read after startAlgo, since the plugin only knows the output
                // file path once it has generated the report.
                pi = type.GetProperty("SavePathForJM");
                saveFilePath = pi.GetValue(obj, null).ToString();


                FileInfo fif = new FileInfo(saveFilePath);
                // The generated file is hidden while it exists. The finally block below deletes it
                // whether or not the mail was sent.
                fif.Attributes = FileAttributes.Hidden;
                key = reportName + "-serverName";

                // SmtpServer is static for the whole process, so it is set again from each
                // report's own settings before every send.
                System.Web.Mail.SmtpMail.SmtpServer = ((CUserPrefs)jmSettings[key]).DBValue.ToString();

                System.Web.Mail.MailMessage mail = new System.Web.Mail.MailMessage();
                key = reportName + "-to";
                mail.To = ((CUserPrefs)jmSettings[key]).DBValue.ToString();

                key = reportName + "-from";
                mail.From = ((CUserPrefs)jmSettings[key]).DBValue.ToString();

                key = reportName + "-cc";
                mail.Cc = ((CUserPrefs)jmSettings[key]).DBValue.ToString();

                key = reportName + "-bcc";
                mail.Bcc = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                key = reportName + "-subject";
                mail.Subject = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                key = reportName + "-embedded";
                embedded = ((CUserPrefs)jmSettings[key]).DBValue.ToString();
                // Only the exact value "yes" embeds the report as an HTML body. Any other value
                // sends the -message text and attaches the file instead.
                if (embedded == "yes")
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| Emailbody _IS_ isEmbedded", DebugLevel.Info);
                    mail.BodyFormat = System.Web.Mail.MailFormat.Html;
                    // GetFileContentAsString returns "" when the file cannot be read, so the mail
                    // is then sent with an empty body.
                    mail.Body = GetFileContentAsString(saveFilePath);
                }
                else
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| Emailbody _IS NOT_ isEmbedded", DebugLevel.Info);
                    key = reportName + "-message";
                    mail.BodyFormat = System.Web.Mail.MailFormat.Text;
                    mail.Body = ((CUserPrefs)jmSettings[key]).DBValue.ToString(); ;
                    /*ATTACHMENT*/
                    System.Web.Mail.MailAttachment attachedFile = new System.Web.Mail.MailAttachment(saveFilePath);
                    mail.Attachments.Add(attachedFile);
                }
                try
                {
                    System.Web.Mail.SmtpMail.Send(mail);
                    CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| Email send for " + reportName, DebugLevel.Info);
                    // -lastGenerated is written only after a successful send. If the send fails,
                    // the report is generated and mailed again on the next tick, not only on the
                    // next day.
                    updateLastGeneratedValue(reportName);
                }
                catch (Exception exp)
                {
                    CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| exception while try to send email: " + exp.ToString(), DebugLevel.Normal);
                    CStaticHelpers.WriteEventLogEntry(exp.ToString(), System.Diagnostics.EventLogEntryType.Error);
                }
                finally
                {
                    //must delete the file,otherwise repeatedly reports will be generated
                    fif.Delete();
                }
                #endregion
            }
            catch (Exception exp)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|sendReportThruEmail| exception: " + exp.ToString(), DebugLevel.Normal);
                CStaticHelpers.WriteEventLogEntry(exp.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private bool setConnectionString()
        {
            RegistryKey regKeys = Registry.LocalMachine.OpenSubKey(@"Software\Telvizo\DalteTro\MWConsole", false);
            // false means MWConsole has not yet written its registry key, and start() reports this
            // in the event log.
            if (regKeys != null)
            {
                string startupPath = regKeys.GetValue("AppStartUpPath").ToString();
                
                jmSettings.Add("startupPath", startupPath);
                regKeys.Close();
                return true;
            }
            return false;
        }

        private void start()
        {
            try
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|start| starting job manager", DebugLevel.Debug);
                CStaticHelpers.WriteEventLogEntry("Starting MWCJobManager");
                // Settings and report names are loaded only here, so jobs saved or changed after
                // the service starts are picked up only on the next start.
                jmSettings.Clear();
                // startupPath goes into jmSettings before read() loads the database rows. If the
                // registry key is missing, the timer is never enabled and the service does
                // nothing.
                bool result = setConnectionString();
                if (result)
                {
                    jmSettings.read();
                    extractReportNames();
                    CStaticHelpers.StartupFolder = ((CUserPrefs)jmSettings["startupPath"]).DBValue.ToString();
                    CStaticHelpers.ReportsPath = CStaticHelpers.StartupFolder + "\\Reports\\";
                    CStaticHelpers.fillModuleCodes();
                    CLicenseDetails lrtd = new CLicenseDetails();
                    // Licenses are loaded before the timer is enabled. If this yields null, every
                    // due report is skipped with a "Could not find License Info" entry.
                    CStaticHelpers.keys = lrtd.getAllLicKeys(CStaticHelpers.szRegKey + "\\General");
                    timer1.Enabled = true;
                    CDebugLogger.WriteDebugLog("MWCJobManager|start| timer enabled", DebugLevel.Info);
                }
                else
                {
                    string msg = "Key for startup path doesnt exist in the registry. Run MWConsole so that it sets the key in the registry and then start the service again";
                    CDebugLogger.WriteDebugLog("MWCJobManager|start| " + msg, DebugLevel.Warning);
                    CStaticHelpers.WriteEventLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (System.Data.DataException dbException)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|start| Database Problem occured, JobManager will be aborted: " + dbException.ToString(), DebugLevel.Normal);
                // A DataException is rethrown so that it leaves OnStart and the service fails to
                // start. Other exceptions are only logged, and start returns with the timer
                // possibly left disabled.
                throw dbException;
            }
            catch (Exception e)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|start| exception occured: " + e.ToString(), DebugLevel.Normal);
                CStaticHelpers.WriteEventLogEntry(e.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void stop()
        {
            CDebugLogger.WriteDebugLog("MWCJobManager|stop| stopping job manager", DebugLevel.Debug);
            CStaticHelpers.WriteEventLogEntry("Stopping MWCJobManager");
            // This only disables the timer. A pass that is already running is not interrupted.
            timer1.Enabled = false;
        }
        #endregion
        //summary
        //This module will be used to get contents of HTML file as
        //a big string which will be used as Email Body
        //endsummary
        public string GetFileContentAsString(string szFileName)
        {
            try
            {
                System.IO.FileStream fsFileStream = new FileStream(szFileName, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read);
                System.IO.StreamReader srStreamReader =
                    new System.IO.StreamReader(fsFileStream);
                string szString;
                szString = srStreamReader.ReadToEnd();
                srStreamReader.Close();
                fsFileStream = null;
                srStreamReader = null;
                GC.Collect();
                return szString;
            }
            catch (System.Exception e)
            {
                CDebugLogger.WriteDebugLog("MWCJobManager|GetFileContentAsString| exception occured: " + e.ToString(), DebugLevel.Normal);
                return "";
            }
        }
    }
}
