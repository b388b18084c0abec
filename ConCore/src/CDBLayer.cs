/*
 * Wraps one ODBC connection and one reusable command that are shared by every query method.
 * Connect opens the connection from a DSN, user and password, then binds the command to it, so
 * Connect must run before any other member; until then `cn` and `cmd` are null. Callers set
 * CommandText, may let a subclass add a row limit, then either execute it directly or loop on
 * Read, which runs the reader on its first call and closes it when rows run out. The Get methods
 * read columns of the current row. Subclasses supply the database-specific date literal and
 * row-limit syntax.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	public abstract class CDBLayer
	{
		/// <summary>
		/// Stays Invalid until a subclass constructor sets it; nothing in this class reads it.
		/// </summary>
		private DataSourceTypes type = DataSourceTypes.Invalid;
		public DataSourceTypes Type
		{
			get
			{
				return(type);
			}
			set
			{
				this.type = value;
			}
		}

		private OdbcConnection cn = null;
		private OdbcCommand cmd = null;

		/// <summary>
		/// Read sets and clears this reader, and the Get methods read the current row from it;
		/// ExecuteReader also stores its result here.
		/// </summary>
		public OdbcDataReader rdr = null;

		public CDBLayer()
		{
		}

		/// <summary>
		/// If Connect cannot open the connection, its exception leaves the constructor, so
		/// construction fails.
		/// </summary>
		public CDBLayer(string szDSN, string szUser, string szPass)
		{
			Connect(szDSN, szUser, szPass);
		}

		/// <summary>
		/// Returns true or throws; it never returns false. The command is built only after Open
		/// succeeds, so `cmd` stays null when the connection fails.
		/// </summary>
		public bool Connect(string szDSN, string szUser, string szPass)
		{
			try
			{
				CDebugLogger.WriteDebugLog("CDBLayer|Connect| #3 create connection, dsn=" + szDSN, DebugLevel.Debug);
				cn = new OdbcConnection
                    ("dsn=" + szDSN + "; uid=" + szUser + "; pwd=" + szPass + ";");
				cn.Open();
				InitCommand();

			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|Connect| exception occured: " + e.ToString(), DebugLevel.Exception);
				throw e;
			}

			return true;
		}

		/// <summary>
		/// Reopens the connection created by Connect; before Connect, `cn` is null and the call
		/// fails.
		/// </summary>
		public void Open()
		{
			CDebugLogger.WriteDebugLog("CDBLayer|Open| open connection", DebugLevel.Debug);
			try
			{
				cn.Open();
			}
			catch (Exception e )
			{
				CDebugLogger.WriteDebugLog("CDBLayer|Open| exception occured: " + e.ToString(), DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}
		}

		public void CheckStateAndOpen()
		{
			CDebugLogger.WriteDebugLog("CDBLayer|CheckStateAndOpen| check connection state", DebugLevel.Debug);
			// Only the Closed state triggers a reopen; other states such as Broken are left
			// unchanged.
			if (cn.State == System.Data.ConnectionState.Closed)
				Open();			
		}

		public void Close()
		{
			CDebugLogger.WriteDebugLog("CDBLayer|Close| close connection", DebugLevel.Debug);
			if (cn.State == System.Data.ConnectionState.Open)
			{
				// The shared reader is closed and cleared first, so the next Read runs the query
				// again instead of reusing a reader from the old connection.
				CloseRead();
				cn.Close();
			}
		}

		public void FillDataTable(ref DataTable myDt, string sqlStatement)
		{
			try
			{
				CDebugLogger.WriteDebugLog("CDBLayer|FilDataTable| fill table, sql: " + sqlStatement, DebugLevel.Debug);
                // Uses its own command, not `cmd`, so CommandText and any reader in progress are
                // untouched; the rows are appended to the caller's table.
                OdbcDataAdapter da = new OdbcDataAdapter();
				da.SelectCommand = new OdbcCommand(sqlStatement, cn);
				da.Fill(myDt);
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|FilDataTable| exception occured: " + e.ToString(), DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}
		}

		private bool InitCommand()
		{
			try 
			{
				CDebugLogger.WriteDebugLog("CDBLayer|InitCommand| init command", DebugLevel.Debug);
				cmd = new System.Data.Odbc.OdbcCommand();
				cmd.Connection = cn;
				// A timeout of zero lets commands run without any time limit.
				cmd.CommandTimeout = 0;	/*dirty fix for timeout problems*/
			}
			catch (Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|InitCommand| exception occured", DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}

			return true;
		}

		public string CommandText
		{
			get
			{
				return(cmd.CommandText);
			}
			set
			{
				try
				{
					cmd.CommandText = value;
				}
				catch (Exception e)
				{
					CDebugLogger.WriteDebugLog("CDBLayer|CommandText| exception occured", DebugLevel.Exception);
					throw CStaticHelpers.HandleException(e);
				}
			}
		}

		public void executeNonSelectQuery(string sql)
		{
			try
			{
				cmd.CommandText = sql;
				// The affected-row count from the parameterless overload is discarded.
				this.executeNonSelectQuery();
			}
			catch (Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|executeNonSelectQuery| exception occur: "+sql, DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}
		}
		
		public int executeNonSelectQuery()
		{
			// ExecuteNonQuery itself returns -1 for statements that affect no rows; failures throw
			// instead of returning this initial value.
			int retCode = -1;
			try 
			{
				retCode = cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|executeNonSelectQuery| exception occured", DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}

			return retCode;
		}

		public virtual bool SetSelectWithLimitation(int limit)
		{
			// A limit of 0 means no limit. The text is lowercased before the check, but "select"
			// must start at the very first character, so text with leading spaces returns false.
			// Subclasses rewrite CommandText only after a true result.
			if (limit == 0)
				return false;
			else if(!CommandText.ToLower().StartsWith("select"))
				return false;			
			else
				return true;
		}

		public OdbcDataReader ExecuteReader()
		{
			try
			{
				// The reader is stored in `rdr` so that Read and the Get methods work on the same
				// reader.
				return rdr = cmd.ExecuteReader();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		public object ExecuteScalar()
		{
			try
			{
				return cmd.ExecuteScalar();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// With two result rows, calls return true, true, then false. The false call closes the
		/// reader and clears `rdr`, so a fourth call runs the query again from the first row.
		/// </summary>
		public bool Read()
		{
			bool retValue = false;

			try
			{
				// The first call runs whatever CommandText currently holds.
				if (rdr == null)
				{
					this.ExecuteReader();
				}
				retValue = rdr.Read();
				if (retValue == false)
				{
					this.CloseRead();
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			return retValue;
		}

		public void CloseRead()
		{
			try
			{
				if (rdr != null)
				{
					rdr.Close();
					rdr = null;
				}
			}
			catch (Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|CloseRead| exception occured", DebugLevel.Exception);
				throw e;
			}
		}

		/// <summary>
		/// The Get methods take a zero-based column index and read the current row, so they are
		/// valid only after Read has returned true.
		/// </summary>
		public Int32 GetInt32(int index)
		{
			Int32 retVal = 0;
			try
			{
				retVal = rdr.GetInt32(index);
			}
			catch (Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|GetInt32| exception occured", DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}

			return retVal;
		}

		public string GetString(int index)
		{
			string retVal = "";
			try
			{
				retVal = rdr.GetString(index);
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|GetString| exception occured", DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}

			return retVal;
		}

		public object GetValue(int index)
		{
			object retVal = null;
			try
			{
				retVal = rdr.GetValue(index);
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|GetValue| exception occured", DebugLevel.Exception);
				throw CStaticHelpers.HandleException(e);
			}
			return retVal;
		}

		public string SQLCastDateFormat(DateTime dt)
		{
			string str = "";
			try
			{
				// Formats with a four-digit year and a 24-hour clock, then lets the subclass wrap
				// the text as a database literal.
				str = SQLCastDateFormat(dt.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			catch(Exception e)
			{
				CDebugLogger.WriteDebugLog("CDBLayer|SQLCastDateFormat| exception casting datetime to string: " + e.ToString(), DebugLevel.Exception);
				throw e;
			}
			return str;
		}

		public abstract string SQLCastDateFormat(string dt);
	
	}
}
