/*
 * Builds the SQL Server flavour of the database layer, which tags itself as MSSQL, connects on
 * construction and rewrites queries with SQL Server syntax for row limits and date literals. A
 * failed connection is logged and the exception is rethrown, so no half-built object is returned.
 */
using System;
using System.Data.SqlClient;

namespace Telvizo.DalteTro.Console
{
    /// <summary>
    /// Summary description for SQLDB.
    /// </summary>
    internal class CDBLayerMSSQL : CDBLayer
    {
        public CDBLayerMSSQL(string szDSN, string szUser, string szPass)
        {
            try 
            {
                Type = DataSourceTypes.MSSQL;
                Connect(szDSN, szUser, szPass);
            }
            catch ( Exception e ) 
            {
                CDebugLogger.WriteDebugLog ( "CDBLayerMSSQL|Constructor| exception occured", DebugLevel.Exception );
                throw e;
            }
        }

        public override bool SetSelectWithLimitation ( int limit ) 
        {
            bool success = false;
            if ( base.SetSelectWithLimitation(limit) )
            {
                // Substring(6) drops the leading six-character SELECT, so with limit 5, "SELECT a
                // FROM t" becomes "SELECT TOP 5 a FROM t".
                CommandText = "SELECT TOP " + limit.ToString() + CommandText.Substring(6);
                success = true;
            }
            return success;
        }

        public override string SQLCastDateFormat ( string dt )
        {
            // Wraps the date text in the ODBC timestamp escape, so 2020-01-01 10:00:00 becomes {
            // ts '2020-01-01 10:00:00' }.
            return "{ ts '" + dt + "' }";
        }
	}

}
