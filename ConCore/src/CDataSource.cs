using System;
using System.IO;

namespace Telvizo.DalteTro.Console {

	/// <summary>
	/// One row of the DataSources table. Type 0 means a text-file source. In that mode the DSN,
	/// user, password and property table have no meaning, and their validators blank them.
	/// </summary>
	public class CDataSource {
		#region variables
		private int		iID;
		private string	strDataSourceName;
		private int		iType;
		private string	strDSN;
		private string	strUID;
		private string	strPass;
		private string	strDataContainer;
		private string	strDetailPropertyTable;
		private string	strErr;
		#endregion

		#region member methods
		/// <summary>
		/// ID 0 marks a source not yet saved. SaveDataSource chooses INSERT or UPDATE on this
		/// value.
		/// </summary>
		public int ID { set { iID = value; } get { return iID; } }
		public string DataSourceName { set { strDataSourceName = value; } get { return strDataSourceName; } }
		public int Type { set { iType = value; } get { return iType; } }
		public string DSN { set { strDSN = value; } get { return strDSN; } }
		public string UID { set { strUID=value;} get { return strUID; } }
		public string Pass { set { strPass=value; } get { return strPass; } }
		public string DataContainer { set { strDataContainer=value; } get { return strDataContainer; } }
		public string DetailPropertyTable { set { strDetailPropertyTable=value; } get { return strDetailPropertyTable; } }

		public string GetLastErrorMsg() { return strErr; }

		public bool ValidateDataSourceName() { return ValidateString( "Data source name", DataSourceName, 1, 50 ); }

		public bool ValidateType() {
			SetLastErrMsg( "" );
			if( !Enum.IsDefined( typeof(DataSourceTypes), Type ) ) {
				SetLastErrMsg( "Fatal error: Invalid data source type.");
				return false;
			}
			return true;
		}
		public bool ValidateDSN() {
			// Validating in text-file mode has a side effect: it clears the field. ValidateAll
			// therefore leaves these fields empty for Type 0 before a save.
			if( CheckIfTextfileMode( ref strDSN) ) { return true; }	// in textile case there is no DSN
			return ValidateString( "DSN name", DSN, 1, 100 );
		}
		public bool ValidateUID() {
			if( CheckIfTextfileMode( ref strUID) ) { return true; }	// in textile case no UID
			// A minimum length of 0 lets the user name be empty for database sources.
			return ValidateString( "User name", UID, 0, 100 );
		}
		public bool ValidatePass() {
			if( CheckIfTextfileMode( ref strPass) ) { return true; }	// in textile case no password
			return ValidateString( "Password", Pass, 0, 100 );
		}
		/// <summary>
		/// Validate data container settings.
		/// </summary>
		/// <returns>0 - settings OK, 1 - settings valid but may not be correct (file or table does not exist), 2 - invalid setting</returns>
		public int ValidateContainer( ) {
			// Text-file mode: a file path, or a path with wildcards, must contain a backslash.
			// "log.txt" on its own returns 2.
			if( CheckIfTextfileMode() ) {
				SetLastErrMsg("");
				int iSepPos = strDataContainer.LastIndexOf('\\');
				if( iSepPos == -1 ) {
					SetLastErrMsg("Please insert full file name including directory path and file name.");
					return 2;
				}
				char[] charArray = new char[] { '*', '?', '%' };
				// Without a wildcard, the file itself must exist. With one, only the directory
				// part is checked. For example, "C:\logs\*.log" checks that "C:\logs" exists.
				if( strDataContainer.IndexOfAny( charArray ) == -1 ) {	// is there a wildcard?
					if( !File.Exists( strDataContainer ) ) {
						SetLastErrMsg("Text file does not exist. Do you want to change file name?");
						// Code 1 is only a warning. ValidateAll treats only code 2 as a failure.
						return 1;
					}
				} else {
					if( !Directory.Exists( strDataContainer.Substring( 0, iSepPos ) ) ) {
						SetLastErrMsg( "Directory not found or invalid input. Do you want to change the input?" );
						return 1;
					}
				}
				return 0;
			} else {
				if( ValidateString( "Table name ", strDataContainer, 1, 125 ) ) { return 0; }
				return 2;
			}
		}
		public bool ValidatePropertyTable() {
			if( CheckIfTextfileMode( ref strDetailPropertyTable) ) { return true; }	// in textile case ignore
			return ValidateString( "Property table", DetailPropertyTable, 0, 125 );
		}

