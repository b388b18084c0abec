/*
 * Brings an existing log database up to the schema this console expects. A caller first runs
 * findExistingFields, which records the main table's column names in presentFields and sets
 * tableExists. startUpdation then works in a fixed order: it drops three tables for databases of
 * versions 1 to 3, adds any missing columns with ALTER TABLE, runs every creation script in the
 * provider's folder, seeds empty tables from data\*.sql, and finally applies numbered update
 * scripts. Most failures are logged and skipped, and startUpdation returns the version reached, 0
 * or -1.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	public class CDatabaseUpdater
	{
		/// <summary>
		/// Lower-cased column names of the main table, each stored as both key and value. It stays
		/// null until findExistingFields succeeds, and a lookup of an absent name returns null.
		/// </summary>
		public SortedList presentFields;
		private string connectionString = "";
		private string provider = "";
		private ProgressBar progressBar1;
		/// <summary>
		/// Set to true only by a successful findExistingFields; startUpdation adds missing columns
		/// only when it is set.
		/// </summary>
		private bool tableExists;

		public CDatabaseUpdater(string connectionString, string provider, ProgressBar p)
		{
			this.connectionString=connectionString;
			this.provider=provider;
			this.progressBar1=p;			
		}

		/// <summary>
		/// Reads the whole file as one string, so createTables runs each script as a single
		/// statement. On a read error it shows and logs the exception and returns "".
		/// </summary>
		private string getSQLString(string fileName) 
		{
			FileStream fs = null;
			StreamReader sr = null;
			string SQLString = "";

			try 
			{
				fs = new FileStream(fileName,FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
				SQLString = sr.ReadToEnd();
			} 
			catch (Exception ex) 
			{
				CStaticHelpers.ShowErrorMessage(ex.ToString(),"Error reading file ...");
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|getSQLString| exception while reading file "+fileName+": "+ex.ToString(), DebugLevel.production);
			} 
			finally 
			{
				if (sr != null)
				{
					sr.Close();
				}
                sr = null;
				if (fs != null)
				{
					fs.Close();
				}
                fs = null;
			}

			return SQLString;
		}	
		
		private void createTables() 
		{
			try 
			{
				// The provider name doubles as a folder under the working directory, e.g. "MYSQL"
				// gives <cwd>\MYSQL.
				string directory = System.Environment.CurrentDirectory+@"\"+this.provider;	
				DirectoryInfo dir = new DirectoryInfo(directory);
				FileInfo[] fil=dir.GetFiles("*.txt");
				
				string query="";
				CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject(); 
			
				foreach(FileInfo f in fil) 
				{
                    // Update scripts match *.txt too, but they are skipped here because
                    // VersionsUpgrade runs them in version order.
                    if (f.Name.StartsWith("_update") == false)
                    {
                        try
                        {
                            
                            CDebugLogger.WriteDebugLog("CDatabaseUpdater|createTables| process " + f.Name, DebugLevel.debug);
                            query = this.getSQLString(directory + @"\" + f.Name);
                            myCDBLayer.executeNonSelectQuery(query);
                        }
                        catch (Exception ex)
                        {
                            // ODBC SQLSTATE 42S01 means the table already exists, so scripts can
                            // be rerun against a populated database. Other errors go to
                            // HandleException and the loop moves on to the next file.
                            if (ex.ToString().IndexOf("ERROR [42S01]") == -1)
                            {
                                CStaticHelpers.HandleException(ex, false, "CDatabaseUpdater|createTablesLoop|");
                            }
                            else
                            {
                                CDebugLogger.WriteDebugLog("CDatabaseUpdater|createTables| exception handled. Table already exist.", DebugLevel.production);
                            }
                        }
                        // The bar steps once for each creation script, whether or not it
                        // succeeded.
                        if (progressBar1 != null)
                        {
                            this.progressBar1.PerformStep();
                        }
                    }
				}
			} 
			catch (Exception ex) 
			{
				CStaticHelpers.HandleException(ex,false,"CDatabaseUpdater|createTables|");			
			}
		}

		private void InserData() 
		{
			try 
			{
				// Read Data for All the Tables Present in the Database...
				string directory = System.Environment.CurrentDirectory+@"\data";	
				DirectoryInfo dir = new DirectoryInfo(directory);
				// Each file name names its target table by the text before the first dot, e.g.
				// "users.sql" fills table "users".
				FileInfo[] fil=dir.GetFiles("*.sql");
		
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|InsertData| sql files found: "+fil.Length, DebugLevel.debug);
	
				CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject(); 

// this was added since inserting user details if the table has no entries.
				int i;
				string tableName;
				foreach(FileInfo f in fil) 
				{
					CDebugLogger.WriteDebugLog("CDatabaseUpdater|InsertData| found file: "+f.Name, DebugLevel.debug);
					i = f.Name.IndexOf(".");
					tableName = f.Name.Substring(0, i);
					myCDBLayer.CommandText = "SELECT * FROM " + tableName;
					// A non-null scalar is taken to mean the table already has rows, so its data
					// file is not run again.
					if(myCDBLayer.ExecuteScalar() != null)
					{
						CDebugLogger.WriteDebugLog("CDatabaseUpdater|InsertData| table has already entries", DebugLevel.debug);
					}
					else
					{
						// The read is closed before the file's statements run through their own DB
						// object.
						myCDBLayer.CloseRead();
						ReadAndExecuteSQLFromFile(directory, f.Name);
					}
				}
				
			} 
			catch (Exception ex) 
			{
				CStaticHelpers.HandleException(ex,true,"CDatabaseUpdater|InsertData|");
			}
		}

		/// <summary>
		/// With an empty directory the path becomes "\filename", which Windows resolves from the
		/// root of the current drive.
		/// </summary>
		private bool ReadAndExecuteSQLFromFile(string filename) 
		{
			return ReadAndExecuteSQLFromFile("",filename);
		}
		
		/// <summary>
		/// Runs the file one line at a time, each non-empty line as its own statement, so a
		/// statement cannot span lines. The first failing line stops the file: earlier lines stay
		/// applied, the error is shown and logged, and false is returned.
		/// </summary>
		private bool ReadAndExecuteSQLFromFile(string directory, string filename) 
		{
			FileStream fs = null;
			StreamReader sr = null;
			CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject(); 
			
			string fullPath = directory + @"\" + filename;
			string SQLString = "";
			bool returnStatus = true;

			CDebugLogger.WriteDebugLog("CDatabaseUpdater|ReadAndExecuteSQLFromFile| process " + fullPath, DebugLevel.debug);
			try 
			{
				fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
				for(SQLString=sr.ReadLine(); SQLString!=null; SQLString=sr.ReadLine()) 
				{
					if (SQLString.Length>0) 
					{
						myCDBLayer.executeNonSelectQuery(SQLString);
						if (progressBar1!=null) 
						{
							// One progress step is taken for each executed statement.
							this.progressBar1.PerformStep();
						}
					}
				}
				
			} 
			catch (Exception ex) 
			{
				returnStatus = false;
				CStaticHelpers.ShowErrorMessage(ex.ToString(),"Error reading file ...");
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|ReadAndExecuteSQLFromFile| exception while reading file "+fullPath+": "+ex.ToString(), DebugLevel.production);
			} 
			finally 
			{
				if (sr != null)
				{
					sr.Close();
				}
                sr = null;
				if (fs != null)
				{
					fs.Close();
				}
                fs = null;
            }
			return (returnStatus);
		}


		/// <summary>
		/// Fetches at most one row of the main table just to read its column schema. It returns
		/// false on any failure, such as a missing table, and then leaves presentFields and
		/// tableExists as they were.
		/// </summary>
		public bool findExistingFields() 
		{
			bool success = true;
			DataTable events = null;
			OdbcConnection dbconn = new OdbcConnection(this.connectionString);
            OdbcCommand dbcmd = new OdbcCommand();
			dbcmd.CommandType = CommandType.Text;
			// A CommandTimeout of 0 lets the command wait without limit.
			dbcmd.CommandTimeout =0;
            dbcmd.Connection = dbconn;
			string sql = "";
			// Only MYSQL gets LIMIT 1; every other provider gets the TOP 1 form.
			if (this.provider.Equals("MYSQL")) 
			{
				sql = "select * from "+CMWGlobals.szTableName+" LIMIT 1";
			} 
			else 
			{
				sql = "select top 1 * from "+CMWGlobals.szTableName+" ";
			}
			dbcmd.CommandText = sql;
			try 
			{
				dbconn.Open();
                OdbcDataReader myReader = dbcmd.ExecuteReader();
				// The schema table holds one row per result column, and its ColumnName field gives
				// the name.
				events = myReader.GetSchemaTable();
                
			} 
			catch 
			{
				success=false;
			} 
			finally 
			{
				if (dbconn.State == ConnectionState.Open) 
				{
					dbconn.Close();
				}
				dbconn.Dispose();
                dbconn=null;
				
				dbcmd.Dispose();
                dbcmd=null;
				
			}

			if (success)
			{
				presentFields = new SortedList();
				
				
				for(int i=0;i<events.Rows.Count;i++)
				{
					// Names are lower-cased so that the lookups in addAdditionalFields match
					// whatever case the database reports.
					string fieldName=events.Rows[i]["ColumnName"].ToString().ToLower();
					presentFields.Add(fieldName, fieldName );
				}
				
				this.tableExists=true;
				return true;
			}
			
			return (false);
		}
		/// <summary>
		/// Adds one nullable column, e.g. ("Facility","smallint") gives "ALTER TABLE &lt;table&gt;
		/// ADD Facility smallint NULL". Both catches only log, so one failed column does not stop
		/// the others.
		/// </summary>
		private void executeQuery(string fieldName, string dataType) 
		{
			string sql="";
			try 
			{
				sql= @"ALTER TABLE " + CMWGlobals.szTableName + " ADD "+fieldName+@" "+dataType+@" NULL";
				CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject();
				
				try 
				{
					myCDBLayer.executeNonSelectQuery(sql);
				} 
				catch (Exception ex) 
				{
					CDebugLogger.WriteDebugLog("CDatabaseUpdater|executeQuery| exception while alter table, sql: "+sql, DebugLevel.production);
					CDebugLogger.WriteDebugLog("CDatabaseUpdater|executeQuery| exception: "+ex.ToString(), DebugLevel.production);
				}
			}
			catch (Exception ex) 
			{
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|executeQuery| exception occured: "+ex.ToString(), DebugLevel.production);
			}
		}

		/// <summary>
		/// Runs sql as a reader query; errors are logged with the statement and not passed to the
		/// caller.
		/// </summary>
		public void executeReader(string sql) 
		{
			try
			{
			
				CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject();
				myCDBLayer.CommandText=sql;
				myCDBLayer.ExecuteReader();
			}
			
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|executeReader| exception occured: "+ex.ToString(), DebugLevel.production);
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|executeReader| used sql: "+sql, DebugLevel.production);
			}
			
		}


		/// <summary>
		/// Needs presentFields filled, which the tableExists check in startUpdation ensures. Only
		/// columns whose lower-case name is absent get added. For CustomerID, Message and
		/// EventBinaryData a provider other than JET, MSSQL or MYSQL adds nothing. For the
		/// 60-character text columns the else branch serves MSSQL and any other provider.
		/// </summary>
		private void addAdditionalFields() 
		{
			if (presentFields["customerid"]==null)
			{
				if (this.provider.Equals("JET")) 
				{
					executeQuery("CustomerID", "LONG");
				} 
				else if (this.provider.Equals("MSSQL")) 
				{
					executeQuery("CustomerID", "bigint");
				} 
				else if (this.provider.Equals("MYSQL")) 
				{
					executeQuery("CustomerID", "bigint");				
				}
			}
			if (presentFields["receivedat"]==null)
			{
				executeQuery("ReceivedAt", "datetime");
			}
			if (presentFields["devicereportedtime"]==null)
			{
				executeQuery("DeviceReportedTime", "datetime");
			}
			if (presentFields["facility"]==null)
			{
				executeQuery("Facility", "smallint");
			}
			if (presentFields["priority"]==null)
			{
				executeQuery("Priority", "smallint");
			}
			if (presentFields["fromhost"]==null) 
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("FromHost", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("FromHost", "nvarchar(60)");
				}
			}
			if (presentFields["message"]==null) 
			{
				if (this.provider.Equals("JET")) 
				{
					executeQuery("Message", "MEMO");
				} 
				else if (this.provider.Equals("MSSQL")) 
				{
					executeQuery("Message", "text");
				} 
				else if (this.provider.Equals("MYSQL")) 
				{
					executeQuery("Message", "text");
				}
			}
			if (presentFields["ntseverity"]==null)
			{
				executeQuery("NTSeverity", "int");
			}
			if (presentFields["importance"]==null)
			{
				executeQuery("Importance", "int");				
			}
			if (presentFields["eventsource"]==null) 
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("EventSource", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("EventSource", "nvarchar(60)");
				}
			}
			if (presentFields["eventuser"]==null) 
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("eventUser", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("eventUser", "nvarchar(60)");
				}
			}
			if (presentFields["eventcategory"]==null)
			{
				executeQuery("EventCategory", "int");
			}
			if (presentFields["eventid"]==null)
			{
				executeQuery("EventID", "int");
			}
			if (presentFields["eventbinarydata"]==null)
			{
				if (this.provider.Equals("JET")) 
				{
					executeQuery("EventBinaryData", "MEMO");
				} 
				else if (this.provider.Equals("MSSQL")) 
				{
					executeQuery("EventBinaryData", "text");
				} 
				else if (this.provider.Equals("MYSQL")) 
				{
					executeQuery("EventBinaryData", "text");
				}
			}
			if (presentFields["maxavailable"]==null)
			{
				executeQuery("MaxAvailable", "int");
			}
			if (presentFields["currusage"]==null)
			{
				executeQuery("CurrUsage", "int");
			}
			if (presentFields["minusage"]==null)
			{
				executeQuery("MinUsage", "int");
			}
			if (presentFields["maxusage"]==null)
			{
				executeQuery("MaxUsage", "int");
			}
			if (presentFields["infounitid"]==null)
			{
				executeQuery("InfoUnitID","int");
			}
			if (presentFields["syslogtag"]==null)
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("SysLogTag", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("SysLogTag", "varchar(60)");
				}
			}
			if (presentFields["eventlogtype"]==null)
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("EventLogType", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("EventLogType", "varchar(60)");
				}
			}
			if (presentFields["genericfilename"]==null)
			{
				if (this.provider.Equals("JET") || this.provider.Equals("MYSQL")) 
				{
					executeQuery("GenericFileName", "VARCHAR(60)");
				} 
				else 
				{
					executeQuery("GenericFileName", "varchar(60)");
				}
			}
			if (presentFields["systemid"]==null) 
			{
				executeQuery("SystemID", "int");
			}
			if (presentFields["checksum"]==null) 
			{
				executeQuery("Checksum", "int");
			}
			// Only one step is taken for all the column additions together.
			if (progressBar1!=null) 
			{
				this.progressBar1.PerformStep();
			}
		}

		/// <summary>
		/// Writes the current schema version into userprefs. A row named DBSchemaVersion that can
		/// be read leads to an UPDATE; if none can be read, an INSERT follows. Errors are logged,
		/// then rethrown through HandleException.
		/// </summary>
		public void addSchemaVersionToDatabase()
		{
			try
			{
				CDBLayer myCDBLayer = CDBHelperObject.CreateDBObject(); 
				string sqlstring = "SELECT * FROM userprefs WHERE name = 'DBSchemaVersion' ";
				myCDBLayer.CommandText=sqlstring;
				if(myCDBLayer.Read())
				{
					sqlstring = "UPDATE userprefs SET propvalue = '" + CStaticHelpers.GetDBSchemaVersion() + "' WHERE name = 'DBSchemaVersion'";
					myCDBLayer.CloseRead();
				}
				else
				{
					sqlstring = "INSERT INTO userprefs (name,propvalue) VALUES ('DBSchemaVersion','" + CStaticHelpers.GetDBSchemaVersion() + "')";
				}
				myCDBLayer.executeNonSelectQuery(sqlstring);
			}
			catch(System.Exception eX)
			{
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|addSchemaVersionToDatabase| exception occured" + eX.ToString(), DebugLevel.production);
				throw(CStaticHelpers.HandleException(eX));
			}
		}

		/// <summary>
		/// Applies _update_&lt;provider&gt;_&lt;n&gt;.txt scripts with n above current_version and
		/// returns the highest version applied. Databases below version 4 return 0 at once and get
		/// no update scripts.
		/// </summary>
		private int VersionsUpgrade(int current_version)
		{
			if(current_version < 4)
				return(0);

			string directory = System.Environment.CurrentDirectory+@"\"+this.provider;	
			DirectoryInfo dir = new DirectoryInfo(directory);
			FileInfo[] fil = dir.GetFiles("_update_*.txt");
			CDBHelperObject.CreateDBObject();
				
			int new_version = 0;
			Hashtable version_files = new Hashtable();
			foreach(FileInfo f in fil) 
			{
				string filename_versionstring = "";
				int versionpos = 0;
				try
				{
					// Skips "_update_" (8 chars), the provider and one separator, then drops the
					// 4-char extension. E.g. for MSSQL, "_update_MSSQL_7.txt" gives versionpos 14
					// and length 19-14-4 = 1, which is "7".
					versionpos = "_update_".Length+this.provider.Length+1;
					filename_versionstring = f.Name.Substring(versionpos, f.Name.Length-versionpos-4);
				}
				catch
				{
					CDebugLogger.WriteDebugLog("CDatabaseUpdater|VersionsUpgrade| can not read out version number, skip " + f.Name, DebugLevel.warning);
					// Any unreadable file name aborts the whole upgrade with -1 before any script
					// has run.
					return(-1);
				}
				try
				{
					new_version = Int32.Parse(filename_versionstring);
				}
				catch
				{
					CDebugLogger.WriteDebugLog("CDatabaseUpdater|VersionsUpgrade| can not convert version number, skip " + f.Name, DebugLevel.warning);
					return(-1);
				}
				if(new_version > current_version)
				{
					// Two files with the same number make Add throw, and startUpdation turns that
					// into -1.
					version_files.Add(new_version, f.Name);
				}
			}

			ArrayList versions_sorted = new ArrayList();
			versions_sorted.AddRange(version_files.Keys);
			// Sorted ascending so the scripts run in version order. current_version moves forward
			// only after each file succeeds. On the first failure -1 is returned, and the scripts
			// already run stay applied.
			versions_sorted.Sort();
			foreach(int ver in versions_sorted)
			{
				if(ReadAndExecuteSQLFromFile(directory, (string)version_files[ver]) == true)
				{
					current_version = ver;
				}
				else
				{
					return(-1);
				}
			}
			return(current_version);

		}

		/// <summary>
		/// Runs the whole update; findExistingFields must already have run if missing columns are
		/// to be added. Returns -1 on an exception or a failed update script, 0 for versions below
		/// 4, and otherwise the version reached.
		/// </summary>
		public int startUpdation(int current_version) 
		{
			int retv = 0;
			
			try 
			{
				// Cleanup functions for databases older than version 4:
				if(current_version > 0 && current_version < 4)
				{
					// Ok, it's a < 4.0 database, and we knowingly do not want live to old rascals.
					CStaticHelpers.DropDBTable("SavedReports");
					CStaticHelpers.DropDBTable("JMProfiles");
					CStaticHelpers.DropDBTable("JMSettings");
				}


				if (this.progressBar1!=null) 
				{
					this.progressBar1.Visible=true;
				}
				if (this.tableExists) 
				{
					addAdditionalFields();
					if (this.progressBar1!=null) 
					{
						this.progressBar1.PerformStep();
					}
				}
				// Creation scripts run even when the main table exists, because createTables
				// tolerates tables that already exist.
				createTables();
				// Seeding comes after table creation so that the new tables can be checked for
				// rows and filled.
				InserData();

				retv = VersionsUpgrade(current_version);

			} 
			catch (System.Exception e) 
			{
				MessageBox.Show("Database updation failed..."+e.ToString(),"DalteTro Database Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Error);
				CDebugLogger.WriteDebugLog("CDatabaseUpdater|startUpdation| exception occured: "+e.ToString(), DebugLevel.production);
				retv = -1;
			} 
			finally 
			{
				// The bar is hidden and reset on every exit, whether the update succeeded or
				// failed.
				if (this.progressBar1!=null) 
				{
					this.progressBar1.Visible=false;
					this.progressBar1.Value=0;
				}
			}

			return(retv);
		}

	}// class CDatabaseUpdater
}// namespace Telvizo.DalteTro.Console
