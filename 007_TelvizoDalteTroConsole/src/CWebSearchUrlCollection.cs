using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The web-search URLs (WebSearch). Only the members its callers use so far; its job is the
	/// tools issue's.
	/// </summary>
	public class CWebSearchUrlCollection : SortedList
	{
		public string ConnectionString = "";

		public void refresh()
		{
			throw new NotImplementedException("CWebSearchUrlCollection.refresh");
		}
	}
}
