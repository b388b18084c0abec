using System.Data;

namespace vpnsuccessfulsessions
{
	/// <summary>The data VPNSuccessfulSessionsReport.rpt binds: one row per successful session.</summary>
	public class VPNSuccessfulSessionsData : DataSet
	{
		public VPNSuccessfulSessionsData()
		{
			DataSetName = "VPNSuccessfulSessionsData";
			DataTable table = Tables.Add("VPNSuccessfulSessionsTable");
			table.Columns.Add("DateTime");
			table.Columns.Add("User");
			table.Columns.Add("GroupID");
		}
	}
}
