using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlTypes;
using System.IO;
using System.Resources;
using System.Threading;
using System.Data.SqlClient;

namespace Telvizo.DalteTro.Console
{
	public class frmEventViewForm : System.Windows.Forms.Form
	{
		#region [private Constants]
		private const int ASC_ON_FIELD = 0;
		private const int DESC_ON_FIELD = 1;
		private const int ASC_ON_VOLUME = 2;
		private const int DESC_ON_VOLUME = 3;

		#endregion
		#region [local static vars]
		public bool bFormLoading;


		#endregion

		#region [Windows Controls]
		private System.Data.DataTable dt;
		private System.Data.Odbc.OdbcDataAdapter adp;
		private System.Data.Odbc.OdbcConnection cn;
		private System.Windows.Forms.TreeView treeView;
		private int currentPageNumber = 1;
		private int pageCount;
		private int rowCount;
		private int refreshInterval = 20;
		private int records;
		private System.Windows.Forms.StatusBar statusBar;
		private CDatabaseField CDatabaseField;
		private System.Windows.Forms.TreeNode clickedNode;
		private System.Windows.Forms.TreeNode myDatabaseFieldNode;
		private bool autoRefreshValue = false;
		private CViewDetails view;
		private bool isTopCDatabaseField = true;
		private System.Windows.Forms.Label lblView;
		private System.Windows.Forms.ToolBarButton Write;
		private System.Windows.Forms.ToolBarButton sep1;
		private System.Windows.Forms.ToolBar tbrEventsView;
		private System.Windows.Forms.ImageList EventViewImglst;
		private System.Windows.Forms.ToolBarButton tbrRowView;
		private System.Windows.Forms.ContextMenu ctxEvent;
		private System.Windows.Forms.MenuItem mnuEV;
		private System.Windows.Forms.MenuItem mnuSvAs;
		private System.Windows.Forms.ToolBarButton tbrSelectAll;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ToolBarButton tbrReferesh;
		private System.Windows.Forms.ImageList imlView;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton tbrNext;
		private System.Windows.Forms.ToolBarButton tbrPrevious;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.DataGridTableStyle tblStyle;
		private System.Windows.Forms.DataGrid dtgView1;
		private System.Windows.Forms.ToolBarButton tbrEdit;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolBarButton tbrAutoRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.ToolBarButton tbrGenerateReport;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ILToolbar;
		private System.Windows.Forms.Label lblSortOrder;
		private System.Windows.Forms.ComboBox cboSortOrder;
		private System.Collections.SortedList fieldCollection = new System.Collections.SortedList();
		private System.Collections.SortedList pages = new System.Collections.SortedList( );
		private System.Windows.Forms.CheckBox chkEnableSearch;
		private System.Windows.Forms.Label lblSearchFor;
		private System.Windows.Forms.Button cmdSearch;
		private System.Windows.Forms.TextBox txtSearchFor;
		private System.Windows.Forms.ComboBox cbFieldSearch;
		private System.Windows.Forms.Label lblSearchField;
		private System.Windows.Forms.Panel PNControls;
		#endregion

		#region [properties]

		public bool IsTopCDatabaseField
		{
			set {
				isTopCDatabaseField = value;
			}
		}

		public CDatabaseField CDatabaseFieldObject
		{
			get {
				return this.CDatabaseField;
			}
			set {
				if(value!=this.CDatabaseField)
				{
					this.CDatabaseField=value;
				}
			}
		}

		public CViewDetails ViewSource
		{
			set
			{
				this.view = value;
			}
			get
			{
				return this.view;
			}
		}
		public TreeView Tree
		{
			get { return treeView; }
			set { treeView = value; }
		}

		public int count
		{
			get { return this.records; }
			set { this.records = value; }
		}

		public TreeNode ClickedNode
		{
			set { clickedNode = value; }
			get { return clickedNode; }
		}

		public TreeNode DatabaseFieldNode
		{
			set { myDatabaseFieldNode = value; }
		}

		#endregion

		#region [constructor, destructor]
		public frmEventViewForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.statusBar = CMWGlobals.StatusBar;
			// an empty table until the first page is read: Mono's DataGrid fails on Leave without a data source
			this.dt = new DataTable("SystemEvents");
			this.dtgView1.DataSource = this.dt.DefaultView;

