using System.Data;

namespace summarybyseveritylevel
{
	/// <summary>
	/// The report's data set: one row per message group of a severity level
	/// (SummaryBySeverityLevel.CreateDataSet fills it).
	/// </summary>
	public class SummaryBySeverityLevelData : DataSet
	{
		public SummaryBySeverityLevelData()
		{
			DataSetName = "SummaryBySeverityLevelData";
			DataTable table = Tables.Add("SummaryBySeverityLeveltable");
			table.Columns.Add("Severity", typeof(string));
			table.Columns.Add("Code", typeof(string));
			table.Columns.Add("FirstOccurence", typeof(string));
			table.Columns.Add("LastOccurence", typeof(string));
			table.Columns.Add("Message", typeof(string));
			table.Columns.Add("Count", typeof(long));
		}
	}
}
