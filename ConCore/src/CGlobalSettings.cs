using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Process-wide settings held in static fields and stored under HKLM. JM settings apply when
	/// not running interactively.
	/// </summary>
	public class CGlobalSettings
	{
		public CGlobalSettings()
		{
			
		}

		/*static fields*/
		/// <summary>the ODBC connection string of the configured DSN, user and password</summary>
		public static string ConnectionString
		{
			get { return "dsn=" + DatabaseDSN + ";uid=" + DatabaseUser + ";pwd=" + DatabasePass; }
		}

		public static string DatabaseDSN
		{
			get { return strDSN; }
			set { strDSN = value; }
		}

		public static string DatabaseUser
		{
			get { return strUser; }
			set { strUser = value; }
		}

		public static string DatabasePass
		{
			get { return strPass; }
			set { strPass = value; }
		}

		public static bool DebugEnabled
		{
			get { return bDebugEnabled; }
			set { bDebugEnabled = value; }
		}

		public static bool DebugLogExceptions
		{
			get { return bDebugLogExceptions; }
			set { bDebugLogExceptions = value; }
		}

		public static bool DebugLogErrors
		{
			get { return bDebugLogErrors; }
			set { bDebugLogErrors = value; }
		}

		public static bool DebugLogWarnings
		{
			get { return bDebugLogWarnings; }
			set { bDebugLogWarnings = value; }
		}

		public static bool DebugLogInfos
		{
			get { return bDebugLogInfos; }
			set { bDebugLogInfos = value; }
		}

		public static bool DebugLogDebug
		{
			get { return bDebugLogDebug; }
			set { bDebugLogDebug= value; }
		}

		public static string DebugFile
		{
			get { return szDebugFile; }
			// Changing the path closes the open log, so the next write reopens it at the new file.
			set { 
				string hlpStr;
				hlpStr = szDebugFile;
				szDebugFile = value;
				if (szDebugFile != hlpStr)
					CDebugLogger.CloseDebugLog();
			}
			
		}

		public static bool DebugJMEnabled
		{
			get { return bDebugJMEnabled; }
			set { bDebugJMEnabled= value; }
		}

		public static bool DebugJMLogExceptions
		{
			get { return bDebugJMLogExceptions; }
			set { bDebugJMLogExceptions = value; }
		}

		public static bool DebugJMLogErrors
		{
			get { return bDebugJMLogErrors; }
			set { bDebugJMLogErrors = value; }
		}

		public static bool DebugJMLogWarnings
		{
			get { return bDebugJMLogWarnings; }
			set { bDebugJMLogWarnings = value; }
		}

		public static bool DebugJMLogInfos
		{
			get { return bDebugJMLogInfos; }
			set { bDebugJMLogInfos = value; }
		}

		public static bool DebugJMLogDebug
		{
			get { return bDebugJMLogDebug; }
			set { bDebugJMLogDebug = value;}
		}

		public static string DebugJMFile
		{
			get { return szDebugJMFile; }
			set { 
				string hlpStr;
				hlpStr = szDebugJMFile;
				szDebugJMFile = value;
				if (szDebugJMFile != hlpStr)
					CDebugLogger.CloseDebugLog();
			}
			
		}

		public static void Load()
		{
			try
			{
				// Reading HKLM needs only read access. The key is created if it is missing, which
				// needs administrator rights, and that failure is passed to HandleException.
				Microsoft.Win32.RegistryKey mySubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey, false /*no wr access*/);

				if (mySubKey == null)
				{
					mySubKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);
				}

				DatabaseDSN = mySubKey.GetValue("szDSN", "MWDB").ToString();
				DatabaseUser = mySubKey.GetValue("szUser", "").ToString();
				DatabasePass = mySubKey.GetValue("szPass", "").ToString();
				// Flags are stored as the strings "true" and "false". Any other text makes
				// bool.Parse throw and stops loading the rest of the settings.
				DebugEnabled = bool.Parse(mySubKey.GetValue("bDebugEnabled", "false").ToString());
				DebugLogExceptions = bool.Parse(mySubKey.GetValue("bDebugLogExceptions", "false").ToString());
				DebugLogErrors = bool.Parse(mySubKey.GetValue("bDebugLogErrors", "false").ToString());
				DebugLogWarnings = bool.Parse(mySubKey.GetValue("bDebugLogWarnings", "false").ToString());
				DebugLogInfos = bool.Parse(mySubKey.GetValue("bDebugLogInfos", "false").ToString());
				DebugLogDebug = bool.Parse(mySubKey.GetValue("bDebugLogDebug", "false").ToString());
				// By default the log file sits in the startup folder.
				DebugFile = mySubKey.GetValue("szDebugFile", CStaticHelpers.StartupFolder + "\\debug.log").ToString();
				DebugJMEnabled = bool.Parse(mySubKey.GetValue("bDebugJMEnabled", "false").ToString());
				DebugJMLogExceptions = bool.Parse(mySubKey.GetValue("bDebugJMLogExceptions", "false").ToString());
				DebugJMLogErrors = bool.Parse(mySubKey.GetValue("bDebugJMLogErrors", "false").ToString());
				DebugJMLogWarnings = bool.Parse(mySubKey.GetValue("bDebugJMLogWarnings", "false").ToString());
				DebugJMLogInfos = bool.Parse(mySubKey.GetValue("bDebugJMLogInfos", "false").ToString());
				DebugJMLogDebug = bool.Parse(mySubKey.GetValue("bDebugJMLogDebug", "false").ToString());
				DebugJMFile = mySubKey.GetValue("szDebugJMFile", CStaticHelpers.StartupFolder + "\\debugJM.log").ToString();
				
			}
			catch(Exception e)
			{
				CStaticHelpers.HandleException(e, true);
			}
		}

		public static void Save()
		{
			try
			{
				// Writing needs write access to HKLM. Without it, Save fails through
				// HandleException and nothing after the failing value is written.
				Microsoft.Win32.RegistryKey mySubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey, true /*wr access*/);

				if (mySubKey == null)
				{
					mySubKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);
				}

				mySubKey.SetValue("szDSN", DatabaseDSN);
				mySubKey.SetValue("szUser", DatabaseUser);
				mySubKey.SetValue("szPass", DatabasePass);
				// Written as strings so that Load's bool.Parse can read them back.
				mySubKey.SetValue("bDebugEnabled", DebugEnabled == true ? "true" : "false" );
				mySubKey.SetValue("bDebugLogExceptions", DebugLogExceptions == true ? "true" : "false" );
				mySubKey.SetValue("bDebugLogErrors", DebugLogErrors == true ? "true" : "false" );
				mySubKey.SetValue("bDebugLogWarnings", DebugLogWarnings == true ? "true" : "false" );
				mySubKey.SetValue("bDebugLogInfos", DebugLogInfos == true ? "true" : "false" );
				mySubKey.SetValue("bDebugLogDebug", DebugLogDebug == true ? "true" : "false" );
				mySubKey.SetValue("szDebugFile", DebugFile);
				mySubKey.SetValue("bDebugJMEnabled", DebugJMEnabled == true ? "true" : "false" );
				mySubKey.SetValue("bDebugJMLogExceptions", DebugJMLogExceptions == true ? "true" : "false" );
				mySubKey.SetValue("bDebugJMLogErrors", DebugJMLogErrors == true ? "true" : "false" );
				mySubKey.SetValue("bDebugJMLogWarnings", DebugJMLogWarnings == true ? "true" : "false" );
				mySubKey.SetValue("bDebugJMLogInfos", DebugJMLogInfos == true ? "true" : "false" );
				mySubKey.SetValue("bDebugJMLogDebug", DebugJMLogDebug == true ? "true" : "false" );
				mySubKey.SetValue("szDebugJMFile", DebugJMFile);
				mySubKey.Close();
			}
			catch(Exception e)
			{
				CStaticHelpers.HandleException(e, true);
			}
		}

		//private static fields
		private static string strDSN = "MWCon";
		private static string strUser = "";
		private static string strPass = "";
	
		/// <summary>
		/// Exceptions are logged by default until Load overrides these flags.
		/// </summary>
		private static	bool bDebugEnabled = true;
		private static	bool bDebugLogExceptions = true;
		private static	bool bDebugLogErrors = false;
		private static	bool bDebugLogWarnings = false;
		private static	bool bDebugLogInfos = false;
		private static	bool bDebugLogDebug = false;
		private static	string szDebugFile = "";

		private static	bool bDebugJMEnabled = true;
		private static	bool bDebugJMLogExceptions = true;
		private static	bool bDebugJMLogErrors = false;
		private static	bool bDebugJMLogWarnings = false;
		private static	bool bDebugJMLogInfos = false;
		private static	bool bDebugJMLogDebug = false;
		private static	string szDebugJMFile = "";



	}
}
