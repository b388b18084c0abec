/*
 * Holds one key/value entry with a counter, description and severity text. Entries order by the
 * string form of their keys, so a collection of them can be sorted.
 */
using System;

namespace SummaryBySeverityLevel
{
	/// <summary>
	/// Summary description for Data.
	/// </summary>
	public class Data : System.IComparable
	{
		private object key = null;
		private object val = null;
		private string desc = "";

		// Counter
		private long counter = 0;
		/// <summary>
		/// Starts at 0 until set by the caller.
		/// </summary>
		public long Counter                                                                                                                                                                                                                       
		{
			get { return counter; }
			set { counter = value; }
		}

		// Description
		public string Description
		{
			get { return desc; }
			set { desc = value; }
		}
 
		// Severity
		private string severity = "";
		public string Severity
		{
			get { return severity; }
			set { severity = value; }
		}

		// Key Property
		public object Key
		{
			get { return key; }
			set { key = value; }
		}

		// Val Property
		public object Value
		{
			get { return val; }
			set { val = value; }
		}

		// Data
		public Data(object key, object val)
		{
			this.key = key;
			this.val = val;
		}

		public int CompareTo(object key)
		{
			// Sort the data
			Data localkey = (Data) key;
			// Uses the culture-sensitive string comparison, so numeric keys sort as text: 10 and 9
			// become "10" and "9", and "10" comes first. A null key on either side, or an argument
			// that is not a Data, throws.
			return this.key.ToString().CompareTo(localkey.key.ToString());
		}
	}
}
