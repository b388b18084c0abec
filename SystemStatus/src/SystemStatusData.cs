using System;
using System.Collections;
using System.Data;
using System.Text;

public partial class SystemStatus
{
	/// <summary>
	/// Groups the Windows events by host, log, source, event ID and normalised message into
	/// hashTable; the read time goes into the report's time analysis. Returns true if none came.
	/// </summary>
	private bool generateHashTable()
	{
		DateTime start = DateTime.Now;
		bool noRecords = true;
		foreach (Hashtable record in ReadRecords())
		{
			int eventId = Convert.ToInt32(record["eventid"]);
			string eventSource = Convert.ToString(record["eventsource"]);
			DateTime time = Convert.ToDateTime(record["devicereportedtime"]);
			addToHashTable(new Key(Convert.ToString(record["fromhost"]), eventId, eventSource,
				preProcessMessage(Convert.ToString(record["message"]), eventId, eventSource),
				Convert.ToString(record["eventlogtype"]), Convert.ToInt32(record["ntseverity"]), time, time));
			noRecords = false;
		}
		tsDifsql = DateTime.Now - start;
		return noRecords;
	}

	/// <summary>
	/// The detail lines of one event ID group: its first count entries, most frequent message
	/// first, of which the first limit are written.
	/// </summary>
	private string generateDetailedLevelSortedString(DetailedData[] dataArray, int limit, int count)
	{
		Array.Sort(dataArray, 0, count);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < limit; i++)
		{
			Key key = keys[dataArray[i].Index];
			sb.Append("<table Class=\"ReportEntryCell" + (i % 2 + 1) + "\" width=\"100%\"><tr><td width=140 nowrap align=\"center\">&nbsp;</td>"
				+ "<td width=110 nowrap align=\"center\">&nbsp;</td><td width=160 nowrap align=\"center\">&nbsp;</td><td width=91 nowrap align=\"center\">&nbsp;</td>"
				+ "<td width=91 nowrap align=\"center\">" + key.MinDate + "</td><td width=91 nowrap align=\"center\">" + key.MaxDate + "</td>"
				+ "<td width=100% align=\"left\">" + EncodeHtml(key.Message) + "</td>"
				+ "<td width=80 nowrap align=\"center\" Class=\"" + returnNTSeverityStyle(key.NTSeverity) + "\">" + decodeNTSeverity(key.NTSeverity) + "</td>"
				+ "<td width=50 nowrap align=\"center\">" + dataArray[i].Count + "</td></tr></table>\r\n");
		}
		return sb.ToString();
	}
}

/// <summary>NTSeverity of SystemEvents (as CMWGlobals.getSeverityString reads it).</summary>
public enum NTSeverityType
{
	SUCCESS = 0,
	ERROR = 1,
	WARNING = 2,
	INFORMATION = 4,
	AUDIT_SUCCESS = 8,
	AUDIT_FAILURE = 16
}

namespace SystemStatusReport
{
	/// <summary>
	/// The data SystemStatusReport.rpt binds: one summary row per event group, and the detail rows
	/// its EventDetails subreport shows for a group's MaxID.
	/// </summary>
	public class SystemStatusData : DataSet
	{
		public SystemStatusData()
		{
			DataSetName = "SystemStatusData";
			DataTable sum = Tables.Add("SystemStatusSumTable");
			foreach (string column in new string[] { "FromHost", "EventLogType", "EventSource", "Message" })
				sum.Columns.Add(column);
			foreach (string column in new string[] { "ID", "MaxID", "EventID", "GroupCount", "NTSeverity", "PropertyCount" })
				sum.Columns.Add(column, typeof(int));
			sum.Columns.Add("MinDate", typeof(DateTime));
			sum.Columns.Add("MaxDate", typeof(DateTime));
			DataTable details = Tables.Add("EventDetailsTable");
			details.Columns.Add("MaxID", typeof(int));
			details.Columns.Add("ParamName");
			details.Columns.Add("ParamValue");
		}
	}
}