		/// <summary>
		/// Every check runs, even after one fails. Each check resets the last error, so afterwards
		/// GetLastErrorMsg holds only the message from the last check.
		/// </summary>
		public bool ValidateAll() {
			bool	bStatus = true;
			string	strError = "";

			ValidateAllHelper( ValidateDataSourceName(), ref bStatus, ref strError );
			ValidateAllHelper( ValidateType(), ref bStatus, ref  strError );
			ValidateAllHelper( ValidateDSN(), ref bStatus, ref strError );
			ValidateAllHelper( ValidateUID(), ref bStatus, ref strError );
			ValidateAllHelper( ValidatePass(), ref bStatus, ref strError );
			if( ValidateContainer() == 2 ) { ValidateAllHelper( false, ref bStatus, ref strError );}
			ValidateAllHelper( ValidatePropertyTable(), ref bStatus, ref strError );
			return bStatus;
		}

		public bool SaveDataSource() {
			bool	bStatus = false;
			string	strQuery = "";

			ResetErrStatus();

			try { 
				CDBLayer	oDB = CDBHelperObject.CreateDBObject();
				// Values are quoted with EscapeSql. Type and iID are ints, so they are inserted as
				// numbers.
				if( iID == 0 ) {
					strQuery = "INSERT INTO DataSources (DataSourceName, DataSourceType, DSN, UID, Pass, DataContainer, DetailPropertyTable) VALUES ('"
								+ EscapeSql( DataSourceName, oDB ) + "'," + Type + " ,'" + EscapeSql( DSN, oDB ) + "','" + EscapeSql( UID, oDB ) + "','"
								+ EscapeSql( Pass, oDB ) + "','" + EscapeSql( DataContainer, oDB ) + "','" + EscapeSql( DetailPropertyTable, oDB ) + "')";
				} else {
					strQuery = "UPDATE DataSources SET DataSourceName='" + EscapeSql( DataSourceName, oDB ) + "',DataSourceType="
								+ Type +",dsn='" + EscapeSql( DSN, oDB ) +"',uid='" + EscapeSql( UID, oDB ) + "',pass='" + EscapeSql( Pass, oDB ) + "',DataContainer='"
								+ EscapeSql( DataContainer, oDB ) + "',DetailPropertyTable='" + EscapeSql( DetailPropertyTable, oDB ) + "'"
								+ "WHERE id=" + iID;
				}

				oDB.CommandText = strQuery;
				oDB.executeNonSelectQuery();
				oDB.Close();

				// Reloading by name refreshes ID after an INSERT. It reads the first row with this
				// name, so names need to be unique for this to return the new row.
				bStatus = LoadDataSourceByName( DataSourceName );
			} catch( Exception err) {
				bStatus = false;
				SetLastErrMsg( "Error saving data source:" + err.ToString() );
				CStaticHelpers.HandleException( err, false, "CDataSource|SaveDataSource|" );
			}
			return bStatus;
		}

		public bool LoadDataSourceByName( string name ) {
			bool	bRet = true;
			ResetErrStatus();
			try {
				CDBLayer	oDB = CDBHelperObject.CreateDBObject();
				oDB.CommandText = "SELECT DataSources.id, DataSources.datasourcename, DataSources.datasourcetype," +
									" DataSources.dsn, DataSources.uid, DataSources.pass, " +
									"DataSources.DataContainer, DataSources.DetailPropertyTable FROM DataSources " +
									"WHERE DataSources.datasourcename='" + EscapeSql( name, oDB ) + "'";
				// GetString throws on a NULL column. That exception is caught below and the load
				// reports false.
				if( oDB.Read() ) {
					try {
						ID = oDB.rdr.GetInt32(0);
						DataSourceName = oDB.rdr.GetString(1);
						Type = oDB.rdr.GetInt32(2);
						DSN = oDB.rdr.GetString(3);
						UID = oDB.rdr.GetString(4);
						Pass = oDB.rdr.GetString(5);
						DataContainer = oDB.rdr.GetString(6);
						DetailPropertyTable = oDB.rdr.GetString(7);
					} catch (Exception err) {
						bRet = false;
						SetLastErrMsg( "Error loading data source from config.");
						SetLastErrMsg( err.ToString() );
					}
				} else {
					bRet = false;
					SetLastErrMsg( "Data source \"" + name + "\" does not exist.");
				}
				oDB.Close();
			} catch( Exception err ) {
				bRet = false;
				SetLastErrMsg( "Error saving data source:" + err.ToString() );
			}
			return bRet;
		}

		/// <summary>
		/// Link rows are deleted before the datasources row they refer to. On success every field
		/// except Type is reset, so the object again counts as unsaved (ID 0).
		/// </summary>
		public bool Delete( ) {
			bool	bStatus = true;
			try {
				CDBLayer oDB = CDBHelperObject.CreateDBObject();
				string strQuery = "DELETE FROM reportproperties_has_datasources WHERE datasources_id=" + ID.ToString();
				oDB.executeNonSelectQuery( strQuery );
				strQuery = "DELETE FROM datasources_has_format WHERE datasources_id=" + ID.ToString();
				oDB.executeNonSelectQuery( strQuery );
				strQuery = "DELETE FROM datasources WHERE id=" + ID.ToString();
				oDB.executeNonSelectQuery( strQuery );

				ID = 0;
				DataContainer = "";
				DataSourceName = "";
				UID = "";
				Pass = "";
				DetailPropertyTable = "";
				DSN = "";

			} catch( Exception err ) {
				bStatus = false;
				SetLastErrMsg("Error deleting data source:" + err.ToString());
				CStaticHelpers.HandleException( err, false, "CDataSource|Delete|" );
			}
			return bStatus;
		}

