using System;

namespace SummaryBySeverityLevel
{
	/// <summary>
	/// One group of PIX messages of a severity level: its syslog tag (EventId), message, count and
	/// first and last occurrence. Keys are grouped by their hash code (the tag, or the tag and the
	/// message) and sort by count, ascending or descending.
	/// </summary>
	public class Key : IComparable
	{
		private string eventId;
		private string message;
		private DateTime minDate;
		private DateTime maxDate;
		private long counter = 0;
		private bool sortAscending = true;
		private bool groupOnSyslogTagOnly = true;

		public Key(string syslogtag, string message, DateTime min, DateTime max)
		{
			this.eventId = syslogtag;
			this.message = message;
			this.minDate = min;
			this.maxDate = max;
		}

		public string EventId
		{
			get { return eventId; }
		}

		public string Message
		{
			get { return message; }
		}

		public DateTime MinDate
		{
			get { return minDate; }
			set { minDate = value; }
		}

		public DateTime MaxDate
		{
			get { return maxDate; }
			set { maxDate = value; }
		}

		public long Counter
		{
			get { return counter; }
			set { counter = value; }
		}

		public bool SortAscending
		{
			get { return sortAscending; }
			set { sortAscending = value; }
		}

		public bool GroupOnSyslogTagOnly
		{
			get { return groupOnSyslogTagOnly; }
			set { groupOnSyslogTagOnly = value; }
		}

		public override int GetHashCode()
		{
			if (groupOnSyslogTagOnly)
				return eventId.GetHashCode();
			return (eventId + " " + message).GetHashCode();
		}

		public int CompareTo(object obj)
		{
			int result = counter.CompareTo(((Key)obj).Counter);
			return sortAscending ? result : -result;
		}
	}

	/// <summary>
	/// The values of ReportsBaseClass.GenerateReportType: 0 writes the HTML report, 1 the Crystal report.
	/// </summary>
	public enum eReportGenerationType
	{
		ReportType_LogFile = 0,
		ReportType_CrystalReport = 1
	}
}
