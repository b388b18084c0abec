using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>a report offered in the Job Manager's report list</summary>
	public class ReportDetails
	{
		public string name = "";
		public string dllFileName = "";
		public ReportType reportType;

		public override string ToString()
		{
			return name;
		}
	}
}
