namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// This is a simple enumeration which holds all the database
	/// query error sources. there are not many the only way to find out
	/// the database error was by searching for characteristic sub strings.
	/// </summary>
	public enum DatabaseErrors
	{
		UNDEFINED_ERROR = -1,
		NO_ERROR = 0,
		DB_OK = NO_ERROR,
		Base_table_or_view_not_found	= 1,
		Login_failed_for_user			= 2,
		Cannot_open_database_requested_in_login = 3,
		Could_not_find_file = 4,
		SQL_Server_does_not_exist_or_access_denied = 5,
		Unable_to_connect_to_the_database_server = 6
	}
}
