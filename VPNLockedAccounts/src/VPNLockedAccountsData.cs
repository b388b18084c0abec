using System.Data;

public partial class VPNLockedAccounts
{
	// Lockouts reported by the VPN Concentrator ("Account locked", "locked out").
	private void getReportData()
	{
		vpnData = Parser.Key.FromRecords(ReadRecords(), @"\blocked\b", sortOn);
	}
}

/// <summary>GenerateReportType values: 0 HTML, 1 Crystal Reports.</summary>
public enum genReportType
{
	genHTML = 0,
	genCrystalReport = 1
}

namespace vpnlockedaccounts
{
	/// <summary>The data VPNLockedAccountsReport.rpt binds: one row per locked account.</summary>
	public class VPNLockedAccountData : DataSet
	{
		public VPNLockedAccountData()
		{
			DataSetName = "VPNLockedAccountData";
			DataTable table = Tables.Add("VPNLockedAccountTable");
			table.Columns.Add("DateTime");
			table.Columns.Add("SourceIP");
			table.Columns.Add("User");
		}
	}
}
