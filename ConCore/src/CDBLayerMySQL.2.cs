/*
 * Builds the MySQL flavour of the database layer, which tags itself as MySQL, connects on
 * construction and rewrites queries with MySQL syntax for row limits and date literals. Connection
 * errors are logged and rethrown to the caller.
 */
using System;
using System.Data.Odbc;


namespace Telvizo.DalteTro.Console
{
    /// <summary>
    /// Summary description for SQLDB.
    /// </summary>
    internal class CDBLayerMySQL : CDBLayer
    {
        public CDBLayerMySQL(string szDSN, string szUser, string szPass)
        {
            try 
            {
                Type = DataSourceTypes.MySQL;
                Connect(szDSN, szUser, szPass);
            }
            catch ( Exception e ) 
            {
                CDebugLogger.WriteDebugLog ( "CDBLayerMySQL|Constructor| exception occured", DebugLevel.Exception );
                throw e;
            }
        }

        public override bool SetSelectWithLimitation ( int limit ) 
        {
            bool success = false;
            if ( base.SetSelectWithLimitation ( limit ) )
            {
                // The limit goes at the end of the query, so with limit 5, "SELECT a FROM t"
                // becomes "SELECT a FROM t LIMIT 5".
                CommandText = CommandText + " LIMIT " + limit.ToString ();
                success = true;
            }
            return success;
        }

        public override string SQLCastDateFormat ( string dt ) 
        {
            // MySQL takes the date as a plain quoted literal, so 2020-01-01 becomes '2020-01-01'.
            return "'" + dt + "'";
        }
	}

}
