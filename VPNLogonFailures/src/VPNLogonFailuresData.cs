using System.Data;

public partial class VPNLogonFailures
{
	// Failed logons of the VPN Concentrator; lockouts are VPNLockedAccounts' rows.
	private void getReportData()
	{
		vpnData = Parser.Key.FromRecords(ReadRecords(), @"authentication (rejected|failed)(?!.*locked)", sortOn);
	}

	// The same fields are hidden as in VPNLockedAccounts and VPNSuccessfulSessions.
	private string addExcludedFields()
	{
		return "SystemEvents.EventUser SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType SystemEvents.GenericFileName";
	}
}

namespace vpnlogonfailures
{
	/// <summary>The data VPNLogonFailuresReport.rpt binds: one row per failed logon.</summary>
	public class VPNLogonFailuresData : DataSet
	{
		public VPNLogonFailuresData()
		{
			DataSetName = "VPNLogonFailuresData";
			DataTable table = Tables.Add("VPNLogonFailuresTable");
			table.Columns.Add("DateTime");
			table.Columns.Add("SourceIP");
			table.Columns.Add("User");
		}
	}
}
