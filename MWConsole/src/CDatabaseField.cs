using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// One grouping level of an event view: the events column, how its values are sorted and
	/// how many of them are shown as tree nodes.
	/// </summary>
	public class CDatabaseField
	{
		public string Name = "";
		public string DisplayName = "";
		public string DataType = "";
		public int GroupLevel;
		public string SortOrder = "";
		public int MaxNodes;
		public string Filter = "";
		public CViewDetails ParentView;

		public CDatabaseField()
		{
		}
	}
}
