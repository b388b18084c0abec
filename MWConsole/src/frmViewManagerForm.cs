using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.ServiceProcess;
using System.Drawing;
using System.Resources;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for frmViewManager.
	/// </summary>
	public class frmViewManagerForm : Form
	{
		private TreeNode eventsNode;

		private StatusBar	statusBar;
        private ImageList imlView;
		private ToolBar tbrView;
		private ToolBarButton tbbNew;
		private Label lblViewListTitle;
        private ToolBarButton tbbDelete;
		private ToolBarButton sep3;
		private ListView lvwViews;
		private ColumnHeader hdrNo;
		private ColumnHeader hdrTitle;
		private ColumnHeader hdrDesc;
		private ToolBarButton tbbOpen;
		private ToolBarButton tbbRefresh;
		private ContextMenu ctxView;
		private MenuItem ctxmnuNew;
		private MenuItem ctxmnuEdit;
		private MenuItem ctxmnuDelete;
		private MenuItem ctxmnuRefresh;
		private ToolBarButton tbrClose;
		private ToolBarButton tbrEdit;
		private MenuItem mnuOpen;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView tvw;
		private MenuItem mnuSep1;
		private ToolBarButton sep1;
		private ToolBarButton toolBarButton1;
		private Label label1;
		private ToolBarButton tbrDeleteAll;
        private Button cmdClose;
        private ToolTip toolTip1;
        private HelpProvider helpProvider1;
        private ImageList ILToolbar;
        private TreeNode foundNode;

		public frmViewManagerForm()
		{
			InitializeComponent();
			// Panels[0] and Panels[1] are written later, so the shared status bar needs at least
			// two panels.
			statusBar = CMWGlobals.StatusBar;
		}

		public TreeNode EventsNode  
		{
			get  { return this.eventsNode; }
			set { this.eventsNode = value; }
		}

		public StatusBar StatusBar 
		{
			get { return this.statusBar; }
			set { this.statusBar = value; }
		}

		public TreeView TreeSource 
		{
			get { return this.tvw; }
			set { this.tvw = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmViewManagerForm));
            this.lblViewListTitle = new System.Windows.Forms.Label();
            this.tbrView = new System.Windows.Forms.ToolBar();
            this.sep1 = new System.Windows.Forms.ToolBarButton();
            this.tbbNew = new System.Windows.Forms.ToolBarButton();
            this.tbbOpen = new System.Windows.Forms.ToolBarButton();
            this.tbrEdit = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tbbRefresh = new System.Windows.Forms.ToolBarButton();
            this.tbbDelete = new System.Windows.Forms.ToolBarButton();
            this.tbrDeleteAll = new System.Windows.Forms.ToolBarButton();
            this.sep3 = new System.Windows.Forms.ToolBarButton();
            this.tbrClose = new System.Windows.Forms.ToolBarButton();
            this.ILToolbar = new System.Windows.Forms.ImageList(this.components);
            this.imlView = new System.Windows.Forms.ImageList(this.components);
            this.lvwViews = new System.Windows.Forms.ListView();
            this.hdrNo = new System.Windows.Forms.ColumnHeader();
            this.hdrTitle = new System.Windows.Forms.ColumnHeader();
            this.hdrDesc = new System.Windows.Forms.ColumnHeader();
            this.ctxView = new System.Windows.Forms.ContextMenu();
            this.mnuOpen = new System.Windows.Forms.MenuItem();
            this.ctxmnuNew = new System.Windows.Forms.MenuItem();
            this.ctxmnuEdit = new System.Windows.Forms.MenuItem();
            this.ctxmnuDelete = new System.Windows.Forms.MenuItem();
            this.mnuSep1 = new System.Windows.Forms.MenuItem();
            this.ctxmnuRefresh = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // lblViewListTitle
            // 
            this.lblViewListTitle.AccessibleDescription = resources.GetString("lblViewListTitle.AccessibleDescription");
            this.lblViewListTitle.AccessibleName = resources.GetString("lblViewListTitle.AccessibleName");
            this.lblViewListTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblViewListTitle.Anchor")));
            this.lblViewListTitle.AutoSize = ((bool)(resources.GetObject("lblViewListTitle.AutoSize")));
            this.lblViewListTitle.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.lblViewListTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblViewListTitle.Dock")));
            this.lblViewListTitle.Enabled = ((bool)(resources.GetObject("lblViewListTitle.Enabled")));
            this.lblViewListTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblViewListTitle.Font = ((System.Drawing.Font)(resources.GetObject("lblViewListTitle.Font")));
            this.lblViewListTitle.ForeColor = System.Drawing.Color.Black;
            this.helpProvider1.SetHelpKeyword(this.lblViewListTitle, resources.GetString("lblViewListTitle.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblViewListTitle, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblViewListTitle.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblViewListTitle, resources.GetString("lblViewListTitle.HelpString"));
            this.lblViewListTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblViewListTitle.Image")));
            this.lblViewListTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblViewListTitle.ImageAlign")));
            this.lblViewListTitle.ImageIndex = ((int)(resources.GetObject("lblViewListTitle.ImageIndex")));
            this.lblViewListTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblViewListTitle.ImeMode")));
            this.lblViewListTitle.Location = ((System.Drawing.Point)(resources.GetObject("lblViewListTitle.Location")));
            this.lblViewListTitle.Name = "lblViewListTitle";
            this.lblViewListTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblViewListTitle.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.lblViewListTitle, ((bool)(resources.GetObject("lblViewListTitle.ShowHelp"))));
            this.lblViewListTitle.Size = ((System.Drawing.Size)(resources.GetObject("lblViewListTitle.Size")));
            this.lblViewListTitle.TabIndex = ((int)(resources.GetObject("lblViewListTitle.TabIndex")));
            this.lblViewListTitle.Text = resources.GetString("lblViewListTitle.Text");
            this.lblViewListTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblViewListTitle.TextAlign")));
            this.toolTip1.SetToolTip(this.lblViewListTitle, resources.GetString("lblViewListTitle.ToolTip"));
            this.lblViewListTitle.Visible = ((bool)(resources.GetObject("lblViewListTitle.Visible")));
            // 
            // tbrView
            // 
            this.tbrView.AccessibleDescription = resources.GetString("tbrView.AccessibleDescription");
            this.tbrView.AccessibleName = resources.GetString("tbrView.AccessibleName");
            this.tbrView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbrView.Anchor")));
            this.tbrView.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("tbrView.Appearance")));
            this.tbrView.AutoSize = ((bool)(resources.GetObject("tbrView.AutoSize")));
            this.tbrView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbrView.BackgroundImage")));
            this.tbrView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.sep1,
            this.tbbNew,
            this.tbbOpen,
            this.tbrEdit,
            this.toolBarButton1,
            this.tbbRefresh,
            this.tbbDelete,
            this.tbrDeleteAll,
            this.sep3,
            this.tbrClose});
            this.tbrView.ButtonSize = ((System.Drawing.Size)(resources.GetObject("tbrView.ButtonSize")));
            this.tbrView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbrView.Dock")));
            this.tbrView.DropDownArrows = ((bool)(resources.GetObject("tbrView.DropDownArrows")));
            this.tbrView.Enabled = ((bool)(resources.GetObject("tbrView.Enabled")));
            this.tbrView.Font = ((System.Drawing.Font)(resources.GetObject("tbrView.Font")));
            this.helpProvider1.SetHelpKeyword(this.tbrView, resources.GetString("tbrView.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.tbrView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tbrView.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.tbrView, resources.GetString("tbrView.HelpString"));
            this.tbrView.ImageList = this.ILToolbar;
            this.tbrView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbrView.ImeMode")));
            this.tbrView.Location = ((System.Drawing.Point)(resources.GetObject("tbrView.Location")));
            this.tbrView.Name = "tbrView";
            this.tbrView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbrView.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.tbrView, ((bool)(resources.GetObject("tbrView.ShowHelp"))));
            this.tbrView.ShowToolTips = ((bool)(resources.GetObject("tbrView.ShowToolTips")));
            this.tbrView.Size = ((System.Drawing.Size)(resources.GetObject("tbrView.Size")));
            this.tbrView.TabIndex = ((int)(resources.GetObject("tbrView.TabIndex")));
            this.tbrView.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("tbrView.TextAlign")));
            this.toolTip1.SetToolTip(this.tbrView, resources.GetString("tbrView.ToolTip"));
            this.tbrView.Visible = ((bool)(resources.GetObject("tbrView.Visible")));
            this.tbrView.Wrappable = ((bool)(resources.GetObject("tbrView.Wrappable")));
            this.tbrView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrView_ButtonClick);
            // 
            // sep1
            // 
            this.sep1.Enabled = ((bool)(resources.GetObject("sep1.Enabled")));
            this.sep1.ImageIndex = ((int)(resources.GetObject("sep1.ImageIndex")));
            this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sep1.Text = resources.GetString("sep1.Text");
            this.sep1.ToolTipText = resources.GetString("sep1.ToolTipText");
            this.sep1.Visible = ((bool)(resources.GetObject("sep1.Visible")));
            // 
            // tbbNew
            // 
            this.tbbNew.Enabled = ((bool)(resources.GetObject("tbbNew.Enabled")));
            this.tbbNew.ImageIndex = ((int)(resources.GetObject("tbbNew.ImageIndex")));
            this.tbbNew.Tag = "New";
            this.tbbNew.Text = resources.GetString("tbbNew.Text");
            this.tbbNew.ToolTipText = resources.GetString("tbbNew.ToolTipText");
            this.tbbNew.Visible = ((bool)(resources.GetObject("tbbNew.Visible")));
            // 
            // tbbOpen
            // 
            this.tbbOpen.Enabled = ((bool)(resources.GetObject("tbbOpen.Enabled")));
            this.tbbOpen.ImageIndex = ((int)(resources.GetObject("tbbOpen.ImageIndex")));
            this.tbbOpen.Tag = "Open";
            this.tbbOpen.Text = resources.GetString("tbbOpen.Text");
            this.tbbOpen.ToolTipText = resources.GetString("tbbOpen.ToolTipText");
            this.tbbOpen.Visible = ((bool)(resources.GetObject("tbbOpen.Visible")));
            // 
            // tbrEdit
            // 
            this.tbrEdit.Enabled = ((bool)(resources.GetObject("tbrEdit.Enabled")));
            this.tbrEdit.ImageIndex = ((int)(resources.GetObject("tbrEdit.ImageIndex")));
            this.tbrEdit.Tag = "Edit";
            this.tbrEdit.Text = resources.GetString("tbrEdit.Text");
            this.tbrEdit.ToolTipText = resources.GetString("tbrEdit.ToolTipText");
            this.tbrEdit.Visible = ((bool)(resources.GetObject("tbrEdit.Visible")));
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Enabled = ((bool)(resources.GetObject("toolBarButton1.Enabled")));
            this.toolBarButton1.ImageIndex = ((int)(resources.GetObject("toolBarButton1.ImageIndex")));
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton1.Text = resources.GetString("toolBarButton1.Text");
            this.toolBarButton1.ToolTipText = resources.GetString("toolBarButton1.ToolTipText");
            this.toolBarButton1.Visible = ((bool)(resources.GetObject("toolBarButton1.Visible")));
            // 
            // tbbRefresh
            // 
            this.tbbRefresh.Enabled = ((bool)(resources.GetObject("tbbRefresh.Enabled")));
            this.tbbRefresh.ImageIndex = ((int)(resources.GetObject("tbbRefresh.ImageIndex")));
            this.tbbRefresh.Tag = "Refresh";
            this.tbbRefresh.Text = resources.GetString("tbbRefresh.Text");
            this.tbbRefresh.ToolTipText = resources.GetString("tbbRefresh.ToolTipText");
            this.tbbRefresh.Visible = ((bool)(resources.GetObject("tbbRefresh.Visible")));
            // 
            // tbbDelete
            // 
            this.tbbDelete.Enabled = ((bool)(resources.GetObject("tbbDelete.Enabled")));
            this.tbbDelete.ImageIndex = ((int)(resources.GetObject("tbbDelete.ImageIndex")));
            this.tbbDelete.Tag = "Delete";
            this.tbbDelete.Text = resources.GetString("tbbDelete.Text");
            this.tbbDelete.ToolTipText = resources.GetString("tbbDelete.ToolTipText");
            this.tbbDelete.Visible = ((bool)(resources.GetObject("tbbDelete.Visible")));
            // 
            // tbrDeleteAll
            // 
            this.tbrDeleteAll.Enabled = ((bool)(resources.GetObject("tbrDeleteAll.Enabled")));
            this.tbrDeleteAll.ImageIndex = ((int)(resources.GetObject("tbrDeleteAll.ImageIndex")));
            this.tbrDeleteAll.Tag = "Delete All";
            this.tbrDeleteAll.Text = resources.GetString("tbrDeleteAll.Text");
            this.tbrDeleteAll.ToolTipText = resources.GetString("tbrDeleteAll.ToolTipText");
            this.tbrDeleteAll.Visible = ((bool)(resources.GetObject("tbrDeleteAll.Visible")));
            // 
            // sep3
            // 
            this.sep3.Enabled = ((bool)(resources.GetObject("sep3.Enabled")));
            this.sep3.ImageIndex = ((int)(resources.GetObject("sep3.ImageIndex")));
            this.sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sep3.Text = resources.GetString("sep3.Text");
            this.sep3.ToolTipText = resources.GetString("sep3.ToolTipText");
            this.sep3.Visible = ((bool)(resources.GetObject("sep3.Visible")));
            // 
            // tbrClose
            // 
            this.tbrClose.Enabled = ((bool)(resources.GetObject("tbrClose.Enabled")));
            this.tbrClose.ImageIndex = ((int)(resources.GetObject("tbrClose.ImageIndex")));
            this.tbrClose.Tag = "Close";
            this.tbrClose.Text = resources.GetString("tbrClose.Text");
            this.tbrClose.ToolTipText = resources.GetString("tbrClose.ToolTipText");
            this.tbrClose.Visible = ((bool)(resources.GetObject("tbrClose.Visible")));
            // 
            // ILToolbar
            // 
            this.ILToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ILToolbar.ImageSize = ((System.Drawing.Size)(resources.GetObject("ILToolbar.ImageSize")));
            this.ILToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILToolbar.ImageStream")));
            this.ILToolbar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imlView
            // 
            this.imlView.ImageSize = ((System.Drawing.Size)(resources.GetObject("imlView.ImageSize")));
            this.imlView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlView.ImageStream")));
            this.imlView.TransparentColor = System.Drawing.Color.Empty;
            // 
            // lvwViews
            // 
            this.lvwViews.AccessibleDescription = resources.GetString("lvwViews.AccessibleDescription");
            this.lvwViews.AccessibleName = resources.GetString("lvwViews.AccessibleName");
            this.lvwViews.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lvwViews.Alignment")));
            this.lvwViews.AllowColumnReorder = true;
            this.lvwViews.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lvwViews.Anchor")));
            this.lvwViews.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvwViews.BackgroundImage")));
            this.lvwViews.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hdrNo,
            this.hdrTitle,
            this.hdrDesc});
            this.lvwViews.ContextMenu = this.ctxView;
            this.lvwViews.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lvwViews.Dock")));
            this.lvwViews.Enabled = ((bool)(resources.GetObject("lvwViews.Enabled")));
            this.lvwViews.Font = ((System.Drawing.Font)(resources.GetObject("lvwViews.Font")));
            this.lvwViews.FullRowSelect = true;
            this.lvwViews.GridLines = true;
            this.lvwViews.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.helpProvider1.SetHelpKeyword(this.lvwViews, resources.GetString("lvwViews.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lvwViews, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lvwViews.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lvwViews, resources.GetString("lvwViews.HelpString"));
            this.lvwViews.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lvwViews.ImeMode")));
            this.lvwViews.LabelWrap = ((bool)(resources.GetObject("lvwViews.LabelWrap")));
            this.lvwViews.Location = ((System.Drawing.Point)(resources.GetObject("lvwViews.Location")));
            this.lvwViews.Name = "lvwViews";
            this.lvwViews.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lvwViews.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.lvwViews, ((bool)(resources.GetObject("lvwViews.ShowHelp"))));
            this.lvwViews.Size = ((System.Drawing.Size)(resources.GetObject("lvwViews.Size")));
            this.lvwViews.TabIndex = ((int)(resources.GetObject("lvwViews.TabIndex")));
            this.lvwViews.Text = resources.GetString("lvwViews.Text");
            this.toolTip1.SetToolTip(this.lvwViews, resources.GetString("lvwViews.ToolTip"));
            this.lvwViews.View = System.Windows.Forms.View.Details;
            this.lvwViews.Visible = ((bool)(resources.GetObject("lvwViews.Visible")));
            this.lvwViews.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwViews_KeyDown);
            this.lvwViews.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwViews_MouseDown);
            this.lvwViews.DoubleClick += new System.EventHandler(this.lvwViews_DoubleClick);
            // 
            // hdrNo
            // 
            this.hdrNo.Text = resources.GetString("hdrNo.Text");
            this.hdrNo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrNo.TextAlign")));
            this.hdrNo.Width = ((int)(resources.GetObject("hdrNo.Width")));
            // 
            // hdrTitle
            // 
            this.hdrTitle.Text = resources.GetString("hdrTitle.Text");
            this.hdrTitle.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrTitle.TextAlign")));
            this.hdrTitle.Width = ((int)(resources.GetObject("hdrTitle.Width")));
            // 
            // hdrDesc
            // 
            this.hdrDesc.Text = resources.GetString("hdrDesc.Text");
            this.hdrDesc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrDesc.TextAlign")));
            this.hdrDesc.Width = ((int)(resources.GetObject("hdrDesc.Width")));
            // 
            // ctxView
            // 
            this.ctxView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOpen,
            this.ctxmnuNew,
            this.ctxmnuEdit,
            this.ctxmnuDelete,
            this.mnuSep1,
            this.ctxmnuRefresh});
            this.ctxView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ctxView.RightToLeft")));
            this.ctxView.Popup += new System.EventHandler(this.ctxView_Popup);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Enabled = ((bool)(resources.GetObject("mnuOpen.Enabled")));
            this.mnuOpen.Index = 0;
            this.mnuOpen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOpen.Shortcut")));
            this.mnuOpen.ShowShortcut = ((bool)(resources.GetObject("mnuOpen.ShowShortcut")));
            this.mnuOpen.Text = resources.GetString("mnuOpen.Text");
            this.mnuOpen.Visible = ((bool)(resources.GetObject("mnuOpen.Visible")));
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // ctxmnuNew
            // 
            this.ctxmnuNew.Enabled = ((bool)(resources.GetObject("ctxmnuNew.Enabled")));
            this.ctxmnuNew.Index = 1;
            this.ctxmnuNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("ctxmnuNew.Shortcut")));
            this.ctxmnuNew.ShowShortcut = ((bool)(resources.GetObject("ctxmnuNew.ShowShortcut")));
            this.ctxmnuNew.Text = resources.GetString("ctxmnuNew.Text");
            this.ctxmnuNew.Visible = ((bool)(resources.GetObject("ctxmnuNew.Visible")));
            this.ctxmnuNew.Click += new System.EventHandler(this.ctxmnuNew_Click);
            // 
            // ctxmnuEdit
            // 
            this.ctxmnuEdit.Enabled = ((bool)(resources.GetObject("ctxmnuEdit.Enabled")));
            this.ctxmnuEdit.Index = 2;
            this.ctxmnuEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("ctxmnuEdit.Shortcut")));
            this.ctxmnuEdit.ShowShortcut = ((bool)(resources.GetObject("ctxmnuEdit.ShowShortcut")));
            this.ctxmnuEdit.Text = resources.GetString("ctxmnuEdit.Text");
            this.ctxmnuEdit.Visible = ((bool)(resources.GetObject("ctxmnuEdit.Visible")));
            this.ctxmnuEdit.Click += new System.EventHandler(this.ctxmnuEdit_Click);
            // 
            // ctxmnuDelete
            // 
            this.ctxmnuDelete.Enabled = ((bool)(resources.GetObject("ctxmnuDelete.Enabled")));
            this.ctxmnuDelete.Index = 3;
            this.ctxmnuDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("ctxmnuDelete.Shortcut")));
            this.ctxmnuDelete.ShowShortcut = ((bool)(resources.GetObject("ctxmnuDelete.ShowShortcut")));
            this.ctxmnuDelete.Text = resources.GetString("ctxmnuDelete.Text");
            this.ctxmnuDelete.Visible = ((bool)(resources.GetObject("ctxmnuDelete.Visible")));
            this.ctxmnuDelete.Click += new System.EventHandler(this.ctxmnuDelete_Click);
            // 
            // mnuSep1
            // 
            this.mnuSep1.Enabled = ((bool)(resources.GetObject("mnuSep1.Enabled")));
            this.mnuSep1.Index = 4;
            this.mnuSep1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSep1.Shortcut")));
            this.mnuSep1.ShowShortcut = ((bool)(resources.GetObject("mnuSep1.ShowShortcut")));
            this.mnuSep1.Text = resources.GetString("mnuSep1.Text");
            this.mnuSep1.Visible = ((bool)(resources.GetObject("mnuSep1.Visible")));
            // 
            // ctxmnuRefresh
            // 
            this.ctxmnuRefresh.Enabled = ((bool)(resources.GetObject("ctxmnuRefresh.Enabled")));
            this.ctxmnuRefresh.Index = 5;
            this.ctxmnuRefresh.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("ctxmnuRefresh.Shortcut")));
            this.ctxmnuRefresh.ShowShortcut = ((bool)(resources.GetObject("ctxmnuRefresh.ShowShortcut")));
            this.ctxmnuRefresh.Text = resources.GetString("ctxmnuRefresh.Text");
            this.ctxmnuRefresh.Visible = ((bool)(resources.GetObject("ctxmnuRefresh.Visible")));
            this.ctxmnuRefresh.Click += new System.EventHandler(this.ctxmnuRefresh_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // cmdClose
            // 
            this.cmdClose.AccessibleDescription = resources.GetString("cmdClose.AccessibleDescription");
            this.cmdClose.AccessibleName = resources.GetString("cmdClose.AccessibleName");
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmdClose.Anchor")));
            this.cmdClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdClose.BackgroundImage")));
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmdClose.Dock")));
            this.cmdClose.Enabled = ((bool)(resources.GetObject("cmdClose.Enabled")));
            this.cmdClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cmdClose.FlatStyle")));
            this.cmdClose.Font = ((System.Drawing.Font)(resources.GetObject("cmdClose.Font")));
            this.helpProvider1.SetHelpKeyword(this.cmdClose, resources.GetString("cmdClose.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cmdClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmdClose.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cmdClose, resources.GetString("cmdClose.HelpString"));
            this.cmdClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdClose.Image")));
            this.cmdClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdClose.ImageAlign")));
            this.cmdClose.ImageIndex = ((int)(resources.GetObject("cmdClose.ImageIndex")));
            this.cmdClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmdClose.ImeMode")));
            this.cmdClose.Location = ((System.Drawing.Point)(resources.GetObject("cmdClose.Location")));
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmdClose.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.cmdClose, ((bool)(resources.GetObject("cmdClose.ShowHelp"))));
            this.cmdClose.Size = ((System.Drawing.Size)(resources.GetObject("cmdClose.Size")));
            this.cmdClose.TabIndex = ((int)(resources.GetObject("cmdClose.TabIndex")));
            this.cmdClose.Text = resources.GetString("cmdClose.Text");
            this.cmdClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cmdClose.TextAlign")));
            this.toolTip1.SetToolTip(this.cmdClose, resources.GetString("cmdClose.ToolTip"));
            this.cmdClose.Visible = ((bool)(resources.GetObject("cmdClose.Visible")));
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
            // 
            // frmViewManagerForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.cmdClose;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvwViews);
            this.Controls.Add(this.tbrView);
            this.Controls.Add(this.lblViewListTitle);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.KeyPreview = true;
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmViewManagerForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmViewMng_Closing);
            this.Load += new System.EventHandler(this.frmViewMng_Load);
            this.Enter += new System.EventHandler(this.frmViewMng_Enter);
            this.ResumeLayout(false);

		}
		#endregion

		private void frmViewMng_Load(object sender, System.EventArgs e)
		{
			try 
			{
				FillView();
				System.Diagnostics.Debug.Assert(tvw != null, "Null TreeView reference.");
				// This runs after FillView. foundNode is checked only by Debug.Assert, which is
				// compiled out of release builds.
				GetNode(tvw.TopNode.Nodes[0], "Events View");
				System.Diagnostics.Debug.Assert(foundNode != null,"foundNode null!!!");
				tvw.ExpandAll();
				this.statusBar.Panels[1].Text = CMWGlobals.GetMsg("status_frmFilter_ready");
			} 
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		/// <summary>
		/// User was asked for confirmation before being refreshed
		/// if forms are open. If he agrees, all open forms will be 
		/// closed.
		/// </summary>
		private bool closeAllViews() 
		{
			DialogResult res = MessageBox.Show(
				CMWGlobals.GetMsg("msg_ViewMngr_refresh"), 
				CMWGlobals.GetMsg("cap_ViewMngr"),
				MessageBoxButtons.YesNoCancel, 
				MessageBoxIcon.Question);

			if(res == DialogResult.Yes) 
			{
				try 
				{
					// MdiChildren hands back an array, so closing forms inside the loop does not
					// change what is being iterated. The type test is an exact match, so forms
					// derived from frmEventViewForm are left open.
					Form [] frmChildren = MdiParent.MdiChildren;
					foreach (Form frm in frmChildren)
					{
						if (frm.GetType() == typeof(frmEventViewForm))
						{
							frm.Close();
						}
					}
				} 
				catch (Exception ex) 
				{
                    CStaticHelpers.HandleException(ex, true);
				}
				// True is returned even when closing a window threw, so the reload still goes
				// ahead. No or Cancel returns false, and the list is left as it is.
				return true;
			}
			else
			{
				// if user answered no, return false and 
				// don't refresh view manager.
				return false;
			}
		}

		/// <summary>
		/// Calls fill view. onyl after closing all the open
		/// forms.
		/// </summary>
		public void refresh() 
		{
			// If the user declines to close open windows, the list is not reloaded.
			if( ! closeAllViews())
			{
				return;
			}
			// FillView creates new CViewDetails objects, while open windows are matched by
			// reference to their ViewSource. Windows are therefore closed first; otherwise they
			// would stay bound to objects that no row or node carries.
			FillView();
		}

		/// <summary>
		/// Fills ListView and TreeView containing views in 
		/// the Event Viewer folder.
		/// </summary>
		public void FillView() 
		{
			try 
			{
				System.IO.DirectoryInfo dir = new DirectoryInfo(CMWGlobals.ViewsFolder);
				FileInfo[] files = dir.GetFiles("*.xml");

				ListViewItem item;
				int i = 1;
				lvwViews.BeginUpdate();
				lvwViews.Items.Clear();

				CViewDetails vd;
				foreach(FileInfo file in files) 
				{
					vd = new CViewDetails();
					// The shared settings file is skipped whatever its case. It is not a view and
					// gets no number, so numbering runs 1..n over the listed views only.
					if(! file.Name.ToLower().Equals("commonset.xml"))
					{
						try
						{
							vd.read(file.FullName);
						}
						catch (Exception readEx)
						{
							CStaticHelpers.HandleException(readEx, true);
							continue;
						}

						item = new ListViewItem();
						item.Text = i.ToString();
						item.SubItems.Add(vd.Title);
						item.SubItems.Add(vd.Description);
						item.Tag = vd;
						lvwViews.Items.Add(item);
						i++;
					}
				}
				lvwViews.EndUpdate();

				// The tree is rebuilt from the finished list, so tree order follows list order and
				// each node's Tag is the same object as its row's Tag. eventsNode must be assigned
				// before this runs.
				eventsNode.Nodes.Clear();
				TreeNode node;
				foreach(ListViewItem it in lvwViews.Items) 
				{
					node = new TreeNode();
					node.Text = it.SubItems[1].Text;
					node.ImageIndex = 1;
					node.SelectedImageIndex =1;
					node.Tag = it.Tag;
					eventsNode.Nodes.Add(node);
				}
				dir = null;
			} 
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		/// <summary>
		/// Deletes all selected rows in the ListView
		/// </summary>
		public void DeleteSelected() 
		{
			try 
			{
				if (lvwViews.SelectedItems.Count == 0)
				{
					return;
				}
				
				if(MessageBox.Show(
					CMWGlobals.GetMsg("msg_ViewMngr"), 
					CMWGlobals.GetMsg("cap_ViewMngr"),
					MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question) == DialogResult.Yes) 
				{

					CViewDetails vd;
					foreach (ListViewItem selItem in lvwViews.SelectedItems) {
						vd = (CViewDetails)selItem.Tag;
						// Each window is closed before its definition file is deleted. One
						// confirmation covers the whole selection, so deleteView is told not to
						// ask again.
						closeSelectedViews(vd);
						deleteView(vd, false);
					}
				} 
				else
				{
					return;
				}
			}
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		public void newView() 
		{
			try 
			{
				CViewCommonSettings cs = null;

				frmViewDefinitionForm frm = new frmViewDefinitionForm();
				frm.SaveView += new SaveViewEventHandler(On_SaveView);

				CViewDetails newView = new CViewDetails();
				
				cs = new CViewCommonSettings(CMWGlobals.CommonSettings);
				newView.CommonSettings = cs;
				frm.View = newView;
				frm.IsNew = true;
				frm.ShowDialog();

				frm = null;

			}
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		/// <summary>
		/// Deletes all views present in the view list.
		/// </summary>
		public void deleteAll() 
		{
			if (MessageBox.Show(
				CMWGlobals.GetMsg("msg_ViewMngr_deleteAll"),
				CMWGlobals.GetMsg("cap_ViewMngr"),
				MessageBoxButtons.YesNoCancel, 
				MessageBoxIcon.Question) == DialogResult.Yes) 
			{
				CViewDetails vd;
				foreach (ListViewItem selItem in lvwViews.Items) 
				{
					vd = (CViewDetails)selItem.Tag;
					// One confirmation covers every row, so deleteView is told not to ask per
					// view, and each window is closed before its file is deleted.
					closeSelectedViews(vd);
					deleteView(vd, false);
				}
			} 
		}
		
		private void tbrView_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The dispatch keys are the Tag strings set in InitializeComponent, including "Delete
			// All" with a space. A button without a matching case does nothing.
			switch(e.Button.Tag.ToString()) 
			{
				case "Delete": 
					DeleteSelected();
					break;
				case "Delete All": 
					deleteAll();
					break;
				case "Refresh": 
					refresh();
					break;
				case "New": 
					newView();
					break;
				case "Open": 
					openView();
					break;
				
				case "Edit":
					OpenViewDefinition();
					break;

				case "Close":
					Close();
					break;
				default:
					break;
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Close all selected views. Look in the MdiParent
		/// children for open views, match their views to 
		/// the one provided and cloases the form if match.
		/// </summary>
		private void closeSelectedViews(CViewDetails view) 
		{
			try 
			{
				frmEventViewForm frm;
				Form [] frmChildren = MdiParent.MdiChildren;
				foreach (Form f in frmChildren)
				{
					if (f.GetType() == typeof(frmEventViewForm))
					{
						frm = (frmEventViewForm)f;
						if (frm.ViewSource == view)
						{
							frm.Close();
							break;
						}
					}
				}
			}
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
			
		}

		/// <summary>
		/// Deletes a specified view. Looks into the view 
		/// list and view the node list. If a match is found,
		/// it will be removed from both lists and deleted from
		/// the hardrive.
		/// Displaymessage param indicates whether to display a 
		/// confirmation message before deleting.
		/// </summary>
		public void deleteView(CViewDetails view, bool displayMessage) 
		{
			try 
			{
				if(displayMessage && MessageBox.Show(
								CMWGlobals.GetMsg("msg_ViewMngr"),
								CMWGlobals.GetMsg("cap_ViewMngr"), 
								MessageBoxButtons.YesNoCancel, 
								MessageBoxIcon.Question) != DialogResult.Yes) 
				{
					return;
				}

				foreach (ListViewItem it in lvwViews.Items) 
				{
					if(it.Tag == view) 
					{
						lvwViews.Items.Remove(it);
						break;
					}
				}

				// A row and its tree node share the same CViewDetails object, so both lookups here
				// match by reference. A view object built by another FillView call will not match
				// anything.
				foreach (TreeNode nd in eventsNode.Nodes) 
				{
					if(nd.Tag == view) 
					{
						eventsNode.Nodes.Remove(nd);
						break;
					}
				}
				// The path is ViewsFolder, a backslash, FileName and ".xml"; e.g. FileName "a"
				// gives ViewsFolder\a.xml. File.Delete raises nothing when the file is already
				// gone.
				System.IO.File.Delete(CMWGlobals.ViewsFolder + "\\" + view.FileName + ".xml");
			} 
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		private void lvwViews_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{
				if (e.Button == MouseButtons.Right) 
				{
					int x = e.X;
					int y = e.Y;
					ListViewItem item = lvwViews.GetItemAt(x, y);
					if(item != null) 
					{
						// These indices follow the designer's Index values: 0 Open, 1 New, 2 Edit,
						// 3 Delete, 4 separator, 5 Refresh. Reordering the menu means updating
						// them here.
						ctxView.MenuItems[0].Visible = true;
						ctxView.MenuItems[1].Visible = true;
						ctxView.MenuItems[2].Visible = true;
						ctxView.MenuItems[3].Visible = true;
						ctxView.MenuItems[4].Visible = true;
						ctxView.MenuItems[5].Visible = true;
					} 
					else 
					{
						// A right-click on empty space leaves only New, the separator and Refresh,
						// since Open, Edit and Delete need a row.
						ctxView.MenuItems[0].Visible = false;
						ctxView.MenuItems[1].Visible = true;
						ctxView.MenuItems[2].Visible = false;
						ctxView.MenuItems[3].Visible = false;
						ctxView.MenuItems[4].Visible = true;
						ctxView.MenuItems[5].Visible = true;
					}
				}
			}
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		private void ctxmnuRefresh_Click(object sender, System.EventArgs e)
		{
			refresh();
		}

		private void ctxmnuDelete_Click(object sender, System.EventArgs e)
		{
			DeleteSelected();
		}
			
		/// <summary>
		/// Returns the selected view only if only one view 
		/// is selected only.
		/// </summary>
		private CViewDetails getViewForOpening() 
		{
			if(lvwViews.SelectedItems.Count > 1)
			{
				MessageBox.Show(
					CMWGlobals.GetMsg("msg_view_edit"), 
					CMWGlobals.GetMsg("cap_views"));
				return null;
			}
			
			// At least one row must be selected, or SelectedItems[0] throws. openView and
			// OpenViewDefinition both check for zero first.
			CViewDetails vd = (CViewDetails)lvwViews.SelectedItems[0].Tag;
			return vd;
		}
		
		private void lvwViews_DoubleClick(object sender, System.EventArgs e)
		{
			openView();
		}

		public void handleViewNode(CViewDetails view) 
		{
			try 
			{
				TreeNode node = getViewNode(view);
				bool openCloak = false;
				this.Cursor = Cursors.WaitCursor;
				this.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_view_fetch");

				// An already open window for this view is brought forward instead of opening a
				// second one. This keeps at most one window per view, which closeSelectedViews
				// relies on when it stops at the first match.
				foreach (Form frm in MdiParent.MdiChildren)
				{
					if (frm.GetType() == typeof(frmEventViewForm))
					{
						frmEventViewForm frmEventView = (frmEventViewForm)frm;
						if(frmEventView.ViewSource == view)
						{
							frm.WindowState = FormWindowState.Maximized;
							frm.Activate();
							openCloak = true;
							break;
						}
					}
				}

				if(!openCloak)
				{
					frmEventViewForm frm = new frmEventViewForm();
					// MdiParent is set before Show so the window opens inside the parent frame.
					frm.MdiParent = MdiParent;
					frm.WindowState =FormWindowState.Maximized;
					frm.bFormLoading = true;
					frm.ClickedNode = node;
					frm.ViewSource = (CViewDetails)node.Tag;
					frm.Show();
					frm.constructFirstTreeLevel(node);
				}
					

				if(node != null)
				{
					node.SelectedImageIndex = 1;
					node.ImageIndex = 1;
				}
			}
			catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		private TreeNode getViewNode(CViewDetails view) 
		{
			TreeNode node = null;
			foreach (TreeNode nd in eventsNode.Nodes) 
			{
				node = nd;
				if(nd.Tag == view) 
				{
					break;
				}
			}
			return node;
		}

		public void openView() 
		{
			// Multiple selection is rejected here with its own message, so the multi-select
			// message in getViewForOpening shows only when editing.
			if(lvwViews.SelectedItems.Count > 1) 
			{
				MessageBox.Show(
					CMWGlobals.GetMsg("msg_view_open"),
					CMWGlobals.GetMsg("cap_views"));
				return;
			}

			if (lvwViews.SelectedItems.Count == 0)
			{
				return;
			}

			try
			{
				CViewDetails view = getViewForOpening();
				if(view != null) 
				{
					handleViewNode(view);
				} 
				else 
				{
					return;
				}
				

			} catch (Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		private void ctxmnuEdit_Click(object sender, System.EventArgs e)
		{
			OpenViewDefinition();
		}

		public DialogResult editView(CViewDetails view) 
		{
			frmViewDefinitionForm frmViewDef = new frmViewDefinitionForm();
			frmViewDef.SaveView += new SaveViewEventHandler(On_SaveView);
			frmViewDef.View = view;
			frmViewDef.IsNew = false;
			
			// The dialog edits the object tagged on the row, so the SaveView update finds that row
			// and node by reference.
			DialogResult res = frmViewDef.ShowDialog();
			return res;
		}

		public void OpenViewDefinition()
		{
			try 
			{
				if (lvwViews.SelectedItems.Count == 0)
				{
					return;
				}

				CViewDetails view = getViewForOpening();
				if(view != null) 
				{
					editView(view);
				} 
				else 
				{
					return;
				}
			
			} 
			catch(Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		private void ctxmnuNew_Click(object sender, System.EventArgs e)
		{
			newView();
		}
		private void GetNode(TreeNode root, string nodeLabel)
		{
			// foundNode is reset on entry, so a recursive call that finds nothing leaves it null
			// and the caller keeps looking. Every node visited needs a non-null Tag, since its
			// text is compared.
			this.foundNode = null;
			while (root.NextNode != null) 
			{
                if(root.Tag.ToString().Equals(nodeLabel))
				{
					break;
				}
				if(root.Nodes.Count!=0)
				{
					GetNode(root.Nodes[0], nodeLabel);
					if(this.foundNode != null) 
					{
						break;
					}
				}
				root = root.NextNode; 
			}
            
			if (root.Tag.ToString().Equals(nodeLabel))
			{
				this.foundNode = root;
			}
		}

		private void mnuOpen_Click(object sender, System.EventArgs e)
		{
			openView();
		}

		private void frmViewMng_Enter(object sender, System.EventArgs e)
		{
			// Entering the form restores the maximized state and both status texts, which other
			// windows may have changed.
			this.WindowState = FormWindowState.Maximized;
			statusBar.Panels[0].Text = CMWGlobals.GetMsg("status_evm");
			statusBar.Panels[1].Text = CMWGlobals.GetMsg("status_frmFilter_ready");
		}

		// add a list item to lvwViews
		private void addToList(CViewDetails vw) 
		{
			ListViewItem itm = new ListViewItem();
			// The number is the row count plus one; e.g. with 3 rows the new one is "4". Existing
			// numbers are not recomputed.
			int i = lvwViews.Items.Count; i++;
			itm.Text = i.ToString();
			itm.SubItems.Add(vw.Title);
			itm.SubItems.Add(vw.Description);

			itm.Tag = vw;
			lvwViews.Items.Add(itm);
		}

		// add a node to the tree
		private void addToTree(CViewDetails view) 
		{
			TreeNode node = new TreeNode();
			node.Text = view.Title;
			node.Tag = view;
			node.ImageIndex = 1;
			node.SelectedImageIndex = 1;
			this.eventsNode.Nodes.Add(node);
		}

		// update lvwViews title with the title, desc from 
		// an updated view.
		private void updateList(CViewDetails view) 
		{
			foreach(ListViewItem lv in lvwViews.Items) 
			{
				if(lv.Tag == view) 
				{
					lv.SubItems[1].Text = view.Title;
					lv.SubItems[2].Text = view.Description;
					break;
				}
			}
		}

		// update tree node text with new values from an updated view
		private void updateTree(CViewDetails view) 
		{
			foreach(TreeNode node in eventsNode.Nodes) 
			{
				if(node.Tag == view) 
				{
					node.Text = view.Title;
					break;
				}
			}
		}

		private void On_SaveView(Object sender, EventArgs evt, CViewDetails view, bool isNew) 
		{
			// Rows and nodes change here only when a definition dialog raises SaveView. Edits find
			// their row and node by reference to the edited object.
			if(isNew) 
			{
				// add node to tree
				addToTree(view);
				// add item to lvwViews
				addToList(view);
			} 
			else 
			{
				// update the corresponding item in views
				updateTree(view);
				// update the corresponding item in lvwViews
				updateList(view);
			}
		}

		private void lvwViews_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) 
			{
				DeleteSelected();
			}
			
			if (e.KeyCode == Keys.F5) 
			{
				this.refresh();
			}
			
			if (e.KeyCode == Keys.Return) 
			{
				openView();
			}
		}

		private void frmViewMng_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GC.Collect();
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void ctxView_Popup(object sender, System.EventArgs e)
        {

        }
	}
}
