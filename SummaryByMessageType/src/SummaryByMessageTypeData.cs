using System.Data;

namespace summarybymessagetype
{
	/// <summary>
	/// The report's data set: one row per syslog tag (the primary key addToList finds rows by)
	/// with its first message and count.
	/// </summary>
	public class SummaryByMessageTypeData : DataSet
	{
		public SummaryByMessageTypeData()
		{
			DataSetName = "SummaryByMessageTypeData";
			DataTable table = Tables.Add("summarybymessagetypetable");
			table.Columns.Add("syslogtag", typeof(string));
			table.Columns.Add("message", typeof(string));
			table.Columns.Add("count", typeof(int));
			table.PrimaryKey = new DataColumn[] { table.Columns["syslogtag"] };
		}
	}
}
