using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Data;
using CrystalDecisions.Shared;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for frmReportFilterForm.
	/// </summary>
	/// 
	public class frmReportFilterForm : System.Windows.Forms.Form
	{
		private string licenseName = "";
		private System.Data.DataTable dtAllDataSources;
		private System.Data.DataTable dtUsedDataSources;

		


		#region Constructors and "other" methods
		/// <summary>
		/// This should never be called. If you need to generate a form then create an instance of frmReportFilterForm() 
		/// with the appropriate parameters. 
		/// </summary>
		/// 
		private string[] associated_semobj = null;
		private object obj = null;
		private Type type = null;
		private System.Reflection.Assembly assem = null;
 		public frmReportFilterForm()
		{

			try
			{
				this.Cursor= Cursors.WaitCursor;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				statusBar = CMWGlobals.StatusBar;
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				this.Cursor=Cursors.Default;
			}
		}
		
		/// <summary>
		/// Constructor for the form.
		/// </summary>
		/// <param name="t">The parent report</param>
		
		public frmReportFilterForm(CReportsTemplate t, CReportsTemplateCollection tt)
		{
			try
			{
				this.Cursor= Cursors.WaitCursor;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				this.Text = t.ReportHeading;
				statusBar=CMWGlobals.StatusBar;
				parent = t;
				this.CReportsTemplateCollection = tt;
				
				// A template has no saved report yet, so Generate stays off until a save enables
				// it.
				btnGenerateReport.Enabled = false;

				// The plug-in must be loaded before initialize(), because the select control setup
				// reads type and obj.
				if(t.Path.Trim().EndsWith(".dll"))
				{
					initDLLAssembly(t.Path);
				}	


				initialize(parent);
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				this.Cursor=Cursors.Default;
			}
		}
		
		/// <summary>
		/// Used to launch a saved report.
		/// </summary>
		/// <param name="s">The saved report object.</param>
		/// <param name="p">The parent template of the report.</param>
		public frmReportFilterForm(CReportsSaved s, CReportsTemplateCollection tt,CReportsTemplate p)
		{
			try
			{
				this.Cursor= Cursors.WaitCursor;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				this.Text = s.FilterTitle;
				statusBar = CMWGlobals.StatusBar;
				savedReport = s;
				this.CReportsTemplateCollection = tt;
				parent = p;
				
				btnGenerateReport.Enabled = true;

				if (parent.Path.Trim().EndsWith(".dll"))
				{
					initDLLAssembly(parent.Path);
				}	

				initialize(parent);
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				this.Cursor=Cursors.Default;
			}
		}

		#endregion
	
		#region custom functions

		public string LicenseName
		{
			set
			{
				licenseName = value;
			}
		}


		public CReportsTemplate ParentTemplate
		{
			get
			{
				return parent;
			}

			set
			{
				parent = value;
			}
		}

		public void StartInitFilters()
		{
			this.Cursor= Cursors.WaitCursor;

			initialize(parent);

			this.Cursor=Cursors.Default;
		}


		/// <summary>
		/// Intializes the form, and the listview object.
		/// </summary>
		/// <param name="t">The Parent of the saved report or plaint report.</param>
		private bool modified;
		private bool saveCompleted;
		private StatusBar statusBar;
		private void initialize(CReportsTemplate t)
		{
			if(t.Path.Trim().EndsWith(".dll"))
			{
				initSelectControlForDLLs();
			}
		}

		/// <summary>
		/// A true value highlights both save buttons in light yellow until a save or load clears
		/// it.
		/// </summary>
		private bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified=value;

				if(value)
				{
					cmdSave.BackColor = Color.LightYellow;
					cmdSaveClose.BackColor = Color.LightYellow;
				}
				else
				{
					cmdSave.BackColor = System.Drawing.SystemColors.Control;
					cmdSaveClose.BackColor = System.Drawing.SystemColors.Control;
				}
			}
		}

		/// <summary>
		/// Loads the report plug-in from CStaticHelpers.ReportsPath and creates one instance of it.
		/// Every later reflection call on type and obj depends on this, so the constructors run it
		/// before initialize(). The type name is the path with every ".dll" removed, so
		/// "Acme.Report.dll" looks up type "Acme.Report".
		/// </summary>
		private void initDLLAssembly(string fileName)
		{
			string fn = fileName;
			// Until February 2005 a trailing .dll was required. New versions don't need this. We simply remove it
            // if it exists - that way both old and new style can be used.
			string custAssemblyName = fn.Replace(".dll", "");
			assem = Assembly.LoadFrom(CStaticHelpers.ReportsPath+fn);
			type = assem.GetType(custAssemblyName);
			obj = Activator.CreateInstance(type);
			
			PropertyInfo prop = type.GetProperty("DisableAdvancedFilters");
			// The plug-in value must print as "True" or "False" for bool.Parse to accept it. If
			// the property is missing or the text doesn't parse, the exception reaches the
			// constructor's handler.
			bool prop_impl = bool.Parse(prop.GetValue(obj,null).ToString());

			if(!prop_impl)
			{
				this.cmdAdvancedFilters.Visible = true;
				
				// A new report has no stored advanced filter, so readXML is called only when a
				// saved report exists.
				if(savedReport != null)
				{
					MethodInfo m_method = type.GetMethod("readXML");
					object[] m_paramArray = new object[1];
					// Called before AdvancedFilterString is read.
					savedReport.getXmlString();
					m_paramArray[0]=savedReport.AdvancedFilterString;
					m_method.Invoke(obj,m_paramArray);
				}
			}

			lblTemplate.Visible = true;
			cbTemplate.Visible = true;	

			prop= type.GetProperty("RequiredSemObj");
			// The names returned by RequiredSemObj are later compared with the data source formats
			// in VerifyDataSourceFormat.
			associated_semobj = (string[])(prop.GetValue(obj,null));
		}


		private void initSelectControlForDLLs()
		{
			if(savedReport != null)
			{
				mySelectFormula.IsSavedReport = true;	
			}
			else
			{
				mySelectFormula.IsSavedReport = false;		
			}

			ArrayList tablenames=new ArrayList();
			tablenames.Add(CMWGlobals.szTableName);

			// When the plug-in disables the select formula control, its controls are disabled and
			// no data set is built for it.
			PropertyInfo prop= type.GetProperty("DisableSelectFormulaControl");
			bool prop_impl = bool.Parse(prop.GetValue(obj,null).ToString());
			if(!prop_impl)
			{
				selectInit=new CMiscSelectControlInitializer(this.mySelectFormula,tablenames,parent.JoinConditions);
				selectInit.InitializeDataSet();
				this.mySelectFormula.SetFilterControls(true);

			}
			else
			{
				mySelectFormula.disableControls();
			}
		}

		#endregion

		#region Designer function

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
		/// 



		private System.Windows.Forms.Button btnGenerateReport;
		private CMiscSelectControlInitializer selectInit;
		private CReportsTemplateCollection CReportsTemplateCollection;
		private CReportsTemplate parent;
		private CReportsSaved savedReport;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdAdvancedFilters;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TabPage tbGeneral;
		private System.Windows.Forms.ComboBox cboImageLocation;
		private System.Windows.Forms.ComboBox cbTemplate;
		private System.Windows.Forms.Label lblTemplate;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.OpenFileDialog dialoguefrmReportFilterForm;
		private ctlSelectFormula mySelectFormula;
		private System.Windows.Forms.Button cmdSaveClose;
		private System.Windows.Forms.GroupBox gbhtmlReport;
		private System.Windows.Forms.GroupBox gbCrystalReport;
		private System.Windows.Forms.RadioButton rbHtmlReport;
		private System.Windows.Forms.RadioButton rbCrystalReport;
		private System.Windows.Forms.CheckBox chkReportViewer;
		private System.Windows.Forms.CheckBox chExportIntoFile;
		private System.Windows.Forms.Label lxlExportAs;
		private System.Windows.Forms.ComboBox cbExportAs;
		private System.Windows.Forms.Label lblPickImagesFrom; 
		private System.Windows.Forms.CheckBox chkOpenHtmlAfterCreation;
		private System.Windows.Forms.CheckBox chkOpenCrystalAfterCreation;
		private System.Windows.Forms.ComboBox cbAvailableDataSources;
		private System.Windows.Forms.Label lblAvailableDataSources;
		private System.Windows.Forms.Label lblDataSourcesInUse;
		private System.Windows.Forms.ListBox lbUsedDataSources;
		private System.Windows.Forms.Button cmdAddDataSource;
		private System.Windows.Forms.Button cmdNewDataSource;
		private System.Windows.Forms.Button cmdRemoveDSfromList;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.GroupBox gbReportFormat;
		private System.Windows.Forms.TabPage tbFilterOptions;
		private System.Windows.Forms.TabPage tbDataSources;
		private System.Windows.Forms.Button cmdEditDataSource;
		private System.Windows.Forms.Button cmdDeleteDataSource;

		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportFilterForm));
			this.btnGenerateReport = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdAdvancedFilters = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tbGeneral = new System.Windows.Forms.TabPage();
			this.gbReportFormat = new System.Windows.Forms.GroupBox();
			this.rbHtmlReport = new System.Windows.Forms.RadioButton();
			this.rbCrystalReport = new System.Windows.Forms.RadioButton();
			this.gbhtmlReport = new System.Windows.Forms.GroupBox();
			this.cboImageLocation = new System.Windows.Forms.ComboBox();
			this.lblPickImagesFrom = new System.Windows.Forms.Label();
			this.cbTemplate = new System.Windows.Forms.ComboBox();
			this.lblTemplate = new System.Windows.Forms.Label();
			this.chkOpenHtmlAfterCreation = new System.Windows.Forms.CheckBox();
			this.gbCrystalReport = new System.Windows.Forms.GroupBox();
			this.chkOpenCrystalAfterCreation = new System.Windows.Forms.CheckBox();
			this.cbExportAs = new System.Windows.Forms.ComboBox();
			this.lxlExportAs = new System.Windows.Forms.Label();
			this.chExportIntoFile = new System.Windows.Forms.CheckBox();
			this.chkReportViewer = new System.Windows.Forms.CheckBox();
			this.tbDataSources = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cmdDeleteDataSource = new System.Windows.Forms.Button();
			this.cmdEditDataSource = new System.Windows.Forms.Button();
			this.cmdRemoveDSfromList = new System.Windows.Forms.Button();
			this.cmdNewDataSource = new System.Windows.Forms.Button();
			this.cmdAddDataSource = new System.Windows.Forms.Button();
			this.lbUsedDataSources = new System.Windows.Forms.ListBox();
			this.lblDataSourcesInUse = new System.Windows.Forms.Label();
			this.lblAvailableDataSources = new System.Windows.Forms.Label();
			this.cbAvailableDataSources = new System.Windows.Forms.ComboBox();
			this.tbFilterOptions = new System.Windows.Forms.TabPage();
			this.mySelectFormula = new ctlSelectFormula();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdSaveClose = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.dialoguefrmReportFilterForm = new System.Windows.Forms.OpenFileDialog();
			this.tabControl1.SuspendLayout();
			this.tbGeneral.SuspendLayout();
			this.gbReportFormat.SuspendLayout();
			this.gbhtmlReport.SuspendLayout();
			this.gbCrystalReport.SuspendLayout();
			this.tbDataSources.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tbFilterOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnGenerateReport
			// 
			this.btnGenerateReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGenerateReport.Image = ((System.Drawing.Image)(resources.GetObject("btnGenerateReport.Image")));
			this.btnGenerateReport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnGenerateReport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnGenerateReport.Location = new System.Drawing.Point(360, 425);
			this.btnGenerateReport.Name = "btnGenerateReport";
			this.btnGenerateReport.Size = new System.Drawing.Size(112, 24);
			this.btnGenerateReport.TabIndex = 44;
			this.btnGenerateReport.Text = "Generate Report";
			this.btnGenerateReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.btnGenerateReport, "Generates the report based on the settings that you have made on this form");
			this.btnGenerateReport.Click += new System.EventHandler(this.btnGenerateReport_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Image = ((System.Drawing.Image)(resources.GetObject("cmdCancel.Image")));
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdCancel.Location = new System.Drawing.Point(668, 425);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(56, 24);
			this.cmdCancel.TabIndex = 47;
			this.cmdCancel.Text = "Close";
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.cmdCancel, "Closes this form");
			// 
			// cmdAdvancedFilters
			// 
			this.cmdAdvancedFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdAdvancedFilters.Image = ((System.Drawing.Image)(resources.GetObject("cmdAdvancedFilters.Image")));
			this.cmdAdvancedFilters.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdAdvancedFilters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdAdvancedFilters.Location = new System.Drawing.Point(0, 424);
			this.cmdAdvancedFilters.Name = "cmdAdvancedFilters";
			this.cmdAdvancedFilters.Size = new System.Drawing.Size(120, 24);
			this.cmdAdvancedFilters.TabIndex = 40;
			this.cmdAdvancedFilters.Text = "Advanced Filters...";
			this.cmdAdvancedFilters.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.cmdAdvancedFilters, "Allows you to apply advanced filters related to this report");
			this.cmdAdvancedFilters.Visible = false;
			this.cmdAdvancedFilters.Click += new System.EventHandler(this.cmdAdvancedFilters_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tbGeneral);
			this.tabControl1.Controls.Add(this.tbDataSources);
			this.tabControl1.Controls.Add(this.tbFilterOptions);
			this.tabControl1.ItemSize = new System.Drawing.Size(98, 18);
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(740, 416);
			this.tabControl1.TabIndex = 10;
			// 
			// tbGeneral
			// 
			this.tbGeneral.Controls.Add(this.gbReportFormat);
			this.helpProvider1.SetHelpKeyword(this.tbGeneral, "GeneralTab3.htm");
			this.helpProvider1.SetHelpNavigator(this.tbGeneral, System.Windows.Forms.HelpNavigator.Topic);
			this.tbGeneral.Location = new System.Drawing.Point(4, 22);
			this.tbGeneral.Name = "tbGeneral";
			this.helpProvider1.SetShowHelp(this.tbGeneral, true);
			this.tbGeneral.Size = new System.Drawing.Size(732, 390);
			this.tbGeneral.TabIndex = 2;
			this.tbGeneral.Text = "General";
			// 
			// gbReportFormat
			// 
			this.gbReportFormat.Controls.Add(this.rbHtmlReport);
			this.gbReportFormat.Controls.Add(this.rbCrystalReport);
			this.gbReportFormat.Controls.Add(this.gbhtmlReport);
			this.gbReportFormat.Controls.Add(this.gbCrystalReport);
			this.gbReportFormat.Location = new System.Drawing.Point(8, 8);
			this.gbReportFormat.Name = "gbReportFormat";
			this.gbReportFormat.Size = new System.Drawing.Size(720, 200);
			this.gbReportFormat.TabIndex = 21;
			this.gbReportFormat.TabStop = false;
			this.gbReportFormat.Text = "Report Format Options";
			// 
			// rbHtmlReport
			// 
			this.rbHtmlReport.Location = new System.Drawing.Point(8, 24);
			this.rbHtmlReport.Name = "rbHtmlReport";
			this.rbHtmlReport.Size = new System.Drawing.Size(344, 16);
			this.rbHtmlReport.TabIndex = 20;
			this.rbHtmlReport.Text = "Use legacy HTML Report Format";
			this.rbHtmlReport.CheckedChanged += new System.EventHandler(this.rbHtmlReport_CheckedChanged);
			// 
			// rbCrystalReport
			// 
			this.rbCrystalReport.Checked = true;
			this.rbCrystalReport.Location = new System.Drawing.Point(360, 24);
			this.rbCrystalReport.Name = "rbCrystalReport";
			this.rbCrystalReport.Size = new System.Drawing.Size(344, 16);
			this.rbCrystalReport.TabIndex = 0;
			this.rbCrystalReport.TabStop = true;
			this.rbCrystalReport.Text = "Use Crystal Report format (More flexible and more Options)";
			this.rbCrystalReport.CheckedChanged += new System.EventHandler(this.rbCrystalReport_CheckedChanged);
			// 
			// gbhtmlReport
			// 
			this.gbhtmlReport.Controls.Add(this.cboImageLocation);
			this.gbhtmlReport.Controls.Add(this.lblPickImagesFrom);
			this.gbhtmlReport.Controls.Add(this.cbTemplate);
			this.gbhtmlReport.Controls.Add(this.lblTemplate);
			this.gbhtmlReport.Controls.Add(this.chkOpenHtmlAfterCreation);
			this.gbhtmlReport.Location = new System.Drawing.Point(8, 48);
			this.gbhtmlReport.Name = "gbhtmlReport";
			this.gbhtmlReport.Size = new System.Drawing.Size(344, 128);
			this.gbhtmlReport.TabIndex = 17;
			this.gbhtmlReport.TabStop = false;
			this.gbhtmlReport.Text = "HTML Report related Options";
			// 
			// cboImageLocation
			// 
			this.cboImageLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cboImageLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboImageLocation.ItemHeight = 13;
			this.cboImageLocation.Items.AddRange(new object[] {
																  "Web",
																  "Local Path"});
			this.cboImageLocation.Location = new System.Drawing.Point(224, 24);
			this.cboImageLocation.Name = "cboImageLocation";
			this.cboImageLocation.Size = new System.Drawing.Size(112, 21);
			this.cboImageLocation.TabIndex = 13;
			this.toolTip1.SetToolTip(this.cboImageLocation, "Allows you to select the images that are displayed in the report from web or from" +
				" the local drive");
			this.cboImageLocation.SelectedIndexChanged += new System.EventHandler(this.cboImageLocation_SelectedIndexChanged);
			// 
			// lblPickImagesFrom
			// 
			this.lblPickImagesFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblPickImagesFrom.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPickImagesFrom.Location = new System.Drawing.Point(8, 24);
			this.lblPickImagesFrom.Name = "lblPickImagesFrom";
			this.lblPickImagesFrom.Size = new System.Drawing.Size(200, 16);
			this.lblPickImagesFrom.TabIndex = 12;
			this.lblPickImagesFrom.Text = "Pick images from :";
			// 
			// cbTemplate
			// 
			this.cbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTemplate.ItemHeight = 13;
			this.cbTemplate.Location = new System.Drawing.Point(224, 48);
			this.cbTemplate.Name = "cbTemplate";
			this.cbTemplate.Size = new System.Drawing.Size(112, 21);
			this.cbTemplate.TabIndex = 11;
			this.toolTip1.SetToolTip(this.cbTemplate, "Allows you to select the template of this report.");
			this.cbTemplate.Visible = false;
			this.cbTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTemplate_SelectedIndexChanged);
			// 
			// lblTemplate
			// 
			this.lblTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTemplate.Location = new System.Drawing.Point(8, 48);
			this.lblTemplate.Name = "lblTemplate";
			this.lblTemplate.Size = new System.Drawing.Size(200, 24);
			this.lblTemplate.TabIndex = 10;
			this.lblTemplate.Text = "Select Template for Generated Report";
			this.lblTemplate.Visible = false;
			// 
			// chkOpenHtmlAfterCreation
			// 
			this.chkOpenHtmlAfterCreation.Checked = true;
			this.chkOpenHtmlAfterCreation.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOpenHtmlAfterCreation.Location = new System.Drawing.Point(8, 88);
			this.chkOpenHtmlAfterCreation.Name = "chkOpenHtmlAfterCreation";
			this.chkOpenHtmlAfterCreation.Size = new System.Drawing.Size(328, 16);
			this.chkOpenHtmlAfterCreation.TabIndex = 21;
			this.chkOpenHtmlAfterCreation.Text = "Open report after creation";
			this.chkOpenHtmlAfterCreation.CheckedChanged += new System.EventHandler(this.chkOpenHtmlAfterCreation_CheckedChanged);
			// 
			// gbCrystalReport
			// 
			this.gbCrystalReport.Controls.Add(this.chkOpenCrystalAfterCreation);
			this.gbCrystalReport.Controls.Add(this.cbExportAs);
			this.gbCrystalReport.Controls.Add(this.lxlExportAs);
			this.gbCrystalReport.Controls.Add(this.chExportIntoFile);
			this.gbCrystalReport.Controls.Add(this.chkReportViewer);
			this.gbCrystalReport.Location = new System.Drawing.Point(360, 48);
			this.gbCrystalReport.Name = "gbCrystalReport";
			this.gbCrystalReport.Size = new System.Drawing.Size(344, 128);
			this.gbCrystalReport.TabIndex = 19;
			this.gbCrystalReport.TabStop = false;
			this.gbCrystalReport.Text = "Crystal Report related Options";
			// 
			// chkOpenCrystalAfterCreation
			// 
			this.chkOpenCrystalAfterCreation.Location = new System.Drawing.Point(24, 88);
			this.chkOpenCrystalAfterCreation.Name = "chkOpenCrystalAfterCreation";
			this.chkOpenCrystalAfterCreation.Size = new System.Drawing.Size(304, 16);
			this.chkOpenCrystalAfterCreation.TabIndex = 22;
			this.chkOpenCrystalAfterCreation.Text = "Open generated report after creation";
			this.chkOpenCrystalAfterCreation.CheckedChanged += new System.EventHandler(this.chkOpenCrystalAfterCreation_CheckedChanged);
			// 
			// cbExportAs
			// 
			this.cbExportAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExportAs.Location = new System.Drawing.Point(104, 64);
			this.cbExportAs.Name = "cbExportAs";
			this.cbExportAs.Size = new System.Drawing.Size(224, 21);
			this.cbExportAs.TabIndex = 3;
			this.cbExportAs.SelectedIndexChanged += new System.EventHandler(this.cbExportAs_SelectedIndexChanged);
			// 
			// lxlExportAs
			// 
			this.lxlExportAs.Location = new System.Drawing.Point(24, 64);
			this.lxlExportAs.Name = "lxlExportAs";
			this.lxlExportAs.Size = new System.Drawing.Size(72, 16);
			this.lxlExportAs.TabIndex = 2;
			this.lxlExportAs.Text = "Export as: ";
			// 
			// chExportIntoFile
			// 
			this.chExportIntoFile.Location = new System.Drawing.Point(8, 40);
			this.chExportIntoFile.Name = "chExportIntoFile";
			this.chExportIntoFile.Size = new System.Drawing.Size(320, 24);
			this.chExportIntoFile.TabIndex = 1;
			this.chExportIntoFile.Text = "Export Report into file after creation";
			this.chExportIntoFile.CheckedChanged += new System.EventHandler(this.chExportIntoFile_CheckedChanged);
			// 
			// chkReportViewer
			// 
			this.chkReportViewer.Location = new System.Drawing.Point(8, 16);
			this.chkReportViewer.Name = "chkReportViewer";
			this.chkReportViewer.Size = new System.Drawing.Size(320, 24);
			this.chkReportViewer.TabIndex = 0;
			this.chkReportViewer.Text = "Open in Report Viewer after creation";
			this.chkReportViewer.CheckedChanged += new System.EventHandler(this.chkReportViewer_CheckedChanged);
			// 
			// tbDataSources
			// 
			this.tbDataSources.Controls.Add(this.groupBox4);
			this.helpProvider1.SetHelpKeyword(this.tbDataSources, "LogFilesReportsTab.htm");
			this.helpProvider1.SetHelpNavigator(this.tbDataSources, System.Windows.Forms.HelpNavigator.Topic);
			this.tbDataSources.Location = new System.Drawing.Point(4, 22);
			this.tbDataSources.Name = "tbDataSources";
			this.helpProvider1.SetShowHelp(this.tbDataSources, true);
			this.tbDataSources.Size = new System.Drawing.Size(732, 390);
			this.tbDataSources.TabIndex = 1;
			this.tbDataSources.Text = "Data Sources";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cmdDeleteDataSource);
			this.groupBox4.Controls.Add(this.cmdEditDataSource);
			this.groupBox4.Controls.Add(this.cmdRemoveDSfromList);
			this.groupBox4.Controls.Add(this.cmdNewDataSource);
			this.groupBox4.Controls.Add(this.cmdAddDataSource);
			this.groupBox4.Controls.Add(this.lbUsedDataSources);
			this.groupBox4.Controls.Add(this.lblDataSourcesInUse);
			this.groupBox4.Controls.Add(this.lblAvailableDataSources);
			this.groupBox4.Controls.Add(this.cbAvailableDataSources);
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(728, 200);
			this.groupBox4.TabIndex = 20;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Data Source Configurations";
			// 
			// cmdDeleteDataSource
			// 
			this.cmdDeleteDataSource.Image = ((System.Drawing.Image)(resources.GetObject("cmdDeleteDataSource.Image")));
			this.cmdDeleteDataSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdDeleteDataSource.Location = new System.Drawing.Point(442, 40);
			this.cmdDeleteDataSource.Name = "cmdDeleteDataSource";
			this.cmdDeleteDataSource.Size = new System.Drawing.Size(64, 24);
			this.cmdDeleteDataSource.TabIndex = 4;
			this.cmdDeleteDataSource.Text = "Delete";
			this.cmdDeleteDataSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.cmdDeleteDataSource, "Start the wizard in order to delete an \r\nexisting data source.");
			this.cmdDeleteDataSource.Click += new System.EventHandler(this.cmdDeleteDataSource_Click);
			// 
			// cmdEditDataSource
			// 
			this.cmdEditDataSource.Image = ((System.Drawing.Image)(resources.GetObject("cmdEditDataSource.Image")));
			this.cmdEditDataSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdEditDataSource.Location = new System.Drawing.Point(372, 40);
			this.cmdEditDataSource.Name = "cmdEditDataSource";
			this.cmdEditDataSource.Size = new System.Drawing.Size(64, 24);
			this.cmdEditDataSource.TabIndex = 3;
			this.cmdEditDataSource.Text = "Edit";
			this.cmdEditDataSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.cmdEditDataSource, "It opens the data source wizard in order\r\nto change an existing data source.");
			this.cmdEditDataSource.Click += new System.EventHandler(this.cmdEditDataSource_Click);
			// 
			// cmdRemoveDSfromList
			// 
			this.cmdRemoveDSfromList.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemoveDSfromList.Image")));
			this.cmdRemoveDSfromList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdRemoveDSfromList.Location = new System.Drawing.Point(232, 80);
			this.cmdRemoveDSfromList.Name = "cmdRemoveDSfromList";
			this.cmdRemoveDSfromList.Size = new System.Drawing.Size(73, 24);
			this.cmdRemoveDSfromList.TabIndex = 6;
			this.cmdRemoveDSfromList.Text = "Remove";
			this.cmdRemoveDSfromList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.cmdRemoveDSfromList, "Remove the current selected item from the\r\n\"Data source in use\" box.");
			this.cmdRemoveDSfromList.Click += new System.EventHandler(this.cmdRemoveDSfromList_Click);
			// 
			// cmdNewDataSource
			// 
			this.cmdNewDataSource.Image = ((System.Drawing.Image)(resources.GetObject("cmdNewDataSource.Image")));
			this.cmdNewDataSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdNewDataSource.Location = new System.Drawing.Point(302, 40);
			this.cmdNewDataSource.Name = "cmdNewDataSource";
			this.cmdNewDataSource.Size = new System.Drawing.Size(64, 24);
			this.cmdNewDataSource.TabIndex = 2;
			this.cmdNewDataSource.Text = "New";
			this.cmdNewDataSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.cmdNewDataSource, "Starts the data source wizard in order to\r\ncreate a new data source.");
			this.cmdNewDataSource.Click += new System.EventHandler(this.cmdNewDataSource_Click);
			// 
			// cmdAddDataSource
			// 
			this.cmdAddDataSource.Image = ((System.Drawing.Image)(resources.GetObject("cmdAddDataSource.Image")));
			this.cmdAddDataSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdAddDataSource.Location = new System.Drawing.Point(232, 40);
			this.cmdAddDataSource.Name = "cmdAddDataSource";
			this.cmdAddDataSource.Size = new System.Drawing.Size(64, 24);
			this.cmdAddDataSource.TabIndex = 1;
			this.cmdAddDataSource.Text = "&Add";
			this.cmdAddDataSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.toolTip1.SetToolTip(this.cmdAddDataSource, "Add the currently selected \"Available data source\"\r\nto the \"Data source in use\" l" +
				"ist.");
			this.cmdAddDataSource.Click += new System.EventHandler(this.cmdAddDataSource_Click);
			// 
			// lbUsedDataSources
			// 
			this.lbUsedDataSources.Location = new System.Drawing.Point(8, 80);
			this.lbUsedDataSources.Name = "lbUsedDataSources";
			this.lbUsedDataSources.Size = new System.Drawing.Size(216, 108);
			this.lbUsedDataSources.TabIndex = 5;
			// 
			// lblDataSourcesInUse
			// 
			this.lblDataSourcesInUse.Location = new System.Drawing.Point(8, 64);
			this.lblDataSourcesInUse.Name = "lblDataSourcesInUse";
			this.lblDataSourcesInUse.Size = new System.Drawing.Size(216, 16);
			this.lblDataSourcesInUse.TabIndex = 2;
			this.lblDataSourcesInUse.Text = "Data source(s) in use:";
			// 
			// lblAvailableDataSources
			// 
			this.lblAvailableDataSources.Location = new System.Drawing.Point(8, 24);
			this.lblAvailableDataSources.Name = "lblAvailableDataSources";
			this.lblAvailableDataSources.Size = new System.Drawing.Size(216, 16);
			this.lblAvailableDataSources.TabIndex = 1;
			this.lblAvailableDataSources.Text = "Available data source(s):";
			// 
			// cbAvailableDataSources
			// 
			this.cbAvailableDataSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAvailableDataSources.Location = new System.Drawing.Point(8, 40);
			this.cbAvailableDataSources.Name = "cbAvailableDataSources";
			this.cbAvailableDataSources.Size = new System.Drawing.Size(216, 21);
			this.cbAvailableDataSources.TabIndex = 0;
			// 
			// tbFilterOptions
			// 
			this.tbFilterOptions.Controls.Add(this.mySelectFormula);
			this.helpProvider1.SetHelpKeyword(this.tbFilterOptions, "DatabaseReportsTab.htm");
			this.helpProvider1.SetHelpNavigator(this.tbFilterOptions, System.Windows.Forms.HelpNavigator.Topic);
			this.tbFilterOptions.Location = new System.Drawing.Point(4, 22);
			this.tbFilterOptions.Name = "tbFilterOptions";
			this.helpProvider1.SetShowHelp(this.tbFilterOptions, true);
			this.tbFilterOptions.Size = new System.Drawing.Size(732, 390);
			this.tbFilterOptions.TabIndex = 0;
			this.tbFilterOptions.Text = "Filter Options";
			// 
			// mySelectFormula
			// 
			this.mySelectFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mySelectFormula.DataSet = null;
			this.mySelectFormula.FilterList = ((System.Collections.SortedList)(resources.GetObject("mySelectFormula.FilterList")));
			this.mySelectFormula.ForeColor = System.Drawing.Color.Black;
			this.mySelectFormula.IsSavedReport = true;
			this.mySelectFormula.Location = new System.Drawing.Point(8, 8);
			this.mySelectFormula.Name = "mySelectFormula";
			this.mySelectFormula.Size = new System.Drawing.Size(716, 376);
			this.mySelectFormula.TabIndex = 0;
			// 
			// cmdSave
			// 
			this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSave.Image = ((System.Drawing.Image)(resources.GetObject("cmdSave.Image")));
			this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSave.Location = new System.Drawing.Point(496, 425);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(72, 24);
			this.cmdSave.TabIndex = 45;
			this.cmdSave.Text = "&Save";
			this.toolTip1.SetToolTip(this.cmdSave, "Opens a new dialog box which asks for name and the description of the report to b" +
				"e saved");
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdSaveClose
			// 
			this.cmdSaveClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdSaveClose.Image = ((System.Drawing.Image)(resources.GetObject("cmdSaveClose.Image")));
			this.cmdSaveClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdSaveClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdSaveClose.Location = new System.Drawing.Point(564, 425);
			this.cmdSaveClose.Name = "cmdSaveClose";
			this.cmdSaveClose.Size = new System.Drawing.Size(104, 24);
			this.cmdSaveClose.TabIndex = 46;
			this.cmdSaveClose.Text = "Save and Close";
			this.cmdSaveClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.cmdSaveClose, "Save the current settings. Then it close the\r\nconfiguration window.");
			this.cmdSaveClose.Click += new System.EventHandler(this.cmdSaveClose_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.HelpRequest += new System.EventHandler(this.folderBrowserDialog1_HelpRequest);
			// 
			// frmReportFilterForm
			// 
			this.AcceptButton = this.btnGenerateReport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(742, 453);
			this.Controls.Add(this.cmdSave);
			this.Controls.Add(this.cmdSaveClose);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.btnGenerateReport);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.cmdAdvancedFilters);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "frmReportFilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report Options Form";
			this.Closed += new System.EventHandler(this.onClosing);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmReportFilterForm_Closing);
			this.Load += new System.EventHandler(this.frmReportFilterForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tbGeneral.ResumeLayout(false);
			this.gbReportFormat.ResumeLayout(false);
			this.gbhtmlReport.ResumeLayout(false);
			this.gbCrystalReport.ResumeLayout(false);
			this.tbDataSources.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tbFilterOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The export format strings set and read through CStaticHelpers are matched against these
		/// labels.
		/// </summary>
		private void FillCrystalReportTypes()
		{
			this.cbExportAs.Items.Clear();
			cbExportAs.Items.Add("CrystalReport (*.rpt)");
			cbExportAs.Items.Add("Excel (*.xls)");
			cbExportAs.Items.Add("Html (*.html)");
			cbExportAs.Items.Add("PDF (*.pdf)");
			cbExportAs.Items.Add("RichText (*.rtf)");
			cbExportAs.Items.Add("Word (*.doc)");
			cbExportAs.Items.Add("Text (*.txt)");
		}

		/// <summary>
		/// Replaces the report's data source links by deleting all of them and inserting one row
		/// per in-use entry. An empty in-use list leaves the report with no links.
		/// </summary>
		private void SaveDataSources()
		{
			CDBLayer aDBLayer = CDBHelperObject.CreateDBObject();

			string strSQL = "";
		
			// delete all old datasources first
			strSQL = "DELETE FROM reportproperties_has_datasources WHERE ReportProperties_ID = " + savedReport.ReportProperties.ReportPropertiesID;
			aDBLayer.executeNonSelectQuery(strSQL);


			foreach(DataRow dr in this.dtUsedDataSources.Rows) 
			{
				strSQL = "INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES ("
						+ savedReport.ReportProperties.ReportPropertiesID + "," + dr["id"].ToString() + ")";
			
				aDBLayer.executeNonSelectQuery(strSQL);
			}

		}

		private void FillDataSourceList()
		{
			cbAvailableDataSources.BeginUpdate();
			CDBLayer aDBLayer = CDBHelperObject.CreateDBObject();

			// The same bound table is reused, so it is cleared before refilling to avoid duplicate
			// rows.
			dtAllDataSources.Clear();
			
			aDBLayer.FillDataTable(ref dtAllDataSources, "SELECT datasourcename, id FROM datasources ORDER BY datasourcename");

			cbAvailableDataSources.DisplayMember = "datasourcename";
			cbAvailableDataSources.DataSource = dtAllDataSources;
					
			cbAvailableDataSources.EndUpdate();
		}

		private void FillUsedDataSourcesList(int iReportPropertyID) 
		{
			CDBLayer aDBLayer = CDBHelperObject.CreateDBObject();
			aDBLayer.FillDataTable(ref dtUsedDataSources, "SELECT datasourcename, id FROM datasources INNER JOIN reportproperties_has_datasources " +
													"ON reportproperties_has_datasources.datasources_id = datasources.id " +
													"WHERE (reportproperties_has_datasources.reportproperties_id = " + iReportPropertyID.ToString() + ")");
		}

		/// <summary>
		/// Crystal options come from the plug-in defaults only when GenerateReportType is 1. The
		/// export list is filled on every path.
		/// </summary>
		private void loadGeneralSettings()
		{
			FillCrystalReportTypes();
			// Disabled first. Setting chExportIntoFile below re-enables the export fields through
			// its CheckedChanged handler.
			enableExportInfoFileFields(false);

			if (retrieveBoolValue("DisableLegacyHTMLOption", false)) 
				rbHtmlReport.Enabled = false;

			// Start - Load General settings

			if(this.retrieveIntValue("GenerateReportType",0) == 0)// html
			{
					
			}
			else if(this.retrieveIntValue("GenerateReportType",0) == 1) //crystal
			{
			
				if(this.retrieveBoolValue("OpenInReportViewer",true))
					chkReportViewer.Checked = true;
				else
					chkReportViewer.Checked = false;

				if(this.retrieveBoolValue("ExportIntoFile",true))
					chExportIntoFile.Checked = true;
				else
					chExportIntoFile.Checked = false;

				// set export as field
				object exportType = this.retrieveObjValue("ExportIntoFileType", null);
				// With no ExportIntoFileType from the plug-in, PDF is preselected.
				if (exportType == null)
					this.cbExportAs.Text = CStaticHelpers.GetCrystalTypeAsString(ExportFormatType.PortableDocFormat);
				else 
					this.cbExportAs.Text = CStaticHelpers.GetCrystalTypeAsString((ExportFormatType)exportType);

			}
			
			// End - Load General settings

		}
		/// <summary>
		/// Switches to the Data Sources tab. ReportEngineType 1 selects Crystal and 0 selects HTML;
		/// any other value leaves the radio buttons as they were. Each stored flag counts as
		/// checked only when it equals 1.
		/// </summary>
		private void loadReportSettings()
		{
			tabControl1.SelectedIndex = 1;
			if(savedReport.ReportEngineType == 1)
			{
				rbCrystalReport.Checked = true;
			}
			else if(savedReport.ReportEngineType == 0)
			{
				rbHtmlReport.Checked = true;
			}

			cboImageLocation.Text = savedReport.ImageLocation;
			cbTemplate.Text = savedReport.Template;

			if(savedReport.OpenHtmlAfterCreation == 1)
				chkOpenHtmlAfterCreation.Checked = true;
			else
				chkOpenHtmlAfterCreation.Checked = false;
			
			if (savedReport.ReportViewer == 1)
				chkReportViewer.Checked = true;
			else
				chkReportViewer.Checked = false;

			if (savedReport.ExportIntoFile == 1)
				chExportIntoFile.Checked = true;
			else
				chExportIntoFile.Checked = false;

			cbExportAs.Text = savedReport.ExportAs;
			
			if(savedReport.OpenCrystalAfterCreation == 1)
				chkOpenCrystalAfterCreation.Checked = true;
			else
				chkOpenCrystalAfterCreation.Checked = false;
		
		}

		/// <summary>
		/// Returns bDefault when the property is missing (GetProperty returns null) or its value
		/// does not parse. The error is reported with the false flag, and no exception leaves this
		/// method. The same rule applies to retrieveIntValue and retrieveObjValue.
		/// </summary>
		private bool retrieveBoolValue(string szValueName, bool bDefault) {
			bool retVal = bDefault;
			try {
                PropertyInfo prop = type.GetProperty(szValueName);
                retVal = bool.Parse(prop.GetValue(obj,null).ToString());
			} catch(Exception ex) {
                CStaticHelpers.HandleException(ex, false);
			}

			return retVal;
		}

		private int retrieveIntValue(string szValueName, int iDefault) {
			int retVal = iDefault;
			try {
                PropertyInfo prop = type.GetProperty(szValueName);
                retVal = int.Parse(prop.GetValue(obj,null).ToString());
			} catch(Exception ex) {
                CStaticHelpers.HandleException(ex, false);
			}

			return retVal;
		}


		private object retrieveObjValue(string szValueName, object myDef) {
			object retVal = myDef;
			try {
                PropertyInfo prop = type.GetProperty(szValueName);
                retVal = prop.GetValue(obj,null);
			} catch(Exception ex) {
                CStaticHelpers.HandleException(ex, false);
			}

			return retVal;
		}


		private bool isLogFileReport()
		{
			bool retVal = false;

			try
			{
				PropertyInfo prop = type.GetProperty("LogFileReport");
				retVal = bool.Parse(prop.GetValue(obj,null).ToString());
			}
			catch(Exception ex)
			{
                CStaticHelpers.HandleException(ex, false);
			}
			return retVal;
		}
		private bool isCrystalSupported()
		{
			bool retVal = false;

			try
			{
				PropertyInfo prop = type.GetProperty("SupportsCrystal");
				retVal = bool.Parse(prop.GetValue(obj,null).ToString());
			}
			catch(Exception ex)
			{
                // Unlike the other readers, this one reports failure with the true flag. It still
                // returns false.
                CStaticHelpers.HandleException(ex, true);
			}

			return retVal;
		}
		private bool isfirsttime()
		{
			if(CMWGlobals.preservedDSN.Equals("") &&
				CMWGlobals.preserveCFilterCondition.Equals("") &&
				CMWGlobals.preserveLogFileName.Equals("") &&
				CMWGlobals.preserveLogFilePath.Equals("") &&
				CMWGlobals.preserveLogFilePrefix.Equals("") &&
				CMWGlobals.preservePassword.Equals("") &&
				CMWGlobals.preserveReportType.Equals("") &&
				CMWGlobals.preserveSinglePath.Equals("") &&
				CMWGlobals.preserveTypeOfParser.Equals(""))
			{
				return true;
			}
			return false;
		}
		#endregion

		#region Event handling
		private void frmReportFilterForm_Load(object sender, System.EventArgs e)
		{
			cboImageLocation.SelectedIndex = 0;

			mySelectFormula.Save += new EventHandler(On_Save);
			mySelectFormula.SaveFilter += new SaveFilterEventHandler(On_SaveFilter);
			mySelectFormula.DeleteFilter += new DeleteFilterEventHandler(On_DeleteFilter);

			//
			// add datasource(s) in use
			//
			dtAllDataSources = new DataTable();
			// The in-use table gets its columns before binding. FillUsedDataSourcesList later
			// fills this same bound table.
			dtUsedDataSources = new DataTable();

			dtUsedDataSources.Columns.Add("datasourcename");
			dtUsedDataSources.Columns.Add("id");

			lbUsedDataSources.DisplayMember = "datasourcename";
			lbUsedDataSources.DataSource = dtUsedDataSources;

			

			// Must run before loadReportSettings so that cbTemplate.Text can match a saved
			// template name.
			ScanForTemplates();
			
			// When the plug-in does not report Crystal support, or the property can't be read,
			// HTML is forced and Crystal is locked out.
			if (!isCrystalSupported())
			{
				rbCrystalReport.Checked = false;
				rbCrystalReport.Enabled = false;
				rbHtmlReport.Checked = true;
			}

			loadGeneralSettings();
			
			FillDataSourceList();
	
			if(savedReport!=null)
			{
				loadReportSettings();

				// Rebuilds the condition tree first. The two string builders work from that tree.
				this.mySelectFormula.MakeANewTree(savedReport.root);
				this.mySelectFormula.MakeSqlStringA();
				this.mySelectFormula.MakeSimpleStringA();

				FillUsedDataSourcesList(savedReport.ReportProperties.ReportPropertiesID);
			}

			// disable and enable some controls depending on default
			// report settings
			if (!rbHtmlReport.Checked)
			{
				// configure which controls we need to disable and enable
				gbhtmlReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbhtmlReport.Controls, false);
			}
			else if (!rbCrystalReport.Checked)
			{
				gbCrystalReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbCrystalReport.Controls, false);
			}
			
			
			// save to current state back
			Modified = false;
		}

		private void settingEnableDisable()
		{
		}

		/// <summary>
		/// Lists each *.html template without its extension. FindString selects the first entry
		/// starting with "default" and returns -1 when there is none, which leaves no template
		/// selected.
		/// </summary>
		private void ScanForTemplates()
		{
			DirectoryInfo di = new DirectoryInfo(CMWGlobals.TemplatesPath);			
			
			FileInfo[] fi = di.GetFiles("*.html");

			foreach(FileInfo f in fi)
			{
				this.cbTemplate.Items.Add(f.Name.Replace(".html",""));
			}
			this.cbTemplate.SelectedIndex = cbTemplate.FindString("default");
		}

		/// <summary>
		/// Passes every setting to the plug-in by property name and then runs startAlgo with no
		/// arguments. Each named property must exist on the plug-in type. The first missing one
		/// throws, and the handler below ends generation at that point.
		/// </summary>
		private void loadForDll()
		{
			string fileLoc="";
			try
			{
				 fileLoc = this.parent.Path;
				 fileLoc.Replace(".dll","");
				 
				PropertyInfo prop=null;

				prop = type.GetProperty("LogFilePath");
				prop.SetValue(obj,"",null);

				prop = type.GetProperty("CurrentDirectory");
				prop.SetValue(obj,CMWGlobals.CurrentDirectory,null);

				prop = type.GetProperty("LicenseName");
				prop.SetValue(obj,this.licenseName,null);

				prop = type.GetProperty("SystemEventsTableName");
				prop.SetValue(obj,CMWGlobals.szTableName,null);

				prop = type.GetProperty("PropertiesTableName");
				prop.SetValue(obj,CMWGlobals.szPropertiesTableName,null);

				prop = type.GetProperty("ImageLocation");
				prop.SetValue(obj,this.cboImageLocation.Text,null);

				prop = type.GetProperty("ReportStyle");
				prop.SetValue(obj,this.cbTemplate.Text,null);

				// GenerateReportType uses the same codes as loadGeneralSettings: 0 for HTML, 1 for
				// Crystal. OpenReport takes its value from the checkbox of whichever format is
				// selected.
				if (rbHtmlReport.Checked)
				{
					prop = type.GetProperty("GenerateReportType");
					prop.SetValue(obj,0,null);

					prop = type.GetProperty("OpenReport");
					prop.SetValue(obj,this.chkOpenHtmlAfterCreation.Checked,null);
				}
				else
				{
					prop = type.GetProperty("GenerateReportType");
					prop.SetValue(obj,1,null);

					prop = type.GetProperty("OpenReport");
					prop.SetValue(obj,this.chkOpenCrystalAfterCreation.Checked,null);
				}

						
				prop = type.GetProperty("OpenInReportViewer");
				prop.SetValue(obj,this.chkReportViewer.Checked,null);

				prop = type.GetProperty("ExportIntoFile");
				prop.SetValue(obj,this.chExportIntoFile.Checked,null);

				prop = type.GetProperty("ExportIntoFileType");
				prop.SetValue(obj,CStaticHelpers.GetCrystalTypeAsExportFormatType(this.cbExportAs.Text),null);

				prop = type.GetProperty("ConnectionString");
				prop.SetValue(obj,CMWGlobals.ConnectionString,null);

				prop = type.GetProperty("WhereClause");
				
				// For the MYSQL provider, table names are removed from the SQL filter before it is
				// handed over. WhereClauseForHeader always gets the readable filter text.
				if (CMWGlobals.Provider != "MYSQL")
					prop.SetValue(obj,mySelectFormula.SQLDbString,null);
				else
					prop.SetValue(obj,CMWGlobals.removeTableNamesForMySQL(mySelectFormula.SQLDbString,mySelectFormula),null);
				

				prop = type.GetProperty("WhereClauseForHeader");
				prop.SetValue(obj,mySelectFormula.SqlString,null);

				// Start TimeZone Support
				int utcoffset = CMWGlobals.TimeZones.UTCOffsetOf(CMWGlobals.CurrentUser.TimeZone);
				prop = type.GetProperty("UTCOffSet");
				prop.SetValue(obj, utcoffset,null);
				// End TimeZone Support

				prop = type.GetProperty("IsDatabaseReport");

				prop.SetValue(obj, false, null);
		

				// Start Reports Properties
				prop = type.GetProperty("ReportProperties");
				// Reads savedReport, so this step needs a report that has been saved. The template
				// constructor keeps Generate disabled until a save enables it.
				prop.SetValue(obj, this.savedReport.ReportProperties, null);

				// End Reports Properties

				MethodInfo m_method = type.GetMethod("startAlgo");
				object[] m_paramArray = null;
				m_method.Invoke(obj,m_paramArray);

			}
			catch(Exception ex)
			{
                CStaticHelpers.HandleException(ex, true);
			}

		}

		private bool CheckIfReportHasDataSource() 
		{
			bool retVal = false;
			if (this.lbUsedDataSources.Items.Count > 0) 
			{
				retVal = true;	
			} 
			else 
				CStaticHelpers.ShowInfoMessage("There is no \"Data source(s) in use\" configured for this report.\r\nPlease add to the list of \"data source in use\" at least one data source.", "No data source in use configured");

			return retVal;
			
		}

		/// <summary>
		/// Returns at once when nothing is modified. Yes saves through the select control before
		/// generation continues. No continues without saving.
		/// </summary>
		private void CheckIfChangesAreSaved()
		{
			if (!Modified)
				return;

			DialogResult dr;

			dr = MessageBox.Show("Some modifications were done on this report without saving." + 
				"Would you like to save the changes and then start generating?\r\nClicking No button will generate a report based on the old settings.", 
				"Changes are currently not saved", 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question);

			if (dr == DialogResult.Yes) 
			{
				mySelectFormula.SaveData();	
			}
		}

		private void btnGenerateReport_Click(object sender, System.EventArgs e)
		{

			try
			{

				// Generation, Save, and Save and Close all require at least one data source in
				// use.
				if (!CheckIfReportHasDataSource()) 
				{
					return;
				}

				CheckIfChangesAreSaved();
				
				// Disabled while the plug-in runs. The finally block always re-enables it, even
				// when a check returns early.
				btnGenerateReport.Enabled = false;
				
				if(parent.Path.Trim().EndsWith(".dll"))
				{
					Cursor = Cursors.WaitCursor;
					loadForDll();
				}

			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true);
			}
			finally
			{
				Cursor = Cursors.Default;
				btnGenerateReport.Enabled = true;
			}
		}	

		/// <summary>
		/// Copies the control state into savedReport as 1/0 flags before the title dialog opens.
		/// Those fields therefore stay changed on the object even if the dialog is cancelled or the
		/// title is empty.
		/// </summary>
		private void saveReport(CReportsSaved savedReport, bool isNew)
		{
				// Start Crystal Report support
				// Start Report Type support

				

                if(rbCrystalReport.Checked)
                {
                    savedReport.ReportEngineType = 1;
                }
                else
                {
                    savedReport.ReportEngineType = 0;
                }

                //HtmlReport support
				savedReport.ImageLocation = cboImageLocation.Text;
				savedReport.Template = cbTemplate.Text;

				if(this.chkOpenHtmlAfterCreation.Checked)
					savedReport.OpenHtmlAfterCreation = 1;
				else
					savedReport.OpenHtmlAfterCreation = 0;

				//CrystalReport support
				if(this.chkReportViewer.Checked)
					savedReport.ReportViewer = 1;
				else
					savedReport.ReportViewer = 0;

				if(this.chExportIntoFile.Checked)
					savedReport.ExportIntoFile = 1;
				else
					savedReport.ExportIntoFile = 0;

				
				savedReport.ExportAs = this.cbExportAs.Text;

				
				if(this.chkOpenCrystalAfterCreation.Checked)
					savedReport.OpenCrystalAfterCreation = 1;
				else
					savedReport.OpenCrystalAfterCreation = 0;
				// End Crystal Report support
				// End Report Type support




			frmMiscInputBoxForm input = new frmMiscInputBoxForm();

			input.LabelText="Enter Report Title";
			if(!isNew)
			{
				input.TextFieldText= savedReport.FilterTitle;
				input.TextFieldDescription = savedReport.FilterDescription;
			}
			input.ShowDialog();

			if(input.DialogResult!=DialogResult.Cancel)
			{
				string repTitle = input.TextFieldText;
				string repDesc = input.TextFieldDescription;

				if(repTitle.Trim().Equals(""))
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_info_frmReportFilterForm"),
						CMWGlobals.GetMsg("cap_reportInfo"));
					return;
				}

				// replace - and _ in the report title - we are not allowing these chars
				// Start FilterTitle Check support

				string escapedRepTitle = repTitle.Replace("-"," ");
				escapedRepTitle = escapedRepTitle.Replace("_"," ");

				savedReport.FilterTitle = escapedRepTitle;
				savedReport.FilterDescription = repDesc;
				// End FilterTitle Check support

				this.mySelectFormula.MakeSimpleStringA();
				savedReport.SQLString = mySelectFormula.SqlString;

				this.mySelectFormula.MakeSqlStringA();
				savedReport.SQLDbString=mySelectFormula.SQLDbString;

				MethodInfo m_method=null;
				// writeXML is passed only when the advanced filter button is visible. Otherwise
				// save receives null.
				if(cmdAdvancedFilters.Visible)
				{
					m_method = type.GetMethod("writeXML");
				}

				bool saveIsOk = false;

				
				if(isNew)
				{
					// Start - Report Properties Support
					saveIsOk = savedReport.save(parent.Id,mySelectFormula.RootCondition,true,m_method,obj,associated_semobj);
                    // End - Report Properties Support
				
					if (!saveIsOk)  
					{
						return;
					}

					// Assigned before SaveDataSources, which reads this.savedReport for the report
					// properties ID.
					this.savedReport = savedReport;
				}
				else
				{
					// Start - Report Properties Support
					savedReport.save(parent.Id,mySelectFormula.RootCondition,false,m_method,obj);
                    // End - Report Properties Support
				}
				
				

				// Runs for new and existing reports alike, but for a new report only after a
				// successful save.
				SaveDataSources();
				saveCompleted = true;

				
				if (!saveIsOk) 
				{
					return;
				}
				btnGenerateReport.Enabled = true;
				// add the saved report only when the save is ok
				if(isNew)
					this.CReportsTemplateCollection.add(savedReport);
			}
		}	

		private void save()
		{
			try
			{
				if(savedReport== null) // new report to be saved and it will be an SQL
				{
					CReportsSaved newReport = null;

					// A new saved report needs a root condition, so an empty filter gets a leaf
					// created first.
					if (mySelectFormula.RootCondition == null) 
					{
						this.mySelectFormula.CreateLeaf();
					}

					newReport = new CReportsSaved(mySelectFormula.RootCondition,parent);
					saveReport(newReport,true);

				}
				else
				{
					saveReport(savedReport,false);
					
					this.CReportsTemplateCollection.refresh();
				}
			}
			catch(Exception ex)
			{
                CStaticHelpers.HandleException(ex, true);
			}
		}

		private void On_Save(object sender, System.EventArgs e)
		{
			saveCompleted = false;
			save();
			if (saveCompleted)
				Modified = false;
	
		}

		private void On_SaveFilter(object sender, System.EventArgs e, string query, string columnName)
		{
			Modified = true;
		}

		private void On_DeleteFilter(object sender, System.EventArgs e, string columnName)
		{
			Modified = true;
		}

		/// <summary>
		/// Answering No keeps the form open. Answering Yes discards the edits: a saved report has
		/// its condition cleared and is reloaded, so the in-memory object matches what is stored.
		/// </summary>
		private void frmReportFilterForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(Modified)
			{
				DialogResult choice=MessageBox.Show(CMWGlobals.GetMsg("msg_report_exit"),
					CMWGlobals.GetMsg("cap_ReportManager"),
					MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				
				if(choice== DialogResult.No)
				{
					e.Cancel = true;
				}
				else
				{
					if(savedReport!=null)
					{	
						savedReport.condition = null;

						savedReport.getXmlString();
						savedReport.load();
					}
				}

			}
		}


		private void cmdAdvancedFilters_Click(object sender, System.EventArgs e)
		{
			// showFilterForm receives the stored filter XML for a saved report and null for a new
			// one.
			MethodInfo m_method = type.GetMethod("showFilterForm");
			object[] m_paramArray = new object[1];

			if(savedReport != null)
			{
				// Read the XML string before passing it on
				savedReport.getXmlString();
				m_paramArray[0]=savedReport.AdvancedFilterString;
				m_method.Invoke(obj,m_paramArray);
			}
			else
			{
				m_paramArray[0]=null;
				m_method.Invoke(obj,m_paramArray);
			}
		}

		private void cmdSaveReport_Click(object sender, System.EventArgs e)
		{
			save();
		}

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{	
			try
			{
				System.Diagnostics.Process.Start("odbcad32.exe");
			}
			catch(Exception)
			{
			}
		}

		private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://help.example/Articles/guide-for-applying-filters.php");
			}
			catch(Exception ex)
			{
				MessageBox.Show("The page cannot be opened. Following error occurred. " + ex.ToString(), "Filter Form", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void onClosing(object sender, System.EventArgs e)
		{
		}

		private void cboLogFileNaming_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Start - Version 1.0.6 change
			settingEnableDisable();
			// End - Version 1.0.6 change

		}

		private void linkLogFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			
		}

		private void cmdSaveClose_Click(object sender, System.EventArgs e)
		{
			if (!CheckIfReportHasDataSource()) 
			{
				return;
			}

			mySelectFormula.SaveData();
			// Close still goes through the Closing handler, which asks about unsaved changes while
			// Modified is true.
			this.Close();
		}

		private void rbHtmlReport_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbHtmlReport.Checked)
			{
				gbhtmlReport.Enabled = true;
				CStaticHelpers.DisableEnableControls(gbhtmlReport.Controls, true);
				gbCrystalReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbCrystalReport.Controls, false);
			}
			else
			{
				gbhtmlReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbhtmlReport.Controls, false);
				gbCrystalReport.Enabled = true;
				CStaticHelpers.DisableEnableControls(gbCrystalReport.Controls, true);
			}
		}

		/// <summary>
		/// Both radio buttons change on every switch, so this handler fires each time. It is the
		/// one that sets Modified for a format change.
		/// </summary>
		private void rbCrystalReport_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbCrystalReport.Checked)
			{
				gbhtmlReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbhtmlReport.Controls, false);
				gbCrystalReport.Enabled = true;
				CStaticHelpers.DisableEnableControls(gbCrystalReport.Controls, true);
			}
			else
			{
				gbhtmlReport.Enabled = true;
				CStaticHelpers.DisableEnableControls(gbhtmlReport.Controls, true);
				gbCrystalReport.Enabled = false;
				CStaticHelpers.DisableEnableControls(gbCrystalReport.Controls, false);
			}

			Modified = true;
		}

		private void chExportIntoFile_CheckedChanged(object sender, System.EventArgs e)
		{
			enableExportInfoFileFields(chExportIntoFile.Checked);
			Modified = true;
		}

		private void enableExportInfoFileFields(bool enable) 
		{
			this.cbExportAs.Enabled = enable;
			this.lxlExportAs.Enabled = enable;
			this.chkOpenCrystalAfterCreation.Enabled = enable;
		}

		/// <summary>
		/// The id column of the in-use table is created untyped in the Load handler, so both sides
		/// are compared as parsed integers.
		/// </summary>
		private bool CheckIfItemIsInList(int id)
		{
			bool retVal = false;

			foreach(DataRow dr in dtUsedDataSources.Rows) 
			{
				if ((int.Parse(dr["id"].ToString())) == id) 
				{
					retVal = true;
					break;
				}
			}

			return retVal;
		}

		private void cmdAddDataSource_Click(object sender, System.EventArgs e)
		{
		
			try 
			{
				// With no sources at all, the user is offered the data source wizard and nothing
				// is added.
				if (cbAvailableDataSources.Items.Count == 0) 
				{
					DialogResult dr;
					
					dr = MessageBox.Show("No data source is available. Please configure a data source first. " + 
											 "Would you like to start the data source wizard right now?", 
											 "No data source configured ...", 
											 MessageBoxButtons.YesNo, 
											 MessageBoxIcon.Question);

					if (dr == DialogResult.Yes) 
					
						cmdNewDataSource_Click(sender, e);
					
					return;

				}

				lbUsedDataSources.BeginUpdate();

				// Reads the id from dtAllDataSources at the combo's selected index. This relies on
				// the combo being bound to that table in the same row order. The cast requires the
				// id column to hold ints.
				int iSelectedDSid = (int) dtAllDataSources.Rows[cbAvailableDataSources.SelectedIndex]["id"];
				string strTmp = cbAvailableDataSources.GetItemText(cbAvailableDataSources.SelectedItem);


				if (CheckIfItemIsInList(iSelectedDSid)) 
				{
					CStaticHelpers.ShowInfoMessage("Selected data source already in used. No need to add them twice.", 
														"Data source already in the list ...");	
					return;
				}
				
				// A source whose format does not match the report can still be added when the user
				// answers No.
				if (! VerifyDataSourceFormat(iSelectedDSid)) 
				{
					if (DialogResult.Yes == MessageBox.Show("Selected data source has no format definition which is compatible with this report.\r\n" +
						"Therefore this report can not fetch any data from this source!\r\n\r\nAbort adding? Choose No if you still want to add it.", 
						"Data source format does not match ...", 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Exclamation))
					{
						return;
					}

				}

				
				// add the data source to datatable
				DataRow dr2 = dtUsedDataSources.NewRow();
				dr2["datasourcename"] = strTmp;
				dr2["id"] = iSelectedDSid;
				dtUsedDataSources.Rows.Add(dr2);

				// refresh display
				lbUsedDataSources.Refresh();

				// Modified
				Modified = true;

			}
			catch(Exception ex) 
			{
                CStaticHelpers.HandleException(ex, true, "frmReportFilterForm|cmdAddDataSource| ");

			}
			finally 
			{
				lbUsedDataSources.EndUpdate();
			}

		}

		/// <summary>
		/// Returns true as soon as any semantic object name linked to the data source's formats
		/// equals one of the plug-in's RequiredSemObj names, compared by exact string match. For
		/// example, required {"A","B"} and a source yielding "B" gives true. With no rows from the
		/// query it returns false.
		/// </summary>
		private bool VerifyDataSourceFormat(int iDataSourceID) 
		{
			CDBLayer aDBLayer = CDBHelperObject.CreateDBObject();

			// only the associated semantic objects of the format are needed

			aDBLayer.CommandText = "SELECT DISTINCT semobjlib.name " +
									"FROM semobjlib INNER JOIN ((semobjlib_has_keylist INNER JOIN keylist ON semobjlib_has_keylist.keylist_name = keylist.name)INNER JOIN datasources_has_format ON keylist.format_formatname = datasources_has_format.format_formatname) ON semobjlib.name = semobjlib_has_keylist.semobjlib_name " +
									"WHERE datasources_has_format.datasources_id=" + iDataSourceID.ToString();

            CDebugLogger.WriteDebugLog("frmReportFilterForm|VerifyDataSourceFormat| sql: " + aDBLayer.CommandText, DebugLevel.DebugLevel_100);

			bool retVal = false;

			while (aDBLayer.Read()) 
			{
				for (int i = 0; i < associated_semobj.Length; i++)
				
					if (associated_semobj[i] == aDBLayer.GetString(0)) 
					{
						retVal = true;
						break;
					}
					
				if (retVal)  
					break;
				

			}
		
			return retVal;
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			if (!CheckIfReportHasDataSource()) 
			{
				return;
			}

			mySelectFormula.SaveData();
		}

		private void cmdRemoveDSfromList_Click(object sender, System.EventArgs e)
		{
			int i = 0;

			// i counts the rows removed. Only a non-zero count marks the form as modified.
			for (; i < lbUsedDataSources.SelectedIndices.Count; i++) {
				// delete the entry from the datatable
				dtUsedDataSources.Rows.RemoveAt(lbUsedDataSources.Items.IndexOf(lbUsedDataSources.SelectedItems[i]));
			}

			if (i > 0) 
			{
				lbUsedDataSources.Refresh();
				Modified = true;
			}
		
		}

		private void folderBrowserDialog1_HelpRequest(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		/// <summary>
		/// Reloads the available list so that a source created in the wizard appears at once.
		/// </summary>
		private void cmdNewDataSource_Click(object sender, System.EventArgs e)
		{
			frmMainForm.ShowWizard("wizardDataSource");
			FillDataSourceList();
		}

		private void chkOpenHtmlAfterCreation_CheckedChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		private void chkOpenCrystalAfterCreation_CheckedChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		private void cboImageLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		private void cbTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		

		private void chkReportViewer_CheckedChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		private void cbExportAs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Modified = true;
		}

		private void cmdEditDataSource_Click(object sender, System.EventArgs e)
		{
			frmMainForm.ShowWizard("wizardDataSource", "edit");
		}

		/// <summary>
		/// The deleted source may have been in use, so both lists are reloaded. For a saved report
		/// the in-use list is rebuilt from the database, which drops any additions that have not
		/// been saved.
		/// </summary>
		private void cmdDeleteDataSource_Click(object sender, System.EventArgs e)
		{
			frmMainForm.ShowWizard("wizardDataSource", "delete");

			FillDataSourceList();

			this.dtUsedDataSources.Clear();

			if(savedReport!=null)
			{
				FillUsedDataSourcesList(savedReport.ReportProperties.ReportPropertiesID);
			}

		}
	}
}
