using System;
using System.Collections;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// A branch of a filter tree: its operations (leaves or nested branches, see
	/// CRecordFilterOperation) combined with AND, OR or NOT. It either evaluates a parsed record
	/// or turns itself into the WHERE expression of a database query.
	/// </summary>
	public class CRecordFilter
	{
		/// <summary>level of the branch being built from the flat array; the root is 1</summary>
		public static int CurrentNodeLevel = 1;

		private FILTER_OPERATIONS operation = FILTER_OPERATIONS.AND;
		private ArrayList operations = new ArrayList();
		private bool filterApplied = false;

		/// <summary>a root with no conditions: every record passes</summary>
		public CRecordFilter(ref DateTime reportStart)
		{
		}

		/// <summary>
		/// Builds the branch at arr[index] and consumes, in document order, every following entry
		/// deeper than it; index is left on the first entry that is not part of this branch.
		/// </summary>
		public CRecordFilter(ref CRecordFilterOperation[] arr, ref int index)
		{
			if (index >= arr.Length)
				return;
			CRecordFilterOperation branch = arr[index];
			operation = branch.Operation;
			int level = branch.NodeLevel;
			CurrentNodeLevel = level;
			index++;
			while (index < arr.Length && arr[index].NodeLevel > level)
			{
				CRecordFilterOperation child = arr[index];
				if (child.IsLeaf)
					index++;
				else
					child.NewRecordFilter(ref arr, ref index);
				operations.Add(child);
			}
			CurrentNodeLevel = level;
		}

		/// <summary>the filter held by an XML element whose children are the conditions</summary>
		public CRecordFilter(XmlNode node, FILTER_OPERATIONS op, ref DateTime reportStart)
		{
			CRecordFilter filter = CRecordFilterHelper.CreateRecordFilter(node.OuterXml, reportStart);
			operations = filter.operations;
			operation = op;
		}

		/// <summary>true once the filter went into the SQL of the query that read the records</summary>
		public bool FilterApplied
		{
			get { return filterApplied; }
			set { filterApplied = value; }
		}

		/// <summary>
		/// TRUE or FALSE by the branch's operation; a child that can't be evaluated (a missing
		/// property, say) makes the branch return that child's result unless the outcome is
		/// already decided.
		/// </summary>
		public EVALSUM ApplayFilters(Hashtable record)
		{
			EVALSUM result = EVALSUM.TRUE;
			if (operation == FILTER_OPERATIONS.OR && operations.Count > 0)
				result = EVALSUM.FALSE;
			foreach (CRecordFilterOperation op in operations)
			{
				EVALSUM r = op.EvaluateFilterOperation(record);
				if (operation == FILTER_OPERATIONS.OR)
				{
					if (r == EVALSUM.TRUE)
						return EVALSUM.TRUE;
				}
				else if (r == EVALSUM.FALSE)
				{
					result = EVALSUM.FALSE;
					break;
				}
				if (r != EVALSUM.TRUE && r != EVALSUM.FALSE)
					result = r;
			}
			if (operation == FILTER_OPERATIONS.NOT && operations.Count > 0)
			{
				if (result == EVALSUM.TRUE)
					return EVALSUM.FALSE;
				if (result == EVALSUM.FALSE)
					return EVALSUM.TRUE;
			}
			return result;
		}

		/// <summary>the children's expressions joined by the operation; "" when there are none</summary>
		public string CreateSQLofThisFilter(ref CDBLayer db)
		{
			string sql = "";
			string join = operation == FILTER_OPERATIONS.OR ? " OR " : " AND ";
			foreach (CRecordFilterOperation op in operations)
			{
				string part = op.GenerateSQL(ref db);
				if (part.Trim().Length == 0)
					continue;
				if (sql.Length > 0)
					sql += join;
				sql += "(" + part.Trim() + ")";
			}
			if (operation == FILTER_OPERATIONS.NOT && sql.Length > 0)
				sql = "NOT (" + sql + ")";
			return sql;
		}

		public void FindAndSetDateForTextFile(ref DateTime startDate, ref DateTime endDate)
		{
			foreach (CRecordFilterOperation op in operations)
				op.FindAndSetDateForTextFile(ref startDate, ref endDate);
		}
	}
}
