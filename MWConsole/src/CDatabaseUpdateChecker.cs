using System;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Tells whether the configured database can be reached (connection only, not the tables).
	/// The kind of failure is found from characteristic parts of the driver's message.
	/// </summary>
	public class CDatabaseUpdateChecker
	{
		public static DatabaseErrors IsDatabaseAccessible()
		{
			OdbcConnection cn = new OdbcConnection(CMWGlobals.ConnectionString);
			try
			{
				cn.Open();
				return DatabaseErrors.NO_ERROR;
			}
			catch (Exception ex)
			{
				CDebugLogger.WriteDebugLog("CDatabaseUpdateChecker|IsDatabaseAccessible| " + ex.Message, DebugLevel.Error);
				return classify(ex.Message);
			}
			finally
			{
				cn.Close();
			}
		}

		private static DatabaseErrors classify(string message)
		{
			string m = message.ToLower();
			if (m.IndexOf("access denied") >= 0 || m.IndexOf("login failed") >= 0)
				return DatabaseErrors.Login_failed_for_user;
			if (m.IndexOf("unknown database") >= 0 || m.IndexOf("cannot open database") >= 0)
				return DatabaseErrors.Cannot_open_database_requested_in_login;
			if (m.IndexOf("could not find file") >= 0)
				return DatabaseErrors.Could_not_find_file;
			if (m.IndexOf("does not exist") >= 0)
				return DatabaseErrors.SQL_Server_does_not_exist_or_access_denied;
			if (m.IndexOf("can't connect") >= 0 || m.IndexOf("unable to connect") >= 0 || m.IndexOf("data source name not found") >= 0)
				return DatabaseErrors.Unable_to_connect_to_the_database_server;
			return DatabaseErrors.UNDEFINED_ERROR;
		}
	}
}
