using System.Xml;
using System.Windows.Forms;

namespace BaseClassForReports
{
	/// <summary>
	/// Contract each report implements to run, store settings as XML, and filter.
	/// </summary>
	public interface IReportInterface
	{
		/// <summary>
		/// This function initiates the Start of the Algorithm
		/// in the report.
		/// </summary>
		void startAlgo();

		void readXML(string xmlString);
		void writeXML(XmlTextWriter x);

		void showFilterForm(string advancedFilters);

	}
}
