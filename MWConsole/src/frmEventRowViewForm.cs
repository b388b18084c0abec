using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Shows one event record at a time of an event view's page (dataView), with first, previous,
	/// next and last, and a web search of the event's values through the WebSearch URLs.
	/// </summary>
	public class frmEventRowViewForm : System.Windows.Forms.Form
	{
		public DataView dataView;
		private int records;
		private int position;
		private Panel pnlTop;
		private Button cmdFirst;
		private Button cmdPrevious;
		private Button cmdNext;
		private Button cmdLast;
		private Label lblPosition;
		private Button cmdWebSearch;
		private ListView lvwRow;
		private ContextMenu ctxWebSearch;
		private ToolTip toolTip1;

		public frmEventRowViewForm()
		{
			InitializeComponent();
		}

		public int Records
		{
			get { return records; }
			set { records = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		private void InitializeComponent()
		{
			this.pnlTop = new Panel();
			this.cmdFirst = new Button();
			this.cmdPrevious = new Button();
			this.cmdNext = new Button();
			this.cmdLast = new Button();
			this.lblPosition = new Label();
			this.cmdWebSearch = new Button();
			this.lvwRow = new ListView();
			this.ctxWebSearch = new ContextMenu();
			this.toolTip1 = new ToolTip();
			this.cmdFirst.Text = "|<";
			this.cmdPrevious.Text = "<";
			this.cmdNext.Text = ">";
			this.cmdLast.Text = ">|";
			Button[] moves = new Button[] { cmdFirst, cmdPrevious, cmdNext, cmdLast };
			for (int i = 0; i < moves.Length; i++)
			{
				moves[i].Location = new System.Drawing.Point(6 + i * 44, 6);
				moves[i].Size = new System.Drawing.Size(40, 24);
				moves[i].Click += new EventHandler(this.move_Click);
			}
			this.toolTip1.SetToolTip(this.cmdFirst, CMWGlobals.GetMsg("msg_erv_tooltip_up"));
			this.toolTip1.SetToolTip(this.cmdPrevious, CMWGlobals.GetMsg("msg_erv_tooltip_left"));
			this.toolTip1.SetToolTip(this.cmdNext, CMWGlobals.GetMsg("msg_erv_tooltip_right"));
			this.toolTip1.SetToolTip(this.cmdLast, CMWGlobals.GetMsg("msg_erv_tooltip_down"));
			this.lblPosition.Location = new System.Drawing.Point(190, 10);
			this.lblPosition.Size = new System.Drawing.Size(160, 20);
			this.cmdWebSearch.Location = new System.Drawing.Point(360, 6);
			this.cmdWebSearch.Size = new System.Drawing.Size(110, 24);
			this.cmdWebSearch.Text = "Web Search...";
			this.cmdWebSearch.Click += new EventHandler(this.cmdWebSearch_Click);
			this.pnlTop.Dock = DockStyle.Top;
			this.pnlTop.Height = 36;
			this.pnlTop.Controls.AddRange(new Control[] { cmdFirst, cmdPrevious, cmdNext, cmdLast, lblPosition, cmdWebSearch });
			this.lvwRow.Dock = DockStyle.Fill;
			this.lvwRow.View = View.Details;
			this.lvwRow.FullRowSelect = true;
			this.lvwRow.GridLines = true;
			this.lvwRow.Columns.Add("Field", 160, HorizontalAlignment.Left);
			this.lvwRow.Columns.Add("Value", 600, HorizontalAlignment.Left);
			this.lvwRow.ContextMenu = this.ctxWebSearch;
			this.ClientSize = new System.Drawing.Size(780, 420);
			this.Controls.Add(this.lvwRow);
			this.Controls.Add(this.pnlTop);
			this.Text = "Event";
			this.Load += new EventHandler(this.frmEventRowViewForm_Load);
		}

		private void frmEventRowViewForm_Load(object sender, EventArgs e)
		{
			try
			{
				fillWebSearchMenu();
				showRow();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void fillWebSearchMenu()
		{
			if (CMWGlobals.WebUrls == null)
			{
				CWebSearchUrlCollection urls = new CWebSearchUrlCollection();
				urls.ConnectionString = CMWGlobals.ConnectionString;
				urls.refresh();
				CMWGlobals.WebUrls = urls;
			}
			foreach (CWebSearchUrl url in CMWGlobals.WebUrls.GetValueList())
			{
				CMWMenuItem item = new CMWMenuItem();
				item.Text = url.Title;
				item.Tag = url;
				item.Click += new EventHandler(this.webSearch_Click);
				ctxWebSearch.MenuItems.Add(item);
			}
		}

		private void showRow()
		{
			lvwRow.BeginUpdate();
			lvwRow.Items.Clear();
			DataRowView row = dataView[position];
			foreach (DataColumn dc in dataView.Table.Columns)
			{
				object val = row[dc.ColumnName];
				if (val is DateTime)
				{
					try { val = CMWGlobals.UTCToLocalTime((DateTime)val); }
					catch (Exception) { }
				}
				CViewColumnMapping m = CMWGlobals.CommonSettings == null ? null : (CViewColumnMapping)CMWGlobals.CommonSettings.ViewColumnMapping[dc.ColumnName];
				ListViewItem item = new ListViewItem(m == null ? dc.ColumnName : m.DisplayName);
				item.SubItems.Add(val.ToString());
				lvwRow.Items.Add(item);
			}
			lvwRow.EndUpdate();
			lblPosition.Text = "Event " + (position + 1) + " of " + records;
			cmdFirst.Enabled = cmdPrevious.Enabled = position > 0;
			cmdNext.Enabled = cmdLast.Enabled = position < records - 1;
		}

		private void move_Click(object sender, EventArgs e)
		{
			if (sender == cmdFirst) position = 0;
			else if (sender == cmdPrevious) position--;
			else if (sender == cmdNext) position++;
			else position = records - 1;
			position = Math.Max(0, Math.Min(records - 1, position));
			showRow();
		}

		private void cmdWebSearch_Click(object sender, EventArgs e)
		{
			ctxWebSearch.Show(cmdWebSearch, new System.Drawing.Point(0, cmdWebSearch.Height));
		}

		/// <summary>
		/// The %Column% tokens of a WebSearch URL and the values of the shown event that replace
		/// them (URL-encoded).
		/// </summary>
		public SortedList getUrlParameters()
		{
			SortedList row = new SortedList();
			foreach (DataColumn dc in dataView.Table.Columns)
				row["%" + dc.ColumnName + "%"] = Uri.EscapeDataString(dataView[position][dc.ColumnName].ToString());
			return row;
		}

		private void webSearch_Click(object sender, EventArgs e)
		{
			string url = ((CWebSearchUrl)((CMWMenuItem)sender).Tag).generateUrl(getUrlParameters());
			CMWGlobals.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_erv_webSearch") + " " + url;
			try
			{
				System.Diagnostics.Process.Start(url);
			}
			catch (Exception)
			{
				CStaticHelpers.ShowErrorMessage("No web browser could be started for:\n" + url, "Web Search");
			}
		}
	}
}
