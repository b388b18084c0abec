using System;
using System.Collections;
using System.Data;

public partial class TrafficByPort
{
	/// <summary>
	/// Feeds the PIX connection builds (302001/302013: direction) and teardowns (302002/302014:
	/// bytes) of the chosen day, in record order, to checkInboundOutbound.
	/// </summary>
	private void getReportData()
	{
		foreach (Hashtable record in ReadRecords())
		{
			string syslogtag = Convert.ToString(record["syslogtag"]);
			if (syslogtag != "PIX-6-302001" && syslogtag != "PIX-6-302013"
				&& syslogtag != "PIX-6-302002" && syslogtag != "PIX-6-302014")
				continue;
			if (Convert.ToDateTime(record["devicereportedtime"]).Date != dateToGenerateReportOn.Date)
				continue;
			string message = Convert.ToString(record["message"]);
			checkInboundOutbound(message, syslogtag, isValidMessage(message));
		}
	}
}

namespace trafficbyport
{
	/// <summary>The data TrafficByPortReport.rpt binds: bytes per inbound port.</summary>
	public class TrafficByPortData : DataSet
	{
		public TrafficByPortData()
		{
			DataSetName = "TrafficByPortData";
			DataTable table = Tables.Add("trafficbyporttable");
			table.Columns.Add("PortNumber");
			table.Columns.Add("Bytes");
			table.Columns.Add("ColorDecider");
		}
	}
}
