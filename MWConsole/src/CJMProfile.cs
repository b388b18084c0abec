/*
 * Holds one profile's name, description and numeric id, and writes it to the JMProfiles table over
 * ODBC. insert adds the row with bound parameters, then reads the largest id back into the object.
 * updated and delete find the row by that id, so it must come from the three-argument constructor
 * or a successful insert. All three return false on error instead of throwing, after passing the
 * exception to the shared handler.
 */
using System;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	public class CJMProfile
	{
		private string name = "";
		private string desc = "";
		/// <summary>
		/// Stays -1 under the two-argument constructor until insert assigns it.
		/// </summary>
		private int id = -1;

		public CJMProfile(string name, string desc, int id)
		{
			this.name = name;
			this.desc = desc;
			this.id = id;
		}

		public CJMProfile(string name, string desc)
		{
			this.name = name;
			this.desc = desc;
		}

		public string Name
		{
			get {return this.name;}
			set {this.name = value;}
		}

		public string Description
		{
			get {return this.desc;}
			set {this.desc = value;}
		}
		
		public int ID
		{
			get {return this.id;}
			set {this.id = value;}
		}

		public bool insert()
		{
			CDatabaseQuery query = new CDatabaseQuery(CMWGlobals.ConnectionString);
			string sql = "Insert into JMProfiles (ProfileName, ProfileDescription) values (?, ?)";
			bool success = true;
			try
			{
				executeWithValues(sql, this.name, this.desc);
				sql = "select max(id) from JMProfiles";
				// Reads the highest id in the table after the insert and stores it, so later
				// updated or delete calls target that row.
				id = query.executeScalar(sql);
			}
			catch(Exception e)
			{
				success = false;
				CStaticHelpers.HandleException(e,true);
			}
			finally
			{
				query = null;
			}
			return success;
		}

		public bool updated()
		{
			bool success = true;
			CDatabaseQuery query = new CDatabaseQuery(CMWGlobals.ConnectionString);
			string sql = "update JMProfiles set ProfileName = ?, ProfileDescription = ? where id = " + id;
			try
			{
				executeWithValues(sql, this.name, this.desc);
			}
			catch(Exception e)
			{
				success = false;
				CStaticHelpers.HandleException(e,true);
			}
			finally
			{
				query = null;
			}
			return success;
		}

		public bool delete()
		{
			bool success = true;
			CDatabaseQuery query = new CDatabaseQuery(CMWGlobals.ConnectionString);
			string sql = "delete from JMProfiles where id = " + id;
			try
			{
				query.executeNonSelectQuery(sql);
			}
			catch(Exception e)
			{
				success = false;
				CStaticHelpers.HandleException(e,true);
			}
			finally
			{
				query = null;
			}
			return success;
		}

		/// <summary>
		/// Opens a new connection for each call. ODBC binds parameters by position, so the "?" name
		/// plays no part and values must come in the same order as the ? marks. A null value is
		/// sent as DBNull. Example: ("A", "B") fills ProfileName with "A" and ProfileDescription
		/// with "B".
		/// </summary>
		private static void executeWithValues(string sql, params string[] values)
		{
			using(OdbcConnection cn = new OdbcConnection(CMWGlobals.ConnectionString))
			using(OdbcCommand cmd = new OdbcCommand(sql, cn))
			{
				foreach(string value in values)
					cmd.Parameters.AddWithValue("?", (object)value ?? DBNull.Value);
				cn.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}
