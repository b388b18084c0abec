using System;
using System.Collections;
using System.Data.Odbc;
using System.Windows.Forms;


namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// CTimeZoneCollection - Collection of all the Time Zones present in the HelperTZ Table of the Database.
	/// </summary>
	public class CTimeZoneCollection: SortedList
	{
		private string cnStr;

		public CTimeZoneCollection(){}
		public CTimeZoneCollection(string ConnectionString)
		{
			cnStr = ConnectionString;
		}

		/// <summary>
		/// Returns true only when a row with this ID was deleted; the in-memory list is updated
		/// after the database succeeds.
		/// </summary>
		public bool removeTimeZone(int tzid)
		{	
			OdbcConnection cn = null;
			OdbcCommand cmd = null;
				
			try 
			{	
		
				cn = new OdbcConnection(cnStr);
				cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				// The ID is an int, so concatenating it cannot inject text.
				cmd.CommandText = "select * from HelperTZ where HelperTZ.TZID = " + tzid;
				cmd.CommandTimeout = 0;
				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader odr = cmd.ExecuteReader();
				// The reader is closed before the delete runs, since the same command and
				// connection are reused.
				if(odr.Read())
				{
					odr.Close();
					cmd.CommandText = "Delete from HelperTZ where HelperTZ.TZID=" + tzid;
					int i = cmd.ExecuteNonQuery();
					
					if(i != 0)
					{
                        // A successful delete still shows the caption with the word Error.
                        MessageBox.Show("TimeZone Deleted. Deletion Successfull.", "Error - Telvizo DalteTro");
						//This to remove the TimeZone from SortedList.
						this.Remove(tzid);
						return true; 
					}					
				}
				else
				{
					MessageBox.Show("TimeZone being Deleted doesnot Exist. Enter a valid time Zone ID.", "Error - Telvizo DalteTro");
					return false;
				}
				// Reached when the row existed but the delete affected no rows.
				return false;
			}
			catch(Exception ex)
			{
				// Every failure is rethrown through the shared handler, so callers never get false
				// for a database error.
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				// cn is null if the connection string fails before assignment, and this line then
				// throws from finally.
				if (cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
					cn.Dispose();
				}
				if (cmd != null) cmd.Dispose();
			}
		}

		/// <summary>
		/// Overwrites the row for tz.TimeZoneID and then replaces the cached entry under the same
		/// key.
		/// </summary>
		public bool updateTimeZone(CTimeZone tz)
		{
			OdbcConnection cn = null;
			OdbcCommand cmd = null;

			try 
			{				
				
				cn = new OdbcConnection(cnStr);
				cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = "select * from HelperTZ where HelperTZ.TZID=" + tz.TimeZoneID;	
				cmd.CommandTimeout = 0;
				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader odr = cmd.ExecuteReader();
				if(odr.Read())
				{

					odr.Close();
					
					// Dates and offsets are spliced into the SQL through ModifyString, while the
					// four names go in as parameters.
					string startDate = CMWGlobals.ModifyString(tz.DSStartTime);
					string endDate = CMWGlobals.ModifyString(tz.DSEndTime);
					
					cmd.CommandText = "UPDATE HelperTZ SET HelperTZ.TZShortNameGen=?" +
						", HelperTZ.TZShortNameDS=?" +
						", HelperTZ.TZNameGen=?" + 
						", HelperTZ.TZNameGenDS=?" +
						", HelperTZ.OffsetUTC=" + CMWGlobals.ModifyString(tz.UTCOffset.ToString()) + 
						", HelperTZ.OffsetDS=" + CMWGlobals.ModifyString(tz.DSOffset.ToString()) +
						", HelperTZ.DSBeginDate=" + startDate +
						", HelperTZ.DSEndDate=" + endDate +
						" where HelperTZ.TZID=" + tz.TimeZoneID;
					// ODBC binds by position, so these four must stay in the same order as the
					// four question marks above.
					cmd.Parameters.AddWithValue("@TZShortNameGen", tz.ShortNameStandardTime ?? "");
					cmd.Parameters.AddWithValue("@TZShortNameDS", tz.ShortNameDSName ?? "");
					cmd.Parameters.AddWithValue("@TZNameGen", tz.Name ?? "");
					cmd.Parameters.AddWithValue("@TZNameGenDS", tz.DSName ?? "");
					
					
										
					int i= cmd.ExecuteNonQuery();
					
					if(i != 0)
					{
						MessageBox.Show("Time Zone Updated. Update Successfull.", "Success - Telvizo DalteTro");
						// Remove before Add, because SortedList.Add throws on a key it already
						// holds.
						this.Remove(tz.TimeZoneID);
						this.Add(tz.TimeZoneID, tz);
						return true; 
					}
					else
						return false;
								
				}
				else
				{
					MessageBox.Show("Time Zone being Updated doesnot Exist. Update Failed.", "Error - Telvizo DalteTro");
					return false; 
				}
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if (cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
					cn.Dispose();
				}
				if (cmd != null) cmd.Dispose();
			}
		}

		/// <summary>
		/// Assigns a new ID of at least 100001: with max 42 the ID is 100001, with max 100005 it is
		/// 100006.
		/// </summary>
		public bool addTimeZone(CTimeZone tz)
		{
			OdbcConnection cn = null;
			OdbcCommand cmd = null;
		
			try 
			{
					
				cn = new OdbcConnection(cnStr);
				cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = "select max(HelperTZ.TZID) from HelperTZ";	
				cmd.CommandTimeout = 0;
				cn.Open();
				cmd.Connection = cn;
				int num;
				// The cast throws if the table is empty, because MAX then returns DBNull.
				int num2 = (int)cmd.ExecuteScalar();
				if(num2 < 100000)
				{
					num = 100001;
				}
				else
				{
					num = num2 + 1;
				}

				// The ID is written into tz before the insert, so it stays changed even if the
				// insert fails.
				tz.TimeZoneID = num;
				
				string startDate = CMWGlobals.ModifyString(tz.DSStartTime);
				string endDate = CMWGlobals.ModifyString(tz.DSEndTime);
		
				cmd.CommandText = "Insert into HelperTZ(TZID, TZShortNameGen, TZShortNameDS, TZNameGen, TZNameGenDS, OffsetUTC, OffsetDS, DSBeginDate, DSEndDate) VALUES (" +
					num + ",?,?,?,?," + CMWGlobals.ModifyString(tz.UTCOffset.ToString()) + "," + 
					CMWGlobals.ModifyString(tz.DSOffset.ToString()) + "," + 
					startDate + "," + endDate + ")";
				// Same positional order as the four question marks in the insert.
				cmd.Parameters.AddWithValue("@TZShortNameGen", tz.ShortNameStandardTime ?? "");
				cmd.Parameters.AddWithValue("@TZShortNameDS", tz.ShortNameDSName ?? "");
				cmd.Parameters.AddWithValue("@TZNameGen", tz.Name ?? "");
				cmd.Parameters.AddWithValue("@TZNameGenDS", tz.DSName ?? "");

				int i = cmd.ExecuteNonQuery();
				
				if(i != 0)
				{
					MessageBox.Show("Time Zone Created.", "Success - Telvizo DalteTro");
					this.Add(num, tz);
					return true; 
				}
				else
					return false;
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if (cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
					cn.Dispose();
				}
				if (cmd != null) cmd.Dispose();
			}
		}
		
		/// <summary>
		/// Rebuilds the list from scratch; on failure it is left empty or part filled.
		/// </summary>
		public void getAllTimeZone()
		{
			this.Clear();

			OdbcCommand cmd = null;
			OdbcConnection cn = null;

			try
			{			
				cn = new OdbcConnection(cnStr);
				cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = "select * from HelperTZ";
				cmd.CommandTimeout = 0;
				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader odr = cmd.ExecuteReader();
				while(odr.Read())
				{
					CTimeZone timeZone = new CTimeZone();
					timeZone.TimeZoneID = odr.GetInt32(odr.GetOrdinal("TZID"));
					timeZone.ShortNameStandardTime = odr.GetValue(odr.GetOrdinal("TZShortNameGen")).ToString();
					timeZone.ShortNameDSName = odr.GetValue(odr.GetOrdinal("TZShortNameDS")).ToString();
					timeZone.Name = odr.GetValue(odr.GetOrdinal("TZNameGen")).ToString();
					timeZone.DSName = odr.GetValue(odr.GetOrdinal("TZNameGenDS")).ToString();
					timeZone.UTCOffset = odr.GetInt32(odr.GetOrdinal("OffsetUTC"));
					timeZone.DSOffset = odr.GetInt32(odr.GetOrdinal("OffsetDS"));

					string startDateString = odr.GetValue(odr.GetOrdinal("DSBeginDate")).ToString();
					// Empty date columns leave the DSStartTime and DSEndTime defaults in place.
					if(startDateString != "")
						timeZone.DSStartTime = DateTime.Parse(startDateString);

					string endDateString = odr.GetValue(odr.GetOrdinal("DSEndDate")).ToString();
					if(endDateString != "")
						timeZone.DSEndTime = DateTime.Parse(endDateString);
										
					// Duplicate IDs keep the first row read.
					if(!this.Contains(timeZone.TimeZoneID))
						this.Add(timeZone.TimeZoneID, timeZone);
					
				}
			}
			catch(Exception ex)
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally
			{
				if (cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
					cn.Dispose();
				}
				if (cmd != null) cmd.Dispose();
			}
		}
		
		/// <summary>
		/// The UTC offset of the time zone with this ID; 0 when it is not in the collection (for
		/// example a user's home time zone that was deleted).
		/// </summary>
		public int UTCOffsetOf(int tzid)
		{
			CTimeZone tz = (CTimeZone)this[tzid];
			return tz != null ? tz.UTCOffset : 0;
		}

		public ArrayList enumerateTimeZone()
		{
			ArrayList timeZoneArray = new ArrayList();
			try
			{
				// The count is read once, so the list must not change while copying.
				for(int listCount = this.Count, i = 0; i != listCount; i++ )
				{
					CTimeZone timeZone = (CTimeZone)this.GetByIndex(i);
					timeZoneArray.Add(timeZone);
				}
			}catch
			{
				timeZoneArray = null;
				throw;
			}
			
			return timeZoneArray;
		}
		
	}

}
