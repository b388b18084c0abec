using System;
using System.Collections;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
    /// \brief Handles deleting/backing up the events from the database
    public class CDatabaseCompressor
    {
        /// <summary>
        /// Upper bound on IDs per "SystemEventID in (...)" clause, so no single delete statement
        /// grows without limit. It also sets how often the progress bar steps, about once per
        /// thousandth of the records.
        /// </summary>
        private const int MAX_IDS = 1000;
        public int deleteMode;
        /// <summary>
        /// One entry per batch of at most MAX_IDS event IDs. For example, 2500 IDs give three
        /// clauses holding 1000, 1000 and 500 IDs. backup() fills the list, or
        /// generateWhereClauseForSystemEventsPropertiesTable() fills it when no backup ran, and
        /// delete() runs each clause against the properties table.
        /// </summary>
        private ArrayList whereClauseForSystemEventsPropertiesTable = new ArrayList();
        private string cnst = "";
        private string whereClause = "";
        private bool deleteAll;
        private bool backupRequired;
        private string pathWithFileName = "";
        private bool continueBackup = true;
        private bool isSystemEventsPropertiesEmpty;
        private ProgressBar progressBar;
        private int recordCount;
        private Button cancelButton;
        private Label lblMessages;
        private bool onlyBackupRequired;

        // Constructor
        public CDatabaseCompressor(string connectionString, string whereClause, bool deleteAll, string pathWithFileName,
                         bool backupRequired, ProgressBar p, int recordCount, Button cancelButton, Label lblMessages, bool onlyBackupRequired)
        {
            cnst = connectionString;
            this.whereClause = whereClause;
            this.deleteAll = deleteAll;
            // The date is appended straight to the given path, so the path should end in a
            // separator or prefix. Month and day are not zero-padded: month 3, day 5 give
            // "-3-5.xml", and one run per day reuses the same file name.
            pathWithFileName = pathWithFileName + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day +
                               ".xml";
            this.pathWithFileName = pathWithFileName;
            this.backupRequired = backupRequired;
            progressBar = p;
            this.recordCount = recordCount;
            this.cancelButton = cancelButton;
            this.lblMessages = lblMessages;
            this.onlyBackupRequired = onlyBackupRequired;
        }

        public bool ContinueBackup
        {
            get { return continueBackup; }
            set { continueBackup = value; }
        }

        public bool BackupRequired
        {
            get { return backupRequired; }
            set { backupRequired = value; }
        }

        public string ConnectionString
        {
            get { return cnst; }
            set { cnst = value; }
        }

        public string WhereClause
        {
            get { return whereClause; }
            set { whereClause = value; }
        }

        public bool DeleteAll
        {
            get { return deleteAll; }
            set { deleteAll = value; }
        }


        public string PathWithFileName
        {
            get { return pathWithFileName; }
            set { pathWithFileName = value; }
        }

        /// <summary>
        /// Checks wheter the systemeventsproperties table is empty or not.
        /// </summary>
        /// <returns></returns>
        private bool isEmptySystemEventsProperties()
        {
            // Any row count above zero means the properties table is not empty.
            string query = "Select count(*) from " + CMWGlobals.szPropertiesTableName + " ";
            CDatabaseQuery dq = new CDatabaseQuery(ConnectionString);
            int n = dq.executeScalar(query);
            if (n > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Generates the where clause for the systemeventsproperties table.
        /// </summary>
        private void generateWhereClauseForSystemEventsPropertiesTable()
        {
            string query = "Select ID from " + CMWGlobals.szTableName + " where " + whereClause;
            CDatabaseQuery dq = new CDatabaseQuery(ConnectionString);
            OdbcDataReader dr = null;
            string where = "";
            int count = 0;
            try
            {
                dr = dq.executeSelectQuery(query);
                where = " SystemEventID in (";
                while (dr.Read())
                {
                    count++;
                    where += dr.GetInt32(dr.GetOrdinal("ID"));
                    where += ",";
                    if (count == MAX_IDS)
                    {
                        count = 0;
                        if (where.EndsWith(","))
                        {
                            int i = where.LastIndexOf(",");
                            where = where.Substring(0, i);
                        }
                        where += ")";
                        // The batch is full, so close it and start a new clause. The trailing
                        // comma must go first or the SQL list ends in ",)".
                        whereClauseForSystemEventsPropertiesTable.Add(where);
                        where = " SystemEventID in (";
                    }
                }
                // Flushes the last partial batch. When no IDs matched, count stays 0 and nothing
                // is added, so delete() runs no properties statements.
                if (count != 0)
                {
                    if (where.EndsWith(","))
                    {
                        int i = where.LastIndexOf(",");
                        where = where.Substring(0, i);
                    }
                    where += ")";
                    whereClauseForSystemEventsPropertiesTable.Add(where);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                dr = null;
                dq = null;
            }
        }

        /// <summary>
        /// Calculates the progress bar stepping etc
        /// </summary>
        private void calcualateProgressBarSteps()
        {
            // ------ Setting the progressbar min & max value ----------
            progressBar.Minimum = 0;
            progressBar.Maximum = recordCount;
            // Below MAX_IDS records, including zero, the step is 1. This also keeps the callers'
            // "counter % Step" checks from dividing by zero.
            if (recordCount < MAX_IDS)
            {
                progressBar.Step = 1;
            }
            else
            {
                // Integer division, so 25000 records give a step of 25 and about MAX_IDS bar steps
                // to reach Maximum. 1500 records give a step of 1, so the bar reaches Maximum well
                // before the end.
                progressBar.Step = recordCount/MAX_IDS;
            }
        }

        /// <summary>
        /// BackUps the event contained by the database into an xml file
        /// </summary>
        private void backup()
        {
            // ------ Setting the progressbar min & max value ----------
            calcualateProgressBarSteps();

            lblMessages.Text = "Backup in progress....";
            lblMessages.Refresh();
            // ----- Create the query -------------
            string query = "Select * from " + CMWGlobals.szTableName + " " +
                           (deleteAll ? " " : " where " + whereClause);
            CDatabaseQuery dq = new CDatabaseQuery(ConnectionString);
            OdbcDataReader dr = null;

            // ------ Create the XmlTextWriter -----
            XmlTextWriter x = new XmlTextWriter(pathWithFileName, System.Text.Encoding.Unicode);
            x.WriteStartDocument(); // Write Start Document.
            x.WriteStartElement("DbRecords"); // Write Start Element 1.
            x.WriteElementString("NoOfRecords", recordCount.ToString()); // Write total number as element.

            try
            {
                dr = dq.executeSelectQuery(query);
                // Now read the data.
                int id = -1;
                bool writeSystemEventsPropertiesTag = false;
                // Starts at 1 so the count shown on the label is the number of events already
                // written.
                long progCounter = 1;
                // For system Events Properties where clause
                object o = null;
                int count = 0;
                string where = " SystemEventID in (";
                string val = "";
                // ContinueBackup is read after every row. A cancel handler that clears it while
                // Application.DoEvents() runs stops the loop, and the document is still closed and
                // written below.
                while (dr.Read() && continueBackup)
                {
                    // Initialize data for parsing.
                    val = "";
                    x.WriteStartElement("Event");

                    o = dr.GetValue(dr.GetOrdinal("ID"));
                    // If ID is null, id keeps the previous row's value.
                    if (o.GetType() != typeof (DBNull))
                    {
                        id = int.Parse(o.ToString());
                        // for system events properties where clause
                        if (!(isSystemEventsPropertiesEmpty == true))
                        {
                            count++;
                            where += id;
                            where += ",";
                            if (count == MAX_IDS)
                            {
                                count = 0;
                                if (where.EndsWith(","))
                                {
                                    int i = where.LastIndexOf(",");
                                    where = where.Substring(0, i);
                                }
                                where += ")";
                                whereClauseForSystemEventsPropertiesTable.Add(where);
                                where = " SystemEventID in (";
                            }
                        }
                    }
                    o = dr.GetValue(dr.GetOrdinal("CustomerID"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        // Null, empty and whitespace-only values are left out of the XML rather
                        // than written as empty elements. The same rule holds for every column
                        // below.
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("CustomerID", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("facility"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("syslogfacility", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("priority"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("syslogpriority", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("ntSeverity"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("severity", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("importance"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("importance", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("eventCategory"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("category", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("systemId"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("systemId", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("eventId"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("id", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("maxAvailable"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("maxAvailable", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("CurrUsage"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("currusage", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("minUsage"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("minusage", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("maxUsage"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("maxusage", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("infounitid"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("iut", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("checksum"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("checksum", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("ReceivedAt"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("timegenerated", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("DeviceReportedTime"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("timereported", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("message"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("msg", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("EventSource"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("sourceproc", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("eventUser"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("User", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("EventBinaryData"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("bdata", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("SyslogTag"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("syslogtag", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("EventLogType"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("NTEventLogType", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("GenericFileName"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("genericfilename", val);
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("FromHost"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        val = o.ToString();
                        if (val.Trim().Length != 0)
                        {
                            x.WriteElementString("source", val);
                        }
                    }

                    // systemeventsproperties table records
                    if (isSystemEventsPropertiesEmpty != true)
                    {
                        // The wrapper element is opened only when the properties table had rows.
                        // The flag lets the matching end element be written once.
                        writeSystemEventsPropertiesTag = true;
                        x.WriteStartElement("systemeventsproperties");
                        addSystemEventsPropertiesTags(ref x, id);
                    }

                    if (writeSystemEventsPropertiesTag == true)
                    {
                        writeSystemEventsPropertiesTag = false;
                        x.WriteEndElement(); // End systemeventsproperties.
                    }
                    x.WriteEndElement(); // End Event.
                    // Keeps the form responsive and lets the cancel button run between rows.
                    Application.DoEvents();
                    // Updates the UI only every Step rows, so redrawing does not slow large
                    // backups.
                    if (progCounter%progressBar.Step == 0L)
                    {
                        progressBar.PerformStep();
                        progressBar.Refresh();
                        lblMessages.Text = progCounter + " out of " + recordCount +
                                           " records have been backed up so far";
                        lblMessages.Refresh();
                    }
                    progCounter++;
                }
                x.WriteEndElement(); // End DbRecords.
                x.Flush();
                // Flushes the last partial ID batch, the same way
                // generateWhereClauseForSystemEventsPropertiesTable() does.
                if (count != 0)
                {
                    if (where.EndsWith(","))
                    {
                        int i = where.LastIndexOf(",");
                        where = where.Substring(0, i);
                    }
                    where += ")";
                    whereClauseForSystemEventsPropertiesTable.Add(where);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                dq = null;
                if (dr != null)
                {
                    dr.Close();
                }
                dr = null;
                // Closing the writer in finally releases the file even when reading fails or is
                // cancelled.
                x.Close();
                x = null;
                // The cancel button is disabled once the backup ends, but a mode 1 delete still
                // reads ContinueBackup.
                cancelButton.Enabled = false;
            }
        }

        /// <summary>
        /// deletes all the events/description contained by the database - usefull for cleaning up the db
        /// </summary>
        private void delete()
        {
            lblMessages.Text = "Deletion in progress....";
            lblMessages.Refresh();
            string query = "";
            OdbcDataReader odbcReader = null;
            CDatabaseQuery cpQ = null;
            try
            {
                if (deleteAll)
                {
                    // JET has no TRUNCATE TABLE, so it uses unconditional deletes. In both
                    // branches, property rows go before event rows.
                    if (CMWGlobals.Provider == "JET")
                    {
                        query = "delete from " + CMWGlobals.szPropertiesTableName;
                        cpQ = new CDatabaseQuery(ConnectionString);
                        cpQ.executeNonSelectQuery(query);
                        query = "delete from " + CMWGlobals.szTableName;
                        cpQ.executeNonSelectQuery(query);
                    }
                    else
                    {
                        query = "truncate table " + CMWGlobals.szPropertiesTableName;
                        cpQ = new CDatabaseQuery(ConnectionString);
                        cpQ.executeNonSelectQuery(query);
                        query = "truncate table " + CMWGlobals.szTableName;
                        cpQ.executeNonSelectQuery(query);
                    }
                }
                else if (deleteMode == 0)
                {
                    // Property rows are removed before their events, while the event filter can
                    // still find their IDs.
                    if (isSystemEventsPropertiesEmpty != true)
                    {
                        // When a backup ran, it has already filled the clause list, so the events
                        // table is not read a second time.
                        if (backupRequired != true)
                        {
                            generateWhereClauseForSystemEventsPropertiesTable();
                        }
                        for (int i = 0; i < whereClauseForSystemEventsPropertiesTable.Count; i++)
                        {
                            query = "delete from " + CMWGlobals.szPropertiesTableName + " where " +
                                    whereClauseForSystemEventsPropertiesTable[i].ToString();
                            cpQ = new CDatabaseQuery(ConnectionString);
                            cpQ.executeNonSelectQuery(query);
                        }
                    }
                    // The same whereClause picks the events here as it did for the property IDs
                    // above, so both tables lose the same set.
                    query = "delete from " + CMWGlobals.szTableName + " where " + whereClause;
                    cpQ = new CDatabaseQuery(ConnectionString);
                    cpQ.executeNonSelectQuery(query);
                }
                else if (deleteMode == 1)
                {
                    cpQ = new CDatabaseQuery(ConnectionString);
                    query = "Select count(ID) from " + CMWGlobals.szTableName + " " +
                            (deleteAll ? " " : " where " + whereClause);
                    // The count is read again because rows may have changed since the caller
                    // counted them. It also sizes the ID array below.
                    recordCount = cpQ.executeScalar(query);

                    // ------ Setting the progressbar min & max value ----------
                    calcualateProgressBarSteps();

                    query = "Select ID from " + CMWGlobals.szTableName + " " + (deleteAll ? " " : " where " + whereClause);
                    odbcReader = cpQ.executeSelectQuery(query);
                    // The IDs are buffered and the reader closed before any delete runs on the
                    // same query object.
                    int[] id = new int[recordCount];
                    int j = 0;
                    while (odbcReader.Read())
                    {
                        id[j] = odbcReader.GetInt32(0);
                        j++;
                    }
                    odbcReader.Close();
                    for (int i = 0; i < id.Length; i++)
                    {
                        // One statement per event, so a cancel leaves every event not yet reached
                        // in place. This loop removes event rows only.
                        query = "delete from " + CMWGlobals.szTableName + " where ID = " + id[i];
                        cpQ.executeNonSelectQuery(query);
                        if (i%progressBar.Step == 0)
                        {
                            progressBar.PerformStep();
                            lblMessages.Text = "Deleting " + i + " out of " + recordCount.ToString() + " records";
                        }
                        Application.DoEvents();
                        // Cancelling ends the loop at once. Events already deleted stay deleted.
                        if (continueBackup != true)
                        {
                            return;
                        }
                    }
                    cpQ = null;
                }
            }
            catch (Exception e)
            {
                // Errors here are reported rather than rethrown, so startCompression() returns
                // normally after a failed delete.
                CStaticHelpers.HandleException(e, false);
                cpQ = null;
            }
            finally
            {
                // The status label is cleared on every exit, including cancel and error.
                lblMessages.Text = "";
            }
        }

        /// <summary>
        /// starts thr compression operation
        /// </summary>
        public void startCompression()
        {
            continueBackup = true;
            // Checked once up front. backup() and delete() both rely on this value instead of
            // querying again.
            isSystemEventsPropertiesEmpty = isEmptySystemEventsProperties();
            // The backup runs before the delete so the XML file is written before any rows are
            // removed. onlyBackupRequired skips the delete step.
            if (backupRequired)
            {
                backup();
                // A cancelled backup leaves events unsaved, so nothing is deleted.
                if (!continueBackup)
                {
                    return;
                }
            }
            if (!onlyBackupRequired)
            {
                delete();
            }
        }

        /// <summary>
        /// Adds tags from the systemeventsproperties table to the backed up xml
        /// </summary>
        /// <param name="x"></param>
        /// <param name="id"></param>
        private void addSystemEventsPropertiesTags(ref XmlTextWriter x, int id)
        {
            // Called once per backed-up event, so each event costs one extra query.
            string query = "Select * from " + CMWGlobals.szPropertiesTableName + " where SystemEventID = " + id;
            CDatabaseQuery dq = new CDatabaseQuery(ConnectionString);
            OdbcDataReader dr = dq.executeSelectQuery(query);
            // -- general purpose variables --
            object o = null;
            string paramName = "", paramValue = "";
            try
            {
                while (dr.Read())
                {
                    o = dr.GetValue(dr.GetOrdinal("ParamName"));
                    // A null ParamName leaves paramName at "", and the trim check below then skips
                    // that row.
                    if (o.GetType() != typeof (DBNull))
                    {
                        paramName = o.ToString();
                        if (paramName == null || paramName.Length == 0)
                        {
                            continue;
                        }
                    }

                    o = dr.GetValue(dr.GetOrdinal("ParamValue"));
                    if (o.GetType() != typeof (DBNull))
                    {
                        paramValue = o.ToString();
                        if (paramValue == null || paramValue.Length == 0)
                        {
                            continue;
                        }
                    }
                    if (paramName.Trim().Length != 0 && paramValue.Trim().Length != 0)
                    {
                        // ParamName is written as the XML element name, so it has to be a valid
                        // XML name or the writer throws.
                        x.WriteElementString(paramName, paramValue);
                    }
                    // Reset after each row so a null column cannot carry over the previous row's
                    // value.
                    paramName = "";
                    paramValue = "";
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                dr.Close();
                dr = null;
                dq = null;
            }
        }
    }
}
