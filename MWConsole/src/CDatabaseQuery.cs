using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Executes queries against the database given by a connection string.
	/// </summary>
	public class CDatabaseQuery
	{
		string cnstr="";
		int timeout;

		public CDatabaseQuery(string cnstr)
		{
			this.cnstr = cnstr;
		}

		#region Properties

		/// <summary>
		/// Gets / Sets the Connection String for the queries.
		/// </summary>
		public string ConnectionString
		{
			get { return cnstr; }
			set { cnstr = value; }
		}

		#endregion

		/// <summary>
		/// Executes a non-select query, i.e. an update, insert, or delete query.
		/// </summary>
		/// <param name="query">The query to execute</param>
		/// <returns>The number of rows affected by the query.</returns>
		public int executeNonSelectQuery(string query)
		{
			OdbcCommand cmd = new OdbcCommand();
			OdbcConnection cn = new OdbcConnection(cnstr);
			cmd.CommandType = CommandType.Text;
			// timeout is never assigned, so it stays 0, which means no command timeout.
			cmd.CommandTimeout = timeout; 
			cmd.Connection = cn;
			cmd.CommandText = query;
			// Opened before the try, so a failed open leaves the command undisposed.
			cn.Open();
			int rowsAffected=-1;
			try
			{
				rowsAffected = cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
				cn.Dispose();
				cn = null;
				cmd.Dispose();
				cmd = null;
			}

			return rowsAffected;
		}

		/// <summary>
		/// Executes a select query, i.e. a query that returns one or more rows of data.
		/// </summary>
		/// <param name="query">The query to execute</param>
		/// <returns>An OdbcDataReader representing the result of the query.</returns>
		public OdbcDataReader executeSelectQuery(string query)
		{
			OdbcCommand cmd = new OdbcCommand();
			OdbcConnection cn = new OdbcConnection(cnstr);
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = timeout; 
			cmd.Connection = cn;
			cmd.CommandText = query;

			OdbcDataReader dr = null;

			cn.Open();
			try
			{
				// Closing the reader closes its connection: the callers close only the reader.
				dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch(Exception ex)
			{
				cn.Close();
				throw ex;
			}
			// The connection stays open for the returned reader; the caller must close the reader
			// and its connection.
			return dr;
		}

		/// <summary>
		/// Executes a query that only returns one scalar value, i.e. one or
		/// multiple columns in one row of the table.<br></br>
		/// The first row of the query result's first column is the result that
		/// will be returned.
		/// </summary>
		/// <param name="query">The query to execute</param>
		/// <returns>An scalar integer value from the first column in the first row of the result.</returns>
		public int executeScalar(string query)
		{
			OdbcCommand cmd = new OdbcCommand();
			OdbcConnection cn = new OdbcConnection(cnstr);
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = timeout;
			cmd.Connection = cn;
			cmd.CommandText = query;

			cn.Open();

			// We need to determine if a result was returned.
			// If not, we will not blindly call int32.Parse because it
			// would throw an exception.
			object result = null;
			// -1 is returned when the query gives no row or a DBNull value, so it cannot be told
			// apart from a real -1.
			int allRight = -1;

			try
			{
				result = cmd.ExecuteScalar();

				// If we got a result, convert it to int and return.
				if(result != null)
				{
					if(result.GetType() != typeof(DBNull)) // Fixed for 3.1 because of Progress OpenEdge DBNull incompatibility
					{
						// Any numeric type the driver returns converts, a decimal such as 5.00
						// too; a value outside the int range throws.
						allRight = Convert.ToInt32(result);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Everything is capsulated by finally,
				// because we could exit through the catch.

				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
				cn.Dispose();
				cn = null;
				cmd.Dispose();
				cmd = null;
			}

			return allRight;
		}

		public void dispose()
		{}
	}
}
