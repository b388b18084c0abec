namespace Telvizo.LogAnalyzer
{
	/// <summary>
	/// The values of ReportsBaseClass.GenerateReportType: 0 writes the HTML report, 1 the Crystal report.
	/// </summary>
	public class CReportType
	{
		public const int rtHTML = 0;
		public const int rtCrystal = 1;
	}
}
