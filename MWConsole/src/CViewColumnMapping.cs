using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>an events column and the caption an event view shows for it</summary>
	public class CViewColumnMapping
	{
		public string DBName = "";
		public string DisplayName = "";

		public CViewColumnMapping()
		{
		}

		public CViewColumnMapping(string dbName, string displayName)
		{
			DBName = dbName;
			DisplayName = displayName;
		}
	}
}
