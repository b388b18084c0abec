using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.ServiceProcess;
using System.IO;
using System.Text;





namespace Telvizo.DalteTro.Console
{
    /// <summary>
    /// The foundation for the Console.
    /// </summary>
    /// <remarks>
    /// Every form is introduced from this parent form
    /// as an MDI child.  
    /// </remarks>
    public class frmMainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned from outside this form. Load closes it in its finally block whether or not
        /// startup succeeded, and a splash that was never assigned is skipped.
        /// </summary>
        public frmSplash myFrmSplash;

        // ToolBar variables
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// The Events View node created by populateTree; handleEventsView hands it to a new
        /// frmViewManagerForm as its EventsNode.
        /// </summary>
        private System.Windows.Forms.TreeNode eventNode;
        /// <summary>
        /// Holds the frmReportManagerForm created by handleReports or by a right-click on Reports.
        /// On_TemplateCollectionChanged and the Reports delete-all entry call into it, so it has to
        /// be assigned before the template collection first raises a change.
        /// </summary>
        private frmReportManagerForm rm;
        /// <summary>
        /// Device collection created in Load. Its DeviceListChanged event rebuilds the children of
        /// deviceNode, and every device form and device list form opened here is given this same
        /// instance as its data source.
        /// </summary>
        private CDeviceCollection dvc;
        /// <summary>
        /// Devices branch. Its children carry device keys in Tag, which are parsed back into
        /// numbers when a device form is opened, deleted or matched to the tree.
        /// </summary>
        private System.Windows.Forms.TreeNode deviceNode;
        /// <summary>
        /// Node last under the mouse, written by both MouseUp and MouseMove. The device delete,
        /// view and report context-menu handlers read it, so they act on whichever node the pointer
        /// was last over in the tree.
        /// </summary>
        private System.Windows.Forms.TreeNode node;
        /// <summary>
        /// Reports branch, rebuilt by fillReportsNode with one child per template and one
        /// grandchild per saved report.
        /// </summary>
        private System.Windows.Forms.TreeNode reportNode;
        /// <summary>
        /// Report templates shown under reportNode; created in Load and passed to the report
        /// manager and filter forms.
        /// </summary>
        private CReportsTemplateCollection myTemplateCollection;
        /// <summary>
        /// Static, so it is shared by every instance of this form. It is set whenever a report
        /// manager form is created and is tested together with rm on a right-click of Reports to
        /// decide whether a new one is needed.
        /// </summary>
        private static bool isReportNodeInitialized;
        private System.ComponentModel.IContainer components;

        ///The actual time that it took for indexes to be used
        public int actualWaitTimeforoptimizer;
        // Menu variables
        private System.Windows.Forms.StatusBarPanel pnlMessage;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem mnuLangOptions;
        private System.Windows.Forms.MenuItem mnuMngUsrs;
        private System.Windows.Forms.StatusBarPanel pnlUser;
        private System.Windows.Forms.StatusBar sbar;
        private System.Windows.Forms.MenuItem mnuTmZn;
        private System.Windows.Forms.StatusBarPanel pnlMisc;
        private System.Windows.Forms.TreeView tvwMWC;
        private System.Windows.Forms.Splitter splMWC;
        private System.Windows.Forms.ContextMenu ctxDevices;
        private System.Windows.Forms.MenuItem mnuCtxAdd;
        private System.Windows.Forms.MenuItem mnuCtxRefresh;
        private System.Windows.Forms.MenuItem mnuCtxDeleteAll;
        private System.Windows.Forms.MenuItem mnuCtxDelete;
        private System.Windows.Forms.ImageList imgLstMwc;
        private System.Windows.Forms.ToolBarButton tbBtnAllDev;
        private System.Windows.Forms.ToolBarButton tbrClose;
        private System.Windows.Forms.ToolBarButton tbrBtnConnection;
        private System.Windows.Forms.ToolBarButton tbrReports;
        private System.Windows.Forms.ToolBar tbrMWC;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MenuItem mnuClose;
        private System.Windows.Forms.MenuItem mnuConfig;
        private System.Windows.Forms.MenuItem mnuCtxReportRefresh;
        private System.Windows.Forms.MenuItem mnuCtxReportDelete;
        private System.Windows.Forms.MenuItem mnuWebSearch;
        private System.Windows.Forms.ToolBarButton tbrKnowledgeBase;
        private System.Windows.Forms.ToolBarButton tbrViews;
        private System.Windows.Forms.ToolBarButton tbrHelp;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuViewMgr;
        private System.Windows.Forms.MenuItem mnuDeviceMgr;
        private System.Windows.Forms.MenuItem mnuReportMgr;
        private System.Windows.Forms.MenuItem mnuKbMgr;
        private System.Windows.Forms.MenuItem mnuCtxViewRefresh;
        private System.Windows.Forms.MenuItem mnuCtxViewNew;
        private System.Windows.Forms.MenuItem mnuCtxViewOpen;
        private System.Windows.Forms.MenuItem mnuCtxViewEdit;
        private System.Windows.Forms.MenuItem mnuCtxViewDelete;
        private System.Windows.Forms.MenuItem mnuCtxViewDeleteAll;
        private System.Windows.Forms.MenuItem mnuCViewCommonSettings;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem mnuDeleteRecords;
        private System.Windows.Forms.MenuItem mnuJM;
        private System.Windows.Forms.MenuItem mnuICMPLookUp;
        private System.Windows.Forms.MenuItem mnuDatabaseSettings;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem mnuManual;
        private System.Windows.Forms.MenuItem mnuHomePage;
        private System.Windows.Forms.MenuItem mnuSupportForum;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.ToolBarButton tbOptions;
        private System.Windows.Forms.ContextMenu ctOptions;
        private System.Windows.Forms.MenuItem ctUsers;
        private System.Windows.Forms.MenuItem ctTimeZones;
        private System.Windows.Forms.MenuItem ctWebUrls;
        private System.Windows.Forms.MenuItem ctCommonSettings;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem mnuLicense;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem mnuNet;
        private System.Windows.Forms.MenuItem mnuDB;
        private System.Windows.Forms.MenuItem mnuNetPing;
        private System.Windows.Forms.MenuItem mnuNetTracert;
        private System.Windows.Forms.MenuItem mnuNetPortScan;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem menuItem24;
        private System.Windows.Forms.MenuItem menuItem26;
        private System.Windows.Forms.MenuItem mnuBackupRecords;
        private System.Windows.Forms.MenuItem mnuRetrieveRecords;
        private System.Windows.Forms.MenuItem mnuExportImport;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.MenuItem menuItem29;
        private System.Windows.Forms.ImageList ILToolBar;
        private System.Windows.Forms.ImageList ILTreeView;
        private System.Windows.Forms.Panel PNService;
        private System.Windows.Forms.Label lblServiceControl;
        private System.Windows.Forms.PictureBox PBJMStatus;
        private System.Windows.Forms.ImageList ILServiceStatus;
        private System.Windows.Forms.Timer TJMService;
        private System.Windows.Forms.Button cmdSVStart;
        private System.Windows.Forms.Button cmdSVStop;
        private System.Windows.Forms.Button cmdSVRestart;
        private System.Windows.Forms.Button cmdJMOptions;
        private System.Windows.Forms.MenuItem New;
        private System.Windows.Forms.MenuItem mnuNewView;
        private System.Windows.Forms.MenuItem mnuNewDevice;
        private System.Windows.Forms.MenuItem mnuNewDataSource;
        private System.Windows.Forms.MenuItem mnuNewFormat;
        private System.Windows.Forms.MenuItem menuItem31;
        private System.Windows.Forms.MenuItem menuItem34;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem mnuAbout;
        private System.Windows.Forms.MenuItem mnuOrderLink;
        private System.Windows.Forms.MenuItem mnuEventIDLicense;
        private System.Windows.Forms.MenuItem mnuAnnoucementList;
        /// <summary>
        /// True while this window is active; Activated and Deactivate maintain it and both reset
        /// CMWGlobals.nIdleStart to 0.
        /// </summary>
        public bool bActiveForm;
        /// <summary>
        /// True while the status bar shows only its three base panels. MdiChildActivate clears it
        /// after inserting three extra panels for an event view and sets it again after removing
        /// them.
        /// </summary>
        private bool statusBarUpdateRequired = true;

        // Form Events

        private void saveApplicationSize()
        {
            // Check if the user already has the settings for this value in the database. If he does,
            // make them dirty so they are saved when the preferences object is disposed. If not,
            // create new entries in the preferences collection so that they are saved as new.

            CUserPrefs up = null;
            CUserPrefs up1 = null;	// CUserPref object used ot access existing prefs.

            // Save the width of this application.
            if (CMWGlobals.Preferences.ContainsKey("AppWidth"))
            {
                // Existing entry: the value is overwritten and marked dirty. frmMainForm_Closing
                // calls Preferences.fillDB right after this method, so the changed entry is in the
                // collection when that call runs.
                up1 = (CUserPrefs)CMWGlobals.Preferences["AppWidth"];
                up1.DBValue = this.Width;
                up1.IsDirty = true;
            }
            else
            {
                // Missing entry: a new one flagged IsNew is added under the same key, so
                // ContainsKey finds it on the next start. The same pattern repeats for AppHeight,
                // AppTop and AppLeft; setApplicationSize assumes all four keys exist once AppWidth
                // does, so any new bounds key must be written here as well.
                up = new CUserPrefs();
                up.Key = "AppWidth";
                up.DBValue = this.Width;
                up.IsNew = true;
                CMWGlobals.Preferences.Add(up.Key, up);
            }

            // Save the height of this application.
            if (CMWGlobals.Preferences.ContainsKey("AppHeight"))
            {
                up1 = (CUserPrefs)CMWGlobals.Preferences["AppHeight"];
                up1.DBValue = this.Height;
                up1.IsDirty = true;
            }
            else
            {
                up = new CUserPrefs();
                up.Key = "AppHeight";
                up.DBValue = this.Height;
                up.IsNew = true;
                CMWGlobals.Preferences.Add(up.Key, up);
            }

            // Save top location of this application.
            if (CMWGlobals.Preferences.ContainsKey("AppTop"))
            {
                up1 = (CUserPrefs)CMWGlobals.Preferences["AppTop"];
                up1.DBValue = this.Top;
                up1.IsDirty = true;
            }
            else
            {
                up = new CUserPrefs();
                up.Key = "AppTop";
                up.DBValue = this.Top;
                up.IsNew = true;
                CMWGlobals.Preferences.Add(up.Key, up);
            }

            // Save top left of this application.
            if (CMWGlobals.Preferences.ContainsKey("AppLeft"))
            {
                up1 = (CUserPrefs)CMWGlobals.Preferences["AppLeft"];
                up1.DBValue = this.Left;
                up1.IsDirty = true;
            }
            else
            {
                up = new CUserPrefs();
                up.Key = "AppLeft";
                up.DBValue = this.Left;
                up.IsNew = true;
                CMWGlobals.Preferences.Add(up.Key, up);
            }
        }

        /// <summary>
        /// Must run after fillUserPreferences because it reads CMWGlobals.Preferences; Load calls
        /// the two in that order.
        /// </summary>
        private void setApplicationSize()
        {
            // This function will look into the list of user prefs maintained by the common lib and will
            // set the appwidth and appheight to the saved values if there are valid entries. 
            // If not, the console will maximize on startup.

            // Check whether the Application Width is there as a key. If it is, then all the remaining
            // size parameters are there.
            if (!CMWGlobals.Preferences.ContainsKey("AppWidth"))
            {
                WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            else
            {
                CUserPrefs up = (CUserPrefs)CMWGlobals.Preferences["AppWidth"];
                // Values are stored as objects and read back through ToString and int.Parse, so a
                // stored value that is not a whole number raises FormatException, which Load's
                // catch reports. Only AppWidth was checked above; this branch assumes AppHeight,
                // AppLeft and AppTop are present too.
                this.Width = int.Parse(up.DBValue.ToString());

                up = (CUserPrefs)CMWGlobals.Preferences["AppHeight"];
                this.Height = int.Parse(up.DBValue.ToString());

                up = (CUserPrefs)CMWGlobals.Preferences["AppLeft"];
                this.Left = int.Parse(up.DBValue.ToString());
                // Negative positions are clamped to 0, so a saved AppLeft of -8 puts the left edge
                // at 0. Width and height are applied as stored, without clamping.
                if (Left < 0)
                    Left = 0;

                up = (CUserPrefs)CMWGlobals.Preferences["AppTop"];
                this.Top = int.Parse(up.DBValue.ToString());
                if (Top < 0)
                    Top = 0;
            }
        }

        private void fillUserPreferences()
        {
            CMWGlobals.Preferences.fillList();
        }

        /// <summary>
        /// This method enables and disables the feature controls in the console based on
        /// the availability of valid keys for each of these features.
        /// </summary>
        public void enableDisableControls()
        {
            // Each module's licence details are looked up in CStaticHelpers.keys by a module
            // constant and cast to CLicenseDetails; its Enable flag drives the matching toolbar
            // button and the matching entry in the managers menu.
            CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];

            tbrViews.Enabled = ld.Enable;
            mnuViewMgr.Enabled = ld.Enable;


            ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_device];

