//
// CDeviceCollection.cs - Class is the one really used to access the devices
//

using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;


namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Sorted collection of devices, kept in step with the Devices table.
	/// </summary>
	public class CDeviceCollection : System.Collections.SortedList
	{
		OdbcConnection cn;
		private EventHandler h;

		//Constructor.
		public CDeviceCollection()
		{
		}
		public CDeviceCollection(string connectionString)
		{
			cn = new OdbcConnection(connectionString);
		}

		/// <summary>
		/// Adds a new device to the database and also calls the method that inserts it in
		/// the collection.
		/// </summary>
		/// <param name="d">a device object.</param>
		/// <returns>The DeviceID of the newly added device</returns>
		public long add(Device d)
		{
			OdbcCommand myCmd = new OdbcCommand();
            long ret = -1;

			try
			{
				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = System.Data.CommandType.Text;
				myCmd.CommandTimeout = 0;

                string p_timeCreated, p_timeLastSeen, p_timePurchased, p_timeRetired;

                p_timeCreated = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateCreated));
                p_timeLastSeen = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateLastSeen));
                p_timePurchased = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DatePurchased));
                p_timeRetired = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateRetired));

                myCmd.CommandText = "INSERT INTO Devices(SystemID, DeviceReportedName, " +
                    "DeviceAssignedName, DeviceIPMain, DeviceType, " +
                    "ShortDescription, LongDescription, Location, DeviceTZ, " +
                    "AdminName, AdminOfficePhone, AdminMobilePhone, AdminHomePhone, AdminEmail, AdminPager, " +
                    "Status, AutoCreated, DateCreated, DateLastSeen, DatePurchased, DateRetired, " +
                    "RecordStatus)";

                myCmd.CommandText = myCmd.CommandText + " Values(" + CMWGlobals.ModifyString(d.SystemID.ToString()) +
					", '" + CMWGlobals.ModifyString(d.DeviceReportedName) + "', '" + 
					CMWGlobals.ModifyString(d.DeviceAssignedName) + "'," + 
					" '" + CMWGlobals.ModifyString(d.DeviceIPMain) + "', " + CMWGlobals.ModifyString(d.DeviceType.ToString()) + 
					", '" + CMWGlobals.ModifyString(d.ShortDescription) + "'," + 
					" '" + CMWGlobals.ModifyString(d.LongDescription) + "', '" +
					CMWGlobals.ModifyString(d.Location) + "', " + CMWGlobals.ModifyString(d.DeviceTimeZone.ToString()) + 
					", '" + CMWGlobals.ModifyString(d.AdminName) + "'," + 
					" '" + CMWGlobals.ModifyString(d.AdminOfficePhone) + "', '" + 
					CMWGlobals.ModifyString(d.AdminMobilePhone) + "', '" + 
					CMWGlobals.ModifyString(d.AdminHomePhone) + "', " +
                    " '" + CMWGlobals.ModifyString(d.AdminEmail) + "', '" + 
					CMWGlobals.ModifyString(d.AdminPager) + "', " + CMWGlobals.ModifyString(d.DeviceStatus.ToString()) + 
					", " + CMWGlobals.ModifyString(d.AutoCreated.ToString()) + "," + 
					p_timeCreated + "," + 
					p_timeLastSeen + ", " + p_timePurchased + ", " + p_timeRetired + 
					", " + CMWGlobals.ModifyString(d.RecordStatus.ToString()) + ")";

				
				myCmd.Connection = cn;
				myCmd.ExecuteNonQuery();

                //Now the we must know what the ID was just given to the new device.
                myCmd.CommandText = "SELECT @@IDENTITY";
                d.DeviceID = Convert.ToInt32(myCmd.ExecuteScalar());

				//Then we must add the device to the collection local inside the class.
				this.Add(d.DeviceID, d);

                ret = d.DeviceID;

				//A device has been added, thorw the event that notifies the GUI.
				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
				myCmd.Dispose();
			}

            return ret;
		}

		/// <summary>
		/// Deletes a device from the database and also the colleciton object that represents
		/// the devices.
		/// </summary>
		/// <param name="key">the key of the device that must be deleted.</param>
		public void remove(int key)
		{
			OdbcCommand myCmd = new OdbcCommand();

			try
			{
				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = System.Data.CommandType.Text;
				myCmd.CommandTimeout = 0;

				myCmd.CommandText = "DELETE FROM Devices WHERE DeviceID = " + key.ToString();
				
				myCmd.Connection = cn;
				myCmd.ExecuteNonQuery();

				this.Remove(key);

				//A device has been removed, thorw the event that notifies the GUI.
				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
				myCmd.Dispose();
			}
		}


		/// <summary>
		/// Updates a device
		/// </summary>
		/// <param name="d">The devices that must be updated</param>
		public void update(Device d)
		{
			OdbcCommand myCmd = new OdbcCommand();

			try
			{
				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = System.Data.CommandType.Text;
				myCmd.CommandTimeout = 0;

				//Check whether or not the DeviceID supplied is valid.
				myCmd.CommandText = "SELECT COUNT(*) FROM Devices WHERE DeviceID = " + d.DeviceID.ToString();
				myCmd.Connection = cn;
				int nrows = Convert.ToInt32(myCmd.ExecuteScalar());

				if (nrows != 1)
				{
                    System.Exception myE = new System.Exception("msg_devColl");
					myE.Source = "Telvizo.DalteTro.CDeviceCollection.Update()";
					throw myE;
				}

                string p_timeCreated, p_timeLastSeen, p_timePurchased, p_timeRetired;

                p_timeCreated = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateCreated));
                p_timeLastSeen = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateLastSeen));
                p_timePurchased = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DatePurchased));
                p_timeRetired = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateRetired));

				//Create the update query.
				myCmd.CommandText = "UPDATE Devices SET SystemID = " + 
					CMWGlobals.ModifyString(d.SystemID.ToString()) + ", DeviceReportedName = '" + 
					CMWGlobals.ModifyString(d.DeviceReportedName) + "'," ;

				myCmd.CommandText = myCmd.CommandText + " DeviceAssignedName = '" + 
					CMWGlobals.ModifyString(d.DeviceAssignedName) + "', DeviceIPMain = '" + 
					CMWGlobals.ModifyString(d.DeviceIPMain) + "'," ;

				myCmd.CommandText = myCmd.CommandText + " DeviceType = " + CMWGlobals.ModifyString(d.DeviceType.ToString()) + 
					", ShortDescription = '" + CMWGlobals.ModifyString(d.ShortDescription) + "'," ;

				myCmd.CommandText = myCmd.CommandText + " LongDescription = '" + 
					CMWGlobals.ModifyString(d.LongDescription) + "', Location = '" + 
					CMWGlobals.ModifyString(d.Location) + "', DeviceTZ = " + CMWGlobals.ModifyString(d.DeviceTimeZone.ToString()) + 
					", AdminName = '" + CMWGlobals.ModifyString(d.AdminName) + "',";

				myCmd.CommandText = myCmd.CommandText + " AdminOfficePhone = '" + 
					CMWGlobals.ModifyString(d.AdminOfficePhone) + "', AdminMobilePhone = '" + 
					CMWGlobals.ModifyString(d.AdminMobilePhone) + "', AdminHomePhone = '" + 
					CMWGlobals.ModifyString(d.AdminHomePhone) + "'," ;

                myCmd.CommandText = myCmd.CommandText + " AdminEmail = '" +
					CMWGlobals.ModifyString(d.AdminEmail) + "', AdminPager = '" + 
					CMWGlobals.ModifyString(d.AdminPager) + "', Status = " + CMWGlobals.ModifyString(d.DeviceStatus.ToString()) + 
					", AutoCreated = " + CMWGlobals.ModifyString(d.AutoCreated.ToString()) + "," ;

                myCmd.CommandText = myCmd.CommandText + " DateCreated = " + p_timeCreated + 
					", DateLastSeen = " + p_timeLastSeen + 
					", DatePurchased = " + p_timePurchased + 
					", DateRetired = " + p_timeRetired + 
					", RecordStatus = "  + CMWGlobals.ModifyString(d.RecordStatus.ToString());

				myCmd.CommandText = myCmd.CommandText + " WHERE DeviceID = " + d.DeviceID;


				myCmd.ExecuteNonQuery();

				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
				myCmd.Dispose();
			}

		}

		/// <summary>
		/// Get All Devices that are stored in the database and populates the collection that
		/// sotres the device objects.
		/// </summary>
		public int getAllDevices()
		{
			base.Clear();

			//The local varibles in the method are declared here.
			OdbcCommand myCmd = new OdbcCommand();
			OdbcDataReader myReader = null;

			try
			{

				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = CommandType.Text;
				myCmd.CommandText = "SELECT * FROM Devices";
				myCmd.CommandTimeout = 0;

                myCmd.Connection = cn;

				myReader = myCmd.ExecuteReader();
				
				while (myReader.Read())
				{
                    Device d = new Device();
					
					d.AdminEmail = myReader.GetString(myReader.GetOrdinal("AdminEmail"));
					d.AdminHomePhone = myReader.GetString(myReader.GetOrdinal("AdminHomePhone"));
					d.AdminMobilePhone = myReader.GetString(myReader.GetOrdinal("AdminMobilePhone"));
					d.AdminName = myReader.GetString(myReader.GetOrdinal("AdminName"));
					d.AdminOfficePhone = myReader.GetString(myReader.GetOrdinal("AdminOfficePhone"));
					d.AdminPager = myReader.GetString(myReader.GetOrdinal("AdminPager"));
					d.AutoCreated = myReader.GetInt32(myReader.GetOrdinal("AutoCreated"));
                    d.DateCreated = CMWGlobals.UTCToLocalTime(myReader.GetDateTime(myReader.GetOrdinal("DateCreated")));
                    d.DateLastSeen = CMWGlobals.UTCToLocalTime(myReader.GetDateTime(myReader.GetOrdinal("DateLastSeen")));
                    d.DatePurchased = CMWGlobals.UTCToLocalTime(myReader.GetDateTime(myReader.GetOrdinal("DatePurchased")));
                    d.DateRetired = CMWGlobals.UTCToLocalTime(myReader.GetDateTime(myReader.GetOrdinal("DateRetired")));
					d.DeviceAssignedName = myReader.GetString(myReader.GetOrdinal("DeviceAssignedName"));
					d.DeviceID = myReader.GetInt32(myReader.GetOrdinal("DeviceID"));
					d.DeviceIPMain = myReader.GetString(myReader.GetOrdinal("DeviceIPMain"));
					d.DeviceReportedName = myReader.GetString(myReader.GetOrdinal("DeviceReportedName"));
					d.DeviceStatus = myReader.GetInt32(myReader.GetOrdinal("Status"));
					d.DeviceTimeZone = myReader.GetInt32(myReader.GetOrdinal("DeviceTZ"));
					d.DeviceType = myReader.GetInt32(myReader.GetOrdinal("DeviceType"));
					d.Location = myReader.GetString(myReader.GetOrdinal("Location"));
					d.LongDescription = myReader.GetString(myReader.GetOrdinal("LongDescription"));
					d.RecordStatus = myReader.GetInt32(myReader.GetOrdinal("RecordStatus"));
					d.ShortDescription = myReader.GetString(myReader.GetOrdinal("ShortDescription"));
					d.SystemID = myReader.GetInt32(myReader.GetOrdinal("SystemID"));

					if (!this.ContainsKey(d.DeviceID))
					{
						this.Add(d.DeviceID, d);
					}
				}

				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}

				if (myReader != null && myReader.IsClosed == false)
				{
					myReader.Close();
				}
				myCmd.Dispose();
			}
			return this.Count;
		}

		/// <summary>
		/// method is empty
		/// </summary>
		public void updateBatch()
		{

		}

		public void addBatch(ArrayList devices)
		{
			if (devices.Count == 0)
			{
				//No devices added.
				return;
			}

			OdbcCommand myCmd = new OdbcCommand();

			try
			{
				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = CommandType.Text;
				myCmd.CommandTimeout = 0;

                string p_timeCreated, p_timeLastSeen, p_timePurchased, p_timeRetired;

				foreach (Device d in devices)
				{
                    p_timeCreated = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateCreated));
                    p_timeLastSeen = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateLastSeen));
                    p_timePurchased = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DatePurchased));
                    p_timeRetired = CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(d.DateRetired));

                    myCmd.CommandText = "INSERT INTO Devices(SystemID, DeviceReportedName, " +
                        "DeviceAssignedName, DeviceIPMain, DeviceType, " +
                        "ShortDescription, LongDescription, Location, DeviceTZ, " +
                        "AdminName, AdminOfficePhone, AdminMobilePhone, AdminHomePhone, AdminEmail, AdminPager, " +
                        "Status, AutoCreated, DateCreated, DateLastSeen, DatePurchased, DateRetired, " +
                        "RecordStatus)";

                    myCmd.CommandText = myCmd.CommandText + " Values(" + CMWGlobals.ModifyString(d.SystemID.ToString()) +
                        ", '" + CMWGlobals.ModifyString(d.DeviceReportedName) + "', '" +
                        CMWGlobals.ModifyString(d.DeviceAssignedName) + "'," +
                        " '" + CMWGlobals.ModifyString(d.DeviceIPMain) + "', " + CMWGlobals.ModifyString(d.DeviceType.ToString()) +
                        ", '" + CMWGlobals.ModifyString(d.ShortDescription) + "'," +
                        " '" + CMWGlobals.ModifyString(d.LongDescription) + "', '" +
                        CMWGlobals.ModifyString(d.Location) + "', " + CMWGlobals.ModifyString(d.DeviceTimeZone.ToString()) +
                        ", '" + CMWGlobals.ModifyString(d.AdminName) + "'," +
                        " '" + CMWGlobals.ModifyString(d.AdminOfficePhone) + "', '" +
                        CMWGlobals.ModifyString(d.AdminMobilePhone) + "', '" +
                        CMWGlobals.ModifyString(d.AdminHomePhone) + "', " +
                        " '" + CMWGlobals.ModifyString(d.AdminEmail) + "', '" +
                        CMWGlobals.ModifyString(d.AdminPager) + "', " + CMWGlobals.ModifyString(d.DeviceStatus.ToString()) +
                        ", " + CMWGlobals.ModifyString(d.AutoCreated.ToString()) + "," +
                        p_timeCreated + "," +
                        p_timeLastSeen + ", " + p_timePurchased + ", " + p_timeRetired +
                        ", " + d.RecordStatus + ")";

					myCmd.Connection = cn;
					myCmd.ExecuteNonQuery();

                    //Now the we must know what the ID was just given to the new device.
                    myCmd.CommandText = "SELECT @@IDENTITY";
                    d.DeviceID = Convert.ToInt32(myCmd.ExecuteScalar());

					//Then we must add the device to the collection local inside the class.
					this.Add(d.DeviceID, d);
				}

				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
				myCmd.Dispose();
			}
		}

		public override void Clear()
		{
			OdbcCommand myCmd = new OdbcCommand();
			try
			{
				if (cn.State == ConnectionState.Closed)
					cn.Open();

				myCmd.CommandType = System.Data.CommandType.Text;
				myCmd.CommandTimeout = 0;

				myCmd.CommandText = "DELETE FROM Devices" ;
				
				myCmd.Connection = cn;
				myCmd.ExecuteNonQuery();

				base.Clear();

				if (h != null)
				{
					OnDeviceListChanged(new EventArgs());
				}
			}
			catch (Exception e)
			{
                throw Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e);
			}
			finally
			{
				if (cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
				myCmd.Dispose();
			}
		}

		public event EventHandler DeviceListChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				h = h + value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				h = h - value;
			}
		}

		protected virtual void OnDeviceListChanged(EventArgs e)
		{
			h(this, e);
		}
	}
}
