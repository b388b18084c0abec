using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Resources;
using System.Runtime.InteropServices;
using System.IO;
using System.ServiceProcess;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for GlobalReferences.
	/// </summary>
	public class CMWGlobals
	{
		#region DllImport
		[DllImport("kernel32", EntryPoint="Sleep")]
		public static extern void Sleep(int dwMilliseconds);
		#endregion

		#region PublicClassVariables
		public static string szTableName = "SystemEvents";
		public static string szPropertiesTableName = "SystemEventsProperties";
		public static string szLogFilePrefix = "";
		public static string szLogFilePath = "";
		public static string szLogFormat = "";
		public static string szLogFileNaming = "";
		public static bool bDisplay = true;
		public static bool bPreserved = true;
		public static string preservedDSN = "";
		public static string preserveUserName = "";
		public static string preservePassword = "";
		public static string preserveReportType = "";
		public static string preserveLogFilePrefix = "";
		public static string preserveLogFilePath = "";
		public static string preserveLogFileName = "";
		public static string preserveTypeOfParser = "";
		public static string preserveCFilterCondition = "";
		public static string preserveSinglePath = "";
		public static string szSinglePath = "";
		public static bool bDontDisplayCFilterConditionsDialog = false;
		public static string szReportType = "";
		public static bool bShowExpiryDialog = true;
		public static long nIdleStart;
		public static bool isIndexOptimizerRequired;
		public static int nWaitTimeForOptimizer;
		public static bool isAutoDeleteRequired;
		public static int nWaitTimeForAutoDelete;
		public static int nDaysAutoDelete;
		public static string szBasisIdleAutoDelete;
		#endregion

		#region ClassVariables

		protected static string cn = "";
		protected static CUser usr = null;
		protected static CTimeZoneCollection tz = null;
		protected static string provider = "";
		protected static CWebSearchUrlCollection webUrls = null;
		protected static System.Windows.Forms.StatusBar sbar = null;
		protected static CViewCommonSettings commonSettings = null;
		protected static CUserPrefsCollection prefs = new CUserPrefsCollection();
		protected static bool bInitialized = false;
		protected static ResourceManager rm;

		protected static string resFolder;
		protected static string templatesPath = "";
		protected static string parsersPath = "";
		protected static string currentDirectory = "";
		protected static int jmInterval = 1;
		protected static string vwFolder;
		#endregion

		#region Extern control variables
		public static bool bExit = false;
		public static frmMainForm myMainForm = null;

		private static string szDSN = "";
		private static string szUser = "";
		private static string szPass = "";
		private static DataSourceTypes dataSourceType = DataSourceTypes.Access;
		#endregion
		
		#region ClassHelperProperties
		public static string DSN
		{
			get
			{
				return szDSN;
			}
			set
			{
				szDSN = value;
				// Each credential setter also copies the value into CGlobalSettings, so both stay
				// in step as long as they are set through these properties.
				CGlobalSettings.DatabaseDSN = value;
			}
		}
		public static string User
		{
			get
			{
				return szUser;
			}
			set
			{
				szUser = value;
				CGlobalSettings.DatabaseUser = value;
			}
		}
		public static string Pass
		{
			get
			{
				return szPass;
			}
			set
			{
				szPass = value;
				CGlobalSettings.DatabasePass = value;
			}
		}
		public static DataSourceTypes DataSourceType
		{
			get
			{
				return dataSourceType;
			}
			set
			{
				dataSourceType = value;
			}
		}
		public static int JMInterval
		{
			get
			{
				return jmInterval;
			}
			set
			{
				jmInterval = value;
			}
		}
		public static string PrimaryLookup
		{
			get
			{
				return primaryLookup;
			}
			set
			{
				primaryLookup = value;
			}
		}
		public static bool EnableEventIDLookUp
		{
			get
			{
				return enableEventIDLookup;
			}
			set
			{
				enableEventIDLookup = value;
			}
		}
		public static bool EnableTelvizoLookUp
		{
			get
			{
				return enableTelvizoLookup;
			}
			set
			{
				enableTelvizoLookup = value;
			}
		}
		public static bool EnableGoogleLookUp
		{
			get
			{
				return enableGoogleLookup;
			}
			set
			{
				enableGoogleLookup = value;
			}
		}
		public static string EventIDLicenseName
		{
			get
			{
				return eventIdLicName;
			}
			set
			{
				eventIdLicName = value;
			}
		}
		public static string EventIDLicenseKey
		{
			get
			{
				return eventIdLicCode;
			}
			set
			{
				eventIdLicCode = value;
			}
		}

		public static string TemplatesPath
		{
			get
			{
				return templatesPath;
			}
			set
			{
				templatesPath = value;
			}
		}
		public static string ParsersPath
		{
			get
			{
				return parsersPath;
			}
			set
			{
				parsersPath = value ;
			}
		}
		public static string CurrentDirectory
		{
			get
			{
				return currentDirectory;
			}
			set
			{
				currentDirectory = value;
			}
		}
		public static CUserPrefsCollection Preferences
		{
			get
			{
				return prefs;
			}
			set
			{
				prefs = value;
			}
		}
		public static CViewCommonSettings CommonSettings
		{
			get
			{
				return commonSettings;
			}
			set
			{
				commonSettings = value;
			}
		}
		public static bool Initialized
		{
			get
			{
				return bInitialized;
			}
			set
			{
				bInitialized = value;
			}
		}
		public static ResourceManager ResMan
		{
			get
			{
				return rm;
			}
			set
			{
				rm = value;
			}
		}
		public static CTimeZoneCollection TimeZones
		{
			get
			{
				return tz;
			}
			set
			{
				tz = value;
			}
		}
		public static StatusBar StatusBar
		{
			get
			{
				return sbar;
			}
			set
			{
				sbar = value;
			}
		}
		public static CWebSearchUrlCollection WebUrls
		{
			get
			{
				return webUrls;
			}
			set
			{
				webUrls = value;
			}
		}
		public static string ViewsFolder
		{
			get
			{
				return vwFolder;
			}
			set
			{
				vwFolder = value;
			}
		}
		/// <summary>
		/// normalizes given provider to one of our supported type.
		/// </summary>
		public static string Provider
		{
			get
			{
				return provider;
			}
			set
			{
				// The driver name is lower-cased before matching, so "SQLSRV32.DLL" and
				// "sqlsrv32.dll" are both detected as MSSQL.
				provider = value.ToLower();

				if(provider.IndexOf("odbcjt32")>=0)
				{
					DataSourceType = DataSourceTypes.Access;
					provider = "JET";
				}
				else if(provider.IndexOf("sqlsrv32")>=0)
				{
					DataSourceType = DataSourceTypes.MSSQL;
					provider = "MSSQL";
				}
				else if(provider.IndexOf("myodbc")>=0 || provider.IndexOf("maodbc")>=0)
				{
					DataSourceType = DataSourceTypes.MySQL;
					provider = "MYSQL";
				}
				else
				{
					// DataSourceType is left untouched here, so it keeps its previous value (JET
					// at startup) even when the driver is unsupported.
					provider = "UnSupported";
				}
				// value is lower-cased again because provider now holds the normalized name, not
				// the raw driver string.
				CDebugLogger.WriteDebugLog("CMWGlobals|Provider| set " + value.ToLower() + " -> " + provider, DebugLevel.DETAILED );
			}
		}
		public static string ConnectionString
		{
			get
			{
				return cn;
			}
			set
			{
				cn = value;
			}
		}
		public static CUser CurrentUser
		{
			get
			{
				return usr;
			}
			set
			{
				// Releasing cached resources on user change lets the next GetString reload
				// resource sets, for example for a different language.
				if (rm != null)
					rm.ReleaseAllResources();
				usr = value;
			}
		}
		#endregion

		/// <summary>
		/// Returns "Unknown" until a ResourceManager has been assigned; an unknown name returns
		/// null from GetString.
		/// </summary>
		public static string GetMsg(string name)
		{
			if (rm != null)
				return rm.GetString(name);
			else
				return "Unknown";
		}
		
		/// <summary>
		/// Quotes a value for inlining into SQL: strings get single quotes doubled ("O'Neil"
		/// becomes "O''Neil") and DateTime becomes an ODBC timestamp escape such as "{ts
		/// '2020-01-02 03:04:05' }". Any other type yields an empty string, and null throws.
		/// </summary>
		public static string ModifyString(Object o)
		{
			if ( o.GetType() == typeof(string) )
			{
				string val = (string)o;
				val = val.Replace("'","''");
				return val;
			}
			else if ( o.GetType() == typeof(DateTime) )
			{
				string val = "";
				val = ((System.DateTime)o).ToString("{\\t\\s \\'yyyy-MM-dd HH:mm:ss\\' }");
				return val;
			}
			else
				return "";
		}
		public static string removeTableNamesForMySQL(string sql, ctlSelectFormula ctlSelectFormula)
		{
			//mysql doesn't support column names appended with table names (like mysystemevents.systemid).
			sql = sql.ToLower();
			sql = sql.Replace( szTableName.ToLower()+".","");
			return sql;
		}
		public static void LoadSettings(frmSplash mySplashFrm)
		{
			RegistryKey rk;
			rk = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey,false);
			// OpenSubKey returns null if the key is missing; creating it lets every GetValue below
			// fall back to its default.
			if (rk==null)
				rk = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);

			szSinglePath  =   rk.GetValue("szSinglePath", "").ToString();
			DSN = rk.GetValue("szDSN", "MWDB").ToString();
			User = rk.GetValue("szUser", "").ToString();
			Pass = rk.GetValue("szPass", "").ToString();
			szTableName = rk.GetValue("szTableName", "SystemEvents").ToString();
			szPropertiesTableName = rk.GetValue("szPropertiesTableName", "SystemEventsProperties").ToString();
			CStaticHelpers.szLicenseName = rk.GetValue("szLicenseName", "").ToString();
			// int.Parse and bool.Parse throw on values that are not plain numbers or
			// "true"/"false", which aborts loading of the remaining settings.
			CStaticHelpers.nLicKey1 = int.Parse(rk.GetValue("nLicKey1", "0").ToString());
			CStaticHelpers.nLicKey2 = int.Parse(rk.GetValue("nLicKey2", "0").ToString());
			CStaticHelpers.nLicKey3 = int.Parse(rk.GetValue("nLicKey3", "0").ToString());
			CStaticHelpers.nLicKey4 = int.Parse(rk.GetValue("nLicKey4", "0").ToString());
			CStaticHelpers.nLicKey5 = int.Parse(rk.GetValue("nLicKey5", "0").ToString());
			eventIdLicName = rk.GetValue("szEventIDLicName", "").ToString();
			eventIdLicCode = rk.GetValue("szEventIDLicKey", "").ToString();
			enableEventIDLookup = bool.Parse(rk.GetValue("bEnableEventIDLookup", "true").ToString());
			enableTelvizoLookup = bool.Parse(rk.GetValue("bEnableTelvizoLookup", "true").ToString());
			enableGoogleLookup = bool.Parse(rk.GetValue("bEnableGoogleLookup", "true").ToString());
			primaryLookup = rk.GetValue("szPrimaryLookup", "Telvizo").ToString();

				
			//log file stuff
			bDisplay = bool.Parse(rk.GetValue("bDisplay", "true").ToString());
			bPreserved = bool.Parse(rk.GetValue("bPreserved", "true").ToString());
			bDontDisplayCFilterConditionsDialog = bool.Parse(rk.GetValue("bDontDisplayCFilterConditionsDialog", "false").ToString());
			bShowExpiryDialog = bool.Parse(rk.GetValue("bShowExpiryDialog", "true").ToString());
			jmInterval = int.Parse(rk.GetValue("jmInterval", "1").ToString());


			isIndexOptimizerRequired = bool.Parse(rk.GetValue("bIndexOptimizer","true").ToString());
			nWaitTimeForOptimizer = int.Parse(rk.GetValue("WaitTime","60").ToString());
			isAutoDeleteRequired = bool.Parse(rk.GetValue("bAutoDelete","false").ToString());
			nWaitTimeForAutoDelete = int.Parse(rk.GetValue("WaitTimeAutoDelete","60").ToString());
			nDaysAutoDelete = int.Parse(rk.GetValue("DaysAutoDelete","60").ToString());
			szBasisIdleAutoDelete = rk.GetValue("BasisIdleAutoDelete","ReceivedAt").ToString();


			szLogFilePrefix = rk.GetValue("szLogFilePrefix", "").ToString();
			szLogFilePath = rk.GetValue("szLogFilePath", "").ToString();
			szLogFormat = rk.GetValue("szLogFormat", "").ToString();
			szLogFileNaming = rk.GetValue("szLogFileNaming", "").ToString();
			szReportType = rk.GetValue("szReportType","").ToString();

			rk.Close();

			mySplashFrm.SetStatusText("Getting Database Informations");
			// The provider is detected from the connection string of the settings just read; the
			// null argument means a failure returns false instead of throwing.
			BuildConnectionString();
			GetDatabaseProvider(null);

			myJMService = new CJMServiceManager();
			myJMService.szServiceName = "ObdaRex";
			myJMService.CreateServiceController();
		}
		
		public static void SaveSettings()
		{
			try
			{
				RegistryKey rk;
				// Opened writable here, unlike in LoadSettings, because values are written.
				rk = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey,true);
				if (rk==null)
					rk = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);

				rk.SetValue("szSinglePath" , szSinglePath);
				rk.SetValue("szDSN", DSN);
				rk.SetValue("szUser", User);
				rk.SetValue("szPass", Pass);
				rk.SetValue("AppStartUpPath", CStaticHelpers.StartupFolder);
				rk.SetValue("szLicenseName", CStaticHelpers.szLicenseName);
				rk.SetValue("nLicKey1", CStaticHelpers.nLicKey1);
				rk.SetValue("nLicKey2", CStaticHelpers.nLicKey2);
				rk.SetValue("nLicKey3", CStaticHelpers.nLicKey3);
				rk.SetValue("nLicKey4", CStaticHelpers.nLicKey4);
				rk.SetValue("nLicKey5", CStaticHelpers.nLicKey5);
				// Booleans are stored as "true"/"false" strings so that bool.Parse in LoadSettings
				// can read them back.
				rk.SetValue("bDisplay", (bDisplay==true)?"true":"false");
				rk.SetValue("bPreserved" , (bPreserved==true)?"true":"false");
				rk.SetValue("bIndexOptimizer",(isIndexOptimizerRequired)?"true":"false");
				rk.SetValue("WaitTime",nWaitTimeForOptimizer);
				rk.SetValue("bAutoDelete",(isAutoDeleteRequired)?"true":"false");
				rk.SetValue("WaitTimeAutoDelete",nWaitTimeForAutoDelete);
				rk.SetValue("DaysAutoDelete",nDaysAutoDelete);
				rk.SetValue("BasisIdleAutoDelete",szBasisIdleAutoDelete);
				rk.Close();
			}
			catch(Exception ex)
			{
				// Rethrowing with "throw ex" resets the exception's stack trace to this line.
				throw ex;
			}
		}

		public static void BuildConnectionString()
		{
			// Values are concatenated unescaped, so a ';' inside the DSN, user or password splits
			// the connection string.
			ConnectionString = "dsn=" + DSN + ";uid=" + User + ";pwd=" + Pass;
		}
		
		/// <summary>
		/// Any non-null isStartup, whatever its content, makes a connection failure propagate; null
		/// turns it into a false return.
		/// </summary>
		public static bool GetDatabaseProvider(string isStartup)
		{
			try
			{
				OdbcConnection tmpCon = new OdbcConnection(ConnectionString);
				tmpCon.Open();
				// Provider's setter maps the ODBC driver file name to JET, MSSQL or MYSQL and sets
				// DataSourceType as a side effect.
				Provider = tmpCon.Driver;
				tmpCon.Close();
				return true;
			}
			catch(Exception ex)
			{
				if (isStartup!=null)
				{
					throw ex;
				}
				return false;
			}
		}

		public static void fillFileFormatCombo(string path,ComboBox cboFormat)
		{
			DirectoryInfo di = new DirectoryInfo(path);
			FileInfo[] pdlls = di.GetFiles("*.dll");
			int indx = -1;
			string fname = "";
			if(pdlls!=null)
			{
				for (int i=0;i<pdlls.Length; i++)
				{
					// This finds the first ".dll" in the name, so "a.dll.dll" is listed as "a".
					indx = pdlls[i].Name.IndexOf(".dll");
					if( indx != -1)
					{
						fname = pdlls[i].Name.Substring(0,indx);
						cboFormat.Items.Add( fname );
					}
				}
			}
		}
		/// <summary>
		/// This is the inverse of getSeverityString; unknown names pass through unchanged, so
		/// numeric text such as "32" survives a round trip.
		/// </summary>
		public static string getSeverityNumber(string severityString)
		{
			string retNum = "";
			if (severityString == "Success")
			{
				retNum = "0" ;
			}
			else if (severityString == "Error")
			{
				retNum = "1";
			}
			else if (severityString == "Warning")
			{
				retNum = "2";
			}
			else if (severityString == "Information")
			{
				retNum = "4";
			}
			else if (severityString == "Audit_Success")
			{
				retNum = "8";
			}
			else if (severityString == "Audit_Failure")
			{
				retNum = "16";
			}
			else
				retNum = severityString;
			return retNum;
		}

		/// <summary>
		/// Exact matches only: combined flag values such as 3 are not split apart and come back as
		/// their decimal text.
		/// </summary>
		public static string getSeverityString(int val)
		{
			string retString = "";
			if ( val == 0 )
			{
				retString = "Success";
			}
			else if ( val == 1 )
			{
				retString = "Error";
			}
			else if ( val == 2 )
			{
				retString = "Warning";
			}
			else if ( val == 4 )
			{
				retString = "Information";
			}
			else if ( val == 8 )
			{
				retString = "Audit_Success";
			}
			else if ( val == 16 )
			{
				retString = "Audit_Failure";
			}
			else
				retString = val.ToString();
			return retString;
		}
		
		/// <summary>
		/// Returns true, meaning first run, when the database is unreachable, when no userprefs row
		/// matches param, or after an exception has been handled.
		/// </summary>
		public static bool isFirstTime(string param)
		{
			bool ret=true;
			CDBLayer myDbLayer;
			try
			{
				//INFO : on first-run, we need to check database connection, but not the table itself 
				DatabaseErrors dbErr =  CDatabaseUpdateChecker.IsDatabaseAccessible();
				if(dbErr != DatabaseErrors.DB_OK)
				{
					CStaticHelpers.ShowInfoMessage("Could not connect to configured database, info:\r\n"+dbErr.ToString()+"\r\n\r\nEnsure that the configure DNS is working, DalteTro Console's\r\nStartup Wizard will pop up." , "DNS is not working properly");
					return true;
				}

				myDbLayer = CDBHelperObject.CreateDBObject();
				// Single quotes are doubled so that param can be embedded in the literal, and null
				// is matched as an empty name.
				myDbLayer.CommandText = "SELECT * FROM userprefs WHERE name = '"+(param == null ? "" : param.Replace("'","''"))+"'";
				if(myDbLayer.Read())
				{
					ret = false;
					// The reader is closed only when a row was found.
					myDbLayer.CloseRead();
				}
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex,true,"CMWGlobals|isFirstTime|");
			}
			return ret;
		}
	
		public static System.DateTime UTCToLocalTime(System.DateTime dt)
		{
			try
			{
				// Throws if tz or usr is unset. A time zone no longer in the collection gives
				// offset 0.
				int offset = tz.UTCOffsetOf(usr.TimeZone);
				// UTCOffset is in minutes; with an offset of 60, 12:00 UTC becomes 13:00.
				dt = dt.AddMinutes(offset);
				return dt;
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("CMWGlobals|UTCToLocalTime| exception occured",DebugLevel.NORMAL);
				throw CStaticHelpers.HandleException(ex);
			}
		}

		public static System.DateTime LocalTimeToUTC(System.DateTime dt)
		{
			try
			{
				int offset = tz.UTCOffsetOf(usr.TimeZone);
				// This subtracts the same offset UTCToLocalTime adds, so the two conversions are
				// exact inverses.
				dt = dt.AddMinutes(- offset);
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("CMWGlobals|LocalTimeToUTC| exception occured",DebugLevel.NORMAL);
				throw CStaticHelpers.HandleException(ex);
			}
			return dt;
		}
	
		#region static properties
		protected static string eventIdLicCode = "";
		protected static string eventIdLicName = "";
		protected static bool enableEventIDLookup = true;
		protected static bool enableTelvizoLookup = true;
		protected static bool enableGoogleLookup = true;
		protected static string primaryLookup = "";

		public static SortedList Forms = new SortedList();
		public static int iFormCounter = 0;
		//make it as a service.
		public static CJMServiceManager myJMService = null;
		#endregion
	}
}
