/*
 * Builds the column choices for a ctlSelectFormula control from a list of table names.
 * InitializeDataSet opens a connection and runs a one-row query per table to read its schema,
 * skipping certain named columns. It then drops columns named in the join conditions and hands the
 * control parallel column and table lists plus an empty DataSet. fillDataSet and assignTableNames
 * load distinct sample values per column and name each result table "table.column".
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	public class CMiscSelectControlInitializer
	{
		private ArrayList tablesInvolved;
		/// <summary>
		/// Parallel to tableNames: entry j names a column of the table at tableNames[j]. Both lists
		/// grow together in fillColumnNames and shrink together in removeDuplicate.
		/// </summary>
		private ArrayList columnNames = new ArrayList();
		private ArrayList tableNames = new ArrayList();
		/// <summary>
		/// Entries take the form "table.column" and may be null, which removeDuplicate checks.
		/// </summary>
		private ArrayList joinConditions;
		private OdbcConnection cn;
		private string cnStr;
		private ctlSelectFormula selectControl;

		public CMiscSelectControlInitializer(ctlSelectFormula selectControl, ArrayList tables, ArrayList joinConditions)
		{
			this.selectControl = selectControl;
			tablesInvolved = tables;
			this.joinConditions = joinConditions;
		}
		
		public ArrayList ColumnName
		{
			get{return columnNames;}
		}

		/// <summary>
		/// The connection is closed in finally even when setup throws, and errors are rethrown as
		/// whatever HandleException returns. The DataSet given to the control has no tables.
		/// </summary>
		public void InitializeDataSet()
		{
			try
			{
				cn = new OdbcConnection(CMWGlobals.ConnectionString);
				cn.Open();
				DataSet dataSet = new DataSet();
				fillColumnNames(cn);
				removeDuplicate();
				selectControl.ColumnNames = columnNames;
				selectControl.TableNames = tableNames;
				selectControl.DataSet = dataSet;
				selectControl.SetFilterControls(true);
			}
			catch(Exception e)
			{
				throw CStaticHelpers.HandleException(e);
			}
			finally
			{
				if(cn != null && cn.State == ConnectionState.Open)
					cn.Close();
			}
		}

		private void fillColumnNames(OdbcConnection cn)
		{			
			for(int i=0; i<tablesInvolved.Count; i++)
			{
				string tableName = tablesInvolved[i].ToString();
				OdbcCommand cmd = new OdbcCommand();
				// A timeout of 0 makes the command wait without limit.
				cmd.CommandTimeout = 0;
				cmd.Connection = cn;
				cmd.CommandType = CommandType.Text;
				// Only the schema is read, so one row is enough: MYSQL uses LIMIT and other
				// providers use TOP.
				if(CMWGlobals.Provider == "MYSQL")
					cmd.CommandText = "select * from " + tableName + " LIMIT 1";
				else
					cmd.CommandText = "select top 1 * from " + tableName;
				
				OdbcDataReader dataReader = cmd.ExecuteReader();

				DataTable schemaTable = dataReader.GetSchemaTable();
				for(int j=0; j<schemaTable.Rows.Count; j++)
				{
					// EventBinaryData in the table named by CMWGlobals.szTableName, KBText in
					// KBEntries and LongDescription in Devices and Systems never reach either
					// list.
					if( tableName.Equals(CMWGlobals.szTableName) &&
						schemaTable.Rows[j]["ColumnName"].ToString().Equals("EventBinaryData"))
						continue;
					if( tableName.Equals("KBEntries") &&
						schemaTable.Rows[j]["ColumnName"].ToString().Equals("KBText"))
						continue;

					if( tableName.Equals("Devices") &&
						schemaTable.Rows[j]["ColumnName"].ToString().Equals("LongDescription"))
						continue;

					if( tableName.Equals("Systems") &&
						schemaTable.Rows[j]["ColumnName"].ToString().Equals("LongDescription"))
						continue;
					
					columnNames.Add(schemaTable.Rows[j]["ColumnName"].ToString());
					tableNames.Add(tableName);
				}
				// The reader is closed before the next table's command runs on the same
				// connection.
				dataReader.Close();
			}
		}

		private bool isDuplicate()
		{
			if(joinConditions.Count>0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each condition removes at most one entry: the first whose column and table both match,
		/// ignoring case, and never a column named message. Example: columns [ID, Name], tables
		/// [Devices, Devices], condition "devices.id" removes index 0 from both lists. An entry
		/// with no dot makes Substring throw.
		/// </summary>
		private void removeDuplicate()
		{
			if(joinConditions!=null)
			{
				if(isDuplicate())
				{
					for(int i=0;i<joinConditions.Count;i++)
					{
						string s = (string)joinConditions[i];
						int pos = s.IndexOf(".");
						string table = s.Substring(0,pos);
						string col = s.Substring(pos+1);
						for(int j=0;j<columnNames.Count;j++)
						{
							if(((string)columnNames[j]).ToLower().Equals(col.ToLower()))
							{
								if(((string)tableNames[j]).ToLower().Equals(table.ToLower()))
								{
									if(col.ToLower()!="message")
									{
										columnNames.RemoveAt(j);
										tableNames.RemoveAt(j);
										break;
									}									
								}
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// For MSSQL, one query per column is joined into a single batch, and Fill makes one table
		/// per result set. Other providers run one query per column into "Table"+i, capped at 100
		/// rows for MYSQL and 50 otherwise.
		/// </summary>
		private void fillDataSet(OdbcConnection cn, DataSet dataset)
		{
			OdbcDataAdapter adapter = new OdbcDataAdapter();
			string sql = "";
			if(CMWGlobals.Provider.Equals("MSSQL"))
			{
				for(int a=0; a<columnNames.Count; a++)
				{
					sql += "select distinct top 50 " + (string)columnNames[a] + " from " + (string)tableNames[a] + " where "
						+ (string)columnNames[a] + " is not null order by " + (string)columnNames[a] + " ";
				}
				adapter.SelectCommand = new OdbcCommand();
				adapter.SelectCommand.CommandType = CommandType.Text;
				adapter.SelectCommand.CommandTimeout = 0;
				adapter.SelectCommand.Connection = cn;
				adapter.SelectCommand.CommandText = sql;

				adapter.Fill(dataset);		
			}
			else
			{
				for(int i=0; i<columnNames.Count; i++)
				{
					if(CMWGlobals.Provider=="MYSQL")
					{
						sql = "select distinct " + (string)columnNames[i] + " from " + (string)tableNames[i]
							+ " where " + (string)columnNames[i] + " is not null order by "
							+ (string)columnNames[i] + " LIMIT 100";
					}
					else
					{
						sql = "select distinct top 50 " + (string)columnNames[i] + " from " + (string)tableNames[i]
							+ " where " + (string)columnNames[i] + " is not null order by " 
							+ (string)columnNames[i];
					}
					
					adapter.SelectCommand = new OdbcCommand();
					adapter.SelectCommand.CommandType = CommandType.Text;
					adapter.SelectCommand.CommandTimeout = 0;
					adapter.SelectCommand.Connection = cn;
					adapter.SelectCommand.CommandText = sql;

					adapter.Fill(dataset, "Table"+i);				
				}
			}
		}

		/// <summary>
		/// Assumes Tables[i] holds the values for column i. Example: tableNames[0] "Devices" and
		/// columnNames[0] "Name" give "Devices.Name".
		/// </summary>
		private void assignTableNames(DataSet d)
		{
			for(int i=0; i<columnNames.Count; i++)
			{
				d.Tables[i].TableName = (string)tableNames[i] + "." + (string)columnNames[i];
			}
		}
	}
}
