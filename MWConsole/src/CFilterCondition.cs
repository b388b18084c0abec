using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// One node of a saved report's filter tree: a branch (NodesList, BranchOperation) or a leaf
	/// comparing ColumnName with the values in ValueList. CReportsSaved writes and reads it as
	/// the Condition elements of the report XML.
	/// </summary>
	public class CFilterCondition
	{
		public string ColumnName = "";
		public string TableName = "";
		public string TimeFilter = "";
		public string OperatorName = "";
		public int OperatorId;
		public int OperatorIndex;
		public int BranchOperation;
		public bool IsLeaf;
		public bool IsRoot;
		public bool IsValueSet;
		public string ParentNodePath = "";
		public PROPERTY_TYPES PropertyType = PROPERTY_TYPES.NOTNEEDED;
		public ArrayList ValueList = new ArrayList();
		/// <summary>a group's children; empty for a leaf, so a loaded empty group can be searched</summary>
		public ArrayList NodesList = new ArrayList();

		public CFilterCondition()
		{
		}
	}
}
