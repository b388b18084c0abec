using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// An event view: title, file and grouping fields (DBFields, keyed by GroupLevel from 1). Only
	/// the members its callers use so far; its job is the event views issue's.
	/// </summary>
	public class CViewDetails
	{
		public string Title = "";
		public string Description = "";
		public string FileName = "";
		public SortedList DBFields = new SortedList();
		public CViewCommonSettings CommonSettings;

		public void read(string path)
		{
			throw new NotImplementedException("CViewDetails.read");
		}
	}
}
