/*
 * Writes timestamped, level-tagged debug messages to a single static append-mode file. The file is
 * opened only on the first write, and only while debugging is enabled. At that point the file name
 * and the per-level switches are copied from the global settings, using one set for the
 * Interactive run mode and another for every other mode. CloseDebugLog resets the state, so the
 * next write reopens the file and reads the settings again.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace Telvizo.DalteTro.Console
{
	public sealed class CDebugLogger
	{
		private CDebugLogger()
		{
		}

		/// <summary>
		/// Null means the log is not open; WriteDebugLog tries to open it whenever it finds null.
		/// </summary>
		private static StreamWriter fwMyFile = null;
		/// <summary>
		/// The switches are copied only when the file opens, so later changes to the settings take
		/// effect only after CloseDebugLog and a new write.
		/// </summary>
		private static bool DebugExceptions = false;
		private static bool DebugErrors = false;
		private static bool DebugWarnings = false;
		private static bool DebugInfos = false;
		private static bool DebugDebug = false;

		private static bool OpenDebugLog()
		{
			// Returns false when debugging is disabled or the writer cannot be created; `fwMyFile`
			// then stays null, the current message is dropped, and the next write tries again.
			if (!CGlobalSettings.DebugEnabled)
				return false;

			try
			{
				string logFileName = "";

				if (CStaticHelpers.CurrentRunMode == RunMode.Interactive)
				{
					logFileName = CGlobalSettings.DebugFile;
					DebugExceptions = CGlobalSettings.DebugLogExceptions;
					DebugErrors= CGlobalSettings.DebugLogErrors;
					DebugWarnings = CGlobalSettings.DebugLogWarnings;
					DebugInfos = CGlobalSettings.DebugLogInfos;
					DebugDebug = CGlobalSettings.DebugLogDebug;
				}
				else
				{
					logFileName = CGlobalSettings.DebugJMFile;
					DebugExceptions = CGlobalSettings.DebugJMLogExceptions;
					DebugErrors= CGlobalSettings.DebugJMLogErrors;
					DebugWarnings = CGlobalSettings.DebugJMLogWarnings;
					DebugInfos = CGlobalSettings.DebugJMLogInfos;
					DebugDebug = CGlobalSettings.DebugJMLogDebug;
				}



				// Appends to any existing file. AutoFlush pushes each line out as soon as it is
				// written.
				fwMyFile = new StreamWriter(logFileName, true);
				fwMyFile.AutoFlush = true;
				fwMyFile.WriteLine("==================================================");
				fwMyFile.WriteLine("Debug Logger starded: " + CStaticHelpers.CurrentRunMode.ToString() + ", " + DateTime.Now.ToLongTimeString());
				fwMyFile.WriteLine("==================================================");
				
				
				return true	;
			}
			catch
			{
				return false;
			}


		}
				
		public static void WriteDebugLog(string log_msg, DebugLevel level)
		{
			if (!CGlobalSettings.DebugEnabled)
				return;

			/*is open?*/
			if (fwMyFile == null)
			{
				if (OpenDebugLog() == false)
					return;
			}

			switch (level)
			{
				case DebugLevel.Exception:
					if (DebugExceptions == false)
						return;
					break;
				case DebugLevel.Error:
					if (DebugErrors == false)
						return;
					break;
				case DebugLevel.Warning:
					if (DebugWarnings == false)
						return;
					break;
				case DebugLevel.Info:
					if (DebugInfos == false)
						return;
					break;
				case DebugLevel.Debug:
					if (DebugDebug == false)
						return;
					break;
				// Levels without a switch, such as the Invalid level used by the private overload,
				// are always written.
				default :
					break;
			}


			string szBuf = DateTime.Now.ToLocalTime().ToString() + " | " + level.ToString() + "\t| " + log_msg;

			// Messages that already end in CRLF get no extra line break.
			if (log_msg.EndsWith("\r\n"))
	 			fwMyFile.Write(szBuf);
			else
				fwMyFile.WriteLine(szBuf);

	    }

		private static void WriteDebugLog(string szBuf)
		{
			WriteDebugLog(szBuf, DebugLevel.Invalid);
		}

		public static void CloseDebugLog()
		{
			if (fwMyFile != null)
				fwMyFile.Close();
			fwMyFile = null;
		}
	}
}
