using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// A datatable that references the KBCategories table.
	/// </summary>
	public class CKBCategoryTable : DataTable
	{
		/// <summary>
		/// Stores the connection string to the database.
		/// </summary>
		string cnStr;
		/// <summary>
		/// Stores the connection to the database.
		/// </summary>
		OdbcConnection cn;

		public CKBCategoryTable()
		{
			cnStr = CMWGlobals.ConnectionString;
			cn = new OdbcConnection(cnStr);
		}

		/// <summary>
		/// Fills the table with the contents of the KBCategories table.
		/// All rows are grabbed.
		/// </summary>
		public void fill()
		{
			try
			{
				// Grab all contents of the KBCategories-Table and fill the data table with it.
				OdbcDataAdapter adapter = new OdbcDataAdapter();
				cn.Open();
				string SQL = "select * from KBCategories";
				adapter.SelectCommand = new OdbcCommand(SQL, cn);
				// Command timeout = none
				adapter.SelectCommand.CommandTimeout = 0;

				// Fill appends to rows already in the table, so calling fill twice duplicates
				// them.
				adapter.Fill(this);
				cn.Close();
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}

		/// <summary>
		/// Adds a category to the table.
		/// </summary>
		/// <param name="desc">The description of the new category.</param>
		/// <returns>True if the category was added successfully, false if something went wrong.</returns>
		public bool add(string desc)
		{
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0; // No timeout - wait infinitely
			bool worked = false;

			try
			{
				//Data saved into database using insert command
				cmd.CommandText = "Insert into KBCategories (Descr) values (?)";
				cmd.Parameters.AddWithValue("Descr", desc);

				// Add in DB
				cn.Open();
				cmd.Connection = cn;
				cmd.ExecuteNonQuery();
				cn.Close();
				cmd.CommandText = "";
				cmd.Parameters.Clear();

				// Grab the id for the new entry
				cmd.CommandText = "select max(KBCatID) from KBCategories";
				cn.Open();
				cmd.Connection = cn;
				// The new ID is taken as the largest KBCatID in a separate query after the insert,
				// so a row inserted by another client in between could be returned instead.
				int nextID = (int)cmd.ExecuteScalar();
				cn.Close();
				
				// Set before the local row is added, but any later exception is rethrown, so false
				// is never returned from this method.
				worked = true;

				// Add in the viewed list
				object[] data = {nextID, desc};
				// The local row is added only after both database calls succeed, with the values
				// in the column order ID then description.
				this.Rows.Add(data);
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
			}

			return worked;
		}

		/// <summary>
		/// Deletes a category from the database.
		/// </summary>
		/// <param name="id">The id of the row.</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool delete(int id)
		{
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0; // No timeout - wait infinitely
			cmd.Connection = cn;
			bool worked = false;

			try
			{
				string check = "Select count(KBID) from KBEntries where Category = " + id;
				// Categories still used by entries are not deleted; the user is told how many
				// entries block it and false is returned.
				int articles = checkCategoryCount(check);
				if(articles!=0)
				{
					MessageBox.Show(
						CMWGlobals.GetMsg("msg_cat_del") + " " + articles + " " + CMWGlobals.GetMsg("msg_articles"),
						CMWGlobals.GetMsg("cap_CKBManager"));
					return false;
				}

				// Delete from database
				cmd.CommandText = "delete from KBCategories where KBCatID = " + id;
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();

				worked = true;

				// Delete from locally viewed stuff
				foreach(DataRow y in this.Rows)
				{
					if((int)y["KBCatID"]==id)
					{
						// Removing inside the foreach is fine only because the loop breaks
						// straight after.
						this.Rows.Remove(y);
						break;
					}
				}
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return worked;
		}

		/// <summary>
		/// Updates a category.
		/// </summary>
		/// <param name="desc">The new description.</param>
		/// <param name="id">The category ID. Identifies the row.</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool update(string desc, int id)
		{
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0; // No timeout - wait infinitely
			cmd.Connection = cn;
			bool worked = false;
			try
			{
				string check = "Select count(KBID) from KBEntries where Category = " + id;
				// Updating is refused the same way as deleting when the category still has
				// entries.
				int articles = checkCategoryCount(check);
				if(articles!=0)
				{
					MessageBox.Show(
						CMWGlobals.GetMsg("msg_cat_upd") + " " + articles + " " + CMWGlobals.GetMsg("msg_articles"),
						CMWGlobals.GetMsg("cap_CKBManager"));
					return false;
				}

				// Change in database
				cmd.CommandText = "update KBCategories set Descr = ? where KBCatID = " + id;
				cmd.Parameters.AddWithValue("Descr", desc);
				cn.Open();
				cmd.ExecuteNonQuery();
				cn.Close();

				worked = true;

				// Change in locally viewed
				foreach(DataRow y in this.Rows)
				{
					if((int)y["KBCatID"]==id)
					{
						// Only the first row with a matching ID is changed locally, matching the
						// single row the update targets.
						y["Descr"] = desc;
						break;
					}
				}
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if(cn.State==ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return worked;
		}

		/// <summary>
		/// A helper method that executes a query based on the supplied
		/// SQL string.
		/// </summary>
		/// <param name="query">The SQL that must return an int as its first (and only needed) row.</param>
		/// <returns>The result of the SQL.</returns>
		public int checkCategoryCount(string query)
		{
			// Prepare a command object
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0; // No timeout - wait infinitely
			cmd.Connection = cn;
			cmd.CommandText = query;

			// Execute the query
			cn.Open();
			// The cast to int throws when the query returns null, DBNull or a non-int type such as
			// a 64-bit count.
			int rowsAffected = Convert.ToInt32(cmd.ExecuteScalar());
			cn.Close();

			return rowsAffected;
		}
	}
}
