/*
 * Keeps application settings from the JMSettings table as a sorted list of CUserPrefs entries
 * keyed by setting name. read loads the rows with both change flags cleared; Add then marks an
 * existing key dirty or creates an entry marked new; write turns new entries into INSERTs and
 * dirty ones into UPDATEs. Without an earlier read, every added key counts as new and is inserted.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Text;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
    #region CJMSettings
    public class CJMSettings: SortedList
    {
        #region Class Members
        private string cnStr = "";
        #endregion

        #region Constructor/Destructor
        public CJMSettings()
        {
        }
        #endregion

        #region Class Properties
        public string ConnectionString
        {
            get
            {
                return cnStr;
            }
            set
            {
                cnStr = value;
            }
        }
        #endregion


        #region read
        public void read()
        {
            CUserPrefs up = null;

            CDBLayer db = CDBHelperObject.CreateDBObject();
            if ( db == null )
            {
                // CreateDBObject can return null, and read then fails with a DataException before
                // any query runs.
                throw new DataException ( "Database Connection failed, Abort Start Operation." );
            }
            try
            {
                db.CommandText = "SELECT name,propvalue FROM JMSettings";
                while ( db.Read() )
                {
                    up = new CUserPrefs();
                    up.Key = db.GetString(0);
                    up.DBValue = db.GetValue(1);
                    // Both flags start false so rows just loaded are not written back by write.
                    up.IsDirty = false;
                    up.IsNew = false;
                    // base.Add skips the override, which would otherwise wrap the entry in a
                    // second CUserPrefs marked new.
                    base.Add ( up.Key, up );
                }
            }
            catch (Exception ex)
            {
                CStaticHelpers.HandleException ( ex, true, "ConCore|CJMSettings|read| " );
            }
            finally
            {
                db.Close();
            }
        }
        #endregion

        #region write
        public void write()
        {
            CDBLayer db = CDBHelperObject.CreateDBObject();
            String szSQL = "";
            try
            {

                // when we are finished scanning for changes, we need to write which elements have
                // been changed into the database
                foreach ( CUserPrefs up in GetValueList () )
                {
                    // New entries are inserted whatever their dirty flag; clearing IsNew
                    // afterwards lets a later Add on the same key lead to an UPDATE instead.
                    if ( up.IsNew == true )
                    {
                        szSQL = "INSERT INTO jmsettings (name,propvalue) VALUES ('" +
                            EscapeSql ( up.Key, db ) + "','" +
                            EscapeSql ( up.DBValue.ToString(), db ) + "')";

                        db.executeNonSelectQuery ( szSQL );
                        up.IsNew = false;
                    }
                    else if ( up.IsDirty == true ) 
                    {
                        // Dirty keys containing lastGenerated are skipped here, so in this code
                        // they are stored only by the INSERT of a new entry.
                        if ( up.Key.IndexOf ( "lastGenerated" ) == -1 ) 
                        {
                            szSQL = "UPDATE JMSettings SET propValue = '" + EscapeSql ( up.DBValue.ToString(), db ) +
                                "' WHERE name = '" + EscapeSql ( up.Key, db ) + "'";
                            db.executeNonSelectQuery ( szSQL );
                        }
                    }
                }

            }
            catch ( Exception ex )
            {
                throw CStaticHelpers.HandleException ( ex );
            }
            finally
            {
                db.Close();
            }
        }
        #endregion

        #region EscapeSql
        /// <summary>
        /// Doubles single quotes so values can sit inside '...' literals, e.g. O'Neil becomes
        /// O''Neil; for MySQL backslashes are doubled too, so a\b becomes a\\b. Null passes through
        /// unchanged.
        /// </summary>
        private static string EscapeSql ( string value, CDBLayer db )
        {
            if ( value == null )
                return value;
            if ( db != null && db.Type == DataSourceTypes.MySQL )
                value = value.Replace ( "\\", "\\\\" );
            return value.Replace ( "'", "''" );
        }
        #endregion

        #region ExecuteQuery
        public void executeQuery ( string query )
        {
            try
            {
                CDBLayer db = CDBHelperObject.CreateDBObject();
                // Each call opens its own connection through CreateDBObject and runs the text
                // exactly as given, with no escaping.
                db.executeNonSelectQuery ( query );
                db.Close();
            }
            catch ( Exception e )
            {
                throw CStaticHelpers.HandleException ( e );
            }
        }
        #endregion

        #region Overload of Add to mark changed properties as isDirty
        /// <summary>
        /// An existing key keeps its CUserPrefs object and only gets a new DBValue, so a setting
        /// loaded by read leads to an UPDATE on write. A key that is not a string fails the cast.
        /// </summary>
        public override void Add(object key, object val)
        {
            if ( ContainsKey ( key ) )
            {
                CUserPrefs up = (CUserPrefs)this[key];
                up.IsDirty = true;
                up.DBValue = val;
            }
            else
            {
                CUserPrefs up = new CUserPrefs();
                up.IsNew = true;
                up.Key = (string) key;
                up.DBValue = val;
                base.Add ( up.Key, up );
            }

        }
        #endregion
    }
    #endregion
}