			this.adp = new System.Data.Odbc.OdbcDataAdapter("", CMWGlobals.ConnectionString);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region [Windows Form Designer generated code]
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components =  new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEventViewForm));
			this.lblView = new System.Windows.Forms.Label();
			this.tbrEventsView = new System.Windows.Forms.ToolBar();
			this.tbrEdit = new System.Windows.Forms.ToolBarButton();
			this.Write = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.tbrReferesh = new System.Windows.Forms.ToolBarButton();
			this.tbrAutoRefresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tbrSelectAll = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbrRowView = new System.Windows.Forms.ToolBarButton();
			this.tbrGenerateReport = new System.Windows.Forms.ToolBarButton();
			this.sep1 = new System.Windows.Forms.ToolBarButton();
			this.tbrPrevious = new System.Windows.Forms.ToolBarButton();
			this.tbrNext = new System.Windows.Forms.ToolBarButton();
			this.ILToolbar = new System.Windows.Forms.ImageList(this.components);
			this.imlView = new System.Windows.Forms.ImageList(this.components);
			this.EventViewImglst = new System.Windows.Forms.ImageList(this.components);
			this.ctxEvent = new System.Windows.Forms.ContextMenu();
			this.mnuEV = new System.Windows.Forms.MenuItem();
			this.mnuSvAs = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.dtgView1 = new System.Windows.Forms.DataGrid();
			this.tblStyle = new System.Windows.Forms.DataGridTableStyle();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.cmdClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.PNControls = new System.Windows.Forms.Panel();
			this.lblSortOrder = new System.Windows.Forms.Label();
			this.cboSortOrder = new System.Windows.Forms.ComboBox();
			this.chkEnableSearch = new System.Windows.Forms.CheckBox();
			this.lblSearchFor = new System.Windows.Forms.Label();
			this.cmdSearch = new System.Windows.Forms.Button();
			this.txtSearchFor = new System.Windows.Forms.TextBox();
			this.cbFieldSearch = new System.Windows.Forms.ComboBox();
			this.lblSearchField = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dtgView1)).BeginInit();
			this.PNControls.SuspendLayout();
			this.SuspendLayout();
			//
			// lblView
			//
			this.lblView.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.lblView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblView.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblView.ForeColor = System.Drawing.Color.Black;
			this.lblView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblView.Location = new System.Drawing.Point(0, 0);
			this.lblView.Name = "lblView";
			this.lblView.Size = new System.Drawing.Size(742, 23);
			this.lblView.TabIndex = 1;
			this.lblView.Text = "Events View";
			this.lblView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbrEventsView
			//
			this.tbrEventsView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbrEventsView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							  this.tbrEdit,
																							  this.Write,
																							  this.toolBarButton4,
																							  this.tbrReferesh,
																							  this.tbrAutoRefresh,
																							  this.toolBarButton3,
																							  this.tbrSelectAll,
																							  this.toolBarButton2,
																							  this.tbrRowView,
																							  this.tbrGenerateReport,
																							  this.sep1,
																							  this.tbrPrevious,
																							  this.tbrNext});
			this.tbrEventsView.ButtonSize = new System.Drawing.Size(60, 40);
			this.tbrEventsView.DropDownArrows = true;
			this.tbrEventsView.ImageList = this.ILToolbar;
			this.tbrEventsView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tbrEventsView.Location = new System.Drawing.Point(0, 23);
			this.tbrEventsView.Name = "tbrEventsView";
			this.tbrEventsView.ShowToolTips = true;
			this.tbrEventsView.Size = new System.Drawing.Size(742, 50);
			this.tbrEventsView.TabIndex = 6;
			this.tbrEventsView.Wrappable = false;
			this.tbrEventsView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrEventsView_ButtonClick);
			this.tbrEventsView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEventViewForm_KeyDown);
			//
			// tbrEdit
			//
			this.tbrEdit.ImageIndex = 0;
			this.tbrEdit.Tag = "Edit";
			this.tbrEdit.Text = "Edit...";
			//
			// Write
			//
			this.Write.ImageIndex = 2;
			this.Write.Tag = "Save As";
			this.Write.Text = "Save As";
			this.Write.ToolTipText = "Write to file";
			//
			// toolBarButton4
			//
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//
			// tbrReferesh
			//
			this.tbrReferesh.ImageIndex = 1;
			this.tbrReferesh.Tag = "Refresh";
			this.tbrReferesh.Text = "Refresh";
			this.tbrReferesh.ToolTipText = "Refresh view";
			//
			// tbrAutoRefresh
			//
			this.tbrAutoRefresh.ImageIndex = 3;
			this.tbrAutoRefresh.Tag = "Auto Refresh";
			this.tbrAutoRefresh.Text = "Auto Refresh";
			//
			// toolBarButton3
			//
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//
			// tbrSelectAll
			//
			this.tbrSelectAll.ImageIndex = 4;
			this.tbrSelectAll.Tag = "Select All";
			this.tbrSelectAll.Text = "Select All";
			this.tbrSelectAll.ToolTipText = "Select all rows";
			//
			// toolBarButton2
			//
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//
			// tbrRowView
			//
			this.tbrRowView.ImageIndex = 5;
			this.tbrRowView.Tag = "Row View";
			this.tbrRowView.Text = "Row View";
			this.tbrRowView.ToolTipText = "Get row view of selected event";
			//
			// tbrGenerateReport
			//
			this.tbrGenerateReport.ImageIndex = 6;
			this.tbrGenerateReport.Tag = "GenerateReport";
			this.tbrGenerateReport.Text = "Generate Report";
			this.tbrGenerateReport.ToolTipText = "Generate Report on selected rows";
			//
			// sep1
			//
			this.sep1.ImageIndex = 6;
			this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			//
			// tbrPrevious
			//
			this.tbrPrevious.ImageIndex = 7;
			this.tbrPrevious.Tag = "Previous";
			this.tbrPrevious.Text = "<< Previous";
			this.tbrPrevious.ToolTipText = "Show previous record";
			//
			// tbrNext
			//
			this.tbrNext.ImageIndex = 8;
			this.tbrNext.Tag = "Next";
			this.tbrNext.Text = "Next >>";
			this.tbrNext.ToolTipText = "Show next record";
			//
			// ILToolbar
			//
			this.ILToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ILToolbar.ImageSize = new System.Drawing.Size(24, 24);
			this.ILToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILToolbar.ImageStream")));
			this.ILToolbar.TransparentColor = System.Drawing.Color.Transparent;
			//
			// imlView
			//
			this.imlView.ImageSize = new System.Drawing.Size(16, 16);
			this.imlView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlView.ImageStream")));
			this.imlView.TransparentColor = System.Drawing.Color.Empty;
			//
			// EventViewImglst
			//
			this.EventViewImglst.ImageSize = new System.Drawing.Size(16, 16);
			this.EventViewImglst.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("EventViewImglst.ImageStream")));
			this.EventViewImglst.TransparentColor = System.Drawing.Color.Transparent;
			//
			// ctxEvent
			//
			this.ctxEvent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuEV,
																					 this.mnuSvAs,
																					 this.menuItem1});
			this.ctxEvent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			//
			// mnuEV
			//
			this.mnuEV.Index = 0;
			this.mnuEV.Text = "Row View...";
			this.mnuEV.Click += new System.EventHandler(this.mnuEV_Click);
			//
			// mnuSvAs
			//
			this.mnuSvAs.Index = 1;
			this.mnuSvAs.Text = "Save As...";
			this.mnuSvAs.Click += new System.EventHandler(this.mnuSvAs_Click);
			//
			// menuItem1
			//
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "Select All";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			//
			// dtgView1
			//
			this.dtgView1.AlternatingBackColor = System.Drawing.Color.DarkSeaGreen;
			this.dtgView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.dtgView1.BackgroundColor = System.Drawing.Color.Gray;
			this.dtgView1.CaptionText = "System Events";
			this.dtgView1.DataMember = "";
			this.dtgView1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dtgView1.Location = new System.Drawing.Point(0, 120);
			this.dtgView1.Name = "dtgView1";
			this.dtgView1.ReadOnly = true;
			this.dtgView1.Size = new System.Drawing.Size(736, 400);
			this.dtgView1.TabIndex = 8;
			this.dtgView1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.tblStyle});
			this.toolTip1.SetToolTip(this.dtgView1, "Displays the records according to the view settings");
			this.dtgView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtgView1_MouseDown);
			this.dtgView1.DoubleClick += new System.EventHandler(this.dtgView1_DoubleClick);
			//
			// tblStyle
			//
			this.tblStyle.DataGrid = this.dtgView1;
			this.tblStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.tblStyle.MappingName = "SystemEvents";
			this.tblStyle.ReadOnly = true;
			//
			// timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// cmdClose
			//
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
			this.cmdClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdClose.Location = new System.Drawing.Point(678, 0);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(64, 24);
			this.cmdClose.TabIndex = 51;
			this.cmdClose.Text = "Close";
			this.cmdClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			//
			// PNControls
			//
			this.PNControls.Controls.Add(this.cmdSearch);
			this.PNControls.Controls.Add(this.chkEnableSearch);
			this.PNControls.Controls.Add(this.lblSearchFor);
			this.PNControls.Controls.Add(this.cbFieldSearch);
			this.PNControls.Controls.Add(this.txtSearchFor);
			this.PNControls.Controls.Add(this.lblSearchField);
			this.PNControls.Controls.Add(this.lblSortOrder);
			this.PNControls.Controls.Add(this.cboSortOrder);
			this.PNControls.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNControls.Location = new System.Drawing.Point(0, 73);
			this.PNControls.Name = "PNControls";
			this.PNControls.Size = new System.Drawing.Size(742, 47);
			this.PNControls.TabIndex = 59;
			//
			// lblSortOrder
			//
			this.lblSortOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblSortOrder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSortOrder.Location = new System.Drawing.Point(615, 1);
			this.lblSortOrder.Name = "lblSortOrder";
			this.lblSortOrder.Size = new System.Drawing.Size(120, 16);
			this.lblSortOrder.TabIndex = 60;
			this.lblSortOrder.Text = "Change sort order to:";
			this.lblSortOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// cboSortOrder
			//
			this.cboSortOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cboSortOrder.CausesValidation = false;
			this.cboSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSortOrder.ItemHeight = 13;
			this.cboSortOrder.Items.AddRange(new object[] {
															  "Ascending",
															  "Descending"});
			this.cboSortOrder.Location = new System.Drawing.Point(615, 25);
			this.cboSortOrder.Name = "cboSortOrder";
			this.cboSortOrder.Size = new System.Drawing.Size(121, 21);
			this.cboSortOrder.TabIndex = 59;
			this.toolTip1.SetToolTip(this.cboSortOrder, "Sorts the data on ascending or desceding order based on ID value. Please note tha" +
				"t changing this value doesnt change the view settings permanently. If you want t" +
				"o permanently change the sort order, then kindly click on Edit button in the too" +
				"l bar above");
			//
			// chkEnableSearch
			//
			this.chkEnableSearch.Location = new System.Drawing.Point(7, 1);
			this.chkEnableSearch.Name = "chkEnableSearch";
			this.chkEnableSearch.Size = new System.Drawing.Size(128, 40);
			this.chkEnableSearch.TabIndex = 65;
			this.chkEnableSearch.Text = "Search in EventView";
			//
			// lblSearchFor
			//
			this.lblSearchFor.Location = new System.Drawing.Point(151, 25);
			this.lblSearchFor.Name = "lblSearchFor";
			this.lblSearchFor.Size = new System.Drawing.Size(128, 16);
			this.lblSearchFor.TabIndex = 64;
			this.lblSearchFor.Text = "Search for: ";
			this.lblSearchFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// cmdSearch
			//
			this.cmdSearch.Image = ((System.Drawing.Image)(resources.GetObject("cmdSearch.Image")));
			this.cmdSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSearch.Location = new System.Drawing.Point(407, 25);
			this.cmdSearch.Name = "cmdSearch";
			this.cmdSearch.Size = new System.Drawing.Size(64, 20);
			this.cmdSearch.TabIndex = 66;
			this.cmdSearch.Text = "Search";
			this.cmdSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
			this.chkEnableSearch.CheckedChanged += new System.EventHandler(this.chkEnableSearch_CheckedChanged);
			this.cboSortOrder.SelectedIndexChanged += new System.EventHandler(this.cboSortOrder_SelectedIndexChanged);
			//
			// txtSearchFor
			//
			this.txtSearchFor.Location = new System.Drawing.Point(279, 25);
			this.txtSearchFor.Name = "txtSearchFor";
			this.txtSearchFor.Size = new System.Drawing.Size(120, 20);
			this.txtSearchFor.TabIndex = 62;
			this.txtSearchFor.Text = "";
			//
			// cbFieldSearch
			//
			this.cbFieldSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFieldSearch.ItemHeight = 13;
			this.cbFieldSearch.Location = new System.Drawing.Point(279, 1);
			this.cbFieldSearch.Name = "cbFieldSearch";
			this.cbFieldSearch.Size = new System.Drawing.Size(120, 21);
			this.cbFieldSearch.TabIndex = 63;
			//
			// lblSearchField
			//
			this.lblSearchField.Location = new System.Drawing.Point(151, 1);
			this.lblSearchField.Name = "lblSearchField";
			this.lblSearchField.Size = new System.Drawing.Size(128, 16);
			this.lblSearchField.TabIndex = 61;
			this.lblSearchField.Text = "Select Field to search in:";
			this.lblSearchField.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// frmEventViewForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(600, 500);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(742, 523);
			this.Controls.Add(this.PNControls);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.dtgView1);
			this.Controls.Add(this.tbrEventsView);
			this.Controls.Add(this.lblView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEventViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Events View";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEventViewForm_KeyDown);
			this.Enter += new System.EventHandler(this.frmEventViewForm_Enter);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmEventViewForm_Closing);
			this.Load += new System.EventHandler(this.frmEventViewForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dtgView1)).EndInit();
			this.PNControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region [private methods]
		private int getTotalPageNumbers(int rowCount)
		{
			int nPageNumbers = rowCount/this.view.CommonSettings.PageSize;
			if(((rowCount)%(this.view.CommonSettings.PageSize))>0)
			{
				nPageNumbers++;
			}
			return nPageNumbers;
		}

		public void setStatusBar()
		{
			try {
				if(this.statusBar.Panels.Count >3) {
					this.statusBar.Panels[2].Text=CMWGlobals.GetMsg("status_views_pageSize") + ": " + this.view.CommonSettings.PageSize;
				}

				if(this.statusBar.Panels.Count >4) {
					this.statusBar.Panels[3].Text=CMWGlobals.GetMsg("status_views_totalCount") + ": " + this.rowCount;
				}

				if(this.statusBar.Panels.Count > 5) {
					this.statusBar.Panels[4].Text=CMWGlobals.GetMsg("status_views_page") + " "+ this.currentPageNumber + " " + CMWGlobals.GetMsg("status_views_of") + " " + this.pageCount;
				}
			} catch (System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}



		private void frmEventViewForm_Load(object sender, System.EventArgs e)
		{
			try {
				this.tbrPrevious.Enabled=false;
				this.cboSortOrder.Text = this.view.CommonSettings.DataSorting;

				// enable/disable search according to CheckBox state
				chkEnableSearch_CheckedChanged(sender, e);
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			} finally {
				this.bFormLoading = false;
			}
		}

		public void refreshData()
		{
			try {
				this.Cursor=Cursors.WaitCursor;

				//check which of the node in the tree called the refreshData method
				// get the clickedNode from the treeView
				TreeNode node = this.clickedNode;
				frmMainForm mainClass=(frmMainForm)this.MdiParent;

				mainClass.handleViewNode(node);
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			} finally {
				this.Cursor=Cursors.Default;
				this.statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_main_panel1");
			}

		}

		private void setColWidth(string dbName, DataGridTextBoxColumn style)
		{
			string key = "Views-" + view.Title + "-" + dbName;

			//check if this combination of view title and column name exists in the Preferences hashtable(in the case of exisiting column name)
			if(CMWGlobals.Preferences.ContainsKey(key)) {
				CUserPrefs pr = (CUserPrefs) CMWGlobals.Preferences[key];

				style.Width = int.Parse((pr.DBValue).ToString());

				//this is required for message column display
				if(style.Width == -1 && dbName.Equals("Message")) {
					style.Width = 350;
				}
			} else {
				//this is required for message column display
				if(dbName.Equals("Message")) {
					style.Width = 350;
				} else {
					style.Width = -1;
				}
			}
		}

		public void addColumnStyles()
		{
			try {
				DataGridTextBoxColumn style;

				// remove existing columns
				this.dtgView1.TableStyles["SystemEvents"].GridColumnStyles.Clear();

				foreach(DataColumn dc in dt.Columns) {
					switch(dc.Caption)
					{
						case "ReceivedAt":
						case "DeviceReportedTime":
							CViewDataGridDateTimeColumn styleFromDateTime = new CViewDataGridDateTimeColumn();
							styleFromDateTime.MappingName=dc.Caption;
							styleFromDateTime.HeaderText=this.getDisplayName(dc.Caption);
							this.setColWidth(dc.Caption,styleFromDateTime);
							dtgView1.TableStyles["SystemEvents"].GridColumnStyles.Add(styleFromDateTime);
							continue;
						case "Facility":
						case "NTSeverity":
						case "Priority":
							CViewDataGridCodedColumns codedCols = new CViewDataGridCodedColumns(dc.Caption);
							codedCols.MappingName = dc.Caption;
							codedCols.HeaderText = this.getDisplayName(dc.Caption);
							this.setColWidth(dc.Caption, codedCols);
							dtgView1.TableStyles["SystemEvents"].GridColumnStyles.Add(codedCols);
							break;
						case "Message":
							style=new DataGridTextBoxColumn();
							style.MappingName=dc.Caption;
							if(this.getDisplayName(dc.Caption)!=null) {
								style.HeaderText=this.getDisplayName(dc.Caption);
							} else {
								style.HeaderText=dc.Caption;
							}
							this.setColWidth(dc.Caption,style);
							dtgView1.TableStyles["SystemEvents"].GridColumnStyles.Add(style);
							continue;
						default:
							style=new DataGridTextBoxColumn();
							style.MappingName=dc.Caption;
							if(this.getDisplayName(dc.Caption)!=null) {
								style.HeaderText=this.getDisplayName(dc.Caption);
							} else {
								style.HeaderText=dc.Caption;
							}
							setColWidth(dc.Caption,style);
							dtgView1.TableStyles["SystemEvents"].GridColumnStyles.Add(style);
							continue;
					}
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void setColumnWidths()
		{
			string name = "";
			int width = -1;
			foreach(DataGridTextBoxColumn gridTextCol in dtgView1.TableStyles["SystemEvents"].GridColumnStyles) {
				name = gridTextCol.MappingName;
				width = gridTextCol.Width;
				CUserPrefs prefEntry;
				CUserPrefs newPrefEntry;

				string key = "Views-" + this.view.Title + "-" + name;

				// Entry with that key already exists in Preferences hashtable
				if(CMWGlobals.Preferences.ContainsKey(key)) {
					prefEntry=(CUserPrefs)CMWGlobals.Preferences[key];
					prefEntry.DBValue=width;
					// this sets entry's value to not db-stored
					prefEntry.IsDirty=true;

				} else {
					// adds new entry to Hashtable
					newPrefEntry=new CUserPrefs();
					newPrefEntry.IsNew=true;
					newPrefEntry.Key=key;
					newPrefEntry.DBValue=width;
					CMWGlobals.Preferences.Add(newPrefEntry.Key,newPrefEntry);
				}
			}
		}

		public string getDisplayName(string columnName)
		{
			foreach(CViewColumnMapping evm in this.view.CommonSettings.ViewColumnMapping.GetValueList()) {
				if(evm.DBName.Equals(columnName)) {
					return evm.DisplayName;
				}
			}
			return null;
		}

		public void updateView(CDatabaseField fld)
		{
			try {
				this.currentPageNumber=1;
				if(fld.Equals(this.CDatabaseField)) {
					return;
				}
				this.CDatabaseField=fld;
				this.fillList(this.CDatabaseField.GroupLevel,this.currentPageNumber);
				this.setStatusBar();
				// reset status bar port 1 which was set to filling while cdatabasefield tree node are being expanded
				statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_main_panel1");
				this.dtgView1.CaptionText=this.view.Title +  " :: " + this.CDatabaseField.DisplayName+ ((this.CDatabaseField.Filter.Equals(""))?" :: ( No Filter )": " :: " + CDatabaseField.Filter);
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void fillList(int groupLevel,int pageNumber)
		{
			try {
				SortedList sl=(SortedList)fieldCollection[groupLevel];
				CViewPageInfo viewPage=(CViewPageInfo)sl[pageNumber];

				dtgView1.Enabled=true;

				if(viewPage==null) {
					this.dt.Clear();
					this.dtgView1.DataSource=this.dt.DefaultView;
					this.dtgView1.Enabled = false;
					this.currentPageNumber=0;
					return;
				}

				string query=viewPage.Query;

				this.dtgView1.DataSource=null;
				dt = null;
				GC.Collect();

				this.dt=new DataTable("SystemEvents");
				adp.SelectCommand.CommandText=query;
				adp.SelectCommand.CommandTimeout=0;
				this.adp.Fill(this.dt);

				this.addColumnStyles();

				dtgView1.DataSource=dt.DefaultView;
				if (rowCount == 0)
				{
					tbrNext.Enabled = false;
					DialogResult result= MessageBox.Show("With the current time filter, no records are returned. Do you want to remove the time filter and try again","Event View",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(result==DialogResult.Yes)
					{
						this.view.CommonSettings.ApplyTimeFilter = false;
						this.refreshData();
					}
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}


		#region [Select queries]
		private int getNextIdValue(string query)
		{
			string connString = CMWGlobals.ConnectionString;
			int count = 0;
			object val = null;

			this.cn = new OdbcConnection(connString);
			OdbcCommand comm = new OdbcCommand();
			comm.CommandType = CommandType.Text;
			comm.CommandTimeout=0;
			comm.CommandText = query;
			comm.Connection = this.cn;
			OdbcDataReader dr = null;
			try
			{
				// Open Connection

				this.cn.Open();
				if(CMWGlobals.Provider!="MYSQL")
				{
					val = comm.ExecuteScalar();
					if(val.GetType()!=typeof(DBNull))
					{
						count = (int) val;
					}
				}
				else
				{
					dr = comm.ExecuteReader();
					while(dr.Read())
					{
						count=dr.GetInt32(dr.GetOrdinal("ID"));
					}
				}
			}
			catch (System.Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				if(this.cn.State == ConnectionState.Open)
				{
					this.cn.Close();
				}
				if(dr!=null)
				{
					dr.Close();
					dr=null;
				}
			}
			return count;
		}

		private int getCount(string query)
		{

			string connString = CMWGlobals.ConnectionString;
			int count = 0;
			object val = null;

			this.cn = new OdbcConnection(connString);
			OdbcCommand comm = new OdbcCommand();
			comm.CommandType = CommandType.Text;
			comm.CommandTimeout=0;
			comm.CommandText = query;
			comm.Connection = this.cn;
			try
			{
				// Open Connection

				this.cn.Open();
				val = comm.ExecuteScalar();

				if(val != null && val.GetType()!=typeof(DBNull))
				{
					count = int.Parse(val.ToString());
				}
			}
			catch (System.Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				if(this.cn.State == ConnectionState.Open)
				{
					this.cn.Close();
				}
			}
			return count;
		}

		#endregion


		#region [eventhandling code]
		private void dtgView1_DoubleClick(object sender, EventArgs e)
		{
			try {
				if(this.dtgView1.CurrentRowIndex != -1) {
					if(this.dtgView1.IsSelected(this.dtgView1.CurrentRowIndex)) {
						this.openEvent();
					} else {
						return;
					}
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		public void openEvent()
		{
			try {
				frmEventRowViewForm openForm=new frmEventRowViewForm();
				openForm.dataView=(DataView)this.dtgView1.DataSource;

				if((openForm.dataView!=null) && dt.Rows.Count!=0) {
					openForm.Records=dt.Rows.Count;
					openForm.Position=this.BindingContext[openForm.dataView].Position;
					openForm.MdiParent=this.MdiParent;
					openForm.Show();
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		public bool generateReport()
		{
			string[] entryCellClass= new string[2];
			int i = 0;
			entryCellClass[0]="ReportEntryCell1";
			entryCellClass[1]="ReportEntryCell2";

			string template;
			try {
				template = readTemplate();
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
				return false;
			}

			int recordNum=0;
			ArrayList selectedRows=new ArrayList();
			string filePath="";

			foreach(DataRowView dr in dt.DefaultView) {
				if(this.dtgView1.IsSelected(recordNum)) {
					selectedRows.Add(dr.Row);
				}
				recordNum++;
			}
			// check whether some records have been selected
			if(selectedRows.Count!=0) {
				try {
					SaveFileDialog fileDialog=new SaveFileDialog();
					fileDialog.Title=CMWGlobals.GetMsg("msg_EventViewCreateFile");
					fileDialog.OverwritePrompt=true;
					fileDialog.CheckPathExists=true;
					fileDialog.Filter="HTML Files (*.html)|*.html";
					string fileName="";
					// this will prevent the exception to be thrown if the user clicks cancel
					if(fileDialog.ShowDialog()==DialogResult.OK && fileDialog.CheckPathExists) {
						filePath=fileDialog.FileName;
						int indexOfSlash=filePath.LastIndexOf("\\");
						fileName=filePath.Substring(indexOfSlash+1);
					} else {
						return false;
					}
					// only go on if a file has been selected
					if(filePath!="") {
						template=template.Replace("<%TITLE%>",System.Net.WebUtility.HtmlEncode(fileName));

						// apply style sheet
						string style=this.applyStyle();
						template=template.Replace("<%STYLESHEET%>",style);

						// apply java scripts
						string jScripts=this.applyJavaScript();
						template=template.Replace("<%JAVASCRIPT%>",jScripts);

						// apply report header
						template=template.Replace("<%REPORTHEADER%>",applyReportHeader(fileName));

						FileStream fs= new FileStream(filePath,FileMode.Create,FileAccess.Write);
						StreamWriter write= new StreamWriter(fs);
						string reportContent="";
						int a=0;
						//write each selected record into a string
						foreach(object dr in selectedRows) {
							a++;
							statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_eventview_rowsave") + a.ToString();
							object[] dataRow =((DataRow)dr).ItemArray;
							reportContent=reportContent + "<tr Class=\""+ entryCellClass[i] + "\">";
							foreach(object data in dataRow) {
								reportContent=reportContent + "<td align=\"left\">" + System.Net.WebUtility.HtmlEncode(data.ToString()) + "</td>";
							}
							reportContent=reportContent + "</tr>";
							if(i==0) {
								i=1;
							}  else {
								i=0;
							}
						}
						reportContent=reportContent + "</table>";

						template=template.Replace("<%REPORTCONTENT%>",reportContent);
						write.WriteLine(template);
						write.Flush();
						write.Close();
						write=null;
						fs.Close();
						fs=null;

						//display message box and update status bar
						MessageBox.Show(CMWGlobals.GetMsg("msg_EventsViewFileCreated"),CMWGlobals.GetMsg("cap_EventsView"));
						statusBar.Panels[1].Text=CMWGlobals.GetMsg("msg_EventsViewFileCreated");
						System.Diagnostics.Process.Start(filePath);
					}
				} catch(System.Exception ex) {
					CStaticHelpers.HandleException(ex, true);
				}
			} else {
				MessageBox.Show(CMWGlobals.GetMsg("msg_SelectEventsToCreateFile"),CMWGlobals.GetMsg("cap_EventsView"));
				statusBar.Panels[1].Text=CMWGlobals.GetMsg("msg_SelectEventsToCreateFile");
				return false;
			}
			return true;
		}

		public bool save()
		{
			int recordNum=0;
			ArrayList selectedRows=new ArrayList();
			string filePath="";

			foreach(DataRowView dr in dt.DefaultView) {
				if(this.dtgView1.IsSelected(recordNum)) {
					selectedRows.Add(dr.Row);
				}
				recordNum++;
			}
			// check whether some records have been selected
			if(selectedRows.Count!=0) {
				try {
					SaveFileDialog fileDialog=new SaveFileDialog();
					fileDialog.Title=CMWGlobals.GetMsg("msg_EventViewCreateFile");
					fileDialog.OverwritePrompt=true;
					fileDialog.CheckPathExists=true;
					fileDialog.Filter="Comma Seperated Values (*.csv)|*.csv";
					// this will prevent the exception to be thrown if the user clicks cancel
					if(fileDialog.ShowDialog()==DialogResult.OK && fileDialog.CheckPathExists) {
						filePath=fileDialog.FileName;
					} else {
						return false;
					}
					// only go on if a file has been selected
					if(filePath!="") {
						StreamWriter sw= new StreamWriter(filePath,false,System.Text.Encoding.Unicode);
						string csvRow="";
						foreach(DataColumn dc in dt.Columns) {
							csvRow=csvRow + dc.Caption + ", ";
						}
						int len=csvRow.Length;
						csvRow=csvRow.Substring(0,len-2);
						sw.WriteLine(csvRow);
						sw.Flush();
						int i=0;
						foreach(object dr in selectedRows) {
							i++;
							statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_eventview_rowsave") + i.ToString();
							object[] dataRow =((DataRow)dr).ItemArray;
							csvRow="";
							foreach(object data in dataRow) {
								// A value holding the separator, a quote or a line break is quoted.
								string value=data.ToString();
								if(value.IndexOfAny(new char[] {',', '"', '\r', '\n'}) != -1)
									value="\"" + value.Replace("\"", "\"\"") + "\"";
								csvRow=csvRow + value + ", ";
							}
							len=csvRow.Length;
							csvRow=csvRow.Substring(0,len-2);
							sw.WriteLine(csvRow);
						}
						sw.Flush();
						sw.Close();

						//display message box and update status bar
						MessageBox.Show(CMWGlobals.GetMsg("msg_EventsViewFileCreated"),CMWGlobals.GetMsg("cap_EventsView"));
						statusBar.Panels[1].Text=CMWGlobals.GetMsg("msg_EventsViewFileCreated");
					}
				} catch(System.Exception ex) {
					CStaticHelpers.HandleException(ex, true);
				}
			} else {
				MessageBox.Show(CMWGlobals.GetMsg("msg_SelectEventsToCreateFile"),CMWGlobals.GetMsg("cap_EventsView"));
				statusBar.Panels[1].Text=CMWGlobals.GetMsg("msg_SelectEventsToCreateFile");
				return false;
			}
			return true;
		}

		private void tbrEventsView_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(e.Button.Tag.ToString()) {
				case "Save As":
					{
						this.save();
						return;
					}
				case "Row View":
					{
						this.openEvent();
						return;
					}
				case "Select All":
					{
						this.selectAll();
						return;
					}
				case "Close":
					{
						this.Close();
						return;
					}
				case "Refresh":
					{
						this.refreshData();
						return;
					}
				case "Next":
					{
						this.showNext();
						return;
					}
				case "Previous":
					{
						this.showPrevious();
						return;
					}
				case "Edit":
					{
						this.editView();
						return;
					}
				case "Auto Refresh":
					{
						this.openfrmToolAutoRefreshForm();
						return;
					}
				case "GenerateReport":
					{
						this.generateReport();
						return;
					}
			}


		}

		private void openfrmToolAutoRefreshForm()
		{
			frmToolAutoRefreshForm autoRefresh=new frmToolAutoRefreshForm();
			autoRefresh.RefreshInterval=this.refreshInterval;
			autoRefresh.AutoRefreshOn=this.autoRefreshValue;
			DialogResult result= autoRefresh.ShowDialog();
			if(result==DialogResult.OK) {
				if(autoRefresh.AutoRefreshOn) {
					this.refreshInterval=autoRefresh.RefreshInterval;
					this.autoRefreshValue=true;
					this.timer1.Interval= autoRefresh.RefreshInterval*1000;
					this.timer1.Enabled=true;
				} else {
					this.autoRefreshValue=false;
					this.timer1.Enabled=false;
					this.refreshData();
				}
			}
		}

		private void editView()
		{
			bool editMdiChildExists=false;
			foreach(Form mdiChild in this.MdiParent.MdiChildren) {

				if(mdiChild.GetType()==typeof(frmViewManagerForm)) {
					frmViewManagerForm viewManager=(frmViewManagerForm)mdiChild;
					viewManager.EventsNode=this.clickedNode.Parent;
					DialogResult result=viewManager.editView(this.view);
					if(result!=DialogResult.Cancel) {
						this.refreshData();
					}
					editMdiChildExists=true;
					break;
				}
			}
			if(!editMdiChildExists) {
				frmViewManagerForm viewManager=new frmViewManagerForm();
				viewManager.EventsNode=this.clickedNode.Parent;
				DialogResult result=viewManager.editView(this.view);
				if(result!=DialogResult.Cancel) {
					this.refreshData();
				}
			}
		}

		private void showNext()
		{
			try {
				this.tbrPrevious.Enabled=true;
				if(this.currentPageNumber==this.pageCount-1) {
					this.tbrNext.Enabled=false;
				}
				this.setColumnWidths();
				this.currentPageNumber++;
				this.Cursor=Cursors.WaitCursor;
				if(this.pages.Count<this.pageCount) {
					if(this.currentPageNumber % 5==2) {
						string where=view.CommonSettings.getWhereClause();
						string whereFromTree=this.getWhereClauseFromTree(this.myDatabaseFieldNode);
						string query;
						//combine the two where clause
						where=where.Trim();
						if(where.Length!=0) {
							where=where + " and " + whereFromTree;
						} else {
							where=where + whereFromTree;
						}
						int indexOfAnd;

						//get rid of and at the end of the where clause
						if(where.Trim().EndsWith("and")) {
							indexOfAnd=where.LastIndexOf("and");
							where=where.Substring(0,indexOfAnd);
						}
						query=this.getQuery(where);
						int numOfPages=this.getNumOfPages();
						// get the query to be executed and call fillPages collection
						if(!this.pages.ContainsKey(this.currentPageNumber)) {
							this.fillPagesCollection(this.currentPageNumber,this.currentPageNumber+numOfPages-1,query);
						}
					}
				}
				this.fillList(this.currentPageNumber);
				this.setStatusBar();
			}  catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			} finally {
				this.Cursor=Cursors.Default;
			}
		}

		private void showPrevious()
		{
			try {
				this.tbrNext.Enabled=true;
				if(this.currentPageNumber==2) {
					this.tbrPrevious.Enabled=false;
				}
				this.setColumnWidths();
				this.currentPageNumber--;
				this.Cursor=Cursors.WaitCursor;
				this.fillList(this.currentPageNumber);
				this.setStatusBar();
			}  catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			} finally {
				this.Cursor=Cursors.Default;
			}
		}

		private void dtgView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try {
				if(e.Button==MouseButtons.Right) {
					this.ctxEvent.Show(dtgView1,new Point(e.X,e.Y));
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		public void selectAll()
		{
			try {
				for(int i=0; i<dt.Rows.Count; i++) {
					dtgView1.Select(i);
				}
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void mnuSvAs_Click(object sender, System.EventArgs e)
		{
			this.save();
		}

		private void mnuEV_Click(object sender, System.EventArgs e)
		{
			this.openEvent();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.selectAll();
		}
		#endregion

		private void frmEventViewForm_Enter(object sender, System.EventArgs e)
		{
			this.WindowState=FormWindowState.Maximized;
			statusBar.Panels[0].Text=CMWGlobals.GetMsg("status_evm");
		}

		private void frmEventViewForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.setColumnWidths();

			if(this.clickedNode.TreeView != null) {
				this.clickedNode.TreeView.SuspendLayout();
			}

			this.Cursor=Cursors.WaitCursor;

			this.statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_closingView");

			this.clickedNode.Nodes.Clear();

			this.Cursor=Cursors.Default;

			this.statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_main_panel1");
			if(this.clickedNode.TreeView != null) {
				this.clickedNode.TreeView.ResumeLayout();
			}
			GC.Collect();
		}

		private string getRidOfBrackets(string stringWithBracket)
		{
			int indexOfBracket = stringWithBracket.IndexOf("(");
			string result=stringWithBracket.Substring(0,indexOfBracket);
			return result;
		}

		private string addQuotesOrHashes(string fieldType,string fieldValue)
		{
			if(fieldType.Equals("string")) {
				fieldValue="'" + fieldValue.Replace("'", "''") + "'";
				return fieldValue;
			} else if(fieldType.Equals("DateTime")) {
				DateTime parsedUTC=CMWGlobals.LocalTimeToUTC(DateTime.Parse(fieldValue));
				fieldValue=CMWGlobals.ModifyString(parsedUTC);
				return fieldValue;

			} else {
				return fieldValue;
			}
		}


		private string getWhereClauseFromTree(TreeNode node)
		{
			string where=" ";
			if(node!=null) {
				CDatabaseField fld=(CDatabaseField)node.Tag;
				TreeNode currentNode=node;

				while(currentNode.Tag.GetType()!=typeof(CViewDetails)) {
					CDatabaseField currentField=(CDatabaseField)currentNode.Tag;
					string fieldValue= getRidOfBrackets(currentNode.Text);
					where = where + currentField.Name + " = " + this.addQuotesOrHashes(currentField.DataType, fieldValue) + " AND ";
					currentNode=currentNode.Parent;
				}
				where=where.Trim();
				if(where.EndsWith("AND")) {
					int index=where.LastIndexOf("AND");
					where=where.Remove(index,3);
				}
				where=where.Insert(0," ");
			}
			return where;
		}

		private int getSortCode(string sortOrder)
		{
			if(sortOrder.Equals("Ascending on field values")) {
				return frmEventViewForm.ASC_ON_FIELD;
			} else if(sortOrder.Equals("Descending on field values")) {
				return frmEventViewForm.DESC_ON_FIELD;
			} else if(sortOrder.Equals("Ascending on volume")) {
				return frmEventViewForm.ASC_ON_VOLUME;
			} else if(sortOrder.Equals("Descending on volume")) {
				return frmEventViewForm.DESC_ON_VOLUME;
			} else {
				return -1;
			}
		}

		private string appendOrderByClause(int sortCode,CDatabaseField field)
		{
			string orderByPart="";
			if(sortCode==frmEventViewForm.ASC_ON_FIELD) {
				orderByPart=field.Name + " ASC ";
				return orderByPart;
			}
			if(sortCode==frmEventViewForm.DESC_ON_FIELD) {
				orderByPart=field.Name + " DESC ";
				return orderByPart;
			}
			if(sortCode==frmEventViewForm.ASC_ON_VOLUME) {
				orderByPart=" TotalCount ASC ";
				return orderByPart;
			}
			if(sortCode==frmEventViewForm.DESC_ON_VOLUME) {
				orderByPart=" TotalCount DESC ";
				return orderByPart;
			}
			return orderByPart;
		}

		public void constructOtherTreeLevels(TreeNode node)
		{
			// clear collections
			this.pages.Clear();

			this.currentPageNumber=1;
			this.tbrPrevious.Enabled=false;

			string whereFromTree=getWhereClauseFromTree(node);
			string query="";
			string whereFromFilter = view.CommonSettings.getWhereClause();
			whereFromFilter=whereFromFilter.Trim();
			CDatabaseField field=(CDatabaseField)node.Tag;
			this.dtgView1.CaptionText = view.Title + " :: " + whereFromTree;

			if(!this.timer1.Enabled && field.GroupLevel!=this.view.DBFields.Count && node.Nodes.Count <= 0) {
				// no need to query if field group level is the last level, because the field is not to be displayed on the tree


				field =(CDatabaseField)this.view.DBFields[field.GroupLevel+1];
				int sortCode = getSortCode(field.SortOrder);
				string topQuery="";
				string limitQuery="";
				if(CMWGlobals.Provider=="MYSQL") {
					limitQuery=" LIMIT " + field.MaxNodes;
				} else {
					topQuery="top " + field.MaxNodes;
				}

				if(whereFromFilter.Equals("")) {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " + whereFromTree + " group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query = query + limitQuery;
				} else {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " + whereFromFilter + " and " + whereFromTree + " group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query = query + limitQuery;
				}
				string where=" where " + whereFromTree + ((whereFromFilter.Equals(""))?"":"and " + whereFromFilter);
				this.fillTreeLevels(node,query,field,where);
			}

			whereFromTree=whereFromTree + ((whereFromFilter.Equals(""))?"":"and " + whereFromFilter);
			query=this.getQuery(whereFromTree);
			// we find the rowcount from here
			string countQuery="select count(*) from systemevents " + ((whereFromTree.Equals(""))?"":" where " + whereFromTree);
			this.rowCount=this.getCount(countQuery);
			this.pageCount=this.getTotalPageNumbers(this.rowCount);
			if(this.pageCount ==1) {
				this.tbrNext.Enabled=false;
			} else {
				this.tbrNext.Enabled=true;
			}
			if (((rowCount == 0) && (this.view.CommonSettings.ApplyTimeFilter==true)))
			{
				this.tbrNext.Enabled=false;
				DialogResult result= MessageBox.Show("With the current time filter, no records are returned. Do you want to remove the time filter and try again","Event View",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result==DialogResult.Yes)
				{
					this.view.CommonSettings.ApplyTimeFilter = false;
					this.refreshData();
					return;
				}
			}
			this.fillPagesCollection(this.currentPageNumber,1,query);
			this.fillList(currentPageNumber);
			if(!this.timer1.Enabled) {
				this.setStatusBar();
			}

		}

		private void fillTreeLevels(TreeNode node, string query,CDatabaseField field,string where)
		{
			string queryForNodeCount="";
			if(CMWGlobals.Provider.Equals("MSSQL") || CMWGlobals.Provider.Equals("MYSQL")) {
				queryForNodeCount="select count(distinct " + field.Name + " ) from systemevents " + where;
			} else {
				queryForNodeCount="select count(*) from (select distinct " + field.Name + " from systemevents " +  where + " ) as t ";
			}
			int distinctCount=this.getNodeCount(queryForNodeCount);

			string connString = CMWGlobals.ConnectionString;

			OdbcConnection cn = new OdbcConnection(connString);

			OdbcCommand comm = new OdbcCommand();

			comm.CommandType = CommandType.Text;
			comm.CommandText=query;
			comm.Connection = cn;
			comm.CommandTimeout=0;


			cn.Open();

			OdbcDataReader dr = comm.ExecuteReader();

			TreeNode childNode = null;
			string display="";
			while(dr.Read()) {
				object val=dr.GetValue(dr.GetOrdinal(field.Name));

				if(val.GetType()!=typeof(System.DBNull)) {
					if(field.DataType.Equals("DateTime")) {
						DateTime v=(DateTime)val;
						v=CMWGlobals.UTCToLocalTime(v);
						display=v.ToString();
					} else {
						display= val.ToString();
					}

					long count;

					try
					{
						count = dr.GetInt32(0);
					}
					catch
					{
						count = dr.GetInt64(0);
					}

					display=display + " (" + count + ")";

					childNode = new TreeNode(display);

					childNode.Tag =field;

					childNode.ImageIndex = 8;

					childNode.SelectedImageIndex = 8;

					node.Nodes.Add(childNode);
				}
			}

			if(node.Nodes.Count < distinctCount && node.Nodes.Count > 0) {
				TreeNode seeMoreNode = new TreeNode("See More...");
				seeMoreNode.ImageIndex = 8;
				seeMoreNode.SelectedImageIndex = 8;
				seeMoreNode.ForeColor=Color.Blue;
				node.Nodes.Add(seeMoreNode);
			}

			cn.Close();

		}

		public void bringMoreDataForCDatabaseField(TreeNode node)
		{
			try {
				string query="";
				string whereFromTree=getWhereClauseFromTree(node);
				string whereFromFilter = view.CommonSettings.getWhereClause();
				whereFromFilter=whereFromFilter.Trim();

				CDatabaseField field=(CDatabaseField)node.Tag;
				field =(CDatabaseField) this.view.DBFields[field.GroupLevel+1];
				int sortCode=this.getSortCode(field.SortOrder);
				string topQuery="";
				string limitQuery="";
				if(CMWGlobals.Provider=="MYSQL") {
					limitQuery=" LIMIT " + (field.MaxNodes + node.Nodes.Count-1);
				} else {
					topQuery="top " + (field.MaxNodes + node.Nodes.Count-1);
				}

				if(whereFromFilter.Equals("")) {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " + whereFromTree + " group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query=query + limitQuery;
				} else {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " + whereFromFilter + " and " + whereFromTree + " group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query=query + limitQuery;
				}
				string where=" where " + whereFromTree + ((whereFromFilter.Equals(""))?"":"and " + whereFromFilter);
				node.Nodes.Clear();
				this.fillTreeLevels(node,query,field,where);
				node.ImageIndex=8;
				node.SelectedImageIndex=8;
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		public void bringMoreDataForView(TreeNode node)
		{
			try {
				string query="";
				CDatabaseField field =(CDatabaseField)this.view.DBFields[1];
				int sortCode=this.getSortCode(field.SortOrder);
				string whereFromFilter = view.CommonSettings.getWhereClause();
				whereFromFilter=whereFromFilter.Trim();

				string topQuery="";
				string limitQuery="";
				if(CMWGlobals.Provider=="MYSQL") {
					limitQuery=" LIMIT " + (field.MaxNodes + node.Nodes.Count-1);
				} else {
					topQuery="top " + (field.MaxNodes + node.Nodes.Count-1);
				}

				if(whereFromFilter.Equals("")) {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query=query + limitQuery;
				} else {
					query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " +  whereFromFilter  + " group by " + field.Name + " order by ";
					query = query + appendOrderByClause(sortCode,field);
					query=query + limitQuery;
				}
				string where=whereFromFilter.Trim().Equals("")?"":" where " + whereFromFilter;
				node.Nodes.Clear();
				this.fillTreeLevels(node,query,field,where);
				node.ImageIndex=8;
				node.SelectedImageIndex=8;
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private int getNodeCount(string query)
		{
			int val = 0;
			OdbcConnection cn = null;
			try
			{
				//Build Str Connection from Connection Driver String and Custom Connection
				string connString = CMWGlobals.ConnectionString;
				//Create new Connection Object and feed it Connection String
				cn = new OdbcConnection(connString);

				// Setup Command Object
				OdbcCommand comm = new OdbcCommand();
				comm.CommandType = CommandType.Text;
				comm.CommandText = query;
				comm.CommandTimeout=0;//no timeout. Large reads may last several minutes
				cn.Open();
				comm.Connection = cn;

				// Execute Query and Return Record
				object result = comm.ExecuteScalar();
				if(result != null && result.GetType()!=typeof(DBNull))
				{
					val = int.Parse(result.ToString());
				}
			}
			catch (System.Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				if(cn != null && cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return val;

		}

		public void InitFieldSearch()
		{
			// store old value
			string curValue =  cbFieldSearch.Text;

			// clear items
			cbFieldSearch.Items.Clear();

			// add default text
			cbFieldSearch.Items.Add(">> Select a Field <<");

			// select first item
			cbFieldSearch.SelectedIndex = 0;

			// get all fields and add them to cbFieldSearch
			foreach(CViewColumnMapping mapping in view.CommonSettings.ViewColumnMapping.Values)
				cbFieldSearch.Items.Add(mapping.DBName);

			// if there was an old value, re-enter it into the field again
			if(curValue != "")
				cbFieldSearch.Text = curValue;
		}

		public void constructFirstTreeLevel(TreeNode node)
		{
			try {
				// refresh form again
				System.Windows.Forms.Application.DoEvents();

			
				// clear panel variable
				this.myDatabaseFieldNode=null;
				this.dtgView1.CaptionText=this.view.Title;
				// clear collections
				this.pages.Clear();

				this.currentPageNumber=1;
				this.tbrPrevious.Enabled=false;
				string query="";
				CDatabaseField field =(CDatabaseField)this.view.DBFields[1];
				int sortCode=this.getSortCode(field.SortOrder);
				string whereFromFilter = view.CommonSettings.getWhereClause();
				whereFromFilter=whereFromFilter.Trim();

				if(chkEnableSearch.Checked == true && cbFieldSearch.SelectedIndex != 0) {
					if(whereFromFilter.Length == 0)
						whereFromFilter = "1=1";
					if(CStaticHelpers.IsNumeric(txtSearchFor.Text))
						whereFromFilter = whereFromFilter + " AND " + cbFieldSearch.Text + " = " + txtSearchFor.Text;
					else
						whereFromFilter = whereFromFilter + " AND " + cbFieldSearch.Text + " LIKE '%" + txtSearchFor.Text.Replace("'", "''") + "%'";
				}
			

				if (!this.timer1.Enabled&&node.Nodes.Count <= 0) {
					string topQuery="";
					string limitQuery="";
					if(CMWGlobals.Provider=="MYSQL") {
						limitQuery=" LIMIT " + field.MaxNodes;
					} else {
						topQuery="top " + field.MaxNodes;
					}

					if(whereFromFilter.Equals("")) {
						query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents group by " + field.Name + " order by ";
						query = query + appendOrderByClause(sortCode,field);
						query=query + limitQuery;
					} else {
						query= "select " + topQuery + " count(*) as TotalCount, " + field.Name + " from systemevents where " + whereFromFilter + " group by " + field.Name + " order by ";
						query = query + appendOrderByClause(sortCode,field);
						query=query + limitQuery;
					}
					string where=whereFromFilter.Trim().Equals("")?"":" where " + whereFromFilter;
					this.fillTreeLevels(node,query,field,where);
				}
				query=this.getQuery(whereFromFilter);
				// we find the rowcount from here
				string countQuery="select count(*) from systemevents " + ((whereFromFilter.Equals(""))?"":" where " + whereFromFilter);
				System.Windows.Forms.Application.DoEvents();
				this.rowCount=this.getCount(countQuery);
				System.Windows.Forms.Application.DoEvents();
				this.pageCount=this.getTotalPageNumbers(this.rowCount);
				System.Windows.Forms.Application.DoEvents();
				if(this.pageCount ==1) {
					this.tbrNext.Enabled=false;
				} else {
					this.tbrNext.Enabled=true;
				}
				if ((rowCount == 0)&&(this.view.CommonSettings.ApplyTimeFilter==true))
				{
					this.tbrNext.Enabled=false;
					DialogResult result= MessageBox.Show("With the current time filter, no records are returned. Do you want to remove the time filter and try again","Event View",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(result==DialogResult.Yes)
					{
						this.view.CommonSettings.ApplyTimeFilter = false;
						this.refreshData();
						return;
					}
				}
				System.Windows.Forms.Application.DoEvents();
				this.fillPagesCollection(this.currentPageNumber,1,query);
				this.fillList(currentPageNumber);
				System.Windows.Forms.Application.DoEvents();
				if(!this.timer1.Enabled) {
					this.setStatusBar();
				}
				
				if (this.Text.IndexOf("-") == -1)
				{
					this.Text = this.Text + " - " + view.Title;
					lblView.Text = lblView.Text + " - " + view.Title;
				}
				System.Windows.Forms.Application.DoEvents();

				this.InitFieldSearch();
			}  catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private void autoRefresh()
		{
			if(!this.isTopCDatabaseField) {
				this.setColumnWidths();
				this.constructOtherTreeLevels(this.myDatabaseFieldNode);
			} else {
				this.setColumnWidths();
				this.constructFirstTreeLevel(null);
			}


		}



		private string getQuery(string whereClause)
		{
			//get the select clause
			string selClause=view.CommonSettings.getSelectClause();
			string query=selClause + " from systemevents " + ((whereClause.Trim().Equals(""))?"":" where " + whereClause);
			if(CMWGlobals.Provider=="MYSQL") {
				query=query + " LIMIT " + this.view.CommonSettings.PageSize;
			}
			return query;
		}

		private void viewData(string whereClause,int numOfPages)
		{
			string query =this.getQuery(whereClause);
			int rowCount=this.getCount(query);
			this.pageCount=this.getTotalPageNumbers(rowCount);
			this.fillPagesCollection(this.currentPageNumber,numOfPages,query);
		}

		private int getIdValue()
		{
			if(this.pages.Count==0)
				return 0;
			CViewPageInfo vpi=(CViewPageInfo)this.pages[this.pages.Count];
			return vpi.LastIdValue;
		}

		private string getIdClause(string query,int idValue)
		{
			string idClause="";
			if(this.view.CommonSettings.DataSorting.Equals("Ascending")) {
				if(query.IndexOf("where")==-1) {
					idClause=" where id > " + idValue;
				} else {
					idClause=" and id > " + idValue;
				}
			} else {
				if(query.IndexOf("where")==-1) {
					idClause=" where id < " + idValue;
				} else {
					idClause=" and id < " + idValue;
				}
			}
			return idClause;
		}

		private string getMaxMinIdQuery(string query,int idValue, int pageNo)
		{
			// extracting the where clause from the orginal query
			int index=query.IndexOf("where");
			int len=0;
			if(CMWGlobals.Provider=="MYSQL") {
				len=query.LastIndexOf("LIMIT ")-(index+5);
			} else {
				len=query.Length-(index+5);
			}

			string where="";
			if(index!=-1) {
				where=query.Substring(index+5,len);
			}

			string topQuery="";
			string limitQuery="";
			if(CMWGlobals.Provider=="MYSQL") {
				limitQuery=" LIMIT " + this.view.CommonSettings.PageSize;
			} else {
				topQuery="top " + this.view.CommonSettings.PageSize;
			}
			// if its first page, get the min id or the max id depending upon where the where clause is used
			if(pageNo==1) {
				if(this.view.CommonSettings.DataSorting.Equals("Ascending")) {
					if(CMWGlobals.Provider=="MYSQL") {
						return "SELECT id from systemevents " + ((where.Equals(""))?"":" where " + where) + " order by id  ASC " + limitQuery;
					} else {
						return "SELECT Max(id) FROM (select " + topQuery + " id from systemevents " + ((where.Equals(""))?"":" where " + where) + " order by id  ASC) AS t1 " + limitQuery;
					}
				} else {
					if(CMWGlobals.Provider=="MYSQL") {
						return "SELECT id from systemevents " + ((where.Equals(""))?"":" where " + where) + " order by id DESC " + limitQuery;
					} else {
						return "SELECT Min(id) FROM (select " + topQuery + " id from systemevents " + ((where.Equals(""))?"":" where " + where) + " order by id  DESC) AS t1 " + limitQuery;
					}
				}
			}
			// get the max or min id
			if(this.view.CommonSettings.DataSorting.Equals("Ascending")) {
				if(CMWGlobals.Provider=="MYSQL") {
					return "SELECT id FROM systemevents where id > " + idValue + ((where.Equals(""))?"":" and " + where) + " order by id ASC "  + limitQuery;
				} else {
					return "SELECT Max(id) FROM (select " + topQuery + "  id from systemevents where id > " + idValue + ((where.Equals(""))?"":" and " + where) + " order by id ASC) AS t1 " + limitQuery;
				}
			} else {
				if(CMWGlobals.Provider=="MYSQL") {
					return "SELECT id FROM systemevents where id < " + idValue + ((where.Equals(""))?"":" and " + where) + " order by id DESC "  + limitQuery;
				} else {
					return "SELECT Min(id) FROM (select " + topQuery + "  id from systemevents where id < " + idValue + ((where.Equals(""))?"":" and " + where) + " order by id  DESC) AS t1 " + limitQuery;
				}
			}
		}

		private void fillPagesCollection(int startingPage,int numOfPages,string query)
		{
			int idValue=0;
			CViewPageInfo vpi =null;
			string newQ;
			int limitIndex=0;
			for(int pNo=startingPage; pNo<=numOfPages; pNo++) {
				newQ=query;
				// this is required when we have to fill the second page
				if(startingPage!=1) {
					idValue=this.getIdValue();
					if(CMWGlobals.Provider=="MYSQL") {
						limitIndex=newQ.LastIndexOf("LIMIT ");
						if(limitIndex==-1) {
							limitIndex=0;
						}
					} else {
						limitIndex=newQ.Length;
					}
					newQ=newQ.Insert(limitIndex,this.getIdClause(query,idValue) + " ");
					if(CMWGlobals.Provider=="MYSQL") {
						limitIndex=newQ.LastIndexOf("LIMIT ");
						if(limitIndex==-1) {
							limitIndex=0;
						}
					} else {
						limitIndex=newQ.Length;
					}
					if(this.view.CommonSettings.DataSorting.Equals("Ascending")) {
						newQ=newQ.Insert(limitIndex , " order by id asc ");
					} else {
						newQ=newQ.Insert(limitIndex , " order by id desc ");
					}
				} else {
					if(CMWGlobals.Provider=="MYSQL") {
						limitIndex=newQ.LastIndexOf("LIMIT ");
					} else {
						limitIndex=newQ.Length;
					}
					if(this.view.CommonSettings.DataSorting.Equals("Ascending")) {
						newQ=newQ.Insert(limitIndex, " order by id asc ");
					} else {
						newQ=newQ.Insert(limitIndex, " order by id desc ");
					}
				}
				vpi=new CViewPageInfo(pNo,newQ);
				// this query will find the idValue required for next page
				newQ=this.getMaxMinIdQuery(query,idValue,(pNo));
				idValue=getNextIdValue(newQ);
				vpi.LastIdValue=idValue;
				if(!this.pages.ContainsKey(vpi.PageNumber)) {
					this.pages.Add(vpi.PageNumber,vpi);
				}
			}
		}

		private void fillList(int pageNumber)
		{
			try {
				CViewPageInfo viewPage=(CViewPageInfo)this.pages[pageNumber];

				dtgView1.Enabled=true;

				if(viewPage==null) {
					this.dt.Clear();
					this.dtgView1.DataSource=this.dt.DefaultView;
					this.dtgView1.Enabled = false;
					return;
				}

				string query=viewPage.Query;

				this.dtgView1.DataSource=null;
				dt = null;
				GC.Collect();

				this.dt=new DataTable("SystemEvents");
				adp.SelectCommand.CommandText=query;
				adp.SelectCommand.CommandTimeout=0;
				this.adp.Fill(this.dt);

				this.addColumnStyles();
				this.dtgView1.DataSource=this.dt.DefaultView;
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			}
		}

		private int getNumOfPages()
		{
			if(this.pageCount-(this.currentPageNumber-1) >=5) {
				return 5;
			}
			return this.pageCount-(this.currentPageNumber-1);

		}

		private string extractWhereClause(string query)
		{
			int index;
			index=query.IndexOf("where");

			if(index!=-1) {
				return query.Substring(index);
			}

			return "";
		}
		#endregion


		#region [eventhandling code]

		private void cboSortOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.bFormLoading == true)
				return;
			view.CommonSettings.DataSorting = cboSortOrder.Text;
			refreshData();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try {
				this.Cursor=Cursors.WaitCursor;
				statusBar.Panels[1].Text=CMWGlobals.GetMsg("msg_autoRefresh");
				autoRefresh();
			} catch(System.Exception ex) {
				CStaticHelpers.HandleException(ex, true);
			} finally {
				this.Cursor=Cursors.Default;
				statusBar.Panels[1].Text=CMWGlobals.GetMsg("status_main_panel1");
			}
		}


		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// function to read the template file
		private string readTemplate()
		{
			string templateFileName="";
			string templateValues="";
			FileStream fs=null;
			StreamReader sr=null;

			templateFileName = CMWGlobals.CurrentDirectory + @"\Templates\default.html";

			try {
				// Read in the Template File
				fs = new FileStream(templateFileName, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
				templateValues=sr.ReadToEnd();

			} catch (System.Exception ex) {
				throw ex;
			} finally {
				if(sr!=null) {
					sr.Close();
					sr=null;
				}
				if(fs!=null) {
					fs.Close();
					fs=null;
				}
			}
			return templateValues;
		}

		//function to apply stylesheet
		private string applyStyle()
		{
			string templateStylePath="";
			string styleString="";
			string temp="";
			templateStylePath= CMWGlobals.CurrentDirectory + @"\Templates\default.css";
			try {
				FileStream fs = new FileStream(templateStylePath, FileMode.Open, FileAccess.Read);
				StreamReader sr = new StreamReader(fs);
				temp=sr.ReadToEnd();
				styleString=styleString + "<STYLE TYPE=\"text/css\">";
				styleString=styleString + temp;
				styleString=styleString + "</STYLE>";
				return styleString;
			} catch (System.Exception ex) {
				return "ERROR Reading Stylesheet: " + ex.ToString();

			}
		}

		// function to apply JavaScript
		private string applyJavaScript()
		{
			string temp="";
			temp = temp + "<SCRIPT LANGUAGE=\"JavaScript\">";
			temp = temp + "function outliner() {}";
			temp = temp + "function CollapseAll() {}";
			temp = temp + "function ExpandAll(){}";
			temp = temp + "</SCRIPT>";
			return temp;
		}

		// function to apply report header
		private string applyReportHeader(string fileName)
		{
			string reportHeader="";
			reportHeader = reportHeader + "<table Class=\"ReportHeader1\" width=\"100%\">";
			reportHeader = reportHeader + "<tr>";
			reportHeader = reportHeader + "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
			reportHeader = reportHeader + "<td width=\"100%\" nowrap align=\"center\">";
			reportHeader = reportHeader + System.Net.WebUtility.HtmlEncode(fileName);
			reportHeader = reportHeader + "</td>";
			reportHeader = reportHeader + "<td rowspan=\"4\" nowrap align=\"right\">";
			reportHeader = reportHeader + "<a href=\"http://www.vendor.example\"><img src=\"images/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			reportHeader = reportHeader + "</td>";
			reportHeader = reportHeader + "</tr>\r\n";

			// check whether where clause has been applied on the report
			if(dtgView1.CaptionText.IndexOf("::")!=-1) {
				int i=dtgView1.CaptionText.IndexOf("::");
				string whereClause=dtgView1.CaptionText.Substring(i+2);
				reportHeader = reportHeader + "<tr>";
				reportHeader = reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Where Clause</td>";
				reportHeader=reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell2\"> " + System.Net.WebUtility.HtmlEncode(whereClause) + "</td> ";
				reportHeader = reportHeader + "</tr>";
			}
			reportHeader = reportHeader + "</table>";
			string colName;
			int colWidth=200;
			reportHeader = reportHeader + "<table Class=\"ReportHeader2\" width=\"100%\">";
			reportHeader = reportHeader + "<tr>";
			foreach(DataColumn dc in this.dt.Columns) {
				colName=dc.Caption;
				if(colName.Equals("id")) {
					colWidth=60;
				} else	if(colName.Equals("SystemID")) {
					colWidth=60;
				} else	if(colName.Equals("ReceivedAt")) {
					colWidth=100;
				} else	if(colName.Equals("DeviceReportedTime")) {
					colWidth=100;
				} else	if(colName.Equals("Facility")) {
					colWidth=40;
				} else	if(colName.Equals("Priority")) {
					colWidth=40;
				} else	if(colName.Equals("FromHost")) {
					colWidth=100;
				} else	if(colName.Equals("Message")) {
					colWidth=250;
				} else	if(colName.Equals("NTSeverity")) {
					colWidth=40;
				} else	if(colName.Equals("Importance")) {
					colWidth=100;
				} else	if(colName.Equals("EventSource")) {
					colWidth=80;
				} else	if(colName.Equals("eventUser")) {
					colWidth=120;
				} else	if(colName.Equals("EventCategory")) {
					colWidth=100;
				} else	if(colName.Equals("EventID")) {
					colWidth=40;
				} else	if(colName.Equals("EventBinaryData")) {
					colWidth=100;
				} else	if(colName.Equals("MaxAvailable")) {
					colWidth=60;
				} else	if(colName.Equals("CurrUsage")) {
					colWidth=60;
				} else	if(colName.Equals("MinUsage")) {
					colWidth=60;
				} else	if(colName.Equals("MaxUsage")) {
					colWidth=60;
				} else	if(colName.Equals("InfoUnitID")) {
					colWidth=40;
				} else	if(colName.Equals("SysLogTag")) {
					colWidth=100;
				} else	if(colName.Equals("EventLogType")) {
					colWidth=60;
				} else	if(colName.Equals("GenericFileName")) {
					colWidth=100;
				} else	if(colName.Equals("Checksum")) {
					colWidth=100;
				} else	if(colName.Equals("CustomerID")) {
					colWidth=60;
				} else {
					colWidth=200;
				}
				reportHeader = reportHeader + "<td width=\"" + colWidth + "\" nowrap align=\"center\">" + System.Net.WebUtility.HtmlEncode(colName) + "</td>";
			}
			reportHeader = reportHeader + "</tr>\r\n";
			return reportHeader;
		}
		#endregion

		private void frmEventViewForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F5) {
				this.refreshData();
			}
		}

		private void chkEnableSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkEnableSearch.Checked == true) {
				// enable search UI controls
				lblSearchField.Enabled = true;
				cbFieldSearch.Enabled = true;

				lblSearchFor.Enabled = true;
				txtSearchFor.Enabled = true;
				cmdSearch.Enabled = true;
			} else {
				// disable search UI controls
				lblSearchField.Enabled = false;
				cbFieldSearch.Enabled = false;

				lblSearchFor.Enabled = false;
				txtSearchFor.Enabled = false;
				cmdSearch.Enabled = false;
			}
		}

		private void cmdSearch_Click(object sender, System.EventArgs e)
		{
			// dont allow "empty" or "invalid" searches
			if(cbFieldSearch.SelectedIndex == 0 || txtSearchFor.Text == "")
				return;

			// everything OK, let's refresh
			refreshData();
		}
	}
}
