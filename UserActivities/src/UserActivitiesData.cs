namespace UserActivities
{
	using System;
	using System.Collections;
	using System.Data;

	public partial class UserActivities
	{
		/// <summary>
		/// Loads the empty data set of reports\UserActivitiesInitData.xml and fills it with the
		/// events (of the Security log only, if so chosen), by time and user in the chosen order.
		/// </summary>
		private void generateUserActivitiesData()
		{
			string dir = giveSQLStringForSort(sortOrder);
			oReportProperties.SortOrder = new string[] { "DeviceReportedTime " + dir, "EventUser " + dir, systemEventsTableName + ".ID" };

			myDataSet = new DataSet();
			myDataSet.ReadXml(CurrentDirectory + "\\reports\\UserActivitiesInitData.xml", XmlReadMode.ReadSchema);
			DataTable table = myDataSet.Tables["UserActivitiesTable"];
			foreach (Hashtable record in ReadRecords())
			{
				if (onlySecurityEvents && Convert.ToString(record["eventlogtype"]) != "Security")
					continue;
				table.Rows.Add(Convert.ToDateTime(record["devicereportedtime"]), Convert.ToInt32(record["eventid"]),
					Convert.ToString(record["eventuser"]), includeMessage ? Convert.ToString(record["message"]) : "");
			}
		}
	}
}
