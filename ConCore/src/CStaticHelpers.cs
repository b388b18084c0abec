using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using CrystalDecisions.Shared;



namespace Telvizo.DalteTro.Console
{
    #region enumeration for Filter
    /// <summary>
    /// enum FILTER_OPERATIONS
    /// lists all possible operations of filter configuration
    /// </summary>
    public enum FILTER_OPERATIONS
    {
        AND = 0,
        OR = 1,
        NOT = 2,
        /// <summary>
        /// Value 3 is skipped; EVAL is 4, so stored numbers must be kept as they are.
        /// </summary>
        EVAL = 4
    };

    public enum FILTER_COMPARE_TYPE 
    {
        CONTAINS = 0,
        NOT_CONTAINS = 1,
        IS_GREATER_THAN = 2,
        IS_LESS_THAN = 3,
        /// <summary>
        /// Values are not consecutive (4 and 7 to 100 unused); stored data depends on these exact
        /// numbers.
        /// </summary>
        IS_EQUAL_TO = 5,
        IS_NOT_EQUAL_TO = 6,
        IS_LESS_THAN_OR_EQUAL_TO = 101,
        IS_GREATER_THAN_OR_EQUAL_TO = 102
    };

    public enum EVALSUM 
    {
        CANNOT_HAPPEN = -1,
        FALSE = 0,
        TRUE = 1,
        PROP_NOT_FOUND = 2,
        NO_FILTER_FOUND = 3
    };

    public enum PROPERTY_TYPES 
    {
        NOTNEEDED = -1,
        INT = 0,
        STRING = 1,
        TIME = 3
    };
    #endregion
    #region enumeration for editing mode
    public enum EditMode
    {
        New = 1,
        Edit = 2,
        /// <summary>
        /// Delete has its own value, distinct from Edit, so the two can be told apart at run
        /// time.
        /// </summary>
        Delete = 3
    }
    #endregion

    /// <summary>
    /// Static helpers shared by the console, the Job Manager, the reports, the parser and the
    /// wizards: error handling, paths, licence module names and constants, parser operation
    /// names and small database helpers.
    /// </summary>
    public sealed class CStaticHelpers
    {
        private CStaticHelpers()
        {
        }

        #region settings and paths
        public const string szRegKey = @"Software\Telvizo\DalteTro\MWConsole";
        public static string szServiceName = "ObdaRex";
        public const int VERSION_MAJOR = 4;
        private static RunMode runMode = RunMode.Interactive;
        public static RunMode CurrentRunMode
        {
            get { return runMode; }
            set { runMode = value; }
        }
        public static string StartupFolder = System.Environment.CurrentDirectory;
        public static string ReportsPath = System.Environment.CurrentDirectory + "\\Reports\\";
        public static string WizardPath = System.Environment.CurrentDirectory + "\\wizards\\";
        #endregion

        #region licence
        // Module names: the registry subkeys under General and the names the licence form shows;
        // CLicenseParser maps each SKU (MWConsole_base, ...) to one of them.
        public const string module_baseProduct = "Base Product";
        public const string module_device = "Device Manager";
        public const string module_kb = "Knowledge Base";
        public const string module_networkTools = "Network Tools";
        public const string module_pixReports = "PIX Reports";
        public const string module_views = "Views";
        public const string module_windowsReports = "Windows Reports";

        // The key arithmetic of CLicenseDetails divides by these; their values are not in the
        // sources, so no key made for the original product is accepted here. They are small so
        // that a key stays within the Int32 that getAllLicKeys reads.
        public const long TelvizoMagic = 97;
        public const long ProductMagic = 31;
        public const long FeatureMagic = 29;
        public const long TimeMagic = 23;

        /// <summary>module name -> module code (distinct, non-zero)</summary>
        public static SortedList moduleCodes = new SortedList();
        /// <summary>module name -> CLicenseDetails, as getAllLicKeys returns it</summary>
        public static SortedList keys = null;

        // the legacy single licence kept in the root key
        public static string szLicenseName = "";
        public static int nLicKey1 = 0;
        public static int nLicKey2 = 0;
        public static int nLicKey3 = 0;
        public static int nLicKey4 = 0;
        public static int nLicKey5 = 0;

        public static void fillModuleCodes()
        {
            moduleCodes.Clear();
            moduleCodes.Add(module_baseProduct, 11);
            moduleCodes.Add(module_device, 12);
            moduleCodes.Add(module_kb, 13);
            moduleCodes.Add(module_networkTools, 14);
            moduleCodes.Add(module_pixReports, 15);
            moduleCodes.Add(module_views, 16);
            moduleCodes.Add(module_windowsReports, 17);
        }
        #endregion

        #region error handling and messages
        public static Exception HandleException(Exception e)
        {
            return HandleException(e, false, "");
        }

        public static Exception HandleException(Exception e, bool show)
        {
            return HandleException(e, show, "");
        }

        /// <summary>
        /// Logs the exception and, in the interactive console, shows it. Returns it so that callers
        /// can write "throw CStaticHelpers.HandleException(e)".
        /// </summary>
        public static Exception HandleException(Exception e, bool show, string context)
        {
            return HandleException(e, show, false, false, context, "");
        }

        public static Exception HandleException(Exception e, bool show, bool withMessage, bool eventLog, string context, string message)
        {
            CDebugLogger.WriteDebugLog(context + "exception occured: " + e.ToString(), DebugLevel.Exception);
            if (eventLog)
                WriteEventLogEntry(context + e.ToString(), EventLogEntryType.Error);
            if (show && CurrentRunMode == RunMode.Interactive)
                ShowErrorMessage(withMessage ? message + "\r\n\r\n" + e.Message : e.Message, "Error");
            return e;
        }

