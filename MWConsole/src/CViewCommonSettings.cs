using System;
using System.Collections;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The settings every event view shares (views\CommonSet.xml): page size, sort order, time
	/// filter and the captions of the events columns. A view holds its own copy.
	/// </summary>
	public class CViewCommonSettings
	{
		private int pageSize = 100;
		private string dataSorting = "Descending";
		private bool applyTimeFilter = false;
		private int timeFilterHours = 24;
		private string filter = "";
		private SortedList viewColumnMapping = new SortedList();

		private static readonly string[,] defaultColumns = new string[,] {
			{ "ID", "ID" }, { "ReceivedAt", "Received At" }, { "DeviceReportedTime", "Device Reported Time" },
			{ "Facility", "Facility" }, { "Priority", "Priority" }, { "FromHost", "From Host" },
			{ "Message", "Message" }, { "SysLogTag", "SysLog Tag" }, { "NTSeverity", "Severity" },
			{ "EventSource", "Event Source" }, { "EventUser", "Event User" }, { "EventID", "Event ID" } };

		public CViewCommonSettings()
		{
		}

		public CViewCommonSettings(CViewCommonSettings other)
		{
			pageSize = other.pageSize;
			dataSorting = other.dataSorting;
			applyTimeFilter = other.applyTimeFilter;
			timeFilterHours = other.timeFilterHours;
			filter = other.filter;
			foreach (CViewColumnMapping m in other.viewColumnMapping.Values)
				viewColumnMapping.Add(m.DBName, new CViewColumnMapping(m.DBName, m.DisplayName));
		}

		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}

		/// <summary>"Ascending" or "Descending"</summary>
		public string DataSorting
		{
			get { return dataSorting; }
			set { dataSorting = value; }
		}

		public bool ApplyTimeFilter
		{
			get { return applyTimeFilter; }
			set { applyTimeFilter = value; }
		}

		/// <summary>with ApplyTimeFilter, only the events received in the last TimeFilterHours hours</summary>
		public int TimeFilterHours
		{
			get { return timeFilterHours; }
			set { timeFilterHours = value; }
		}

		/// <summary>an SQL condition on the events that the view adds to its where clause</summary>
		public string Filter
		{
			get { return filter; }
			set { filter = value == null ? "" : value.Trim(); }
		}

		/// <summary>DBName -> CViewColumnMapping</summary>
		public SortedList ViewColumnMapping
		{
			get { return viewColumnMapping; }
		}

		public void makeDefaultObject()
		{
			pageSize = 100;
			dataSorting = "Descending";
			applyTimeFilter = false;
			viewColumnMapping.Clear();
			for (int i = 0; i < defaultColumns.GetLength(0); i++)
				viewColumnMapping.Add(defaultColumns[i, 0], new CViewColumnMapping(defaultColumns[i, 0], defaultColumns[i, 1]));
		}

		public string getSelectClause()
		{
			if (viewColumnMapping.Count == 0)
				return "select *";
			return "select " + String.Join(", ", (string[])new ArrayList(viewColumnMapping.Keys).ToArray(typeof(string)));
		}

		/// <summary>the condition of the filter and, when applied, the time filter ("" for none)</summary>
		public string getWhereClause()
		{
			string where = filter.Length == 0 ? "" : "(" + filter + ")";
			if (applyTimeFilter)
			{
				string time = "ReceivedAt >= " + CMWGlobals.ModifyString(DateTime.UtcNow.AddHours(-timeFilterHours));
				where = where.Length == 0 ? time : where + " and " + time;
			}
			return where;
		}

		/// <summary>
		/// Writes the CommonSettings element. Inside a view file (embedded) the caller owns the
		/// writer; on its own it is a whole document and the writer is closed.
		/// </summary>
		public void write(XmlTextWriter writer, bool embedded)
		{
			if (!embedded)
			{
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
			}
			writer.WriteStartElement("CommonSettings");
			writer.WriteElementString("PageSize", pageSize.ToString());
			writer.WriteElementString("DataSorting", dataSorting);
			writer.WriteElementString("ApplyTimeFilter", applyTimeFilter ? "true" : "false");
			writer.WriteElementString("TimeFilterHours", timeFilterHours.ToString());
			writer.WriteElementString("Filter", filter);
			writer.WriteStartElement("Columns");
			foreach (CViewColumnMapping m in viewColumnMapping.Values)
			{
				writer.WriteStartElement("Column");
				writer.WriteAttributeString("DBName", m.DBName);
				writer.WriteAttributeString("DisplayName", m.DisplayName);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			if (!embedded)
			{
				writer.WriteEndDocument();
				writer.Close();
			}
		}

		/// <summary>Reads what write wrote; on its own the reader is closed afterwards.</summary>
		public void read(XmlTextReader reader, bool embedded)
		{
			try
			{
				viewColumnMapping.Clear();
				reader.MoveToContent();
				reader.ReadStartElement("CommonSettings");
				pageSize = int.Parse(reader.ReadElementString("PageSize"));
				dataSorting = reader.ReadElementString("DataSorting");
				applyTimeFilter = bool.Parse(reader.ReadElementString("ApplyTimeFilter"));
				if (reader.IsStartElement("TimeFilterHours"))
					timeFilterHours = int.Parse(reader.ReadElementString("TimeFilterHours"));
				if (reader.IsStartElement("Filter"))
					filter = reader.ReadElementString("Filter");
				bool empty = reader.IsEmptyElement;
				reader.ReadStartElement("Columns");
				while (!empty && reader.IsStartElement("Column"))
				{
					string dbName = reader.GetAttribute("DBName");
					viewColumnMapping[dbName] = new CViewColumnMapping(dbName, reader.GetAttribute("DisplayName"));
					reader.Skip();
				}
				if (!empty)
					reader.ReadEndElement();
				reader.ReadEndElement();
			}
			finally
			{
				if (!embedded)
					reader.Close();
			}
		}
	}
}
