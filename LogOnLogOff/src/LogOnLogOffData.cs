using System;
using System.Collections;
using System.Data;

public partial class LogOnLogOff
{
	/// <summary>
	/// Fills myDataSet with the chosen logon (528) / logoff (538) events, read in the chosen order
	/// (sort field, direction) with their param0..param3 from the properties table.
	/// </summary>
	private void getReportData()
	{
		ArrayList sortOrder = new ArrayList();
		foreach (string column in giveStringForSortField(sortField).Split(','))
			sortOrder.Add(column.Trim() + " " + giveStringForSort(this.sortOrder));
		// keeps an event's property rows together for the parser's folding
		sortOrder.Add(systemEventsTableName + ".ID");
		oReportProperties.SortOrder = (string[]) sortOrder.ToArray(typeof(string));

		myDataSet = new LogOnLogOffReport.LogOnLogOffReportData();
		DataTable table = myDataSet.Tables["LogOnLogOffReportTable"];
		foreach (Hashtable record in ReadRecords())
		{
			int eventId = Convert.ToInt32(record["eventid"]);
			if (eventId != LOG_ONS_ONLY && eventId != LOG_OFFS_ONLY)
				continue;
			if (logOnLogOffValue != BOTH && eventId != logOnLogOffValue)
				continue;
			Key key = new Key(Convert.ToInt32(record["id"]), Convert.ToString(record["fromhost"]),
				Convert.ToString(record["eventuser"]), getEventType(eventId),
				Convert.ToDateTime(record["devicereportedtime"]), this);
			foreach (DictionaryEntry entry in record)
				fillKey(key, entry.Key.ToString(), Convert.ToString(entry.Value));
			table.Rows.Add(key.FromHost, key.EventUser, key.UserName, key.Domain, key.LogonId,
				key.LogonType, getEventType(eventId), key.DateTime);
		}
	}
}

namespace LogOnLogOffReport
{
	/// <summary>The data LogOnLogOffReportReport.rpt binds: one row per logon or logoff.</summary>
	public class LogOnLogOffReportData : DataSet
	{
		public LogOnLogOffReportData()
		{
			DataSetName = "LogOnLogOffReportData";
			DataTable table = Tables.Add("LogOnLogOffReportTable");
			foreach (string column in new string[] { "Machine", "User", "UserName", "Domain", "LogonID", "LogonType", "LogonLogoff" })
				table.Columns.Add(column);
			table.Columns.Add("DateTime", typeof(DateTime));
		}
	}
}
