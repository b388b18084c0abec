using System.Data;

namespace BlockedPortsActivityReport
{
    /// <summary>
    /// The report's data set: per blocked port each source address with its attempts, and the
    /// 0/1 that shades alternate rows (BlockedPortsActivity.CreateDataSet fills it).
    /// </summary>
    public class BlockedPortsActivityReport : DataSet
    {
        public BlockedPortsActivityReport()
        {
            DataSetName = "BlockedPortsActivityReport";
            DataTable table = Tables.Add("BlockedPortsTable");
            table.Columns.Add("BlockedPort", typeof(string));
            table.Columns.Add("FromIP", typeof(string));
            table.Columns.Add("AttemptCount", typeof(int));
            table.Columns.Add("ColorDecider", typeof(int));
        }
    }
}
