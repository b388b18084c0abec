/*
 * CViewPageInfo holds a page number, a query string and a last id value. CUserPrefsCollection is a
 * key-sorted list of CUserPrefs entries for the current user. fillList reads the user's rows from
 * the Userprefs table over ODBC. It skips the four window-geometry keys and then takes those from
 * the local-machine registry instead. fillDB walks the entries, inserting new ones and updating
 * dirty ones, and sends the geometry keys to the registry rather than the table. Any exception in
 * either method goes to CStaticHelpers.HandleException.
 */
using System;
using System.Data.Odbc;
using System.Collections;
using Microsoft.Win32;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Used for visualization information.
	/// </summary>
	public class CViewPageInfo
	{
		private int pageNumber;
		private string query;
		/// <summary>
		/// Not set by the constructor, so it stays 0 until assigned.
		/// </summary>
		private int lastIdValue;

		public CViewPageInfo(int page, string query) 
		{
			this.pageNumber = page;
			this.query = query;
		}

		public int PageNumber
		{
			get { return this.pageNumber; }
			set { this.pageNumber = value; }
		}

		public string Query 
		{
			get { return this.query; }
			set { this.query = value; }
		}

		public int LastIdValue
		{
			get { return this.lastIdValue; }
			set { this.lastIdValue = value; }
		}
	}

	/// <summary>
	/// Keys are preference names and values are CUserPrefs; SortedList keeps them ordered by key.
	/// </summary>
	public class CUserPrefsCollection : SortedList
	{
		public CUserPrefsCollection()
		{
		}

		/// <summary>
		/// Get the Application size (from the registry).
		/// </summary>
        private void fillApplicationSize()
        {        
            // Opened read-only; when the key is absent it is created empty, so each read below
            // falls back to its default.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey, false);

            if (registryKey == null)
            {
                registryKey = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);
            }       

			CUserPrefs userPrefs = null;
			string sValue = "";

			// AppWidth
			userPrefs = new CUserPrefs();
			userPrefs.Key = "AppWidth";
			// Only AppWidth defaults to "", so a missing width gives length 0 and is not added. A
			// missing AppTop reads "0", has length 1, and is added with DBValue "0".
			sValue = registryKey.GetValue("AppWidth", "").ToString();
			userPrefs.DBValue = sValue;
			if (sValue.Length > 0)
			{
                // SortedList.Add throws on a duplicate key, so an entry already present is kept
                // and the new one dropped.
                if (ContainsKey(userPrefs.Key) == false)
                    Add(userPrefs.Key, userPrefs);
			}

			// AppTop
			userPrefs = new CUserPrefs();
			userPrefs.Key = "AppTop";
			sValue = registryKey.GetValue("AppTop", "0").ToString();
			userPrefs.DBValue = sValue;
			if (sValue.Length > 0)
			{
			    if (ContainsKey(userPrefs.Key) == false)
				    Add(userPrefs.Key, userPrefs);
			}

			// AppLeft
			userPrefs = new CUserPrefs();
			userPrefs.Key = "AppLeft";
			sValue = registryKey.GetValue("AppLeft", "0").ToString();
			userPrefs.DBValue = sValue;
			if (sValue.Length > 0)
			{
                if (ContainsKey(userPrefs.Key) == false)
				    Add(userPrefs.Key, userPrefs);
			}

			// AppHeight
			userPrefs = new CUserPrefs();
			userPrefs.Key = "AppHeight";
			sValue = registryKey.GetValue("AppHeight", "0").ToString();
			userPrefs.DBValue = sValue;
			if (sValue.Length > 0)
			{
                if (ContainsKey(userPrefs.Key) == false)
				    Add(userPrefs.Key, userPrefs);
			}
		}

        /// <summary>
        /// Fill CUserPrefsCollection from the database.
        /// </summary>
        public void fillList() 
        {  
            string connstring = CMWGlobals.ConnectionString;
            OdbcConnection myConnection = new OdbcConnection(connstring);

            CUserPrefs userPrefs = null;

            try
            {
			    OdbcCommand myCommand = new OdbcCommand();
			    myCommand.CommandType = System.Data.CommandType.Text;
			    // A timeout of 0 means the command waits without limit.
			    myCommand.CommandTimeout = 0;
			    string myQueryStr = "select name,propvalue from Userprefs where UserLogin = ?";
			    myCommand.CommandText = myQueryStr;
			    // ODBC binds parameters by the position of each ?, not by name.
			    myCommand.Parameters.AddWithValue("UserLogin", CMWGlobals.CurrentUser.UserIDText);
			    myConnection.Open();
			    myCommand.Connection = myConnection;
			    OdbcDataReader dataReader = myCommand.ExecuteReader();
			    while (dataReader.Read()) 
			    {
				    userPrefs = new CUserPrefs();
				    userPrefs.Key = (string) dataReader.GetValue(dataReader.GetOrdinal("Name"));

					// Geometry rows in the table are ignored; fillApplicationSize supplies these
					// keys from the registry.
					if ((userPrefs.Key == "AppWidth") || (userPrefs.Key == "AppHeight") || (userPrefs.Key == "AppTop") || (userPrefs.Key == "AppLeft"))
					{
						continue; // next one
					}
					
					userPrefs.DBValue = dataReader.GetValue(dataReader.GetOrdinal("propValue"));

                    // When a name appears in several rows, the first row read wins.
                    if (ContainsKey(userPrefs.Key) == false) 
                        Add(userPrefs.Key, userPrefs);
			    }

			    myConnection.Close();

                // Runs only when the query finished without an exception, after the connection is
                // closed.
                fillApplicationSize();
            }
            catch(Exception ex)
            {
				// Entries added before the failure stay in the list.
				CStaticHelpers.HandleException(ex, true);
            }
            finally
            {
                // Closes the connection if an exception left it open.
                if (myConnection.State == System.Data.ConnectionState.Open)
                    myConnection.Close();
            }
		}

		/// <summary>
		/// Sets the size in the local registry. 
		/// </summary>
		/// <param name="sizeName">Which size should be set (AppWidth, AppHeight, AppTop, AppLeft)</param>
		/// <param name="sizeValue">The size which should be set</param>
		private void writeSizeToRegistry(string sizeName, string sizeValue)
		{
            // Opened writable because SetValue follows.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey, true);

            if (registryKey == null)
                registryKey = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey);

			registryKey.SetValue(sizeName, sizeValue);
		}

		/// <summary>
		/// Fill SQL-database with Userprefs.
		/// </summary>
        public void fillDB() 
        {  
            string connstring = CMWGlobals.ConnectionString;
            OdbcConnection myConnection = new OdbcConnection(connstring);
            string myQueryStr = "";

            // One command object is reused for every row; its parameters are cleared each time
            // because they bind by position.
            OdbcCommand odbc_evt_command_c = new OdbcCommand();
            odbc_evt_command_c.CommandType = System.Data.CommandType.Text;
            odbc_evt_command_c.CommandTimeout = 0;

            try
            {
                // Entries are visited in key order.
                foreach (CUserPrefs prefsEntry in this.GetValueList())
                {
                    // IsNew is tested first, so an entry that is both new and dirty is inserted
                    // rather than updated.
                    if (prefsEntry.IsNew)
                    {
						if ((prefsEntry.Key == "AppWidth") || (prefsEntry.Key == "AppHeight") || (prefsEntry.Key == "AppTop") || (prefsEntry.Key == "AppLeft"))
						{
							// Geometry values go only to the registry, as strings, matching how
							// fillApplicationSize reads them back.
							this.writeSizeToRegistry(prefsEntry.Key, prefsEntry.DBValue.ToString());
                            continue; // next one
						}

                        myQueryStr = "Insert into Userprefs (UserLogin,name,propvalue) values (?,?,?)";
							
                        odbc_evt_command_c.CommandText = myQueryStr;
                        odbc_evt_command_c.Parameters.Clear();
                        odbc_evt_command_c.Parameters.AddWithValue("UserLogin", CMWGlobals.CurrentUser.UserIDText);
                        odbc_evt_command_c.Parameters.AddWithValue("name", prefsEntry.Key);
                        odbc_evt_command_c.Parameters.AddWithValue("propvalue", prefsEntry.DBValue.ToString());
                        // The connection is opened and closed around each single statement.
                        myConnection.Open();
                        odbc_evt_command_c.Connection = myConnection;
                        odbc_evt_command_c.ExecuteNonQuery();
                        myConnection.Close();
					}
                    else if (prefsEntry.IsDirty)
                    {
						if ((prefsEntry.Key == "AppWidth") || (prefsEntry.Key == "AppHeight") || (prefsEntry.Key == "AppTop") || (prefsEntry.Key == "AppLeft"))
						{
							this.writeSizeToRegistry(prefsEntry.Key, prefsEntry.DBValue.ToString());
                            continue; // next one
						}
						
						// The parameters are added in the order of the placeholders: value, then
						// login, then name.
						myQueryStr = "Update Userprefs set propValue = ? where UserLogin = ? and name = ?";
						odbc_evt_command_c.CommandText = myQueryStr;
						odbc_evt_command_c.Parameters.Clear();
						odbc_evt_command_c.Parameters.AddWithValue("propValue", prefsEntry.DBValue.ToString());
						odbc_evt_command_c.Parameters.AddWithValue("UserLogin", CMWGlobals.CurrentUser.UserIDText);
						odbc_evt_command_c.Parameters.AddWithValue("name", prefsEntry.Key);
						myConnection.Open();
						odbc_evt_command_c.Connection = myConnection;
						odbc_evt_command_c.ExecuteNonQuery();
						myConnection.Close();
                    }
                }
            }
            catch(Exception ex)
            {
				// An exception ends the loop; rows already written stay written, and the remaining
				// entries are not saved.
				CStaticHelpers.HandleException(ex, true);
            }
            finally
            {
                if (myConnection.State == System.Data.ConnectionState.Open)
                    myConnection.Close();
            }
		}
	}
}
