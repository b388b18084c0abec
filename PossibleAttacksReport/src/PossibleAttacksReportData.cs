using System.Data;

namespace PossibleAttacksReport.possibleattacksreport
{
	/// <summary>
	/// The report's data set: one row per attack message ID with its count and texts
	/// (PossibleAttacksReport.CreateDataSet fills it).
	/// </summary>
	public class PossibleAttacksReportData : DataSet
	{
		public PossibleAttacksReportData()
		{
			DataSetName = "PossibleAttacksReportData";
			DataTable table = Tables.Add("PossibleAttacksReportTable");
			table.Columns.Add("EventID", typeof(string));
			table.Columns.Add("Message", typeof(string));
			table.Columns.Add("Count", typeof(long));
			table.Columns.Add("Explanation", typeof(string));
			table.Columns.Add("Action", typeof(string));
		}
	}
}