        public static void ShowErrorMessage(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfoMessage(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void WriteEventLogEntry(string text)
        {
            WriteEventLogEntry(text, EventLogEntryType.Information);
        }

        public static void WriteEventLogEntry(string text, EventLogEntryType type)
        {
            CDebugLogger.WriteDebugLog(szServiceName + "|" + type.ToString() + "| " + text, DebugLevel.Info);
            try
            {
                EventLog.WriteEntry(szServiceName, text, type);
            }
            catch (Exception e)
            {
                CDebugLogger.WriteDebugLog("CStaticHelpers|WriteEventLogEntry| " + e.Message, DebugLevel.Error);
            }
        }
        #endregion

        #region small helpers
        /// <summary>seconds since 1970-01-01 of the given ticks</summary>
        public static long Ticks2UnixTimeStamp(long ticks)
        {
            return (ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond;
        }

        public static bool IsNumeric(string value)
        {
            long dummy;
            return value != null && long.TryParse(value.Trim(), out dummy);
        }

        /// <summary>rejects text that would break out of a quoted SQL value or comment the rest</summary>
        public static bool ValidateStringForSQL(string value)
        {
            if (value == null)
                return false;
            return value.IndexOfAny(new char[] { '\'', '"', ';', '\\' }) < 0 && value.IndexOf("--") < 0;
        }

        public static void DisableEnableControls(Control.ControlCollection controls, bool enable)
        {
            foreach (Control c in controls)
            {
                c.Enabled = enable;
                DisableEnableControls(c.Controls, enable);
            }
        }

        /// <summary>A NumericUpDown is made of an edit box and buttons: the tip goes on each.</summary>
        public static void setToolTipForNumericUpDownControl(NumericUpDown control, ToolTip toolTip, string text)
        {
            toolTip.SetToolTip(control, text);
            foreach (Control c in control.Controls)
                toolTip.SetToolTip(c, text);
        }
        #endregion

        #region database helpers
        public static string GetDBSchemaVersion()
        {
            return VERSION_MAJOR.ToString();
        }

        public static void DropDBTable(string table)
        {
            CDBLayer db = CDBHelperObject.CreateDBObject();
            db.executeNonSelectQuery("DROP TABLE " + table);
        }

        public static bool AssociateDataSourceWithFormat(int dataSourceId, string formatName)
        {
            System.Data.Odbc.OdbcConnection cn = new System.Data.Odbc.OdbcConnection(CGlobalSettings.ConnectionString);
            try
            {
                cn.Open();
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(
                    "INSERT INTO datasources_has_format (datasources_id, format_formatname) VALUES (?, ?)", cn);
                cmd.Parameters.Add("@id", System.Data.Odbc.OdbcType.Int).Value = dataSourceId;
                cmd.Parameters.Add("@name", System.Data.Odbc.OdbcType.VarChar).Value = formatName;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                HandleException(e, true, "CStaticHelpers|AssociateDataSourceWithFormat|");
                return false;
            }
            finally
            {
                cn.Close();
            }
        }
        #endregion

        #region crystal export types
        private static readonly string[] crystalTypeNames = new string[] {
            "CrystalReport (*.rpt)", "Excel (*.xls)", "Html (*.html)", "PDF (*.pdf)",
            "RichText (*.rtf)", "Word (*.doc)", "Text (*.txt)" };
        private static readonly ExportFormatType[] crystalTypes = new ExportFormatType[] {
            ExportFormatType.CrystalReport, ExportFormatType.Excel, ExportFormatType.HTML40,
            ExportFormatType.PortableDocFormat, ExportFormatType.RichText,
            ExportFormatType.WordForWindows, ExportFormatType.Text };

        /// <summary>"PDF (*.pdf)" -> PortableDocFormat; an unknown text gives PDF</summary>
        public static ExportFormatType GetCrystalTypeAsExportFormatType(string name)
        {
            int i = Array.IndexOf(crystalTypeNames, name);
            return i < 0 ? ExportFormatType.PortableDocFormat : crystalTypes[i];
        }

        public static string GetCrystalTypeAsString(ExportFormatType type)
        {
            int i = Array.IndexOf(crystalTypes, type);
            return i < 0 ? crystalTypeNames[3] : crystalTypeNames[i];
        }
        #endregion

        #region parser operation types
        /// <summary>the names the template rules offer: every OperationTypes name but Invalid</summary>
        public static object GetTemplateParserOperationTypeNames()
        {
            ArrayList names = new ArrayList(Enum.GetNames(typeof(OperationTypes)));
            names.Remove(OperationTypes.Invalid.ToString());
            return (string[])names.ToArray(typeof(string));
        }

        /// <summary>the names the key rules offer: no property replacer among them</summary>
        public static object GetKeyParserOperationTypeNames()
        {
            ArrayList names = new ArrayList((string[])GetTemplateParserOperationTypeNames());
            names.Remove(OperationTypes.Copy_Property.ToString());
            return (string[])names.ToArray(typeof(string));
        }

        public static string GetParserOperationTypeName(int value)
        {
            return Enum.GetName(typeof(OperationTypes), value);
        }

        public static OperationTypes GetParserOperationTypeByName(string name)
        {
            if (name == null || !Enum.IsDefined(typeof(OperationTypes), name))
                return OperationTypes.Invalid;
            return (OperationTypes)Enum.Parse(typeof(OperationTypes), name);
        }

        public static int GetParserOperationTypeValueByName(string name)
        {
            return (int)GetParserOperationTypeByName(name);
        }
        #endregion
    }
}
