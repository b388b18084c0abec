using System;
using System.Data.Odbc;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// What a saved report hands to the report plug-in and the parser: its id (the SavedReports
	/// ID, which reportproperties_has_datasources and reportproperties_has_semobjlib refer to),
	/// the record filter built from the report's Filter element, and the query options of the
	/// database driver.
	/// </summary>
	public class CReportProperties
	{
		private int id = -1;
		private string filterXml = "";
		private DateTime reportStartTime = DateTime.Now;
		private CRecordFilter recordFilter = null;
		private bool queryPropertiesTable = true;
		private string[] groupBy = new string[0];
		private string[] sortOrder = new string[0];
		private string maxValue = "";
		private int resultLimitation = 0;

		public CReportProperties(int savedReportId)
		{
			Load(savedReportId);
		}

		public int ReportPropertiesID
		{
			get { return id; }
		}

		/// <summary>relative time conditions ("day", "week", days) count back from this moment</summary>
		public DateTime ReportStartTime
		{
			get { return reportStartTime; }
			set
			{
				reportStartTime = value;
				recordFilter = null;
			}
		}

		public CRecordFilter RecordFilter
		{
			get
			{
				if (recordFilter == null)
					recordFilter = CRecordFilterHelper.CreateRecordFilter(filterXml, reportStartTime);
				return recordFilter;
			}
		}

		/// <summary>join the event properties table (param0, ...) into each record</summary>
		public bool QueryPropertiesTable
		{
			get { return queryPropertiesTable; }
			set { queryPropertiesTable = value; }
		}

		public string[] GroupBy
		{
			get { return groupBy; }
			set { groupBy = value; }
		}

		public string[] SortOrder
		{
			get { return sortOrder; }
			set { sortOrder = value; }
		}

		public string MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		/// <summary>0 for no limit</summary>
		public int ResultLimitation
		{
			get { return resultLimitation; }
			set { resultLimitation = value; }
		}

		/// <summary>reads the filter of the saved report with this id; none leaves an empty filter</summary>
		public void Load(int savedReportId)
		{
			id = savedReportId;
			OdbcConnection cn = new OdbcConnection(CGlobalSettings.ConnectionString);
			try
			{
				cn.Open();
				OdbcCommand cmd = new OdbcCommand("SELECT XML FROM SavedReports WHERE ID = ?", cn);
				cmd.Parameters.Add("@id", OdbcType.Int).Value = savedReportId;
				object xml = cmd.ExecuteScalar();
				SetFilter(xml == null || xml is DBNull ? "" : xml.ToString());
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e, false, "CReportProperties|Load|");
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>takes the filter of a saved report's XML as CReportsSaved.save hands it on, quotes doubled</summary>
		public void SetReportPropertiesFilter(string xml)
		{
			SetFilter(xml.Replace("''", "'"));
		}

		private void SetFilter(string xml)
		{
			filterXml = "";
			recordFilter = null;
			if (xml.Trim().Length == 0)
				return;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNodeList filters = doc.GetElementsByTagName("Filter");
			if (filters.Count > 0 && filters[0].HasChildNodes)
				filterXml = filters[0].OuterXml;
		}
	}
}
