namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// use this to distinguish between a Crystal report object and
	/// reports that are created by plug-ins
	/// </summary>
	public enum ReportType
	{
		CrystalReport,
		/// <summary>
		/// Reports from plug-ins; an unset value falls to CrystalReport instead.
		/// </summary>
		DllReport
	}
}
