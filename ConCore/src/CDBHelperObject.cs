using System;

using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;

namespace Telvizo.DalteTro.Console
{
    /// <summary>
    /// enum DataSourceTypes
    /// lists all possible datasource types 
    /// </summary>
    public enum DataSourceTypes
    {
        Textfile = 0,
        MSSQL = 1,
        MySQL = 2,
        Access = 3,
        Invalid = 999
    };


    /// <summary>
    /// CDBHelperObject - Helper class to create a DBLayer object.
    /// </summary>
    public class CDBHelperObject
    {
        #region Member Variables
        /// <summary>
        /// Static, so the driver check runs once per process; once a type is found every later call
        /// reuses it. If no type is matched, the value stays Invalid and the check runs again next
        /// time.
        /// </summary>
        protected static DataSourceTypes dbtype = DataSourceTypes.Invalid;
        #endregion

        #region constructor/Destructor
        public CDBHelperObject()
        {
			
        }
        #endregion

        #region static db helper methods to avoid unnecessary memory allocation
        /// <summary>
        /// CreateDBObject
        /// </summary>
        /// <returns>instance of CDBLayer</returns>
        public static CDBLayer CreateDBObject()
        {
            CDebugLogger.WriteDebugLog ( "CDBHelperObject|CreateDBObject| static methode called", DebugLevel.Debug );
            CDBHelperObject myObj = new CDBHelperObject();
            CDBLayer myDB = null;
            myObj.CreateDBObject ( ref myDB );
            return myDB;

        }
        public static CDBLayer CreateDBObject ( int iDBType ) 
        {
            CDebugLogger.WriteDebugLog ( "CDBHelperObject|CreateDBObject| #1 static methode called", DebugLevel.Debug );
            CDBHelperObject myObj = new CDBHelperObject ();
            CDBLayer myDB = null;
            myObj.CreateDBObject ( ref myDB, iDBType );
            return myDB;
        }
        public static CDBLayer CreateDBObject ( int iDBType, string dsn, string user, string pass ) 
        {
            CDebugLogger.WriteDebugLog ( "CDBHelperObject|CreateDBObject| #4 static methode called", DebugLevel.Debug );
            CDBHelperObject myObj = new CDBHelperObject ();
            CDBLayer myDB = null;
            myObj.CreateDBObject ( ref myDB, iDBType, dsn, user, pass );
            return myDB;
        }
        #endregion
        #region CreateDBObject
        /// <summary>
        /// CreateDBObject
        /// </summary>
        /// <param name="oDB">instance of CDBLayer Object</param>
        public void CreateDBObject(ref CDBLayer oDB)
        {
            // Only the parameterless overload detects the type from the ODBC driver; the typed
            // overloads trust the value they are given.
            if ( dbtype == DataSourceTypes.Invalid ) 
                // legacy support auto check
                SetDBType();
            CreateDBObject ( ref oDB, dbtype );
        }


        /// <summary>
        /// CreateDBObject
        /// </summary>
        /// <param name="oDB">instance of CDBLayer Object</param>
        /// <param name="iType">datatypeType</param>
        public void CreateDBObject ( ref CDBLayer oDB, int iType ) 
        {
            CreateDBObject(ref oDB, iType, CGlobalSettings.DatabaseDSN, CGlobalSettings.DatabaseUser, CGlobalSettings.DatabasePass);
        }
        public void CreateDBObject ( ref CDBLayer oDB, DataSourceTypes type ) 
        {
            CreateDBObject ( ref oDB, type, CGlobalSettings.DatabaseDSN, CGlobalSettings.DatabaseUser, CGlobalSettings.DatabasePass);
        }
        /// <summary>
        /// CreateDBObject
        /// </summary>
        /// <param name="oDB">instance of CDBLayer Object</param>
        /// <param name="iType">datatypeType</param>
        /// <param name="dsn">datasource</param>
        /// <param name="user">user to connect to datasource</param>
        /// <param name="pass">password to authenticate user</param>
        public void CreateDBObject(ref CDBLayer oDB, int iType, string dsn, string user, string pass)
        {
            // The int is cast without a range check; an unknown number falls to the default branch
            // below.
            this.CreateDBObject ( ref oDB, (DataSourceTypes)iType, dsn, user, pass );
        }
        public void CreateDBObject(ref CDBLayer oDB, DataSourceTypes type, string dsn, string user, string pass) 
        {
            switch ( type ) 
            {
            case DataSourceTypes.MSSQL:
                oDB = new CDBLayerMSSQL ( dsn, user, pass );
                break;
            case DataSourceTypes.MySQL:
                oDB = new CDBLayerMySQL ( dsn, user, pass );
                break;
            case DataSourceTypes.Access:
                oDB = new CDBLayerMSAccess ( dsn, user, pass );
                break;
            // oDB is left as it was (null from the static helpers) and only a log line is written.
            default:
                CDebugLogger.WriteDebugLog ( "CDBHelperObject|CreateDBObject| FATAL Error no db type match", DebugLevel.Error );
                break;
            }
        }
        #endregion
        #region private helper method
        /// <summary>
        /// Opens a test ODBC connection with the configured DSN and credentials and matches
        /// substrings of the lowercased driver file name. Connection errors are logged and
        /// rethrown. Any unmatched driver leaves dbtype unchanged.
        /// </summary>
        private void SetDBType () 
        {
            string driver = "";
            try 
            {
                OdbcConnection c = new OdbcConnection ( CGlobalSettings.ConnectionString );
                c.Open();
                driver = c.Driver.ToLower();
                c.Close();
            } 
            catch ( Exception ex ) 
            {
                CDebugLogger.WriteDebugLog ( "CDBHelperObject|DBType| set DBType exception : " + ex.ToString(),  DebugLevel.Exception );
                throw ex;
            }
            // now check for dbtype
            if ( driver.IndexOf ( "odbcjt32" ) >= 0 ) 
                dbtype = DataSourceTypes.Access;
            else if ( driver.IndexOf ( "sqlsrv32" ) >= 0 || driver.IndexOf ( "sqlncli" ) >= 0 ) 
                dbtype = DataSourceTypes.MSSQL;
            else if ( driver.IndexOf ( "myodbc" ) >= 0 || driver.IndexOf ( "maodbc" ) >= 0 ) 
                dbtype = DataSourceTypes.MySQL;
            else 
                CDebugLogger.WriteDebugLog ( "CDBHelperObject|DBType| unsupported dbtype dedected: " + driver, DebugLevel.Error );
        }
        #endregion
    }
}
