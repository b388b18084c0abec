using System;
using System.Data;
using System.Data.Odbc;
using System.Web;

namespace Telvizo.DalteTro.JobManager
{
	/// <summary>
	/// Runs text queries against an ODBC data source.
	/// </summary>
	public class DbQuery
	{
        private string cnstr = "";
        private int timeout = 0;

        public DbQuery(string cnstr)
		{
            this.cnstr = cnstr;   
		}

        public string ConnectionString
        {
            set
            {
                cnstr = value;
            }
            get
            {
                return cnstr;
            }
        }
        
        public int executeNonSelectQuery(string query)
        {
            OdbcCommand cmd = new OdbcCommand();
            OdbcConnection conn = new OdbcConnection(cnstr);

            cmd.CommandType = CommandType.Text;
            // A timeout of 0 means the command waits without any time limit.
            cmd.CommandTimeout = timeout;
            cmd.Connection = conn;
            cmd.CommandText = query;

            conn.Open();

            int res = -1;
            try
            {
                // Statements that affect no rows may report -1 here.
                res = cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                // The connection is closed and disposed even when execution throws, so a failed
                // statement does not hold the connection open.
                if (conn.State == ConnectionState.Open)
                    conn.Close();

                conn.Dispose();
                conn = null;

                cmd.Dispose();
                cmd = null;
            }
           
            return res;
        }
        
        public OdbcDataReader executeSelectQuery(string query)
        {
            OdbcCommand cmd = new OdbcCommand();
            OdbcConnection conn = new OdbcConnection(cnstr);

            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = timeout;
            cmd.Connection = conn;
            cmd.CommandText = query;

            OdbcDataReader dr = null;

            conn.Open();
            
        
            try
            {
                // The reader is returned while its connection is still open; the reader owns the
                // connection, so the caller must close or dispose the reader to release the
                // connection.
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex) { conn.Close(); throw ex; }
            finally
            { }

            return dr;
        }

        public int executeScalar(string query)
        {
            OdbcCommand cmd = new OdbcCommand();
            OdbcConnection conn = new OdbcConnection(cnstr);

            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = timeout;
            cmd.Connection = conn;
            cmd.CommandText = query;

            conn.Open();

            object result = null;
            int returnVal = -1;
            
            try
            {
                result = cmd.ExecuteScalar();
                // Both a missing row (null) and an SQL NULL (DBNull) leave the result at -1, so -1
                // cannot be told apart from a real value of -1.
                if (result != null && result.GetType() != typeof(DBNull))
                {
                    // The value goes through its text form, so 42 becomes "42" and then 42, while
                    // text that is not a whole number, such as "4.5", throws.
                    returnVal = int.Parse(result.ToString());
                }               
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
                conn.Dispose();
                conn = null;

                cmd.Dispose();
                cmd = null;
            }

            return returnVal;
        }

        public void dispose()
        {
        }
	}
}
