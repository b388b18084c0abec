using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The web-search URLs of the WebSearch table, as CWebSearchUrl objects keyed by their ID.
	/// </summary>
	public class CWebSearchUrlCollection : SortedList
	{
		public string ConnectionString = "";

		/// <summary>
		/// Reloads the collection from the WebSearch table.
		/// </summary>
		public void refresh()
		{
			base.Clear();
			OdbcConnection cn = new OdbcConnection(ConnectionString);
			try
			{
				cn.Open();
				OdbcCommand myCmd = new OdbcCommand("SELECT * FROM WebSearch", cn);
				OdbcDataReader dr = myCmd.ExecuteReader();
				while (dr.Read())
				{
					CWebSearchUrl u = new CWebSearchUrl();
					u.ID = Convert.ToInt32(dr["ID"]);
					u.Url = dr["Url"].ToString();
					u.Title = dr["Title"].ToString();
					u.Description = dr["Description"].ToString();
					this.Add(u.ID, u);
				}
				dr.Close();
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e);
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// Stores a new URL and adds it to the collection under the ID it was given.
		/// </summary>
		public void add(CWebSearchUrl u)
		{
			u.ID = Convert.ToInt32(execute("INSERT INTO WebSearch (Url, Title, Description) VALUES (?, ?, ?)", u, "SELECT @@IDENTITY"));
			this.Add(u.ID, u);
		}

		public void update(CWebSearchUrl u)
		{
			execute("UPDATE WebSearch SET Url = ?, Title = ?, Description = ? WHERE ID = " + u.ID, u);
			this[u.ID] = u;
		}

		public void delete(int id)
		{
			execute("DELETE FROM WebSearch WHERE ID = " + id, null);
			this.Remove(id);
		}

		/// <summary>
		/// Runs one statement, with the URL's values as its parameters when u is given, and
		/// returns its first value, or that of the query then, run on the same connection.
		/// </summary>
		private object execute(string sql, CWebSearchUrl u, string then = null)
		{
			OdbcConnection cn = new OdbcConnection(ConnectionString);
			try
			{
				cn.Open();
				OdbcCommand myCmd = new OdbcCommand(sql, cn);
				if (u != null)
				{
					myCmd.Parameters.AddWithValue("Url", u.Url);
					myCmd.Parameters.AddWithValue("Title", u.Title);
					myCmd.Parameters.AddWithValue("Description", u.Description);
				}
				object result = myCmd.ExecuteScalar();
				if (then != null)
					result = new OdbcCommand(then, cn).ExecuteScalar();
				return result;
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e);
			}
			finally
			{
				cn.Close();
			}
		}
	}
}