		public bool RemoveFormatAssociation() {
			bool	bRet = true;
			try {
				string	strQuery = "DELETE FROM datasources_has_format WHERE datasources_id=" + ID.ToString();
				CDBLayer	oDB = CDBHelperObject.CreateDBObject();
				oDB.CommandText = strQuery;
				oDB.executeNonSelectQuery();
			} catch( Exception err ) {
				bRet = false;
				CStaticHelpers.HandleException( err, true, "CDataSource|RemoveFormatAssociation|" );
			}
			return bRet;
		}

		#endregion

		#region Constructors
		public CDataSource( string DataSourceName, int Type, string DSN, string UID, string Pass, string DataContainer ) {
			InitDataSource( DataSourceName, Type, DSN, UID, Pass, DataContainer, "" );
		}
		public CDataSource( string DataSourceName, int Type, string DSN, string UID, string Pass, string DataContainer, string DetailPropertyTable ) {
			InitDataSource( DataSourceName, Type, DSN, UID, Pass, DataContainer, DetailPropertyTable );
		}
		public CDataSource( string DataSourceName, string DataContainer ) {
			InitDataSource( DataSourceName, 0, "", "", "", DataContainer, "" );
		}
		public CDataSource() {
		}
		#endregion

		#region private methods
		protected void InitDataSource( string DataSourceName, int Type, string DSN, string UID, string Pass, string DataContainer, string DetailPropertyTable ) {
			this.iID = 0;
			this.strDataSourceName = DataSourceName;
			this.iType = Type;
			this.strDSN = DSN;
			this.strUID = UID;
			this.strPass = Pass;
			this.strDataContainer = DataContainer;
			this.strDetailPropertyTable = DetailPropertyTable;
		}

		/// <summary>
		/// An empty string clears the message. A non-empty one is written to the debug log and
		/// appended on a new line, so messages build up until the next reset.
		/// </summary>
		private void SetLastErrMsg( string err ) {
			if( err == "" ) {
				strErr = "";
			} else {
				CDebugLogger.WriteDebugLog( err, DebugLevel.Error );
			}

			if( strErr != "" ) {
				strErr += "\r\n";
			}
			strErr += err;
		}

		private void ResetErrStatus() {
			strErr = "";
		}

		/// <summary>
		/// Length bounds are inclusive. A null string throws NullReferenceException at the length
		/// check instead of returning false.
		/// </summary>
		private bool ValidateString( string name, string strToValidate, int minLength, int maxLength ) {
			SetLastErrMsg( "" );

			if( strToValidate.Length < minLength ) {
				SetLastErrMsg( name + " is too short." );
				return false;
			}

			if( strToValidate.Length > maxLength ) {
				SetLastErrMsg( name + " is too long." );
				return false;
			}

			if( !CStaticHelpers.ValidateStringForSQL( strToValidate ) ) {
				SetLastErrMsg( name + " contains invalid characters." );
				return false;
			}

			return true;
		}

		/// <summary>
		/// strError is assigned, not appended, so it holds only the most recent failure.
		/// </summary>
		private void ValidateAllHelper( bool bValid, ref bool bStatus, ref string strError ) {
			if( !bValid ) {
				bStatus = false;
				strError = GetLastErrorMsg() + "\r\n";
			}
		}

		/// Checks if "text file only" mode is set
		/// Sets string to empty if needed.
		private bool CheckIfTextfileMode( ref string sz ) {
			if(CheckIfTextfileMode()) {
				sz = "";
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if "text file only" mode is set.
		/// </summary>
		private bool CheckIfTextfileMode() {
			if( Type == 0 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Escapes single quotes for use inside a SQL string literal.
		/// </summary>
		private static string EscapeSql( string value, CDBLayer db ) {
			// Doubles each single quote, so that the value stays inside its SQL literal. For
			// example, O'Brien becomes O''Brien. Null passes through unchanged.
			// MySQL also reads a backslash as an escape (text-file paths such as C:\logs\*.log).
			if( value == null ) { return value; }
			if( db != null && db.Type == DataSourceTypes.MySQL ) { value = value.Replace( "\\", "\\\\" ); }
			return value.Replace( "'", "''" );
		}
		#endregion
	}
}
