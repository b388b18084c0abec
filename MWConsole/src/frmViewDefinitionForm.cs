using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Defines an event view: title, description, file name, the columns its grid shows, the
	/// fields it drills down by (one tree level each), its page size, sort order, time filter and
	/// filter. Saves views\&lt;FileName&gt;.xml and raises SaveView.
	/// </summary>
	public class frmViewDefinitionForm : System.Windows.Forms.Form
	{
		private const int LEVELS = 3;
		public event SaveViewEventHandler SaveView;
		private CViewDetails view;
		private bool isNew;
		private ArrayList columnNames = new ArrayList();
		private Hashtable dataTypes = new Hashtable();
		private TextBox txtTitle;
		private TextBox txtDescription;
		private TextBox txtFileName;
		private CheckedListBox clbColumns;
		private ComboBox[] cboField = new ComboBox[LEVELS];
		private ComboBox[] cboSort = new ComboBox[LEVELS];
		private NumericUpDown[] nudMaxNodes = new NumericUpDown[LEVELS];
		private NumericUpDown nudPageSize;
		private ComboBox cboSorting;
		private CheckBox chkTimeFilter;
		private NumericUpDown nudHours;
		private TextBox txtFilter;
		private Button cmdOK;
		private Button cmdCancel;

		public frmViewDefinitionForm()
		{
			InitializeComponent();
		}

		public CViewDetails View
		{
			get { return view; }
			set { view = value; }
		}

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		private Label addLabel(string text, int x, int y, int width)
		{
			Label lbl = new Label();
			lbl.Text = text;
			lbl.Location = new System.Drawing.Point(x, y + 3);
			lbl.Size = new System.Drawing.Size(width, 18);
			this.Controls.Add(lbl);
			return lbl;
		}

		private void InitializeComponent()
		{
			this.txtTitle = new TextBox();
			this.txtDescription = new TextBox();
			this.txtFileName = new TextBox();
			this.clbColumns = new CheckedListBox();
			this.nudPageSize = new NumericUpDown();
			this.cboSorting = new ComboBox();
			this.chkTimeFilter = new CheckBox();
			this.nudHours = new NumericUpDown();
			this.txtFilter = new TextBox();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			addLabel("Title:", 12, 12, 110);
			this.txtTitle.Location = new System.Drawing.Point(125, 12);
			this.txtTitle.Size = new System.Drawing.Size(300, 20);
			this.txtTitle.TextChanged += new EventHandler(this.txtTitle_TextChanged);
			addLabel("Description:", 12, 40, 110);
			this.txtDescription.Location = new System.Drawing.Point(125, 40);
			this.txtDescription.Size = new System.Drawing.Size(500, 20);
			addLabel("File name:", 12, 68, 110);
			this.txtFileName.Location = new System.Drawing.Point(125, 68);
			this.txtFileName.Size = new System.Drawing.Size(200, 20);
			addLabel("Columns shown:", 12, 100, 200);
			this.clbColumns.Location = new System.Drawing.Point(12, 122);
			this.clbColumns.Size = new System.Drawing.Size(220, 250);
			this.clbColumns.CheckOnClick = true;
			addLabel("Drill down by (one tree level each):", 250, 100, 300);
			for (int i = 0; i < LEVELS; i++)
			{
				int y = 124 + i * 30;
				addLabel("Level " + (i + 1) + ":", 250, y, 55);
				cboField[i] = new ComboBox();
				cboField[i].DropDownStyle = ComboBoxStyle.DropDownList;
				cboField[i].Location = new System.Drawing.Point(305, y);
				cboField[i].Size = new System.Drawing.Size(140, 21);
				cboSort[i] = new ComboBox();
				cboSort[i].DropDownStyle = ComboBoxStyle.DropDownList;
				cboSort[i].Items.AddRange(new object[] { "Ascending on field values", "Descending on field values", "Ascending on volume", "Descending on volume" });
				cboSort[i].SelectedIndex = 3;
				cboSort[i].Location = new System.Drawing.Point(450, y);
				cboSort[i].Size = new System.Drawing.Size(175, 21);
				nudMaxNodes[i] = new NumericUpDown();
				nudMaxNodes[i].Minimum = 1;
				nudMaxNodes[i].Maximum = 10000;
				nudMaxNodes[i].Value = 20;
				nudMaxNodes[i].Location = new System.Drawing.Point(630, y);
				nudMaxNodes[i].Size = new System.Drawing.Size(60, 20);
				this.toolTip(nudMaxNodes[i], "Values shown before \"See More...\"");
				this.Controls.AddRange(new Control[] { cboField[i], cboSort[i], nudMaxNodes[i] });
			}
			addLabel("Events per page:", 250, 230, 120);
			this.nudPageSize.Location = new System.Drawing.Point(375, 230);
			this.nudPageSize.Minimum = 1;
			this.nudPageSize.Maximum = 100000;
			addLabel("Sort order:", 250, 260, 120);
			this.cboSorting.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboSorting.Items.AddRange(new object[] { "Ascending", "Descending" });
			this.cboSorting.Location = new System.Drawing.Point(375, 260);
			this.chkTimeFilter.Location = new System.Drawing.Point(250, 290);
			this.chkTimeFilter.Size = new System.Drawing.Size(220, 20);
			this.chkTimeFilter.Text = "Only events of the last hours:";
			this.nudHours.Location = new System.Drawing.Point(475, 290);
			this.nudHours.Size = new System.Drawing.Size(70, 20);
			this.nudHours.Minimum = 1;
			this.nudHours.Maximum = 100000;
			addLabel("Filter (SQL condition on the events, e.g. Priority <= 3):", 250, 320, 440);
			this.txtFilter.Location = new System.Drawing.Point(250, 344);
			this.txtFilter.Size = new System.Drawing.Size(440, 20);
			this.cmdOK.Location = new System.Drawing.Point(530, 384);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.Location = new System.Drawing.Point(615, 384);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { this.txtTitle, this.txtDescription, this.txtFileName, this.clbColumns,
				this.nudPageSize, this.cboSorting, this.chkTimeFilter, this.nudHours, this.txtFilter, this.cmdOK, this.cmdCancel });
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(702, 420);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "View Definition";
			this.Load += new EventHandler(this.frmViewDefinitionForm_Load);
		}

		private void toolTip(Control c, string text)
		{
			new ToolTip().SetToolTip(c, text);
		}

		private void frmViewDefinitionForm_Load(object sender, EventArgs e)
		{
			try
			{
				readDataTypes();
				CViewCommonSettings cs = view.CommonSettings;
				txtTitle.Text = view.Title;
				txtDescription.Text = view.Description;
				txtFileName.Text = view.FileName;
				txtFileName.ReadOnly = !isNew;
				// every column of the common settings, checked when this view shows it
				SortedList all = new SortedList(CMWGlobals.CommonSettings.ViewColumnMapping);
				foreach (CViewColumnMapping m in cs.ViewColumnMapping.Values)
					all[m.DBName] = m;
				foreach (CViewColumnMapping m in all.Values)
				{
					columnNames.Add(m.DBName);
					clbColumns.Items.Add(m.DisplayName + " [" + m.DBName + "]", !isNew && cs.ViewColumnMapping.ContainsKey(m.DBName));
				}
				for (int i = 0; i < LEVELS; i++)
				{
					cboField[i].Items.Add("");
					cboField[i].Items.AddRange(columnNames.ToArray());
					CDatabaseField fld = (CDatabaseField)view.DBFields[i + 1];
					cboField[i].Text = fld == null ? "" : fld.Name;
					if (fld != null)
					{
						cboSort[i].Text = fld.SortOrder;
						nudMaxNodes[i].Value = Math.Max(1, fld.MaxNodes);
					}
				}
				nudPageSize.Value = Math.Max(1, cs.PageSize);
				cboSorting.Text = cs.DataSorting;
				chkTimeFilter.Checked = cs.ApplyTimeFilter;
				nudHours.Value = Math.Max(1, cs.TimeFilterHours);
				txtFilter.Text = cs.Filter;
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		/// <summary>the data type names the event view quotes values by ("string", "DateTime", ...)</summary>
		private void readDataTypes()
		{
			DataTable dt = new DataTable();
			new OdbcDataAdapter("select * from " + CMWGlobals.szTableName + " where 1=0", CMWGlobals.ConnectionString).Fill(dt);
			foreach (DataColumn dc in dt.Columns)
				dataTypes[dc.ColumnName.ToLower()] = dc.DataType == typeof(string) ? "string" : dc.DataType.Name;
		}

		private void txtTitle_TextChanged(object sender, EventArgs e)
		{
			if (!isNew)
				return;
			string name = "";
			foreach (char c in txtTitle.Text)
				if (Char.IsLetterOrDigit(c))
					name += c;
			txtFileName.Text = name;
		}

		private bool check(bool ok, string msg)
		{
			if (!ok)
				MessageBox.Show(CMWGlobals.GetMsg(msg), CMWGlobals.GetMsg("cap_views"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return ok;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			string fileName = txtFileName.Text.Trim();
			string path = CMWGlobals.ViewsFolder + "\\" + fileName + ".xml";
			if (!check(txtTitle.Text.Trim().Length > 0, "msg_ViewDef_Title")
				|| !check(fileName.Length > 0, "msg_viewDef_enterFileName")
				|| !check(fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && fileName.IndexOf('\\') < 0
					&& !fileName.ToLower().Equals("commonset"), "msg_ViewEnterValidPath")
				|| !check(clbColumns.CheckedIndices.Count > 0, "msg_viewDef_AtLeastOne")
				|| !check(cboField[0].Text.Length > 0, "msg_ViewGrpErr")
				|| !check(!isNew || !File.Exists(path), "msg_viewDef_fileExists"))
				return;
			try
			{
				view.Title = txtTitle.Text.Trim();
				view.Description = txtDescription.Text.Trim();
				view.FileName = fileName;
				CViewCommonSettings cs = view.CommonSettings;
				SortedList all = new SortedList(CMWGlobals.CommonSettings.ViewColumnMapping);
				foreach (CViewColumnMapping m in cs.ViewColumnMapping.Values)
					all[m.DBName] = m;
				cs.ViewColumnMapping.Clear();
				foreach (int i in clbColumns.CheckedIndices)
				{
					CViewColumnMapping m = (CViewColumnMapping)all[columnNames[i]];
					cs.ViewColumnMapping.Add(m.DBName, new CViewColumnMapping(m.DBName, m.DisplayName));
				}
				view.DBFields.Clear();
				for (int i = 0; i < LEVELS; i++)
				{
					if (cboField[i].Text.Length == 0)
						continue;
					CDatabaseField fld = new CDatabaseField();
					fld.Name = cboField[i].Text;
					fld.DisplayName = ((CViewColumnMapping)all[fld.Name]).DisplayName;
					object type = dataTypes[fld.Name.ToLower()];
					fld.DataType = type == null ? "string" : (string)type;
					fld.GroupLevel = view.DBFields.Count + 1;
					fld.SortOrder = cboSort[i].Text;
					fld.MaxNodes = (int)nudMaxNodes[i].Value;
					fld.ParentView = view;
					view.DBFields.Add(fld.GroupLevel, fld);
				}
				cs.PageSize = (int)nudPageSize.Value;
				cs.DataSorting = cboSorting.Text;
				cs.ApplyTimeFilter = chkTimeFilter.Checked;
				cs.TimeFilterHours = (int)nudHours.Value;
				cs.Filter = txtFilter.Text;
				view.write(path);
				if (SaveView != null)
					SaveView(this, EventArgs.Empty, view, isNew);
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
				MessageBox.Show(CMWGlobals.GetMsg("msg_ViewErr"), CMWGlobals.GetMsg("cap_views"));
			}
		}
	}
}