            tbBtnAllDev.Enabled = ld.Enable;
            mnuDeviceMgr.Enabled = ld.Enable;


            ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_kb];

            tbrKnowledgeBase.Enabled = ld.Enable;
            mnuKbMgr.Enabled = ld.Enable;

            // Reports count as licensed when either report licence is enabled. The same flag also
            // gates mnuJM and menuItem14, the Options-menu entry whose handler calls mnuJM_Click.
            CLicenseDetails ld1 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_pixReports];
            CLicenseDetails ld2 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports];

            if (ld1.Enable || ld2.Enable)
            {
                tbrReports.Enabled = true;
                mnuReportMgr.Enabled = true;
                mnuJM.Enabled = true;
                menuItem14.Enabled = true;
            }
            else
            {
                tbrReports.Enabled = false;
                mnuReportMgr.Enabled = false;
                mnuJM.Enabled = false;
                menuItem14.Enabled = false;

            }

            // Only the main-menu network submenu is gated here; the tree's context-menu network
            // entries check the same licence again in their own handlers.
            ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_networkTools];
            mnuNet.Enabled = ld.Enable;

        }

        /// <summary>
        /// saveDLLReportsToDataBase runs here, before Load, so every report template has been saved
        /// before the template collection is created in Load and first loaded by handleReports.
        /// </summary>
        public frmMainForm()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Created inside the designer's components container, so Dispose releases it together
            // with the other components; tvwMWC_MouseMove uses it for field-node tips.
            toolTip = new ToolTip(components);
            saveDLLReportsToDataBase();
        }

        /// <summary>
        /// Exposes the main status bar. Handlers here write progress text into Panels[1] and
        /// restore the default message afterwards.
        /// </summary>
        public System.Windows.Forms.StatusBar StatusBar
        {
            get
            {
                return sbar;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup is done: disposing the components container also disposes the
            // tool tip created in the constructor and the timer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainForm));
            this.sbar = new System.Windows.Forms.StatusBar();
            this.pnlMessage = new System.Windows.Forms.StatusBarPanel();
            this.pnlMisc = new System.Windows.Forms.StatusBarPanel();
            this.pnlUser = new System.Windows.Forms.StatusBarPanel();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.New = new System.Windows.Forms.MenuItem();
            this.mnuNewView = new System.Windows.Forms.MenuItem();
            this.mnuNewDevice = new System.Windows.Forms.MenuItem();
            this.mnuNewDataSource = new System.Windows.Forms.MenuItem();
            this.mnuNewFormat = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.mnuExportImport = new System.Windows.Forms.MenuItem();
            this.mnuDatabaseSettings = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuViewMgr = new System.Windows.Forms.MenuItem();
            this.mnuDeviceMgr = new System.Windows.Forms.MenuItem();
            this.mnuReportMgr = new System.Windows.Forms.MenuItem();
            this.mnuKbMgr = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuJM = new System.Windows.Forms.MenuItem();
            this.mnuDB = new System.Windows.Forms.MenuItem();
            this.mnuDeleteRecords = new System.Windows.Forms.MenuItem();
            this.mnuBackupRecords = new System.Windows.Forms.MenuItem();
            this.mnuRetrieveRecords = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mnuICMPLookUp = new System.Windows.Forms.MenuItem();
            this.mnuNet = new System.Windows.Forms.MenuItem();
            this.mnuNetPing = new System.Windows.Forms.MenuItem();
            this.mnuNetTracert = new System.Windows.Forms.MenuItem();
            this.mnuNetPortScan = new System.Windows.Forms.MenuItem();
            this.menuItem34 = new System.Windows.Forms.MenuItem();
            this.mnuConfig = new System.Windows.Forms.MenuItem();
            this.mnuLangOptions = new System.Windows.Forms.MenuItem();
            this.mnuMngUsrs = new System.Windows.Forms.MenuItem();
            this.mnuTmZn = new System.Windows.Forms.MenuItem();
            this.mnuWebSearch = new System.Windows.Forms.MenuItem();
            this.mnuCViewCommonSettings = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuManual = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnuHomePage = new System.Windows.Forms.MenuItem();
            this.mnuAnnoucementList = new System.Windows.Forms.MenuItem();
            this.mnuSupportForum = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuOrderLink = new System.Windows.Forms.MenuItem();
            this.mnuLicense = new System.Windows.Forms.MenuItem();
            this.mnuEventIDLicense = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.tbrMWC = new System.Windows.Forms.ToolBar();
            this.tbrBtnConnection = new System.Windows.Forms.ToolBarButton();
            this.tbOptions = new System.Windows.Forms.ToolBarButton();
            this.ctOptions = new System.Windows.Forms.ContextMenu();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.ctUsers = new System.Windows.Forms.MenuItem();
            this.ctTimeZones = new System.Windows.Forms.MenuItem();
            this.ctWebUrls = new System.Windows.Forms.MenuItem();
            this.ctCommonSettings = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.tbrViews = new System.Windows.Forms.ToolBarButton();
            this.tbBtnAllDev = new System.Windows.Forms.ToolBarButton();
            this.tbrReports = new System.Windows.Forms.ToolBarButton();
            this.tbrKnowledgeBase = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.tbrHelp = new System.Windows.Forms.ToolBarButton();
            this.tbrClose = new System.Windows.Forms.ToolBarButton();
            this.ILToolBar = new System.Windows.Forms.ImageList(this.components);
            this.imgLstMwc = new System.Windows.Forms.ImageList(this.components);
            this.tvwMWC = new System.Windows.Forms.TreeView();
            this.ILTreeView = new System.Windows.Forms.ImageList(this.components);
            this.ctxDevices = new System.Windows.Forms.ContextMenu();
            this.mnuCtxAdd = new System.Windows.Forms.MenuItem();
            this.mnuCtxRefresh = new System.Windows.Forms.MenuItem();
            this.mnuCtxDeleteAll = new System.Windows.Forms.MenuItem();
            this.mnuCtxDelete = new System.Windows.Forms.MenuItem();
            this.menuItem26 = new System.Windows.Forms.MenuItem();
            this.mnuCtxReportRefresh = new System.Windows.Forms.MenuItem();
            this.mnuCtxReportDelete = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewRefresh = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewNew = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewOpen = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewEdit = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewDelete = new System.Windows.Forms.MenuItem();
            this.mnuCtxViewDeleteAll = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.splMWC = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdJMOptions = new System.Windows.Forms.Button();
            this.cmdSVRestart = new System.Windows.Forms.Button();
            this.cmdSVStop = new System.Windows.Forms.Button();
            this.cmdSVStart = new System.Windows.Forms.Button();
            this.PNService = new System.Windows.Forms.Panel();
            this.PBJMStatus = new System.Windows.Forms.PictureBox();
            this.lblServiceControl = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ILServiceStatus = new System.Windows.Forms.ImageList(this.components);
            this.TJMService = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUser)).BeginInit();
            this.PNService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBJMStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // sbar
            // 
            resources.ApplyResources(this.sbar, "sbar");
            this.sbar.Name = "sbar";
            this.sbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					this.pnlMessage,
																					this.pnlMisc,
																					this.pnlUser});
            this.helpProvider1.SetShowHelp(this.sbar, ((bool)(resources.GetObject("sbar.ShowHelp"))));
            this.sbar.ShowPanels = true;
            // 
            // pnlMessage
            // 
            resources.ApplyResources(this.pnlMessage, "pnlMessage");
            // 
            // pnlMisc
            // 
            resources.ApplyResources(this.pnlMisc, "pnlMisc");
            // 
            // pnlUser
            // 
            resources.ApplyResources(this.pnlUser, "pnlUser");
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuFile,
                                                                                      this.menuItem1,
                                                                                      this.menuItem2,
                                                                                      this.menuItem5,
                                                                                      this.menuItem4});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.New,
                                                                                     this.menuItem31,
                                                                                     this.mnuExportImport,
                                                                                     this.mnuDatabaseSettings,
                                                                                     this.menuItem3,
                                                                                     this.mnuClose});
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.Click += new System.EventHandler(this.mnuFile_Click);
            // 
            // New
            // 
            this.New.Index = 0;
            this.New.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.mnuNewView,
                                                                                this.mnuNewDevice,
                                                                                this.mnuNewDataSource,
                                                                                this.mnuNewFormat});
            resources.ApplyResources(this.New, "New");
            // 
            // mnuNewView
            // 
            this.mnuNewView.Index = 0;
            resources.ApplyResources(this.mnuNewView, "mnuNewView");
            this.mnuNewView.Click += new System.EventHandler(this.mnuNewView_Click);
            // 
            // mnuNewDevice
            // 
            this.mnuNewDevice.Index = 1;
            resources.ApplyResources(this.mnuNewDevice, "mnuNewDevice");
            this.mnuNewDevice.Click += new System.EventHandler(this.mnuNewDevice_Click);
            // 
            // mnuNewDataSource
            // 
            this.mnuNewDataSource.Index = 2;
            resources.ApplyResources(this.mnuNewDataSource, "mnuNewDataSource");
            this.mnuNewDataSource.Click += new System.EventHandler(this.mnuNewDataSource_Click);
            // 
            // mnuNewFormat
            // 
            this.mnuNewFormat.Index = 3;
            resources.ApplyResources(this.mnuNewFormat, "mnuNewFormat");
            this.mnuNewFormat.Click += new System.EventHandler(this.mnuNewFormat_Click);
            // 
            // menuItem31
            // 
            this.menuItem31.Index = 1;
            resources.ApplyResources(this.menuItem31, "menuItem31");
            // 
            // mnuExportImport
            // 
            this.mnuExportImport.Index = 2;
            resources.ApplyResources(this.mnuExportImport, "mnuExportImport");
            this.mnuExportImport.Click += new System.EventHandler(this.mnuExportImport_Click);
            // 
            // mnuDatabaseSettings
            // 
            this.mnuDatabaseSettings.Index = 3;
            resources.ApplyResources(this.mnuDatabaseSettings, "mnuDatabaseSettings");
            this.mnuDatabaseSettings.Click += new System.EventHandler(this.mnuDatabaseSettings_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 4;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // mnuClose
            // 
            this.mnuClose.Index = 5;
            resources.ApplyResources(this.mnuClose, "mnuClose");
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuViewMgr,
                                                                                      this.mnuDeviceMgr,
                                                                                      this.mnuReportMgr,
                                                                                      this.mnuKbMgr});
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // mnuViewMgr
            // 
            this.mnuViewMgr.Index = 0;
            resources.ApplyResources(this.mnuViewMgr, "mnuViewMgr");
            this.mnuViewMgr.Click += new System.EventHandler(this.mnuViewMgr_Click);
            // 
            // mnuDeviceMgr
            // 
            this.mnuDeviceMgr.Index = 1;
            resources.ApplyResources(this.mnuDeviceMgr, "mnuDeviceMgr");
            this.mnuDeviceMgr.Click += new System.EventHandler(this.mnuDeviceMgr_Click);
            // 
            // mnuReportMgr
            // 
            this.mnuReportMgr.Index = 2;
            resources.ApplyResources(this.mnuReportMgr, "mnuReportMgr");
            this.mnuReportMgr.Click += new System.EventHandler(this.mnuReportMgr_Click);
            // 
            // mnuKbMgr
            // 
            this.mnuKbMgr.Index = 3;
            resources.ApplyResources(this.mnuKbMgr, "mnuKbMgr");
            this.mnuKbMgr.Click += new System.EventHandler(this.mnuKbMgr_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnuJM,
                                                                                       this.mnuDB,
                                                                                       this.menuItem15,
                                                                                       this.mnuICMPLookUp,
                                                                                       this.mnuNet,
                                                                                       this.menuItem34,
                                                                                       this.mnuConfig});
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // mnuJM
            // 
            this.mnuJM.Index = 0;
            resources.ApplyResources(this.mnuJM, "mnuJM");
            this.mnuJM.Click += new System.EventHandler(this.mnuJM_Click);
            // 
            // mnuDB
            // 
            this.mnuDB.Index = 1;
            this.mnuDB.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                  this.mnuDeleteRecords,
                                                                                  this.mnuBackupRecords,
                                                                                  this.mnuRetrieveRecords,
                                                                                  this.menuItem29});
            resources.ApplyResources(this.mnuDB, "mnuDB");
            // 
            // mnuDeleteRecords
            // 
            this.mnuDeleteRecords.Index = 0;
            resources.ApplyResources(this.mnuDeleteRecords, "mnuDeleteRecords");
            this.mnuDeleteRecords.Click += new System.EventHandler(this.mnuDeleteRecords_Click);
            // 
            // mnuBackupRecords
            // 
            this.mnuBackupRecords.Index = 1;
            resources.ApplyResources(this.mnuBackupRecords, "mnuBackupRecords");
            this.mnuBackupRecords.Click += new System.EventHandler(this.mnuBackupRecords_Click);
            // 
            // mnuRetrieveRecords
            // 
            this.mnuRetrieveRecords.Index = 2;
            resources.ApplyResources(this.mnuRetrieveRecords, "mnuRetrieveRecords");
            this.mnuRetrieveRecords.Click += new System.EventHandler(this.mnuRetrieveRecords_Click);
            // 
            // menuItem29
            // 
            this.menuItem29.Index = 3;
            resources.ApplyResources(this.menuItem29, "menuItem29");
            this.menuItem29.Click += new System.EventHandler(this.menuItem29_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 2;
            resources.ApplyResources(this.menuItem15, "menuItem15");
            // 
            // mnuICMPLookUp
            // 
            this.mnuICMPLookUp.Index = 3;
            resources.ApplyResources(this.mnuICMPLookUp, "mnuICMPLookUp");
            this.mnuICMPLookUp.Click += new System.EventHandler(this.mnufrmICMPLookUpForm_Click);
            // 
            // mnuNet
            // 
            this.mnuNet.Index = 4;
            this.mnuNet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.mnuNetPing,
                                                                                   this.mnuNetTracert,
                                                                                   this.mnuNetPortScan});
            resources.ApplyResources(this.mnuNet, "mnuNet");
            // 
            // mnuNetPing
            // 
            this.mnuNetPing.Index = 0;
            resources.ApplyResources(this.mnuNetPing, "mnuNetPing");
            this.mnuNetPing.Click += new System.EventHandler(this.mnuNetPing_Click);
            // 
            // mnuNetTracert
            // 
            this.mnuNetTracert.Index = 1;
            resources.ApplyResources(this.mnuNetTracert, "mnuNetTracert");
            this.mnuNetTracert.Click += new System.EventHandler(this.mnuNetTracert_Click);
            // 
            // mnuNetPortScan
            // 
            this.mnuNetPortScan.Index = 2;
            resources.ApplyResources(this.mnuNetPortScan, "mnuNetPortScan");
            this.mnuNetPortScan.Click += new System.EventHandler(this.mnuNetPortScan_Click);
            // 
            // menuItem34
            // 
            this.menuItem34.Index = 5;
            resources.ApplyResources(this.menuItem34, "menuItem34");
            // 
            // mnuConfig
            // 
            this.mnuConfig.Index = 6;
            this.mnuConfig.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuLangOptions,
                                                                                      this.mnuMngUsrs,
                                                                                      this.mnuTmZn,
                                                                                      this.mnuWebSearch,
                                                                                      this.mnuCViewCommonSettings});
            resources.ApplyResources(this.mnuConfig, "mnuConfig");
            // 
            // mnuLangOptions
            // 
            this.mnuLangOptions.Index = 0;
            resources.ApplyResources(this.mnuLangOptions, "mnuLangOptions");
            this.mnuLangOptions.Click += new System.EventHandler(this.mnuLangOptions_Click);
            // 
            // mnuMngUsrs
            // 
            this.mnuMngUsrs.Index = 1;
            resources.ApplyResources(this.mnuMngUsrs, "mnuMngUsrs");
            this.mnuMngUsrs.Click += new System.EventHandler(this.mnuMngUsrs_Click);
            // 
            // mnuTmZn
            // 
            this.mnuTmZn.Index = 2;
            resources.ApplyResources(this.mnuTmZn, "mnuTmZn");
            this.mnuTmZn.Click += new System.EventHandler(this.mnuTmZn_Click);
            // 
            // mnuWebSearch
            // 
            this.mnuWebSearch.Index = 3;
            resources.ApplyResources(this.mnuWebSearch, "mnuWebSearch");
            this.mnuWebSearch.Click += new System.EventHandler(this.mnuWebSearch_Click);
            // 
            // mnuCViewCommonSettings
            // 
            this.mnuCViewCommonSettings.Index = 4;
            resources.ApplyResources(this.mnuCViewCommonSettings, "mnuCViewCommonSettings");
            this.mnuCViewCommonSettings.Click += new System.EventHandler(this.mnuCViewCommonSettings_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.MdiList = true;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mnuManual,
                                                                                      this.menuItem8,
                                                                                      this.mnuHomePage,
                                                                                      this.mnuAnnoucementList,
                                                                                      this.mnuSupportForum,
                                                                                      this.menuItem10,
                                                                                      this.mnuOrderLink,
                                                                                      this.mnuLicense,
                                                                                      this.mnuEventIDLicense,
                                                                                      this.menuItem28,
                                                                                      this.mnuAbout});
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // mnuManual
            // 
            this.mnuManual.Index = 0;
            resources.ApplyResources(this.mnuManual, "mnuManual");
            this.mnuManual.Click += new System.EventHandler(this.mnuManual_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 1;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            // 
            // mnuHomePage
            // 
            this.mnuHomePage.Index = 2;
            resources.ApplyResources(this.mnuHomePage, "mnuHomePage");
            this.mnuHomePage.Click += new System.EventHandler(this.mnuHomePage_Click);
            // 
            // mnuAnnoucementList
            // 
            this.mnuAnnoucementList.Index = 3;
            resources.ApplyResources(this.mnuAnnoucementList, "mnuAnnoucementList");
            this.mnuAnnoucementList.Click += new System.EventHandler(this.mnuAnnoucementList_Click);
            // 
            // mnuSupportForum
            // 
            this.mnuSupportForum.Index = 4;
            resources.ApplyResources(this.mnuSupportForum, "mnuSupportForum");
            this.mnuSupportForum.Click += new System.EventHandler(this.mnuSupportForum_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 5;
            resources.ApplyResources(this.menuItem10, "menuItem10");
            // 
            // mnuOrderLink
            // 
            this.mnuOrderLink.Index = 6;
            resources.ApplyResources(this.mnuOrderLink, "mnuOrderLink");
            this.mnuOrderLink.Click += new System.EventHandler(this.mnuOrderLink_Click);
            // 
            // mnuLicense
            // 
            this.mnuLicense.Index = 7;
            resources.ApplyResources(this.mnuLicense, "mnuLicense");
            this.mnuLicense.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // mnuEventIDLicense
            // 
            this.mnuEventIDLicense.Index = 8;
            resources.ApplyResources(this.mnuEventIDLicense, "mnuEventIDLicense");
            this.mnuEventIDLicense.Click += new System.EventHandler(this.mnuEventIDLicense_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Index = 9;
            resources.ApplyResources(this.menuItem28, "menuItem28");
            // 
            // mnuAbout
            // 
            this.mnuAbout.Index = 10;
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // tbrMWC
            // 
            resources.ApplyResources(this.tbrMWC, "tbrMWC");
            this.tbrMWC.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                      this.tbrBtnConnection,
                                                                                      this.tbOptions,
                                                                                      this.toolBarButton1,
                                                                                      this.tbrViews,
                                                                                      this.tbBtnAllDev,
                                                                                      this.tbrReports,
                                                                                      this.tbrKnowledgeBase,
                                                                                      this.toolBarButton2,
                                                                                      this.tbrHelp,
                                                                                      this.tbrClose});
            this.tbrMWC.ImageList = this.ILToolBar;
            this.tbrMWC.Name = "tbrMWC";
            this.helpProvider1.SetShowHelp(this.tbrMWC, ((bool)(resources.GetObject("tbrMWC.ShowHelp"))));
            this.tbrMWC.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrMWC_ButtonClick);
            // 
            // tbrBtnConnection
            // 
            resources.ApplyResources(this.tbrBtnConnection, "tbrBtnConnection");
            // 
            // tbOptions
            // 
            this.tbOptions.DropDownMenu = this.ctOptions;
            resources.ApplyResources(this.tbOptions, "tbOptions");
            // 
            // ctOptions
            // 
            this.ctOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuItem22,
                                                                                      this.menuItem24,
                                                                                      this.ctUsers,
                                                                                      this.ctTimeZones,
                                                                                      this.ctWebUrls,
                                                                                      this.ctCommonSettings,
                                                                                      this.menuItem11,
                                                                                      this.menuItem14,
                                                                                      this.menuItem13,
                                                                                      this.menuItem12,
                                                                                      this.menuItem20});
            this.ctOptions.Popup += new System.EventHandler(this.ctOptions_Popup);
            // 
            // menuItem22
            // 
            resources.ApplyResources(this.menuItem22, "menuItem22");
            this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
            // 
            // menuItem24
            // 
            resources.ApplyResources(this.menuItem24, "menuItem24");
            // 
            // ctUsers
            // 
            resources.ApplyResources(this.ctUsers, "ctUsers");
            this.ctUsers.Click += new System.EventHandler(this.ctUsers_Click);
            // 
            // ctTimeZones
            // 
            resources.ApplyResources(this.ctTimeZones, "ctTimeZones");
            this.ctTimeZones.Click += new System.EventHandler(this.ctTimeZones_Click);
            // 
            // ctWebUrls
            // 
            resources.ApplyResources(this.ctWebUrls, "ctWebUrls");
            this.ctWebUrls.Click += new System.EventHandler(this.ctWebUrls_Click);
            // 
            // ctCommonSettings
            // 
            resources.ApplyResources(this.ctCommonSettings, "ctCommonSettings");
            this.ctCommonSettings.Click += new System.EventHandler(this.ctCommonSettings_Click);
            // 
            // menuItem11
            // 
            resources.ApplyResources(this.menuItem11, "menuItem11");
            // 
            // menuItem14
            // 
            resources.ApplyResources(this.menuItem14, "menuItem14");
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItem13
            // 
            resources.ApplyResources(this.menuItem13, "menuItem13");
            // 
            // menuItem12
            // 
            resources.ApplyResources(this.menuItem12, "menuItem12");
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItem20
            // 
            resources.ApplyResources(this.menuItem20, "menuItem20");
            this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);
            // 
            // toolBarButton1
            // 
            resources.ApplyResources(this.toolBarButton1, "toolBarButton1");
            // 
            // tbrViews
            // 
            resources.ApplyResources(this.tbrViews, "tbrViews");
            // 
            // tbBtnAllDev
            // 
            resources.ApplyResources(this.tbBtnAllDev, "tbBtnAllDev");
            // 
            // tbrReports
            // 
            resources.ApplyResources(this.tbrReports, "tbrReports");
            // 
            // tbrKnowledgeBase
            // 
            resources.ApplyResources(this.tbrKnowledgeBase, "tbrKnowledgeBase");
            // 
            // toolBarButton2
            // 
            resources.ApplyResources(this.toolBarButton2, "toolBarButton2");
            // 
            // tbrHelp
            // 
            resources.ApplyResources(this.tbrHelp, "tbrHelp");
            // 
            // tbrClose
            // 
            resources.ApplyResources(this.tbrClose, "tbrClose");
            // 
            // ILToolBar
            // 
            this.ILToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILToolBar.ImageStream")));
            this.ILToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.ILToolBar.Images.SetKeyName(0, "");
            this.ILToolBar.Images.SetKeyName(1, "");
            this.ILToolBar.Images.SetKeyName(2, "");
            this.ILToolBar.Images.SetKeyName(3, "");
            this.ILToolBar.Images.SetKeyName(4, "");
            this.ILToolBar.Images.SetKeyName(5, "");
            this.ILToolBar.Images.SetKeyName(6, "");
            // 
            // imgLstMwc
            // 
            this.imgLstMwc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstMwc.ImageStream")));
            this.imgLstMwc.TransparentColor = System.Drawing.Color.Empty;
            this.imgLstMwc.Images.SetKeyName(0, "");
            this.imgLstMwc.Images.SetKeyName(1, "");
            this.imgLstMwc.Images.SetKeyName(2, "");
            this.imgLstMwc.Images.SetKeyName(3, "");
            this.imgLstMwc.Images.SetKeyName(4, "");
            this.imgLstMwc.Images.SetKeyName(5, "");
            this.imgLstMwc.Images.SetKeyName(6, "");
            this.imgLstMwc.Images.SetKeyName(7, "");
            this.imgLstMwc.Images.SetKeyName(8, "");
            this.imgLstMwc.Images.SetKeyName(9, "");
            this.imgLstMwc.Images.SetKeyName(10, "");
            this.imgLstMwc.Images.SetKeyName(11, "");
            this.imgLstMwc.Images.SetKeyName(12, "");
            this.imgLstMwc.Images.SetKeyName(13, "");
            this.imgLstMwc.Images.SetKeyName(14, "");
            this.imgLstMwc.Images.SetKeyName(15, "");
            this.imgLstMwc.Images.SetKeyName(16, "");
            this.imgLstMwc.Images.SetKeyName(17, "");
            this.imgLstMwc.Images.SetKeyName(18, "");
            this.imgLstMwc.Images.SetKeyName(19, "");
            this.imgLstMwc.Images.SetKeyName(20, "");
            this.imgLstMwc.Images.SetKeyName(21, "");
            this.imgLstMwc.Images.SetKeyName(22, "");
            this.imgLstMwc.Images.SetKeyName(23, "");
            this.imgLstMwc.Images.SetKeyName(24, "");
            this.imgLstMwc.Images.SetKeyName(25, "");
            // 
            // tvwMWC
            // 
            resources.ApplyResources(this.tvwMWC, "tvwMWC");
            this.tvwMWC.ImageList = this.ILTreeView;
            this.tvwMWC.ItemHeight = 16;
            this.tvwMWC.Name = "tvwMWC";
            this.tvwMWC.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				((System.Windows.Forms.TreeNode)(resources.GetObject("tvwMWC.Nodes")))});
            this.helpProvider1.SetShowHelp(this.tvwMWC, ((bool)(resources.GetObject("tvwMWC.ShowHelp"))));
            this.tvwMWC.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwMWC_AfterSelect);
            this.tvwMWC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvwMWC_MouseUp);
            this.tvwMWC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvwMWC_MouseMove);
            this.tvwMWC.MouseLeave += new System.EventHandler(this.tvwMWC_MouseLeave);
            this.tvwMWC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwMWC_MouseDown);
            // 
            // ILTreeView
            // 
            this.ILTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILTreeView.ImageStream")));
            this.ILTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.ILTreeView.Images.SetKeyName(0, "");
            this.ILTreeView.Images.SetKeyName(1, "");
            this.ILTreeView.Images.SetKeyName(2, "");
            this.ILTreeView.Images.SetKeyName(3, "");
            this.ILTreeView.Images.SetKeyName(4, "");
            this.ILTreeView.Images.SetKeyName(5, "");
            this.ILTreeView.Images.SetKeyName(6, "");
            this.ILTreeView.Images.SetKeyName(7, "");
            this.ILTreeView.Images.SetKeyName(8, "");
            // 
            // ctxDevices
            // 
            this.ctxDevices.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.mnuCtxAdd,
                                                                                       this.mnuCtxRefresh,
                                                                                       this.mnuCtxDeleteAll,
                                                                                       this.mnuCtxDelete,
                                                                                       this.menuItem26,
                                                                                       this.mnuCtxReportRefresh,
                                                                                       this.mnuCtxReportDelete,
                                                                                       this.mnuCtxViewRefresh,
                                                                                       this.mnuCtxViewNew,
                                                                                       this.mnuCtxViewOpen,
                                                                                       this.mnuCtxViewEdit,
                                                                                       this.mnuCtxViewDelete,
                                                                                       this.mnuCtxViewDeleteAll,
                                                                                       this.menuItem16});
            this.ctxDevices.Popup += new System.EventHandler(this.ctxDevices_Popup);
            // 
            // mnuCtxAdd
            // 
            this.mnuCtxAdd.Index = 0;
            resources.ApplyResources(this.mnuCtxAdd, "mnuCtxAdd");
            this.mnuCtxAdd.Click += new System.EventHandler(this.mnuCtxAdd_Click);
            // 
            // mnuCtxRefresh
            // 
            this.mnuCtxRefresh.Index = 1;
            resources.ApplyResources(this.mnuCtxRefresh, "mnuCtxRefresh");
            this.mnuCtxRefresh.Click += new System.EventHandler(this.DeviceRefreshFromDB_Event);
            // 
            // mnuCtxDeleteAll
            // 
            this.mnuCtxDeleteAll.Index = 2;
            resources.ApplyResources(this.mnuCtxDeleteAll, "mnuCtxDeleteAll");
            this.mnuCtxDeleteAll.Click += new System.EventHandler(this.mnuCtxDeleteAll_Click);
            // 
            // mnuCtxDelete
            // 
            this.mnuCtxDelete.Index = 3;
            resources.ApplyResources(this.mnuCtxDelete, "mnuCtxDelete");
            this.mnuCtxDelete.Click += new System.EventHandler(this.mnuCtxDelete_Click);
            // 
            // menuItem26
            // 
            this.menuItem26.Index = 4;
            resources.ApplyResources(this.menuItem26, "menuItem26");
            // 
            // mnuCtxReportRefresh
            // 
            this.mnuCtxReportRefresh.Index = 5;
            resources.ApplyResources(this.mnuCtxReportRefresh, "mnuCtxReportRefresh");
            this.mnuCtxReportRefresh.Click += new System.EventHandler(this.mnuCtxReportRefresh_Click);
            // 
            // mnuCtxReportDelete
            // 
            this.mnuCtxReportDelete.Index = 6;
            resources.ApplyResources(this.mnuCtxReportDelete, "mnuCtxReportDelete");
            this.mnuCtxReportDelete.Click += new System.EventHandler(this.mnuCtxReportDelete_Click);
            // 
            // mnuCtxViewRefresh
            // 
            this.mnuCtxViewRefresh.Index = 7;
            resources.ApplyResources(this.mnuCtxViewRefresh, "mnuCtxViewRefresh");
            this.mnuCtxViewRefresh.Click += new System.EventHandler(this.mnuCtxViewRefresh_Click);
            // 
            // mnuCtxViewNew
            // 
            this.mnuCtxViewNew.Index = 8;
            resources.ApplyResources(this.mnuCtxViewNew, "mnuCtxViewNew");
            this.mnuCtxViewNew.Click += new System.EventHandler(this.mnuCtxViewNew_Click);
            // 
            // mnuCtxViewOpen
            // 
            this.mnuCtxViewOpen.Index = 9;
            resources.ApplyResources(this.mnuCtxViewOpen, "mnuCtxViewOpen");
            this.mnuCtxViewOpen.Click += new System.EventHandler(this.mnuCtxViewOpen_Click);
            // 
            // mnuCtxViewEdit
            // 
            this.mnuCtxViewEdit.Index = 10;
            resources.ApplyResources(this.mnuCtxViewEdit, "mnuCtxViewEdit");
            this.mnuCtxViewEdit.Click += new System.EventHandler(this.mnuCtxViewEdit_Click);
            // 
            // mnuCtxViewDelete
            // 
            this.mnuCtxViewDelete.Index = 11;
            resources.ApplyResources(this.mnuCtxViewDelete, "mnuCtxViewDelete");
            this.mnuCtxViewDelete.Click += new System.EventHandler(this.mnuCtxViewDelete_Click);
            // 
            // mnuCtxViewDeleteAll
            // 
            this.mnuCtxViewDeleteAll.Index = 12;
            resources.ApplyResources(this.mnuCtxViewDeleteAll, "mnuCtxViewDeleteAll");
            this.mnuCtxViewDeleteAll.Click += new System.EventHandler(this.mnuCtxViewDeleteAll_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 13;
            this.menuItem16.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuItem17,
                                                                                       this.menuItem18,
                                                                                       this.menuItem19});
            resources.ApplyResources(this.menuItem16, "menuItem16");
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 0;
            resources.ApplyResources(this.menuItem17, "menuItem17");
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 1;
            resources.ApplyResources(this.menuItem18, "menuItem18");
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 2;
            resources.ApplyResources(this.menuItem19, "menuItem19");
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // splMWC
            // 
            resources.ApplyResources(this.splMWC, "splMWC");
            this.splMWC.Name = "splMWC";
            this.helpProvider1.SetShowHelp(this.splMWC, ((bool)(resources.GetObject("splMWC.ShowHelp"))));
            this.splMWC.TabStop = false;
            // 
            // cmdJMOptions
            // 
            resources.ApplyResources(this.cmdJMOptions, "cmdJMOptions");
            this.cmdJMOptions.Name = "cmdJMOptions";
            this.helpProvider1.SetShowHelp(this.cmdJMOptions, ((bool)(resources.GetObject("cmdJMOptions.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cmdJMOptions, resources.GetString("cmdJMOptions.ToolTip"));
            this.cmdJMOptions.Click += new System.EventHandler(this.cmdJMOptions_Click);
            // 
            // cmdSVRestart
            // 
            resources.ApplyResources(this.cmdSVRestart, "cmdSVRestart");
            this.cmdSVRestart.Name = "cmdSVRestart";
            this.helpProvider1.SetShowHelp(this.cmdSVRestart, ((bool)(resources.GetObject("cmdSVRestart.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cmdSVRestart, resources.GetString("cmdSVRestart.ToolTip"));
            this.cmdSVRestart.Click += new System.EventHandler(this.cmdSVRestart_Click);
            // 
            // cmdSVStop
            // 
            resources.ApplyResources(this.cmdSVStop, "cmdSVStop");
            this.cmdSVStop.Name = "cmdSVStop";
            this.helpProvider1.SetShowHelp(this.cmdSVStop, ((bool)(resources.GetObject("cmdSVStop.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cmdSVStop, resources.GetString("cmdSVStop.ToolTip"));
            this.cmdSVStop.Click += new System.EventHandler(this.cmdSVStop_Click);
            // 
            // cmdSVStart
            // 
            resources.ApplyResources(this.cmdSVStart, "cmdSVStart");
            this.cmdSVStart.Name = "cmdSVStart";
            this.helpProvider1.SetShowHelp(this.cmdSVStart, ((bool)(resources.GetObject("cmdSVStart.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cmdSVStart, resources.GetString("cmdSVStart.ToolTip"));
            this.cmdSVStart.Click += new System.EventHandler(this.cmdSVStart_Click);
            // 
            // PNService
            // 
            this.PNService.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.cmdJMOptions,
                                                                                    this.PBJMStatus,
                                                                                    this.lblServiceControl,
                                                                                    this.cmdSVRestart,
                                                                                    this.cmdSVStop,
                                                                                    this.cmdSVStart});
            resources.ApplyResources(this.PNService, "PNService");
            this.PNService.Name = "PNService";
            this.helpProvider1.SetShowHelp(this.PNService, ((bool)(resources.GetObject("PNService.ShowHelp"))));
            // 
            // PBJMStatus
            // 
            resources.ApplyResources(this.PBJMStatus, "PBJMStatus");
            this.PBJMStatus.Name = "PBJMStatus";
            this.helpProvider1.SetShowHelp(this.PBJMStatus, ((bool)(resources.GetObject("PBJMStatus.ShowHelp"))));
            this.PBJMStatus.TabStop = false;
            // 
            // lblServiceControl
            // 
            resources.ApplyResources(this.lblServiceControl, "lblServiceControl");
            this.lblServiceControl.Name = "lblServiceControl";
            this.helpProvider1.SetShowHelp(this.lblServiceControl, ((bool)(resources.GetObject("lblServiceControl.ShowHelp"))));
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // ILServiceStatus
            // 
            this.ILServiceStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ILServiceStatus.ImageStream")));
            this.ILServiceStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.ILServiceStatus.Images.SetKeyName(0, "");
            this.ILServiceStatus.Images.SetKeyName(1, "");
            this.ILServiceStatus.Images.SetKeyName(2, "");
            this.ILServiceStatus.Images.SetKeyName(3, "");
            // 
            // TJMService
            // 
            this.TJMService.Interval = 250;
            this.TJMService.Tick += new System.EventHandler(this.TJMService_Tick);
            // 
            // frmMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.PNService);
            this.Controls.Add(this.splMWC);
            this.Controls.Add(this.tvwMWC);
            this.Controls.Add(this.tbrMWC);
            this.Controls.Add(this.sbar);
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.Name = "frmMainForm";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.frmMainForm_Deactivate);
            this.Activated += new System.EventHandler(this.frmMainForm_Activated);
            this.MdiChildActivate += new System.EventHandler(this.frmMainForm_MdiChildActivate);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMainForm_Closing);
            this.Load += new System.EventHandler(this.frmMainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUser)).EndInit();
            this.PNService.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PBJMStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region OOP
        /// <summary>
        /// Order matters: licences first, then preferences before the saved window bounds, then the
        /// tree, so that deviceNode and reportNode exist before the collections that fill them are
        /// created and bound.
        /// </summary>
        private void frmMainForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                enableDisableControls();
                fillUserPreferences();
                setApplicationSize();

                if (CMWGlobals.CurrentUser != null)
                {
                    CUser u = CMWGlobals.CurrentUser;
                    // UserType 0 is shown as User and any other value as Admin. Panels[2] is the
                    // user panel only while the status bar holds its three base panels.
                    sbar.Panels[2].Text = u.DisplayName + " (" + (u.UserType == 0 ? "User" : "Admin") + ")";
                }
                if (CMWGlobals.CurrentUser != null && CMWGlobals.CurrentUser.DisplayName == "Guest")
                {
                    // Guest is recognised by display name alone.
                    mnuMngUsrs.Enabled = false;
                }

                populateTree();

                dvc = new CDeviceCollection(CMWGlobals.ConnectionString);
                // The handler is attached before the first refresh so that the initial
                // getAllDevices call fills the Devices branch through dvc_DeviceListChanged.
                dvc.DeviceListChanged += new EventHandler(dvc_DeviceListChanged);
                this.DeviceRefreshFromDB_Event(null, null);

                // Only created here. Templates are loaded later, by handleReports or by a
                // right-click on Reports, each time after rm has been assigned.
                myTemplateCollection = new CReportsTemplateCollection();

                myTemplateCollection.TemplateCollectionChanged += new EventHandler(On_TemplateCollectionChanged);
                // Published globally so other forms can write to this form's status bar.
                CMWGlobals.StatusBar = sbar;

                // Load Common Saved History
                CViewCommonSettings commonSettings = new CViewCommonSettings();

                // CommonSet.xml in the views folder holds the shared view settings. When it is
                // absent a default object is built and written with Unicode encoding; otherwise
                // the file is read back. In both cases the object becomes
                // CMWGlobals.CommonSettings, which mnuCViewCommonSettings_Click later opens for
                // editing.
                if (!isFilePresent())
                {
                    commonSettings.makeDefaultObject();
                    // FileMode.Create truncates any file of that name that already exists.
                    FileStream fs = new FileStream(CMWGlobals.ViewsFolder + "\\CommonSet.xml", FileMode.Create);
                    XmlTextWriter xmlWriter = new XmlTextWriter(fs, System.Text.Encoding.Unicode);
                    commonSettings.write(xmlWriter, false);
                }
                else
                {
                    XmlTextReader xmlReader = new XmlTextReader(CMWGlobals.ViewsFolder + "\\CommonSet.xml");
                    commonSettings.read(xmlReader, false);
                }
                CMWGlobals.CommonSettings = commonSettings;

                // Check the expiry issues
                CLicenseUIReminder reminder = new CLicenseUIReminder();
                SortedList sl = reminder.getExpiryDaysAndRenwalLinks();
                // The modal expiry dialog appears only when the reminder's after-expiry check is
                // set, at least one expiry entry came back and the global show flag allows it.
                if (reminder.After_Expiry_Check && sl.Count != 0 && CMWGlobals.bShowExpiryDialog)
                {
                    frmLicenseExpiry_MsgBox frmLE = new frmLicenseExpiry_MsgBox();
                    frmLE.Owner = this;
                    frmLE.ShowDialog(this);
                }
            }
            catch (System.Exception fail)
            {
                // Any startup failure is reported and swallowed, so the window still opens with
                // whatever steps completed before it.
                CStaticHelpers.HandleException(fail, true);
            }
            finally
            {
                // Runs even after a failure: the form is registered as the global main form, the
                // splash closes and the service-status timer begins polling.
                CMWGlobals.myMainForm = this;
                if (myFrmSplash != null)
                {
                    myFrmSplash.Close();
                }

                this.TJMService.Enabled = true;
            }
        }
        /// <summary>
        /// Lists the *.xml files of the views folder and looks for one named exactly CommonSet.xml;
        /// the comparison is case-sensitive. A missing views folder makes GetFiles throw
        /// DirectoryNotFoundException, which reaches Load's catch.
        /// </summary>
        private bool isFilePresent()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(CMWGlobals.ViewsFolder);
            FileInfo[] files = dirInfo.GetFiles("*.xml");
            foreach (FileInfo f in files)
            {
                if (f.Name.Equals("CommonSet.xml"))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The collection created in Load; it is null until Load has run.
        /// </summary>
        public CReportsTemplateCollection TemplateCollection
        {
            get
            {
                return myTemplateCollection;
            }
        }
        /// <summary>
        /// Writes Panels[2], which is the user panel while three panels are shown and the first
        /// inserted event-view panel while six are.
        /// </summary>
        public void setStatusBar(string str)
        {
            sbar.Panels[2].Text = str;
        }
        private void mnuLangOptions_Click(object sender, System.EventArgs e)
        {
            frmOptionsLanguageForm langForm = new frmOptionsLanguageForm();
            langForm.ShowDialog(this);
        }
        /// <summary>
        /// The user-management form receives a reference back to this form before it is shown
        /// modally.
        /// </summary>
        private void mnuMngUsrs_Click(object sender, System.EventArgs e)
        {
            frmOptionsManageUsersForm manageUsersForm = new frmOptionsManageUsersForm();
            manageUsersForm.frmMainFormReference = this;
            manageUsersForm.ShowDialog(this);
        }
        private void mnuTmZn_Click(object sender, System.EventArgs e)
        {
            frmOptionsTimeZoneForm tzForm = new frmOptionsTimeZoneForm();
            tzForm.ShowDialog(this);
        }
        /// <summary>
        /// Finds the first open frmViewManagerForm, maximises and activates it, then forwards the
        /// action named by contextMenu. Callers open one first: the right-click branches for Events
        /// View and view nodes call handleEventsView before showing the menu, and mnuNewView_Click
        /// does the same. An action string that matches none of the cases below only restores the
        /// cursor.
        /// </summary>
        private void handleViewsContextMenu(CViewDetails view, string contextMenu)
        {
            frmViewManagerForm vm = null;
            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmViewManagerForm))
                {
                    child.WindowState = FormWindowState.Maximized;
                    child.Activate();
                    vm = (frmViewManagerForm)child;
                    break;
                }
            }

            if (contextMenu.Equals("refresh"))
            {
                vm.refresh();
            }
            else if (contextMenu.Equals("delete"))
            {
                vm.deleteView(view, true);
            }
            else if (contextMenu.Equals("open"))
            {
                vm.handleViewNode(view);
            }
            else if (contextMenu.Equals("new"))
            {
                vm.newView();
            }
            else if (contextMenu.Equals("edit"))
            {
                vm.editView(view);
            }
            else if (contextMenu.Equals("delete all"))
            {
                vm.deleteAll();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handles a See More... node. Its parent is either a view node, whose Tag is a
        /// CViewDetails, or a field node, whose Tag is a CDatabaseField whose ParentView names the
        /// view. The open frmEventViewForm showing that view is asked to load more for the parent
        /// node; when no such form is open, nothing is loaded.
        /// </summary>
        private void handleMoreNode(TreeNode node)
        {
            try
            {
                // This may take a while
                Cursor = Cursors.WaitCursor;
                this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_moreNodes");
                CViewDetails view = null;
                bool flag = false;
                // From here on node is the parent, not the See More... node itself.
                node = node.Parent;
                if (node.Tag.GetType() == typeof(CViewDetails))
                {
                    view = (CViewDetails)(node.Tag);
                    flag = true;
                }
                else
                {
                    CDatabaseField CDatabaseField = (CDatabaseField)(node.Tag);
                    view = CDatabaseField.ParentView;
                }

                foreach (Form child in MdiChildren)
                {
                    if (child.GetType() == typeof(frmEventViewForm))
                    {
                        frmEventViewForm evm = (frmEventViewForm)child;
                        if (evm.ViewSource == view)
                        {
                            child.WindowState = FormWindowState.Maximized;
                            child.Activate();
                            if (flag)
                            {

                                // Tree layout is suspended while the event view adds nodes; the
                                // finally block resumes it once more in case an exception skipped
                                // the matching call.
                                tvwMWC.SuspendLayout();
                                evm.bringMoreDataForView(node);
                                tvwMWC.ResumeLayout();
                            }
                            else
                            {
                                tvwMWC.SuspendLayout();
                                evm.bringMoreDataForCDatabaseField(node);
                                tvwMWC.ResumeLayout();
                            }
                            break;
                            
                        }
                    }
                }
            }
            catch (System.Exception fail)
            {
                CStaticHelpers.HandleException(fail, true);
            }
            finally
            {
                Cursor = Cursors.Default;
                this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");
                tvwMWC.ResumeLayout(); // no harm to do again.
            }
        }

        /// <summary>
        /// Keeps a single frmViewManagerForm: an open one is maximised, its own status panel reset
        /// and activated; otherwise a new one is created bound to this tree and to eventNode. A
        /// given node gets image index 1; menu and toolbar callers pass null.
        /// </summary>
        private void handleEventsView(TreeNode node)
        {
            bool exists = false;

            this.Cursor = Cursors.WaitCursor;
            this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_open_views");

            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmViewManagerForm))
                {
                    child.WindowState = FormWindowState.Maximized;
                    frmViewManagerForm vmf = (frmViewManagerForm)child;
                    // This local sbar hides the field of the same name, so the text goes to the
                    // child form's status bar, not to this one; the same holds in the other
                    // single-instance handlers below.
                    StatusBar sbar = vmf.StatusBar;
                    sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

                    child.Activate();
                    exists = true;
                    break;
                }
            }
            if (exists == false)
            {
                frmViewManagerForm view = new frmViewManagerForm();

                view.MdiParent = this;
                view.WindowState = FormWindowState.Maximized;
                view.TreeSource = tvwMWC;
                view.EventsNode = eventNode;
                view.Show();
            }

            if (node != null)
            {
                node.SelectedImageIndex = 1;
                node.ImageIndex = 1;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens or reuses the frmEventViewForm whose ViewSource is the node's CViewDetails,
        /// compared with ==. In both cases the first tree level is rebuilt for the node, and the
        /// time that took, in whole seconds, goes into actualWaitTimeforoptimizer, which
        /// tvwMWC_AfterSelect compares with the optimizer threshold as soon as this returns.
        /// </summary>
        public void handleViewNode(TreeNode node)
        {
            frmEventViewForm view = null;
            bool exists = false;

            this.Cursor = Cursors.WaitCursor;
            StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_view_fetch");

            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmEventViewForm))
                {
                    frmEventViewForm evf = (frmEventViewForm)child;
                    // The node passed in must carry a CViewDetails in Tag; the cast is repeated
                    // for each open event view.
                    CViewDetails cd = (CViewDetails)node.Tag;

                    if (evf.ViewSource == cd)
                    {
                        view = (frmEventViewForm)child;
                        exists = true;
                        break;
                    }
                }
            }
            if (exists == false)
            {
                // Properties are set before Show and bFormLoading is raised, so the new form
                // starts with its source view and clicked node; constructFirstTreeLevel runs only
                // after Show.
                view = new frmEventViewForm();
                view.MdiParent = this;
                view.WindowState = FormWindowState.Maximized;
                view.ClickedNode = node;
                view.IsTopCDatabaseField = true;
                view.ViewSource = (CViewDetails)node.Tag;
                view.bFormLoading = true;
                view.Show();

                DateTime foreTime = DateTime.Now;
                view.constructFirstTreeLevel(node);
                DateTime backTime = DateTime.Now;
                TimeSpan timeDifference = backTime - foreTime;
                // The cast truncates, so a build that took 7.9 seconds stores 7.
                actualWaitTimeforoptimizer = (int)timeDifference.TotalSeconds;
                CDebugLogger.WriteDebugLog("handleViewNode, actualWaitTimeforoptimizer: " + this.actualWaitTimeforoptimizer.ToString(), DebugLevel.LOG_DEBUG);
            }
            else
            {
                view.WindowState = FormWindowState.Maximized;
                view.ClickedNode = node;
                view.IsTopCDatabaseField = true;
                view.ViewSource = (CViewDetails)node.Tag;
                view.Show();

                DateTime foreTime = DateTime.Now;
                view.constructFirstTreeLevel(node);
                DateTime backTime = DateTime.Now;
                TimeSpan timeDifference = backTime - foreTime;
                actualWaitTimeforoptimizer = (int)timeDifference.TotalSeconds;
                view.Activate();
            }

            if (node != null)
            {
                node.SelectedImageIndex = 1;
                node.ImageIndex = 1;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Expands a field node inside the event view that shows the field's ParentView, matched
        /// with Equals. That form is activated, told this is not a top-level field, builds the next
        /// levels under the node and then refreshes its status bar. The node gets image index 8
        /// whether or not a matching form was found, and errors are shown in a message box with the
        /// full exception text.
        /// </summary>
        private void handleCDatabaseField(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {

                frmEventViewForm evf;
                CDatabaseField CDatabaseField;
                foreach (Form child in MdiChildren)
                {
                    if (child.GetType() == typeof(frmEventViewForm))
                    {
                        evf = (frmEventViewForm)child;
                        CDatabaseField = (CDatabaseField)node.Tag;
                        if (evf.ViewSource.Equals(CDatabaseField.ParentView) == true)
                        {
                            evf.WindowState = FormWindowState.Maximized;
                            evf.DatabaseFieldNode = node;
                            evf.Activate();
                            evf.IsTopCDatabaseField = false;
                            evf.constructOtherTreeLevels(node);

                            evf.setStatusBar();

                            // Set the image index back to originial
                            node.ImageIndex = 8;
                            node.SelectedImageIndex = 8;


                            return;
                        }
                    }
                }

                node.ImageIndex = 8;
                node.SelectedImageIndex = 8;
            }
            catch (Exception fail)
            {
                System.Windows.Forms.MessageBox.Show(fail.ToString());
            }
            finally
            {

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reuses an open frmDeviceListForm or creates one bound to dvc; a given node gets image
        /// index 4 before the search.
        /// </summary>
        private void handleDevices(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;
            this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_open_devices");

            if (node != null)
            {
                node.SelectedImageIndex = 4;
                node.ImageIndex = 4;
            }

            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmDeviceListForm))
                {
                    child.WindowState = FormWindowState.Maximized;
                    // This dvc is a local that hides the field only inside the loop; the
                    // DeviceDataSource assignment below reads the field.
                    frmDeviceListForm dvc = (frmDeviceListForm)child;
                    StatusBar sbar = dvc.StatusBar;
                    sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

                    child.Activate();
                    break;
                }
            }
            // Relies on Activate above having made the found list the active child. When none was
            // found, or another kind of child is active, a new list is created.
            if (ActiveMdiChild == null || ActiveMdiChild.GetType() != typeof(frmDeviceListForm))
            {
                frmDeviceListForm device = new frmDeviceListForm();

                device.MdiParent = this;
                device.DeviceDataSource = dvc;
                device.WindowState = FormWindowState.Maximized;
                device.Show();
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Keeps a single frmReportManagerForm. A new one is stored in rm and the static flag set
        /// before TemplateCollection.loadAll runs, so the template-change handler, which calls
        /// rm.fillList, finds rm assigned. Failures are logged and rethrown as whatever
        /// CStaticHelpers.HandleException returns, so callers see an exception.
        /// </summary>
        public void handleReports(TreeNode node)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_main_rm");

                bool exists = false;

                foreach (Form child in MdiChildren)
                {
                    if (child.GetType() == typeof(frmReportManagerForm))
                    {
                        child.WindowState = FormWindowState.Maximized;
                        frmReportManagerForm evf = (frmReportManagerForm)child;
                        StatusBar sbar = evf.StatusBar;
                        sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

                        child.Activate();
                        exists = true;
                        break;
                    }
                }
                if (exists == false)
                {
                    rm = new frmReportManagerForm(TemplateCollection);
                    rm.MdiParent = this;
                    isReportNodeInitialized = true;
                    rm.WindowState = FormWindowState.Maximized;
                    TemplateCollection.loadAll();
                    rm.Show();
                }

                if (node != null)
                {
                    node.SelectedImageIndex = 2;
                    node.ImageIndex = 2;
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception fale)
            {
                CDebugLogger.WriteDebugLog("frmMainForm|handleReports| exception occured", DebugLevel.LOG_FATALERRORS);
                throw CStaticHelpers.HandleException(fale);
            }
        }

        /// <summary>
        /// Opens the device form, then marks the node with image index 5, the same index
        /// dvc_DeviceListChanged gives every device node.
        /// </summary>
        private void openDeviceDetails(TreeNode node)
        {
            getfrmDeviceForm(node);
            node.ImageIndex = 5;
            node.SelectedImageIndex = 5;
        }

        /// <summary>
        /// Works from the tree's SelectedNode rather than from the node argument; when called
        /// through AfterSelect they are the same node. Every open frmDeviceForm whose DeviceID
        /// matches the key parsed from that node's Tag is activated, and the loop does not stop at
        /// the first match. If none matches, a new form bound to dvc is opened for that ID.
        /// </summary>
        private void getfrmDeviceForm(TreeNode node)
        {
            bool exists = false;

            Form[] children = MdiChildren;
            foreach (Form child in children)
            {
                if (child.GetType() == typeof(frmDeviceForm))
                {
                    long id = long.Parse(tvwMWC.SelectedNode.Tag.ToString());
                    if (((frmDeviceForm)child).DeviceID == id)
                    {
                        child.Activate();
                        exists = true;
                    }
                }
            }

            if (exists == false)
            {
                frmDeviceForm device = new frmDeviceForm();
                if (device.DeviceDataSource == null)
                {
                    device.DeviceDataSource = dvc;

                }
                device.MdiParent = this;
                // The key is parsed as int here and as long in the search above, so device keys
                // must fit in an int.
                device.DeviceID = int.Parse(tvwMWC.SelectedNode.Tag.ToString());
                device.Show();
            }
        }

        /// <summary>
        /// Opens the filter dialog for a template node modally. The licence name given to it comes
        /// from the details the caller passes, which AfterSelect takes from module_windowsReports.
        /// The wait cursor set here is restored by AfterSelect's finally block once the dialog
        /// closes.
        /// </summary>
        private void openTemplate(TreeNode node, CLicenseDetails ld)
        {
            this.Cursor = Cursors.WaitCursor;
            CReportsTemplate template = (CReportsTemplate)node.Tag;
            StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_main_open") + ": " + template.ReportHeading;

            frmReportFilterForm frmFilter = new frmReportFilterForm(template, TemplateCollection);
            frmFilter.LicenseName = ld.LicName;
            frmFilter.ShowDialog(this);
        }

        /// <summary>
        /// A saved-report node sits under its template node, as fillReportsNode builds them, so
        /// node.Parent.Tag is the template passed to the filter dialog along with the saved filter.
        /// </summary>
        private void openSavedReport(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;
            CReportsSaved saved = (CReportsSaved)node.Tag;
            CReportsTemplate template = saved.ParentTemplate;
            StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_main_open") + ": " + saved.FilterTitle;

            frmReportFilterForm frmFilter = new frmReportFilterForm(saved, myTemplateCollection, (CReportsTemplate)node.Parent.Tag);
            frmFilter.ShowDialog(this);
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Reuses an open frmCKBManagerForm or creates and shows a new one maximised. Only
        /// SelectedImageIndex changes on the node, so its ImageIndex keeps the value from
        /// populateTree.
        /// </summary>
        private void handleKnowledgeBase(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;
            this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_open_kb");
            bool exists = false;

            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmCKBManagerForm))
                {
                    child.WindowState = FormWindowState.Maximized;
                    frmCKBManagerForm kb = (frmCKBManagerForm)child;
                    StatusBar sbar = kb.StatusBar;
                    sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

                    child.Activate();
                    exists = true;
                    break;
                }
            }
            if (exists == false)
            {
                frmCKBManagerForm kb = new frmCKBManagerForm();

                kb = new frmCKBManagerForm();
                kb.MdiParent = this;
                kb.WindowState = FormWindowState.Maximized;
                kb.Show();
            }

            if (node != null)
            {
                node.SelectedImageIndex = 3;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The same single-instance pattern for frmMiscHelpForm; no progress text is written to the
        /// status bar here, and again only SelectedImageIndex is changed.
        /// </summary>
        private void handleOnlineHelp(TreeNode node)
        {
            this.Cursor = Cursors.WaitCursor;

            bool exists = false;

            foreach (Form child in MdiChildren)
            {
                if (child.GetType() == typeof(frmMiscHelpForm))
                {
                    child.WindowState = FormWindowState.Maximized;
                    frmMiscHelpForm hf = (frmMiscHelpForm)child;
                    StatusBar sbar = hf.StatusBar;
                    sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

                    child.Activate();
                    exists = true;
                    break;
                }
            }
            if (exists == false)
            {
                frmMiscHelpForm help = new frmMiscHelpForm();

                help.MdiParent = this;
                help.WindowState = FormWindowState.Maximized;
                help.Show();
            }

            if (node != null)
            {
                node.SelectedImageIndex = 6;
            }



            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Turns each report assembly in the reports folder into a saved template. For a file such
        /// as Sales.dll the assembly is loaded from ReportsPath followed by the file name, so
        /// ReportsPath must end with a path separator, and the type named Sales, with no namespace,
        /// is created through its public parameterless constructor. The two excluded files are
        /// skipped by exact, case-sensitive name.
        /// </summary>
        public void saveDLLReportsToDataBase()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(CStaticHelpers.ReportsPath);
            FileInfo[] files = dirInfo.GetFiles("*.dll");
            CReportsTemplate template = null;
            object obj = null;
            System.Type type = null;
            Assembly assembly = null;
            string filenameExt = "";
            string filename = "";
            try
            {
                // Both catch blocks sit outside the loop, so the first failing file ends the scan
                // and the files after it are not saved.
                foreach (FileInfo f in files)
                {
                    template = new CReportsTemplate();
                    filenameExt = f.Name;
                    if (!(filenameExt.Equals("BaseClassForReports.dll") || filenameExt.Equals("ConCore.dll")))
                    {
                        filename = filenameExt.Replace(".dll", "");
                        assembly = Assembly.LoadFrom(CStaticHelpers.ReportsPath + filenameExt);
                        // GetType returns null when no type has that full name;
                        // Activator.CreateInstance then throws ArgumentNullException, which lands
                        // in the first catch and names the file.
                        type = assembly.GetType(filename);
                        obj = Activator.CreateInstance(type);
                        makeTemplate(template, obj, f, type);
                        template.save();
                    }
                }
            }
            catch (ArgumentNullException)
            {
                System.Windows.Forms.MessageBox.Show(CStaticHelpers.ReportsPath + filenameExt + " cannot be loaded", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception except)
            {
                CStaticHelpers.HandleException(except, true);
            }
        }

        /// <summary>
        /// Copies metadata from the report object by reflection: the file name becomes Path, and
        /// the Description, Title and ExcludedFields properties fill the description, heading and
        /// join list. Each property must exist and return a non-null value; otherwise a
        /// NullReferenceException propagates to the caller's general catch.
        /// </summary>
        public void makeTemplate(CReportsTemplate template, object obj, FileInfo file, System.Type type)
        {
            PropertyInfo prop = null;
            template.Path = file.Name;

            // Desc
            prop = type.GetProperty("Description");
            template.Description = prop.GetValue(obj, null).ToString();

            //Title
            prop = type.GetProperty("Title");
            template.ReportHeading = prop.GetValue(obj, null).ToString();

            //ExcludedFields
            prop = type.GetProperty("ExcludedFields");
            string mExcludedFields = prop.GetValue(obj, null).ToString();
            template.fillJoinList(mExcludedFields);
        }
        #endregion

        #region TV
        /// <summary>
        /// Routes a selected node by its Text or Tag type. The first three checks are separate ifs,
        /// so one node can pass several of them; the chain after them picks at most one branch by
        /// text or ancestor text. Each branch checks the matching module licence and stops with an
        /// error box when it is disabled. The finally block always restores the default cursor and
        /// status text, which also undoes the wait cursor that openTemplate leaves.
        /// </summary>
        private void tvwMWC_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Tree view node selected
            TreeNode node = e.Node;

            try
            {
                // MouseUp moves the selection back to the root after every non-right click;
                // selecting the root does nothing.
                if (node == tvwMWC.TopNode)
                {
                    return;
                }
                if (node.Text == "Events View")
                {
                    CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];
                    if (ld.Enable == false)
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    handleEventsView(node);

                }

                if ((node.Tag != null) && (node.Tag.GetType() == typeof(CViewDetails)))
                {
                    CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];
                    if (ld.Enable == false)
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    this.handleViewNode(node);
                    // Index optimizer prompt: shown non-modally when the view took longer than
                    // CMWGlobals.nWaitTimeForOptimizer and the global flag asks for it, unless the
                    // preference indexOnFromhost exists with a value other than the string false.
                    // With a threshold of 5, a build of 7 seconds and no such preference, the
                    // prompt appears. The measured time is reset to 0 on every path.
                    if (actualWaitTimeforoptimizer > CMWGlobals.nWaitTimeForOptimizer && CMWGlobals.isIndexOptimizerRequired == true)
                    {

                        actualWaitTimeforoptimizer = 0;
                        if (CMWGlobals.Preferences.ContainsKey("indexOnFromhost"))
                        {
                            CUserPrefs cup = (CUserPrefs)CMWGlobals.Preferences["indexOnFromhost"];
                            if (cup.DBValue.ToString() == "false")
                            {
                                frmMiscIndexOptimizerMsgBox miscIndexOptimzerMsgBox = new frmMiscIndexOptimizerMsgBox();
                                miscIndexOptimzerMsgBox.Show();
                            }
                        }
                        else
                        {
                            frmMiscIndexOptimizerMsgBox miscIndexOptimzerMsgBox = new frmMiscIndexOptimizerMsgBox();
                            miscIndexOptimzerMsgBox.Show();
                        }
                    }
                    else
                    {
                        actualWaitTimeforoptimizer = 0;
                    }
                }
                // Field nodes live inside an open event view; handleCDatabaseField expands them
                // there.
                if ((node.Tag != null) && node.Tag.GetType() == typeof(CDatabaseField))
                {
                    this.handleCDatabaseField(node);
                }
                // Routing compares against fixed node labels, so renaming a node's text needs the
                // matching comparisons changed here and in tvwMWC_MouseUp.
                if ((node != null) && node.Text == "See More...")
                {
                    this.handleMoreNode(node);
                }
                else if (node.Text == "Devices")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Text == Devices", DebugLevel.LOG_DEBUG);
                    CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_device];
                    if (ld.Enable == false)
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    this.handleDevices(node);
                }
                else if ((node.Parent != null) && node.Parent.Text == "Devices")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Parent != null && node.Parent.Text == Devices", DebugLevel.LOG_DEBUG);
                    CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_device];
                    if (ld.Enable == false)
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    this.openDeviceDetails(node);
                }
                else if (node.Text == "Reports")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Text == Reports", DebugLevel.LOG_DEBUG);
                    CLicenseDetails ld1 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_pixReports];
                    CLicenseDetails ld2 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports];
                    if (ld1.Enable || ld2.Enable)
                    {

                        this.handleReports(node);

                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
                else if ((node.Parent != null) && node.Parent.Text == "Reports")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Parent != null && node.Parent.Text == Reports", DebugLevel.LOG_DEBUG);
                    CLicenseDetails ld1 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_pixReports];
                    CLicenseDetails ld2 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports];
                    if (ld1.Enable || ld2.Enable)
                    {
                        this.openTemplate(node, ld2);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else if ((node.Parent != null) && (node.Parent.Parent != null) && (node.Parent.Parent.Text == "Reports"))
                {
                    CLicenseDetails ld1 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_pixReports];
                    CLicenseDetails ld2 = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports];
                    if (ld1.Enable || ld2.Enable)
                    {
                        this.openSavedReport(node);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
                else if (node.Text == "Knowledge Base")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Text == Knowledge Base", DebugLevel.LOG_DEBUG);
                    CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_kb];
                    if (ld.Enable == false)
                    {
                        System.Windows.Forms.MessageBox.Show("This module is expired. To enable it, request the trial from License Form.", "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    this.handleKnowledgeBase(node);
                }
                else if (node.Text == "Online Help")
                {
                    CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| node.Text == Online Help", DebugLevel.LOG_DEBUG);
                    this.handleOnlineHelp(node);
                }
            }
            catch (Exception exp)
            {
                CDebugLogger.WriteDebugLog("frmMainForm|tvwMWC_AfterSelect| exception occured", DebugLevel.LOG_FATALERRORS);
                CStaticHelpers.HandleException(exp, true);
            }
            finally
            {
                Cursor = Cursors.Default;
                this.sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");
            }
        }

        public void checkIsIndexRequired()
        {

        }
        /// <summary>
        /// Adds the five fixed branches under the tree's top node, which the designer loads from
        /// resources, and keeps references to the Events View, Devices and Reports nodes for later
        /// rebuilding. Only Events View gets a Tag, a plain string, so the Tag-type checks never
        /// take it for a view or field node. Load calls this once; a second call would add a second
        /// set of branches.
        /// </summary>
        public void populateTree()
        {
            TreeNode node = tvwMWC.TopNode;

            TreeNode evts = new TreeNode("Events View");
            evts.Tag = "Events View";
            evts.ImageIndex = 1;
            eventNode = evts;
            node.Nodes.Add(evts);

            deviceNode = new TreeNode("Devices");
            deviceNode.ImageIndex = 4;
            node.Nodes.Add(deviceNode);

            reportNode = new TreeNode("Reports");
            reportNode.ImageIndex = 2;
            node.Nodes.Add(reportNode);

            TreeNode kb = new TreeNode("Knowledge Base");
            kb.ImageIndex = 3;
            node.Nodes.Add(kb);

            TreeNode help = new TreeNode("Online Help");
            help.ImageIndex = 6;
            node.Nodes.Add(help);

            tvwMWC.ExpandAll();

        }
        /// <summary>
        /// Grows the status bar for event views and shrinks it back for anything else. From the
        /// three base panels, three empty panels are inserted at index 2, so [message, misc, user]
        /// becomes [message, misc, new, new, new, user] and the user panel moves to index 5.
        /// Removing index 2 three times restores the base layout.
        /// </summary>
        private void frmMainForm_MdiChildActivate(object sender, System.EventArgs e)
        {
            if (ActiveMdiChild != null && ActiveMdiChild.GetType() == typeof(frmEventViewForm))
            {
                // Six panels means the extra panels are already in place, so the event view only
                // refreshes their text.
                if (sbar.Panels.Count == 6)
                {
                    frmEventViewForm f = (frmEventViewForm)ActiveMdiChild;
                    f.setStatusBar();
                }
                if (statusBarUpdateRequired == true)
                {
                    sbar.Panels.Insert(2, new StatusBarPanel());
                    sbar.Panels.Insert(2, new StatusBarPanel());
                    sbar.Panels.Insert(2, new StatusBarPanel());
                    statusBarUpdateRequired = false;
                    frmEventViewForm f = (frmEventViewForm)ActiveMdiChild;
                    f.setStatusBar();
                }
            }
            else
            {
                if (sbar.Panels.Count == 6)
                {
                    sbar.Panels.RemoveAt(2);
                    sbar.Panels.RemoveAt(2);
                    sbar.Panels.RemoveAt(2);
                    statusBarUpdateRequired = true;
                }
            }
            // When a device form becomes active, the child of deviceNode with the same key is
            // selected; setting SelectedNode raises AfterSelect, which routes to openDeviceDetails
            // and activates that same form.
            if (ActiveMdiChild != null)
            {
                Form child = ActiveMdiChild;
                if (child.GetType() == typeof(frmDeviceForm))
                {
                    long id = ((frmDeviceForm)child).DeviceID;
                    int k = deviceNode.GetNodeCount(false);
                    for (int i = 0; i < k; i++)
                    {
                        if (long.Parse(deviceNode.Nodes[i].Tag.ToString()) == id)
                        {
                            tvwMWC.SelectedNode = deviceNode.Nodes[i];
                            break;
                        }
                    }
                }
            }
        }

        private void tvwMWC_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Stores the node under the pointer in both the field node and tvwMWC.Tag, then on a right
        /// click configures ctxDevices for that kind of node and shows it at the pointer. Item
        /// indexes: 0 add, 1 refresh, 2 delete all, 3 delete, 4 menuItem26, 5 and 6 report refresh
        /// and delete, 7 to 12 view refresh, new, open, edit, delete and delete all, 13 the network
        /// tools submenu.
        /// </summary>
        private void tvwMWC_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int x = e.X;
            int y = e.Y;

            node = tvwMWC.GetNodeAt(x, y);

            tvwMWC.Tag = node;

            if (e.Button == MouseButtons.Right)
            {
                if (node == null)
                {
                    return;
                }
                if (node == tvwMWC.TopNode)
                {
                    return;
                }
                // These two nodes have no menu; a right click opens them the way a selection
                // would.
                if (node.Text.Equals("Knowledge Base") || node.Text.Equals("Online Help"))
                {
                    TreeViewEventArgs tmp = new TreeViewEventArgs(node);
                    tvwMWC_AfterSelect(sender, tmp);
                }
                else if (node != null && node.Text == "Devices")
                {

                    // Devices branch: add, refresh and delete all.
                    ctxDevices.MenuItems[0].Visible = true;
                    ctxDevices.MenuItems[1].Visible = true;
                    ctxDevices.MenuItems[2].Visible = true;
                    ctxDevices.MenuItems[3].Visible = false;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = false;
                    ctxDevices.MenuItems[6].Visible = false;
                    ctxDevices.MenuItems[7].Visible = false;
                    ctxDevices.MenuItems[8].Visible = false;
                    ctxDevices.MenuItems[9].Visible = false;
                    ctxDevices.MenuItems[10].Visible = false;
                    ctxDevices.MenuItems[11].Visible = false;
                    ctxDevices.MenuItems[12].Visible = false;
                    ctxDevices.MenuItems[13].Visible = false;

                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));

                }
                else if (node != null && node.Text != "Daltetro Console" && node.Parent.Text == "Devices")
                {
                    ctxDevices.MenuItems[0].Visible = false;
                    ctxDevices.MenuItems[1].Visible = false;
                    ctxDevices.MenuItems[2].Visible = false;
                    ctxDevices.MenuItems[3].Visible = true;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = false;
                    ctxDevices.MenuItems[6].Visible = false;
                    ctxDevices.MenuItems[7].Visible = false;
                    ctxDevices.MenuItems[8].Visible = false;
                    ctxDevices.MenuItems[9].Visible = false;
                    ctxDevices.MenuItems[10].Visible = false;
                    ctxDevices.MenuItems[11].Visible = false;
                    ctxDevices.MenuItems[12].Visible = false;
                    ctxDevices.MenuItems[13].Visible = true;

                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));
                }
                else if (node != null && node.Text == "Reports")
                {
                    ctxDevices.MenuItems[0].Visible = false;
                    ctxDevices.MenuItems[1].Visible = false;
                    // Index 2 is delete all, which mnuCtxDeleteAll_Click sends to the report
                    // manager when the clicked node is Reports.
                    ctxDevices.MenuItems[2].Visible = true;
                    ctxDevices.MenuItems[3].Visible = false;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = true;
                    ctxDevices.MenuItems[6].Visible = false;
                    ctxDevices.MenuItems[7].Visible = false;
                    ctxDevices.MenuItems[8].Visible = false;
                    ctxDevices.MenuItems[9].Visible = false;
                    ctxDevices.MenuItems[10].Visible = false;
                    ctxDevices.MenuItems[11].Visible = false;
                    ctxDevices.MenuItems[12].Visible = false;
                    ctxDevices.MenuItems[13].Visible = false;

                    // Creates the report manager when none exists yet or the previous one was
                    // disposed, so the Reports delete-all entry always has rm to call; rm is
                    // assigned before loadAll for the same reason as in handleReports.
                    if (isReportNodeInitialized == false || rm == null || rm.IsDisposed)
                    {
                        rm = new frmReportManagerForm(TemplateCollection);
                        isReportNodeInitialized = true;
                        TemplateCollection.loadAll();
                    }
                    rm.MdiParent = this;
                    rm.Show();
                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));
                }

                else if ((node != null) && (node.Text != "Events View") && ((node.Parent.Text == "Reports") || (node.Parent.Parent.Text == "Reports")))
                {
                    ctxDevices.MenuItems[0].Visible = false;
                    ctxDevices.MenuItems[1].Visible = false;
                    ctxDevices.MenuItems[2].Visible = false;
                    ctxDevices.MenuItems[3].Visible = false;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = false;
                    ctxDevices.MenuItems[6].Visible = true;
                    ctxDevices.MenuItems[7].Visible = false;
                    ctxDevices.MenuItems[8].Visible = false;
                    ctxDevices.MenuItems[9].Visible = false;
                    ctxDevices.MenuItems[10].Visible = false;
                    ctxDevices.MenuItems[11].Visible = false;
                    ctxDevices.MenuItems[12].Visible = false;
                    ctxDevices.MenuItems[13].Visible = false;


                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));
                }
                else if (node != null && node.Text == "Events View")
                {
                    ctxDevices.MenuItems[0].Visible = false;
                    ctxDevices.MenuItems[1].Visible = false;
                    ctxDevices.MenuItems[2].Visible = false;
                    ctxDevices.MenuItems[3].Visible = false;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = false;
                    ctxDevices.MenuItems[6].Visible = false;
                    ctxDevices.MenuItems[7].Visible = true;
                    ctxDevices.MenuItems[8].Visible = true;
                    ctxDevices.MenuItems[9].Visible = false;
                    ctxDevices.MenuItems[10].Visible = false;
                    ctxDevices.MenuItems[11].Visible = false;
                    ctxDevices.MenuItems[12].Visible = true;
                    ctxDevices.MenuItems[13].Visible = false;


                    // Opening the view manager before the menu ensures handleViewsContextMenu
                    // finds one when an entry is chosen; this branch offers view refresh, new and
                    // delete all.
                    this.handleEventsView(node);
                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));
                }
                else if (node != null && node.Tag != null && node.Tag.GetType() == typeof(CViewDetails))
                {
                    // A view node: open, edit and delete; the node also takes image index 5.
                    ctxDevices.MenuItems[0].Visible = false;
                    ctxDevices.MenuItems[1].Visible = false;
                    ctxDevices.MenuItems[2].Visible = false;
                    ctxDevices.MenuItems[3].Visible = false;
                    ctxDevices.MenuItems[4].Visible = false;
                    ctxDevices.MenuItems[5].Visible = false;
                    ctxDevices.MenuItems[6].Visible = false;
                    ctxDevices.MenuItems[7].Visible = false;
                    ctxDevices.MenuItems[8].Visible = false;
                    ctxDevices.MenuItems[9].Visible = true;
                    ctxDevices.MenuItems[10].Visible = true;
                    ctxDevices.MenuItems[11].Visible = true;
                    ctxDevices.MenuItems[12].Visible = false;
                    ctxDevices.MenuItems[13].Visible = false;

                    this.handleEventsView(node);
                    node.SelectedImageIndex = 5;
                    node.ImageIndex = 5;
                    ctxDevices.Show(tvwMWC, new System.Drawing.Point(x, y));
                }
            }
            else
            {
                // Any other button moves the selection back to the root, so a later click on the
                // same node is a new selection change and AfterSelect runs for it again.
                tvwMWC.SelectedNode = tvwMWC.TopNode;
            }


            // menuItem26 is hidden after every mouse-up, whichever branch ran.
            ctxDevices.MenuItems[4].Visible = false;
        }
        #endregion

        /// <summary>
        /// Opens an empty device form bound to dvc as an MDI child; mnuNewDevice_Click reuses this
        /// handler.
        /// </summary>
        private void mnuCtxAdd_Click(object sender, System.EventArgs e)
        {
            frmDeviceForm childForm = new frmDeviceForm();
            childForm.DeviceDataSource = dvc;
            childForm.MdiParent = this;
            childForm.Show();
        }

        /// <summary>
        /// Only Yes deletes; No and Cancel both keep the device. The key comes from the field
        /// node's Tag, parsed as int.
        /// </summary>
        private void mnuCtxDelete_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(CMWGlobals.GetMsg("msg_del_dv"),
                CMWGlobals.GetMsg("cap_dev_mngr"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {

                    dvc.remove(int.Parse(node.Tag.ToString()));
                }
                catch (Exception fail)
                {
                    MessageBox.Show(CMWGlobals.GetMsg("msg_dev_ex") + fail.ToString(),
                        CMWGlobals.GetMsg("cap_dev_mngr"));
                }
            }
        }

        /// <summary>
        /// One menu entry serves two branches: when the right-clicked node stored in tvwMWC.Tag is
        /// Reports, it goes straight to the report manager's deleteAll without the device
        /// confirmation; otherwise every device is cleared after a Yes.
        /// </summary>
        private void mnuCtxDeleteAll_Click(object sender, System.EventArgs e)
        {
            if (tvwMWC.Tag != null && ((TreeNode)tvwMWC.Tag).Text == "Reports")
            {
                rm.deleteAll();
                return;
            }
            if (MessageBox.Show(CMWGlobals.GetMsg("msg_dev_delAll"),
                CMWGlobals.GetMsg("cap_dev_mngr"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                dvc.Clear();
            }
        }

        /// <summary>
        /// Adds a new CDevice to the device collection. 
        /// </summary>

        private void mnuDevAdd_Click(object sender, System.EventArgs e)
        {
            frmDeviceForm childForm = new frmDeviceForm();
            childForm.DeviceDataSource = dvc;		// Tie DB to this form
            childForm.MdiParent = this;
            childForm.Show();
        }

        /// <summary>
        /// Reloads all Device objects from the database.
        /// </summary>
        private void DeviceRefreshFromDB_Event(object sender, System.EventArgs e)
        {
            // Reloads dvc. Load calls this directly with null arguments, and the Devices context
            // menu reaches it through mnuCtxRefresh.
            dvc.getAllDevices();
        }

        /// <summary>
        /// Resposible for closing the application.
        /// </summary>
        private void mnuClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Used when the device collection is updated.
        /// </summary>
        /// <remarks>
        /// This will update the frmMainForm tree view's device node.
        /// </remarks>
        /// 
        private void dvc_DeviceListChanged(object sender, System.EventArgs e)
        {
            int max = dvc.Count;
            // AfterSelect is detached while the branch is rebuilt so clearing and adding nodes
            // cannot route a selection. A new delegate for the same method and target compares
            // equal, so -= removes the one the designer attached and += restores it.
            tvwMWC.AfterSelect -= new TreeViewEventHandler(tvwMWC_AfterSelect);
            deviceNode.Nodes.Clear();
            for (int i = 0; i != max; i++)
            {
                // Each node shows the device's assigned name and stores the collection key in Tag;
                // the key's text is later read back by long.Parse and int.Parse.
                deviceNode.Nodes.Add(new TreeNode(((Device)dvc.GetByIndex(i)).DeviceAssignedName));
                deviceNode.Nodes[i].Tag = dvc.GetKey(i);
                deviceNode.Nodes[i].ImageIndex = 5;
                deviceNode.Nodes[i].SelectedImageIndex = 5;
            }
            deviceNode.Expand();
            tvwMWC.AfterSelect += new TreeViewEventHandler(tvwMWC_AfterSelect);
        }
        /// <summary>
        /// Routes on the clicked button's Tag string, which comes from resources; a Tag not listed
        /// here does nothing.
        /// </summary>
        private void tbrMWC_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {

            // Evaluate the Button property to determine which button was clicked.
            switch (e.Button.Tag.ToString())
            {
                case "Connection":
                    frmDbOptions cdb = new frmDbOptions();
                    cdb.ShowDialog(this);
                    break;
                case "Close":
                    Close();
                    break;
                case "Knowledge base":
                    this.handleKnowledgeBase(null);
                    break;
                case "Reports":
                    this.handleReports(null);
                    break;
                case "Views":
                    this.handleEventsView(null);
                    break;
                case "Devices":
                    this.handleDevices(null);
                    break;
                case "Help":
                    try
                    {
                        System.Diagnostics.Process.Start(CStaticHelpers.StartupFolder + "\\MWConsole.chm");
                    }
                    catch (Exception fail)
                    {
                        CStaticHelpers.HandleException(fail, false);
                        MessageBox.Show(this, "Error opening the manual", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "Options":
                    // Drops the ctOptions menu just below the toolbar, at its left edge.
                    ctOptions.Show(tbrMWC, new Point(1, tbrMWC.Height));
                    break;
            }
        }

        /// <summary>
        /// The window size is recorded into preferences first so the following fillDB call includes
        /// it. Tool windows opened outside the MDI area were registered in CMWGlobals.Forms and are
        /// closed here before Application.Exit; Cancel is never set, so closing always proceeds.
        /// </summary>
        private void frmMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            saveApplicationSize();
            CMWGlobals.Preferences.fillDB();

            foreach (Form f in CMWGlobals.Forms.Values)
            {
                if (f != null)
                {
                    f.Close();
                }
            }
            Application.Exit();
        }
        /// <summary>
        /// Rebuilds the Reports branch with AfterSelect detached, then refreshes the report
        /// manager's list; rm must already be assigned whenever the collection raises this event.
        /// </summary>
        private void On_TemplateCollectionChanged(object sender, EventArgs e)
        {
            tvwMWC.AfterSelect -= new TreeViewEventHandler(tvwMWC_AfterSelect);
            fillReportsNode();
            rm.fillList(null);
            tvwMWC.AfterSelect += new TreeViewEventHandler(tvwMWC_AfterSelect);
        }

        /// <summary>
        /// Builds two levels under reportNode: one node per template with the template in Tag, and
        /// under it one node per saved report with the CReportsSaved in Tag. AfterSelect, MouseUp
        /// and openSavedReport rely on this parent and grandparent layout. BeginUpdate and
        /// EndUpdate hold painting until the whole branch is rebuilt.
        /// </summary>
        private void fillReportsNode()
        {
            tvwMWC.BeginUpdate();
            reportNode.Nodes.Clear();

            TreeNode tn, tn2 = null;
            foreach (CReportsTemplate t in TemplateCollection.GetValueList())
            {
                tn = new TreeNode(t.ReportHeading);
                tn.Tag = t;
                tn.ImageIndex = 2;
                tn.SelectedImageIndex = 2;
                reportNode.Nodes.Add(tn);

                foreach (CReportsSaved s in t.SavedReports)
                {
                    tn2 = new TreeNode(s.FilterTitle);
                    tn2.Tag = s;
                    tn2.ImageIndex = 7;
                    tn2.SelectedImageIndex = 7;
                    tn.Nodes.Add(tn2);
                }
            }
            tvwMWC.EndUpdate();
            reportNode.Expand();
        }

        private void mnuCtxReportRefresh_Click(object sender, System.EventArgs e)
        {
            // Delegates to the template collection; the tree changes only through
            // On_TemplateCollectionChanged when the collection signals a change.
            TemplateCollection.refresh();
        }

        private void mnuCtxReportDelete_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(CMWGlobals.GetMsg("msg_rep_del"),
                CMWGlobals.GetMsg("cap_Rep_Mgr"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The field node decides what is deleted: a template node removes the template, a
                // saved-report node the saved report, and any other Tag type does nothing.
                if (node.Tag.GetType() == typeof(CReportsTemplate))
                {
                    CReportsTemplate t = (CReportsTemplate)node.Tag;
                    TemplateCollection.delete(t, t.Id);
                }
                else if (node.Tag.GetType() == typeof(CReportsSaved))
                {
                    CReportsSaved saved = (CReportsSaved)node.Tag;
                    TemplateCollection.delete(saved, saved.ID);
                }
            }
        }

        private void mnuWebSearch_Click(object sender, System.EventArgs e)
        {
            // The global URL collection is created once and bound to the global connection string,
            // then refreshed on every open so the dialog lists the current rows.
            if (CMWGlobals.WebUrls == null)
            {
                CMWGlobals.WebUrls = new CWebSearchUrlCollection();
                CMWGlobals.WebUrls.ConnectionString = CMWGlobals.ConnectionString;
                CMWGlobals.WebUrls.refresh();
            }
            else
            {
                CMWGlobals.WebUrls.refresh();
            }
            try
            {
                frmMiscCWebSearchUrlForm frmWeb = new frmMiscCWebSearchUrlForm(CMWGlobals.WebUrls.GetValueList());
                frmWeb.ShowDialog(this);
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.ToString());
            }

        }

        private void frmMainForm_Activated(object sender, System.EventArgs e)
        {
            // Restores the default texts of the first two panels and resets the idle counter;
            // Deactivate resets it as well.
            StatusBar.Panels[0].Text = CMWGlobals.GetMsg("status_main_panel0");
            StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");
            bActiveForm = true;
            CMWGlobals.nIdleStart = 0;
        }

        private void frmMainForm_Deactivate(object sender, System.EventArgs e)
        {
            bActiveForm = false;
            CMWGlobals.nIdleStart = 0;
        }

        private void mnuViewMgr_Click(object sender, System.EventArgs e)
        {
            this.handleEventsView(null);
        }

        private void mnuDeviceMgr_Click(object sender, System.EventArgs e)
        {
            this.handleDevices(null);
        }

        private void mnuReportMgr_Click(object sender, System.EventArgs e)
        {
            this.handleReports(null);
        }

        private void mnuKbMgr_Click(object sender, System.EventArgs e)
        {
            this.handleKnowledgeBase(null);
        }

        private void mnuCtxViewRefresh_Click(object sender, System.EventArgs e)
        {
            this.handleViewsContextMenu(null, "refresh");
        }

        private void mnuCtxViewNew_Click(object sender, System.EventArgs e)
        {
            this.handleViewsContextMenu(null, "new");
        }

        private void mnuCtxViewOpen_Click(object sender, System.EventArgs e)
        {
            // Open, edit and delete cast the field node's Tag to CViewDetails; MouseUp shows these
            // entries only for nodes with that Tag type.
            this.handleViewsContextMenu((CViewDetails)node.Tag, "open");
        }

        private void mnuCtxViewEdit_Click(object sender, System.EventArgs e)
        {
            this.handleViewsContextMenu((CViewDetails)node.Tag, "edit");
        }

        private void mnuCtxViewDelete_Click(object sender, System.EventArgs e)
        {
            this.handleViewsContextMenu((CViewDetails)node.Tag, "delete");
        }

        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            frmMiscAboutForm about = new frmMiscAboutForm();
            about.ShowDialog(this);
        }

        private void mnuCtxViewDeleteAll_Click(object sender, System.EventArgs e)
        {
            this.handleViewsContextMenu(null, "delete all");
        }

        /// <summary>
        /// Opens the common filter dialog on the settings object that Load read from or wrote to
        /// CommonSet.xml.
        /// </summary>
        private void mnuCViewCommonSettings_Click(object sender, System.EventArgs e)
        {
            frmCommonFilterForm frmCommon = new frmCommonFilterForm();
            frmCommon.CommonSettings = CMWGlobals.CommonSettings;
            frmCommon.ShowDialog(this);
        }

        /// <summary>
        /// For a field node the tooltip and status panel 1 show the field's display name and the
        /// node text up to its first '('. A DisplayName of Source and node text Disk (12) give
        /// Source = Disk followed by a space. The text must contain '('. Other nodes and empty
        /// space turn the tip off and restore the default status text; the field node is updated
        /// here on every move.
        /// </summary>
        private void tvwMWC_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {


            int x = e.X;
            int y = e.Y;

            node = tvwMWC.GetNodeAt(x, y);
            if ((node != null) && (node.Tag != null))
            {
                if (node.Tag.GetType() == typeof(CDatabaseField))
                {
                    toolTip.Active = true;
                    CDatabaseField CDatabaseField = (CDatabaseField)node.Tag;
                    string tmp = node.Text;
                    int indexForName = tmp.IndexOf("(");
                    tmp = tmp.Substring(0, indexForName);
                    string display = CDatabaseField.DisplayName + " = " + tmp;
                    toolTip.SetToolTip(tvwMWC, display);


                    // The panel is written only when its text differs, so moving within one node
                    // does not reset it on every event.
                    if (sbar.Panels[1].Text != display)
                    {
                        sbar.Panels[1].Text = display;

                    }
                }
                else
                {
                    toolTip.Active = false;
                    if (sbar.Panels[1].Text != CMWGlobals.GetMsg("status_main_panel1"))
                    {
                        sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");
                    }
                }


            }
            else
            {
                toolTip.Active = false;
                if (sbar.Panels[1].Text != CMWGlobals.GetMsg("status_main_panel1"))
                {
                    sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");
                }
            }

        }

        /// <summary>
        /// Restores the default text that MouseMove may have replaced.
        /// </summary>
        private void tvwMWC_MouseLeave(object sender, System.EventArgs e)
        {
            sbar.Panels[1].Text = CMWGlobals.GetMsg("status_main_panel1");

        }

        private void mnufrmICMPLookUpForm_Click(object sender, System.EventArgs e)
        {
            frmICMPLookUpForm frmILF = new frmICMPLookUpForm();
            frmILF.ShowDialog(this);
        }

        private void mnuDeleteRecords_Click(object sender, System.EventArgs e)
        {
            frmToolDeleteForm frm = new frmToolDeleteForm();
            frm.ShowDialog(this);
        }

        private void mnuJM_Click(object sender, System.EventArgs e)
        {
            // The settings form receives this form both in its constructor and in Tag before being
            // shown modally; cmdJMOptions_Click and menuItem14_Click both route here.
            frmJMSettingsForm myfrmJMSettingsForm = new frmJMSettingsForm(this);

            myfrmJMSettingsForm.Tag = this;
            myfrmJMSettingsForm.ShowDialog(this);
            return;
        }

        private void mnuManual_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Opens the help file in the startup folder through the shell; any failure shows a
                // generic error instead of propagating.
                System.Diagnostics.Process.Start(CStaticHelpers.StartupFolder + "\\MWConsole.chm");
            }
            catch
            {
                MessageBox.Show(this, "Error opening the manual", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuHomePage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A failure to start the browser shows an error box instead of propagating.
                System.Diagnostics.Process.Start("http://www.product.example");
            }
            catch
            {
                MessageBox.Show(this, "Error opening DalteTro Hompage", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuSupportForum_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://forum.vendor.example/viewforum.php?f=2");
            }
            catch
            {
                MessageBox.Show(this, "Error opening DalteTro Forum", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuDatabaseSettings_Click(object sender, System.EventArgs e)
        {
            frmDbOptions cdb = new frmDbOptions();
            cdb.ShowDialog(this);
        }

        private void ctUsers_Click(object sender, System.EventArgs e)
        {
            mnuMngUsrs_Click(sender, e);
        }

        private void ctTimeZones_Click(object sender, System.EventArgs e)
        {
            mnuTmZn_Click(sender, e);
        }

        private void ctWebUrls_Click(object sender, System.EventArgs e)
        {
            mnuWebSearch_Click(sender, e);
        }

        private void ctCommonSettings_Click(object sender, System.EventArgs e)
        {
            mnuCViewCommonSettings_Click(sender, e);
        }

        /// <summary>
        /// After the licence dialog closes, enableDisableControls runs again, so a licence added or
        /// removed there takes effect at once. menuItem12 in the Options menu routes here too.
        /// </summary>
        private void menuItem9_Click(object sender, System.EventArgs e)
        {
            frmLicense frm = new frmLicense();
            frm.ShowDialog(this);
            this.enableDisableControls();
        }

        private void menuItem12_Click(object sender, System.EventArgs e)
        {
            menuItem9_Click(sender, e);
        }

        private void menuItem14_Click(object sender, System.EventArgs e)
        {
            mnuJM_Click(sender, e);
        }

        /// <summary>
        /// Tool windows are shown modeless and outside the MDI area. Each is stored in
        /// CMWGlobals.Forms under the incremented iFormCounter, so a counter at 3 registers this
        /// one under key 4, and frmMainForm_Closing closes it.
        /// </summary>
        private void mnuNetPing_Click(object sender, System.EventArgs e)
        {
            frmNetPing frm = new frmNetPing();
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        private void mnuNetTracert_Click(object sender, System.EventArgs e)
        {
            frmNetTraceRoute frm = new frmNetTraceRoute();
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        private void mnuNetPortScan_Click(object sender, System.EventArgs e)
        {
            frmNetPortScanner frm = new frmNetPortScanner();
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        private void menuItem17_Click(object sender, System.EventArgs e)
        {
            // Context-menu version: checks the network tools licence again and fills the target
            // box from the right-clicked node's text stored in tvwMWC.Tag, which for a device node
            // is the device's assigned name. menuItem18 and menuItem19 follow the same steps.
            CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_networkTools];
            if (ld.Enable == false)
            {
                MessageBox.Show("You cannot use this feature since you dont have a valid license for Network Tools.",
                    "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            frmNetPing frm = new frmNetPing();
            frm.txtIP.Text = ((TreeNode)tvwMWC.Tag).Text;
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_networkTools];
            if (ld.Enable == false)
            {
                MessageBox.Show("You cannot use this feature since you dont have a valid license for Network Tools.",
                    "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            frmNetTraceRoute frm = new frmNetTraceRoute();
            frm.txtIP.Text = ((TreeNode)tvwMWC.Tag).Text;
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        private void menuItem19_Click(object sender, System.EventArgs e)
        {
            CLicenseDetails ld = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_networkTools];
            if (ld.Enable == false)
            {
                MessageBox.Show("You cannot use this feature since you dont have a valid license for Network Tools.",
                    "DalteTro Console", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            frmNetPortScanner frm = new frmNetPortScanner();
            frm.txtIP.Text = ((TreeNode)tvwMWC.Tag).Text;
            CMWGlobals.iFormCounter++;
            CMWGlobals.Forms.Add(CMWGlobals.iFormCounter, frm);
            frm.Show();
        }

        /// <summary>
        /// Same dialog as mnuEventIDLicense_Click, reached from the Options menu.
        /// </summary>
        private void menuItem20_Click(object sender, System.EventArgs e)
        {
            frmEventIdLicenseForm frm = new frmEventIdLicenseForm();
            frm.ShowDialog(this);
        }

        private void menuItem21_Click(object sender, System.EventArgs e)
        {
            frmEventIdLicenseForm frm = new frmEventIdLicenseForm();
            frm.ShowDialog(this);
        }


        private void menuItem22_Click(object sender, System.EventArgs e)
        {
            frmOptionsGeneralForm frm = new frmOptionsGeneralForm();
            frm.ShowDialog(this);
        }

        private void mnuFile_Click(object sender, System.EventArgs e)
        {

        }

        private void menuItem23_Click(object sender, System.EventArgs e)
        {
            frmOptionsGeneralForm frm = new frmOptionsGeneralForm();
            frm.ShowDialog(this);
        }

        private void mnuBackupRecords_Click(object sender, System.EventArgs e)
        {
            // Opens the same form as record deletion, constructed with true;
            // mnuDeleteRecords_Click uses the parameterless constructor.
            frmToolDeleteForm frm = new frmToolDeleteForm(true);
            frm.ShowDialog(this);
        }

        private void mnuRetrieveRecords_Click(object sender, System.EventArgs e)
        {
            frmToolRetrievalForm frm = new frmToolRetrievalForm();
            frm.ShowDialog(this);
        }

        private void mnuExportImport_Click(object sender, System.EventArgs e)
        {
            frmCDatabaseSettingsForm frm = new frmCDatabaseSettingsForm();
            frm.ShowDialog(this);
        }

        private void menuItem27_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://lists.vendor.example/cgi-bin/mailman/listinfo/mwcon");
            }
            catch
            {
                MessageBox.Show(this, "Error opening Announcement Mailing List Page", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuItem28_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://lists.vendor.example/cgi-bin/mailman/listinfo/mwcon");
            }
            catch
            {
                MessageBox.Show("Error opening the link", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void menuItem29_Click(object sender, System.EventArgs e)
        {
            frmToolCreateIndexes frm = new frmToolCreateIndexes();
            // Shown modeless and without an owner, unlike the other database tools, which are
            // modal dialogs.
            frm.Show();

        }

        /// <summary>
        /// Runs every 250 ms once Load enables the timer. When the service is not installed, the
        /// three buttons are disabled and nothing else changes. Otherwise the state is refreshed,
        /// and buttons and picture are updated only when the state differs from the previous
        /// reading or all three buttons are enabled; no branch below leaves all three enabled, so
        /// that second condition can hold only before this method first updates them.
        /// </summary>
        private void TJMService_Tick(object sender, System.EventArgs e)
        {
            bool bUpdate = false;
            int ImageIndex = 0;
            //
            if (!CMWGlobals.myJMService.bServiceInstalled)
            {
                // Disable Menu
                this.cmdSVStart.Enabled = false;
                this.cmdSVStop.Enabled = false;
                this.cmdSVRestart.Enabled = false;
                return;
            }
            CMWGlobals.myJMService.GetServiceState();
            //
            if (this.cmdSVStart.Enabled && this.cmdSVStop.Enabled && this.cmdSVRestart.Enabled) { bUpdate = true; }
            if (CMWGlobals.myJMService.myLastState != CMWGlobals.myJMService.myCurState) { bUpdate = true; }
            if (bUpdate)
            {
                switch (CMWGlobals.myJMService.myCurState)
                {
                    // Running allows stop and restart with picture index 1; Stopped allows only
                    // start; Paused allows start and stop; any other state, such as a pending one,
                    // disables all three.
                    case ServiceControllerStatus.Running:
                        this.cmdSVStart.Enabled = false;
                        this.cmdSVStop.Enabled = true;
                        this.cmdSVRestart.Enabled = true;
                        ImageIndex = 1;
                        break;
                    case ServiceControllerStatus.Stopped:
                        this.cmdSVStart.Enabled = true;
                        this.cmdSVStop.Enabled = false;
                        this.cmdSVRestart.Enabled = false;
                        ImageIndex = 2;
                        break;
                    case ServiceControllerStatus.Paused:
                        this.cmdSVStart.Enabled = true;
                        this.cmdSVStop.Enabled = true;
                        this.cmdSVRestart.Enabled = false;
                        ImageIndex = 0;
                        break;
                    default:
                        this.cmdSVStart.Enabled = false;
                        this.cmdSVStop.Enabled = false;
                        this.cmdSVRestart.Enabled = false;
                        ImageIndex = 3;
                        break;
                }
                // Update Picture
                this.PBJMStatus.Image = this.ILServiceStatus.Images[ImageIndex];
            }
        }

        public void cmdSVStart_Click(object sender, System.EventArgs e)
        {
            // This may take long. Change Courcor to
            this.Cursor = Cursors.WaitCursor;
            // The cursor returns to default on both outcomes; a later timer tick shows the new
            // state.
            if (CMWGlobals.myJMService.StartService(30, true) == false) { this.Cursor = Cursors.Default; return; };

            // Restore Cursor
            this.Cursor = Cursors.Default;
        }

        public void cmdSVStop_Click(object sender, System.EventArgs e)
        {
            // This may take long. Change Courcor to
            this.Cursor = Cursors.WaitCursor;
            if (CMWGlobals.myJMService.StopService(30, true) == false) { this.Cursor = Cursors.Default; return; };

            // Restore Cursor
            this.Cursor = Cursors.Default;
        }

        public void cmdSVRestart_Click(object sender, System.EventArgs e)
        {
            // Stop then start, one after the other; the start still runs when the stop fails,
            // since cmdSVStop_Click returns nothing to check.
            this.cmdSVStop_Click(sender, e);
            this.cmdSVStart_Click(sender, e);

        }

        private void cmdJMOptions_Click(object sender, System.EventArgs e)
        {
            mnuJM_Click(sender, e);
        }

        /// <summary>
        /// Opens the wizard in mode new.
        /// </summary>
        public static void ShowWizard(string name)
        {
            ShowWizard(name, "new");
        }
        /// <summary>
        /// Loads the wizard assembly named by name plus .dll from WizardPath, creates the type of
        /// the same name in the console's Wizard namespace, sets its EditMode property to mode and
        /// calls its ShowDialog by reflection. A missing file gives a message naming the wizard;
        /// any other failure, such as a type or property that cannot be found, goes to
        /// HandleException.
        /// </summary>
        public static void ShowWizard(string name, string mode)
        {
            try
            {
                Assembly assembly = System.Reflection.Assembly.LoadFrom(CStaticHelpers.WizardPath + name + ".dll");
                System.Type type = assembly.GetType("Telvizo.DalteTro.Console.Wizard." + name);
                object obj = assembly.CreateInstance("Telvizo.DalteTro.Console.Wizard." + name);
                // An empty type array selects the ShowDialog overload that takes no parameters.
                System.Type[] ptypes = new System.Type[] { };

                PropertyInfo mode_prop = type.GetProperty("EditMode");
                mode_prop.SetValue(obj, mode, null);

                MethodInfo info = type.GetMethod("ShowDialog", ptypes);

                info.Invoke(obj, new object[] { });
            }
            catch (System.IO.FileNotFoundException)
            {
                CStaticHelpers.ShowErrorMessage("The wizard \"" + name + "\" was not found. ", "Missing wizard");
            }
            catch (Exception e)
            {
                CStaticHelpers.HandleException(e, true);
            }
        }

        public static void OpenOrderWebsite()
        {
            // Static so it can be called without a form instance. Unlike the menu link handlers it
            // catches nothing, so a failure to start the browser reaches the caller.
            System.Diagnostics.Process.Start("https://secure.vendor.example/eCommerce/MWConsProdOrder.asp");
        }

		/// <summary>
		/// Opens the view manager first so handleViewsContextMenu has one to forward new to.
		/// </summary>
		private void mnuNewView_Click(object sender, System.EventArgs e)
		{
			this.handleEventsView(null) ;
			this.mnuCtxViewNew_Click(sender,e) ;
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
				frmMiscAboutForm frmAbout = new frmMiscAboutForm() ;
				frmAbout.ShowDialog(this) ;
		}

        private void ctOptions_Popup(object sender, EventArgs e)
        {

        }

        private void menuItem23_Click_1(object sender, EventArgs e)
        {

        }

        private void mnuOrderLink_Click(object sender, EventArgs e)
        {
            OpenOrderWebsite();
        }

        private void mnuEventIDLicense_Click(object sender, EventArgs e)
        {
            frmEventIdLicenseForm frm = new frmEventIdLicenseForm();
            frm.ShowDialog(this);
        }

		private void mnuAnnoucementList_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://lists.vendor.example/cgi-bin/mailman/listinfo/mwcon");
			}
			catch
			{
				MessageBox.Show(this, "Error opening Announcement Mailing List Page", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
			}
		}

		private void ctxDevices_Popup(object sender, EventArgs e)
		{

		}

		private void mnuNewDevice_Click(object sender, System.EventArgs e)
		{
			this.mnuCtxAdd_Click(sender,e) ;
		}

		private void mnuNewDataSource_Click(object sender, System.EventArgs e)
		{
			// The wizard name doubles as the assembly file name and the type name in ShowWizard,
			// so wizardDataSource.dll must be present in WizardPath.
			ShowWizard("wizardDataSource") ;
		}

		private void mnuNewFormat_Click(object sender, System.EventArgs e)
		{
			// Same lookup as above, for wizardParserFormat.dll.
			ShowWizard("wizardParserFormat") ;
		}

    }
}
