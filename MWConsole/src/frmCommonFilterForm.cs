using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits the settings common to all event views (page size, sort order, time filter, column
	/// captions) and saves them to views\CommonSet.xml. New views start from a copy of them.
	/// </summary>
	public class frmCommonFilterForm : System.Windows.Forms.Form
	{
		private CViewCommonSettings commonSettings;
		private Label lblPageSize;
		private NumericUpDown nudPageSize;
		private Label lblSorting;
		private ComboBox cboSorting;
		private CheckBox chkTimeFilter;
		private NumericUpDown nudHours;
		private Label lblColumns;
		private ListView lvwColumns;
		private Button cmdOK;
		private Button cmdCancel;

		public frmCommonFilterForm()
		{
			InitializeComponent();
		}

		public CViewCommonSettings CommonSettings
		{
			get { return commonSettings; }
			set { commonSettings = value; }
		}

		private void InitializeComponent()
		{
			this.lblPageSize = new Label();
			this.nudPageSize = new NumericUpDown();
			this.lblSorting = new Label();
			this.cboSorting = new ComboBox();
			this.chkTimeFilter = new CheckBox();
			this.nudHours = new NumericUpDown();
			this.lblColumns = new Label();
			this.lvwColumns = new ListView();
			this.cmdOK = new Button();
			this.cmdCancel = new Button();
			this.lblPageSize.Location = new System.Drawing.Point(12, 14);
			this.lblPageSize.Size = new System.Drawing.Size(150, 20);
			this.lblPageSize.Text = "Events per page:";
			this.nudPageSize.Location = new System.Drawing.Point(170, 12);
			this.nudPageSize.Minimum = 1;
			this.nudPageSize.Maximum = 100000;
			this.nudPageSize.Name = "nudPageSize";
			this.lblSorting.Location = new System.Drawing.Point(12, 44);
			this.lblSorting.Size = new System.Drawing.Size(150, 20);
			this.lblSorting.Text = "Sort order:";
			this.cboSorting.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboSorting.Items.AddRange(new object[] { "Ascending", "Descending" });
			this.cboSorting.Location = new System.Drawing.Point(170, 42);
			this.chkTimeFilter.Location = new System.Drawing.Point(12, 72);
			this.chkTimeFilter.Size = new System.Drawing.Size(240, 20);
			this.chkTimeFilter.Text = "Show only events of the last hours:";
			this.nudHours.Location = new System.Drawing.Point(260, 72);
			this.nudHours.Size = new System.Drawing.Size(70, 20);
			this.nudHours.Minimum = 1;
			this.nudHours.Maximum = 100000;
			this.lblColumns.Location = new System.Drawing.Point(12, 104);
			this.lblColumns.Size = new System.Drawing.Size(400, 20);
			this.lblColumns.Text = "Column captions (click a caption to change it):";
			this.lvwColumns.Location = new System.Drawing.Point(12, 126);
			this.lvwColumns.Size = new System.Drawing.Size(400, 220);
			this.lvwColumns.View = View.Details;
			this.lvwColumns.LabelEdit = true;
			this.lvwColumns.FullRowSelect = true;
			this.lvwColumns.Columns.Add("Caption", 200, HorizontalAlignment.Left);
			this.lvwColumns.Columns.Add("Column", 180, HorizontalAlignment.Left);
			this.cmdOK.Location = new System.Drawing.Point(252, 358);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.Location = new System.Drawing.Point(337, 358);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(424, 392);
			this.Controls.AddRange(new Control[] { this.lblPageSize, this.nudPageSize, this.lblSorting, this.cboSorting,
				this.chkTimeFilter, this.nudHours, this.lblColumns, this.lvwColumns, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CMWGlobals.GetMsg("cap_CViewCommonSettings");
			this.Load += new EventHandler(this.frmCommonFilterForm_Load);
		}

		private void frmCommonFilterForm_Load(object sender, EventArgs e)
		{
			nudPageSize.Value = Math.Max(1, commonSettings.PageSize);
			cboSorting.Text = commonSettings.DataSorting;
			chkTimeFilter.Checked = commonSettings.ApplyTimeFilter;
			nudHours.Value = Math.Max(1, commonSettings.TimeFilterHours);
			foreach (CViewColumnMapping m in commonSettings.ViewColumnMapping.Values)
			{
				ListViewItem item = new ListViewItem(m.DisplayName);
				item.SubItems.Add(m.DBName);
				item.Tag = m;
				lvwColumns.Items.Add(item);
			}
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			try
			{
				commonSettings.PageSize = (int)nudPageSize.Value;
				commonSettings.DataSorting = cboSorting.Text;
				commonSettings.ApplyTimeFilter = chkTimeFilter.Checked;
				commonSettings.TimeFilterHours = (int)nudHours.Value;
				foreach (ListViewItem item in lvwColumns.Items)
					((CViewColumnMapping)item.Tag).DisplayName = item.Text;
				save(commonSettings);
				MessageBox.Show(CMWGlobals.GetMsg("msg_commonViewSaved"), CMWGlobals.GetMsg("cap_CViewCommonSettings"));
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		/// <summary>writes the settings to views\CommonSet.xml</summary>
		private static void save(CViewCommonSettings settings)
		{
			FileStream fs = new FileStream(CMWGlobals.ViewsFolder + "\\CommonSet.xml", FileMode.Create);
			settings.write(new XmlTextWriter(fs, System.Text.Encoding.Unicode), false);
		}
	}
}
