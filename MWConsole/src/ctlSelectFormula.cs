using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The filter builder: a tree of conditions (CFilterCondition) whose root and groups combine
	/// their children with AND, OR or NOT and whose leaves compare a column with a value. It keeps
	/// RootCondition and writes the tree as readable text (SqlString) and as SQL (SQLDbString).
	/// Leaves store the column name lower-cased: the parser's records are keyed that way and SQL
	/// does not mind the case.
	/// </summary>
	public class ctlSelectFormula : System.Windows.Forms.UserControl
	{
		public event EventHandler Save;
		public event SaveFilterEventHandler SaveFilter;
		public event DeleteFilterEventHandler DeleteFilter;

		public bool IsSavedReport;
		public DataSet DataSet;
		public SortedList FilterList = new SortedList();
		public ArrayList ColumnNames = new ArrayList();
		public ArrayList TableNames = new ArrayList();
		public CFilterCondition RootCondition;
		public string SqlString = "";
		public string SQLDbString = "";

		/// <summary>path of the root; CRecordFilterHelper counts a node's level from the '$' in its path</summary>
		public const string RootPath = "Filter Conditions$ ";
		private static readonly string[] branchNames = { "AND", "OR", "NOT" };
		private static readonly string[] operatorNames = { "contains", "does not contain", "=", "<>", ">", "<", ">=", "<=", "in the last" };
		private static readonly FILTER_COMPARE_TYPE[] operatorTypes = {
			FILTER_COMPARE_TYPE.CONTAINS, FILTER_COMPARE_TYPE.NOT_CONTAINS, FILTER_COMPARE_TYPE.IS_EQUAL_TO,
			FILTER_COMPARE_TYPE.IS_NOT_EQUAL_TO, FILTER_COMPARE_TYPE.IS_GREATER_THAN, FILTER_COMPARE_TYPE.IS_LESS_THAN,
			FILTER_COMPARE_TYPE.IS_GREATER_THAN_OR_EQUAL_TO, FILTER_COMPARE_TYPE.IS_LESS_THAN_OR_EQUAL_TO,
			FILTER_COMPARE_TYPE.IS_GREATER_THAN };
		private const int OP_LAST = 8;

		private TreeView tvwFilter;
		private ComboBox cboColumn, cboOperator, cboValue, cboBranch;
		private Button cmdAdd, cmdGroup, cmdDelete, cmdClear;
		private TextBox txtFilter;
		private ContextMenu ctxColumns;
		private MenuItem mnuAddOn;

		public ctlSelectFormula()
		{
			Size = new Size(716, 376);
			tvwFilter = new TreeView();
			tvwFilter.HideSelection = false;
			tvwFilter.Location = new Point(0, 0);
			tvwFilter.Size = new Size(330, 270);
			tvwFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tvwFilter.AfterSelect += new TreeViewEventHandler(tvwFilter_AfterSelect);
			ctxColumns = new ContextMenu();
			mnuAddOn = new MenuItem("Add condition on");
			ctxColumns.MenuItems.Add(mnuAddOn);
			tvwFilter.ContextMenu = ctxColumns;

			cboColumn = AddCombo("Column:", 0, ComboBoxStyle.DropDownList);
			cboOperator = AddCombo("Operator:", 1, ComboBoxStyle.DropDownList);
			cboOperator.Items.AddRange(operatorNames);
			cboOperator.SelectedIndex = 0;
			cboValue = AddCombo("Value:", 2, ComboBoxStyle.DropDown);
			cmdAdd = AddButton("Add condition", 345, 96);
			cmdDelete = AddButton("Delete", 455, 96);
			cmdClear = AddButton("Clear all", 565, 96);
			cboBranch = AddCombo("Group:", 4, ComboBoxStyle.DropDownList);
			cboBranch.Items.AddRange(branchNames);
			cboBranch.SelectedIndexChanged += new EventHandler(cboBranch_SelectedIndexChanged);
			cmdGroup = AddButton("Add group", 345, 160);

			txtFilter = new TextBox();
			txtFilter.Multiline = true;
			txtFilter.ReadOnly = true;
			txtFilter.ScrollBars = ScrollBars.Vertical;
			txtFilter.Location = new Point(0, 278);
			txtFilter.Size = new Size(716, 96);
			txtFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(tvwFilter);
			Controls.Add(txtFilter);

			cmdAdd.Click += new EventHandler(cmdAdd_Click);
			cmdDelete.Click += new EventHandler(cmdDelete_Click);
			cmdClear.Click += new EventHandler(cmdClear_Click);
			cmdGroup.Click += new EventHandler(cmdGroup_Click);
		}

		private ComboBox AddCombo(string text, int row, ComboBoxStyle style)
		{
			Label l = new Label();
			l.Text = text;
			l.Location = new Point(345, 6 + row * 30);
			l.Size = new Size(70, 20);
			ComboBox c = new ComboBox();
			c.DropDownStyle = style;
			c.Location = new Point(420, 4 + row * 30);
			c.Size = new Size(290, 21);
			Controls.Add(l);
			Controls.Add(c);
			return c;
		}

		private Button AddButton(string text, int x, int y)
		{
			Button b = new Button();
			b.Text = text;
			b.Location = new Point(x, y);
			b.Size = new Size(104, 24);
			Controls.Add(b);
			return b;
		}

		/// <summary>offers the columns (ColumnNames/TableNames) and shows the current tree</summary>
		public void SetFilterControls(bool enable)
		{
			cboColumn.Items.Clear();
			mnuAddOn.MenuItems.Clear();
			for (int i = 0; i < ColumnNames.Count; i++)
			{
				cboColumn.Items.Add(ColumnNames[i]);
				CReportsColumnMenuItem item = new CReportsColumnMenuItem();
				item.TableName = (string)TableNames[i];
				item.ColumnName = (string)ColumnNames[i];
				item.Click += new EventHandler(columnMenuItem_Click);
				mnuAddOn.MenuItems.Add(item);
			}
			if (cboColumn.Items.Count > 0)
				cboColumn.SelectedIndex = 0;
			if (RootCondition == null)
				CreateLeaf();
			else
				MakeANewTree(RootCondition);
			foreach (Control c in Controls)
				c.Enabled = enable;
			txtFilter.Enabled = true;
		}

		public void disableControls()
		{
			foreach (Control c in Controls)
				c.Enabled = false;
		}

		/// <summary>makes sure a filter tree exists: an empty root that lets every record pass</summary>
		public void CreateLeaf()
		{
			if (RootCondition != null)
				return;
			RootCondition = NewBranch(0);
			RootCondition.IsRoot = true;
			MakeANewTree(RootCondition);
		}

		private static CFilterCondition NewBranch(int operation)
		{
			CFilterCondition c = new CFilterCondition();
			c.BranchOperation = operation;
			c.OperatorName = branchNames[operation];
			return c;
		}

		/// <summary>shows the given tree (a saved report's root) and takes it as RootCondition</summary>
		public void MakeANewTree(CFilterCondition root)
		{
			if (root == null)
			{
				RootCondition = null;
				CreateLeaf();
				return;
			}
			RootCondition = root;
			root.IsRoot = true;
			SetPaths(root, RootPath);
			tvwFilter.BeginUpdate();
			tvwFilter.Nodes.Clear();
			tvwFilter.Nodes.Add(MakeNode(root));
			tvwFilter.ExpandAll();
			tvwFilter.EndUpdate();
			tvwFilter.SelectedNode = tvwFilter.Nodes[0];
			MakeSimpleStringA();
		}

		private TreeNode MakeNode(CFilterCondition c)
		{
			TreeNode n = new TreeNode(NodeText(c));
			n.Tag = c;
			if (!c.IsLeaf)
				foreach (CFilterCondition child in c.NodesList)
					n.Nodes.Add(MakeNode(child));
			return n;
		}

		private string NodeText(CFilterCondition c)
		{
			if (!c.IsLeaf)
				return (c.IsRoot ? "Filter Conditions: " : "") + branchNames[c.BranchOperation];
			return SimpleString(c);
		}

		/// <summary>numbers the paths as CReportsSaved and CRecordFilterHelper read them: parent path + "$" + one character</summary>
		private static void SetPaths(CFilterCondition c, string path)
		{
			c.ParentNodePath = path;
			if (c.IsLeaf)
				return;
			for (int i = 0; i < c.NodesList.Count; i++)
			{
				CFilterCondition child = (CFilterCondition)c.NodesList[i];
				child.IsRoot = false;
				SetPaths(child, path + "$" + (char)('a' + i));
			}
		}

		/// <summary>the readable filter (SqlString), e.g. "FromHost contains 'fw1' AND EventID = 5"</summary>
		public void MakeSimpleStringA()
		{
			SqlString = RootCondition == null ? "" : SimpleString(RootCondition);
			txtFilter.Text = SqlString;
		}

		/// <summary>the filter as an SQL expression over table.column (SQLDbString)</summary>
		public void MakeSqlStringA()
		{
			SQLDbString = RootCondition == null ? "" : SqlExpression(RootCondition);
		}

		private string DisplayColumn(CFilterCondition c)
		{
			foreach (string col in ColumnNames)
				if (col.ToLower() == c.ColumnName.ToLower())
					return col;
			return c.ColumnName;
		}

		private string Value(CFilterCondition c)
		{
			if (c.TimeFilter.Trim().Length != 0)
				return c.TimeFilter;
			return c.ValueList.Count > 0 ? c.ValueList[0].ToString() : "";
		}

		private string SimpleString(CFilterCondition c)
		{
			if (c.IsLeaf)
			{
				string v = Value(c);
				if (c.PropertyType == PROPERTY_TYPES.STRING)
					v = "'" + v + "'";
				return DisplayColumn(c) + " " + c.OperatorName + " " + v;
			}
			return Join(c, false);
		}

		private string Join(CFilterCondition c, bool sql)
		{
			string s = "";
			foreach (CFilterCondition child in c.NodesList)
			{
				string part = sql ? SqlExpression(child) : SimpleString(child);
				if (part.Length == 0)
					continue;
				if (!child.IsLeaf)
					part = "(" + part + ")";
				s += (s.Length > 0 ? (c.BranchOperation == 1 ? " OR " : " AND ") : "") + part;
			}
			if (c.BranchOperation == 2 && s.Length > 0)
				s = "NOT (" + s + ")";
			return s;
		}

		private string SqlExpression(CFilterCondition c)
		{
			if (!c.IsLeaf)
				return Join(c, true);
			string col = (c.TableName.Length > 0 ? c.TableName + "." : "") + DisplayColumn(c);
			string v = Value(c).Replace("'", "''");
			if (c.PropertyType == PROPERTY_TYPES.TIME)
				return col + " > '" + DateTime.Now.Subtract(TimeSpan.FromDays(Days(v))).ToString("yyyy-MM-dd HH:mm:ss") + "'";
			switch ((FILTER_COMPARE_TYPE)c.OperatorIndex)
			{
				case FILTER_COMPARE_TYPE.CONTAINS:
					return col + " LIKE '%" + v + "%'";
				case FILTER_COMPARE_TYPE.NOT_CONTAINS:
					return col + " NOT LIKE '%" + v + "%'";
			}
			string op = c.OperatorName == "<>" ? "!=" : c.OperatorName;
			return col + " " + op + " " + (c.PropertyType == PROPERTY_TYPES.INT ? v : "'" + v + "'");
		}

		/// <summary>days of a time filter as CRecordFilterOperation counts them</summary>
		private static double Days(string expression)
		{
			switch (expression)
			{
				case "day": return 1;
				case "week": return 7;
				case "month": return 30;
				case "year": return 365;
			}
			return double.Parse(expression);
		}

		/// <summary>asks the owner to save (the report filter form saves the report)</summary>
		public void SaveData()
		{
			MakeSimpleStringA();
			MakeSqlStringA();
			if (Save != null)
				Save(this, EventArgs.Empty);
		}

		/// <summary>the group a new node goes into: the selected group, or the selected leaf's group</summary>
		private TreeNode TargetGroup()
		{
			TreeNode n = tvwFilter.SelectedNode;
			if (n == null)
				n = tvwFilter.Nodes[0];
			if (((CFilterCondition)n.Tag).IsLeaf)
				n = n.Parent;
			return n;
		}

		/// <summary>
		/// A leaf from the chosen column, operator and value; null (after the code's message) when
		/// one of them is missing or a number is needed.
		/// </summary>
		public CFilterCondition BuildLeaf(int columnIndex, int operatorIndex, string value)
		{
			if (columnIndex < 0)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_rep_colName"), CMWGlobals.GetMsg("cap_reportInfo"));
				return null;
			}
			if (operatorIndex < 0)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_rep_operatorName"), CMWGlobals.GetMsg("cap_reportInfo"));
				return null;
			}
			value = value.Trim();
			bool numeric = operatorIndex >= 4 && operatorIndex < OP_LAST;
			int n;
			double d;
			if (value.Length == 0 || (numeric && !int.TryParse(value, out n))
				|| (operatorIndex == OP_LAST && !(Array.IndexOf(new string[] { "day", "week", "month", "year" }, value) >= 0 || double.TryParse(value, out d))))
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_info_filterForm"), CMWGlobals.GetMsg("cap_reportInfo"));
				return null;
			}
			CFilterCondition c = new CFilterCondition();
			c.IsLeaf = true;
			c.ColumnName = ((string)ColumnNames[columnIndex]).ToLower();
			c.TableName = (string)TableNames[columnIndex];
			c.OperatorId = operatorIndex;
			c.OperatorIndex = (int)operatorTypes[operatorIndex];
			c.OperatorName = operatorNames[operatorIndex];
			if (operatorIndex == OP_LAST)
			{
				c.TimeFilter = value;
				c.PropertyType = PROPERTY_TYPES.TIME;
			}
			else
			{
				c.ValueList.Add(value);
				c.IsValueSet = true;
				c.PropertyType = numeric ? PROPERTY_TYPES.INT : PROPERTY_TYPES.STRING;
			}
			return c;
		}

		/// <summary>adds a condition or group under the selected group and tells the owner</summary>
		public void AddCondition(CFilterCondition c)
		{
			TreeNode group = TargetGroup();
			((CFilterCondition)group.Tag).NodesList.Add(c);
			MakeANewTree(RootCondition);
			MakeSqlStringA();
			if (c.IsLeaf)
			{
				FilterList[c.ColumnName] = SqlExpression(c);
				if (SaveFilter != null)
					SaveFilter(this, EventArgs.Empty, (string)FilterList[c.ColumnName], c.ColumnName);
			}
			else if (SaveFilter != null)
				SaveFilter(this, EventArgs.Empty, "", "");
		}

		/// <summary>removes a condition or group (not the root) and tells the owner</summary>
		public void RemoveCondition(CFilterCondition c)
		{
			if (c == RootCondition || !RemoveFrom(RootCondition, c))
				return;
			FilterList.Remove(c.ColumnName);
			MakeANewTree(RootCondition);
			MakeSqlStringA();
			if (DeleteFilter != null)
				DeleteFilter(this, EventArgs.Empty, c.ColumnName);
		}

		private static bool RemoveFrom(CFilterCondition branch, CFilterCondition c)
		{
			if (branch.IsLeaf)
				return false;
			if (branch.NodesList.Contains(c))
			{
				branch.NodesList.Remove(c);
				return true;
			}
			foreach (CFilterCondition child in branch.NodesList)
				if (RemoveFrom(child, c))
					return true;
			return false;
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			CFilterCondition c = BuildLeaf(cboColumn.SelectedIndex, cboOperator.SelectedIndex, cboValue.Text);
			if (c != null)
				AddCondition(c);
		}

		private void cmdGroup_Click(object sender, EventArgs e)
		{
			AddCondition(NewBranch(cboBranch.SelectedIndex < 0 ? 0 : cboBranch.SelectedIndex));
		}

		private void cmdDelete_Click(object sender, EventArgs e)
		{
			if (tvwFilter.SelectedNode == null || tvwFilter.SelectedNode.Parent == null)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_rep_selection"), CMWGlobals.GetMsg("cap_reportInfo"));
				return;
			}
			RemoveCondition((CFilterCondition)tvwFilter.SelectedNode.Tag);
		}

		private void cmdClear_Click(object sender, EventArgs e)
		{
			while (RootCondition.NodesList.Count > 0)
				RemoveCondition((CFilterCondition)RootCondition.NodesList[0]);
		}

		private void columnMenuItem_Click(object sender, EventArgs e)
		{
			CReportsColumnMenuItem item = (CReportsColumnMenuItem)sender;
			cboColumn.SelectedIndex = item.Index;
			cboValue.Focus();
		}

		/// <summary>a selected group shows its operation; a selected leaf fills the fields to add a similar one</summary>
		private void tvwFilter_AfterSelect(object sender, TreeViewEventArgs e)
		{
			CFilterCondition c = (CFilterCondition)e.Node.Tag;
			if (!c.IsLeaf)
			{
				cboBranch.SelectedIndex = c.BranchOperation;
				return;
			}
			for (int i = 0; i < ColumnNames.Count; i++)
				if (((string)ColumnNames[i]).ToLower() == c.ColumnName.ToLower())
					cboColumn.SelectedIndex = i;
			cboOperator.SelectedIndex = c.OperatorId;
			cboValue.Text = Value(c);
		}

		private void cboBranch_SelectedIndexChanged(object sender, EventArgs e)
		{
			TreeNode n = tvwFilter.SelectedNode;
			if (n == null || ((CFilterCondition)n.Tag).IsLeaf || ((CFilterCondition)n.Tag).BranchOperation == cboBranch.SelectedIndex)
				return;
			CFilterCondition c = (CFilterCondition)n.Tag;
			c.BranchOperation = cboBranch.SelectedIndex;
			c.OperatorName = branchNames[c.BranchOperation];
			n.Text = NodeText(c);
			MakeSimpleStringA();
			MakeSqlStringA();
			if (SaveFilter != null)
				SaveFilter(this, EventArgs.Empty, SQLDbString, "");
		}
	}
}
