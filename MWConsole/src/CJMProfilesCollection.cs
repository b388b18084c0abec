using System;
using System.Collections;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Job Manager profiles (table JMProfiles) as CJMProfile objects keyed by their ID, so the
	/// first profile made (the default one) comes first.
	/// </summary>
	public class CJMProfilesCollection : SortedList
	{
		/// <summary>
		/// Adds every profile of the table that is not in the list yet.
		/// </summary>
		public void fill()
		{
			CDatabaseQuery query = new CDatabaseQuery(CMWGlobals.ConnectionString);
			OdbcDataReader reader = null;
			try
			{
				reader = query.executeSelectQuery("select ID, ProfileName, ProfileDescription from JMProfiles");
				while(reader.Read())
				{
					int id = Convert.ToInt32(reader.GetValue(0));
					if(!ContainsKey(id))
						Add(id, new CJMProfile(reader.GetValue(1).ToString(), reader.GetValue(2).ToString(), id));
				}
			}
			catch(Exception e)
			{
				CStaticHelpers.HandleException(e, true);
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the list anew from the table.
		/// </summary>
		public void refresh()
		{
			Clear();
			fill();
		}
	}
}
