using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Text;
using BaseClassForReports;
using System.Data;

public class FilterForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button cmdSet;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.ComboBox cboLog;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ComboBox cboSortOrder;
	private System.Windows.Forms.Label lblOrderBy;
	private System.Windows.Forms.ComboBox cboSortField;
	private LogOnLogOff report;
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public FilterForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	public FilterForm(LogOnLogOff l)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		
		report = l;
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
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterForm));
		this.label1 = new System.Windows.Forms.Label();
		this.cboLog = new System.Windows.Forms.ComboBox();
		this.cmdSet = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.label2 = new System.Windows.Forms.Label();
		this.cboSortOrder = new System.Windows.Forms.ComboBox();
		this.lblOrderBy = new System.Windows.Forms.Label();
		this.cboSortField = new System.Windows.Forms.ComboBox();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 24);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(128, 21);
		this.label1.TabIndex = 0;
		this.label1.Text = "Generate this report for ";
		// 
		// cboLog
		// 
		this.cboLog.Items.AddRange(new object[] {
													"Log ons only",
													"Log offs only",
													"Both Log ons and Log offs"});
		this.cboLog.Location = new System.Drawing.Point(144, 24);
		this.cboLog.Name = "cboLog";
		this.cboLog.Size = new System.Drawing.Size(232, 21);
		this.cboLog.TabIndex = 1;
		this.cboLog.Text = "comboBox1";
		this.cboLog.SelectedIndexChanged += new System.EventHandler(this.cboLog_SelectedIndexChanged);
		// 
		// cmdSet
		// 
		this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdSet.Location = new System.Drawing.Point(216, 120);
		this.cmdSet.Name = "cmdSet";
		this.cmdSet.TabIndex = 2;
		this.cmdSet.Text = "Set";
		this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(304, 120);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.TabIndex = 3;
		this.cmdCancel.Text = "Cancel";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(8, 88);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(64, 21);
		this.label2.TabIndex = 4;
		this.label2.Text = "Sort Order";
		// 
		// cboSortOrder
		// 
		this.cboSortOrder.Items.AddRange(new object[] {
														  "Ascending",
														  "Descending"});
		this.cboSortOrder.Location = new System.Drawing.Point(144, 88);
		this.cboSortOrder.Name = "cboSortOrder";
		this.cboSortOrder.Size = new System.Drawing.Size(232, 21);
		this.cboSortOrder.TabIndex = 5;
		this.cboSortOrder.Text = "comboBox1";
		// 
		// lblOrderBy
		// 
		this.lblOrderBy.Location = new System.Drawing.Point(8, 56);
		this.lblOrderBy.Name = "lblOrderBy";
		this.lblOrderBy.Size = new System.Drawing.Size(104, 24);
		this.lblOrderBy.TabIndex = 6;
		this.lblOrderBy.Text = "Order by";
		// 
		// cboSortField
		// 
		this.cboSortField.Items.AddRange(new object[] {
														  "Machine",
														  "User",
														  "Date and Time"});
		this.cboSortField.Location = new System.Drawing.Point(144, 56);
		this.cboSortField.Name = "cboSortField";
		this.cboSortField.Size = new System.Drawing.Size(232, 21);
		this.cboSortField.TabIndex = 7;
		this.cboSortField.Text = "comboBox1";
		// 
		// FilterForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(386, 159);
		this.Controls.Add(cboSortField);
		this.Controls.Add(lblOrderBy);
		this.Controls.Add(cboSortOrder);
		this.Controls.Add(label2);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdSet);
		this.Controls.Add(cboLog);
		this.Controls.Add(label1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FilterForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Filter Form";
		this.Load += new System.EventHandler(this.FilterForm_Load);
		this.ResumeLayout(false);
	}
	#endregion

	/// <summary>
	/// Values other than 538, 528 and 0 leave the combo text unchanged, and getComboBoxValue then
	/// reads that back as 0.
	/// </summary>
	private void setComboBoxValue(int input)
	{
		switch(input)
		{
			case 538:
				cboLog.Text="Log offs only";
				break;
			case 528:
				cboLog.Text="Log ons only";
				break;
			case 0:
				cboLog.Text="Both Log ons and Log offs";
				break;
		}
	}

	/// <summary>
	/// Matches on the displayed text, not the selected index, so the strings here must equal the
	/// item texts exactly. Any other text, including the designer placeholder, yields 0, which
	/// selects both log ons and log offs.
	/// </summary>
	private int getComboBoxValue()
	{
		string input=cboLog.Text;
		if(input.Equals("Log offs only"))
			return 538;
		else if(input.Equals("Log ons only"))
			return 528;
		else
			return 0;
	}
	
	/// <summary>
	/// Only "Ascending" gives 1 (ASC). Any other text, blank included, gives 2.
	/// </summary>
	private int getSortOrderValue()
	{
		string input=cboSortOrder.Text;
		if(input.Equals("Ascending"))
			return 1;
		else
			return 2;
	}

	private int getSortFieldValue()
	{
		string input=cboSortField.Text;
		if(input.Equals("Machine"))
			return 3;
		else if(input.Equals("User"))
			return 4;
		else 
			return 5;
	}

	/// <summary>
	/// cmdSet carries DialogResult.OK, so the form closes after this handler. Cancel never writes
	/// back, which leaves the report settings as they were.
	/// </summary>
	private void cmdSet_Click(object sender, System.EventArgs e)
	{
		report.LogOnLogOffValue=getComboBoxValue();	
		report.SortOrder=getSortOrderValue();
		report.SortField=getSortFieldValue();
	}

	/// <summary>
	/// Requires the form to have been built with FilterForm(LogOnLogOff), because report is read
	/// here.
	/// </summary>
	private void FilterForm_Load(object sender, System.EventArgs e)
	{
		setComboBoxValue(report.LogOnLogOffValue);
		cboSortOrder.Text=report.giveSortString(report.SortOrder);
		cboSortField.Text=report.giveSortField(report.SortField);
	}

	private void cboLog_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	
	}
}

public partial class LogOnLogOff : ReportsBaseClass, IReportInterface
{
	#region Constants
	//member variables for the Combo box
	private const int LOG_OFFS_ONLY=538;
	/// <summary>
	/// 528 and 538 are the event IDs that getEventType labels log on and log off, and 0 selects
	/// both. These values are saved by writeXML and repeated as literals in FilterForm, so both
	/// places must change together.
	/// </summary>
	private const int LOG_ONS_ONLY=528;
	private const int BOTH=0;
	private const int ASC=1;
	private const int DESC=2;
	/// <summary>
	/// Sort field codes are saved in the XML and repeated in FilterForm.getSortFieldValue, which
	/// falls back to 5 for unknown text.
	/// </summary>
	private const int SORT_BY_MACHINE_DATE_AND_TIME=3;
	private const int SORT_BY_USER_DATE_AND_TIME=4;
	private const int SORT_BY_DATE_AND_TIME=5;

	#endregion	
	
	#region Variable declaration
	private int sortField;
	private int logOnLogOffValue;
	private int sortOrder;
	private DataSet myDataSet;
	#endregion

	#region public accessors
	public int SortField
	{
		get
		{
			return sortField;
		}
		set
		{
			sortField=value;
		}
	}
	public int SortOrder
	{
		get
		{
			return sortOrder;
		}
		set
		{
			sortOrder=value;
		}
	}
	public int LogOnLogOffValue
	{
		get
		{
			return logOnLogOffValue;
		}
		set
		{
			logOnLogOffValue=value;
		}
	}
	#endregion

	#region Constructors
	public LogOnLogOff():base()
	{
		myDataSet=null;
// Defaults are log ons only, ascending, by machine.
sortField=SORT_BY_MACHINE_DATE_AND_TIME;
		logOnLogOffValue=LOG_ONS_ONLY;
		sortOrder=ASC;


		this.logFileReport=false;
		this.reportVersion=3;	
		this.reportType="Windows";	
		this.reportTitle="Log On Log Off Report";
		this.reportDescription="This report simply gives you the sequence of Log on and/or Log Offs for specified inputs.";
		this.excludedFields="SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.Importance SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.GenericFileName SystemEvents.CustomerID";
		this.disableAdvancedFilters=false;
		this.disableSelectFormulaControl = false;			
		this.SupportsCrystal=true;
		this.OpenInReportViewer=true;
		this.ExportIntoFile=false;
		this.open=false;
		// 1 selects the Crystal branch in startAlgo, and 0 the HTML branch.
		this.GenerateReportType=GenerationTypes.CrystalReport;
		string[] semObj=new string[1];
		semObj[0]="WindowsEvents-General";
		this.RequiredSemObj=semObj;
	}
	#endregion
	
	
	#region Public methods		
	public override void startAlgo()
	{										
		try
		{				
			InitWaitHelper(5);
			// The relative path passed here must match the one rDoc.Load reads below, or the load
			// finds no file.
			CheckAndCreateReportFile("LogOnLogOffReport.LogOnLogOffReportReport.rpt","\\reports\\LogOnLogOffReportReport.rpt",typeof(LogOnLogOff).Assembly);										
			IncrementWaitStatus("Getting Data ");
			getReportData();
			IncrementWaitStatus("Generating Report");
			IncrementWaitStatus("Creating Report");	
			string fileName="";			
			if(this.GenerateReportType==GenerationTypes.HTML_Report)
			{
				fileName=generateReport();
				HideWaitHelper();
			}
			else if(this.GenerateReportType==GenerationTypes.CrystalReport)
			{
				// Generate file name
				base.GenerateReportFileName("LogOnLogOffReport");
				//now create and populate the report.
				ReportDocument rDoc;	
				rDoc=new ReportDocument();
				rDoc.Load(this.CurrentDirectory+ "\\reports\\LogOnLogOffReportReport.rpt");
				IncrementWaitStatus("Filling Report with Data");
				// This local hides the field of the same name, and CreateDataSet returns the
				// field.
				DataSet myDataSet;					
				myDataSet=CreateDataSet();
				// apply the formatting to the header
				rDoc.SummaryInfo.ReportTitle=this.reportTitle;
				rDoc.SummaryInfo.ReportAuthor="Telvizo GmbH | Licensed to " + this.licenseName;
				rDoc.SummaryInfo.ReportComments=this.reportDescription;
				rDoc.SetDataSource(myDataSet);
				// tell the Crystal Report to get the records
				// from the first table of the dataset
				rDoc.Database.Tables[0].SetDataSource(myDataSet.Tables[0]);					
				if(this.bOpenInReportViewer==true && bRunsInJobManager==false)
				{
					
					HideWaitHelper();
					ShowReportInWindow(rDoc);
				}
				// Under the job manager the report is always exported, whatever the export
				// setting, so savePathForJM gets a file. Otherwise open is cleared so nothing is
				// opened afterwards.
				if(this.bExportIntoFile==true || bRunsInJobManager==true)
				{
					fileName=savePath + base.GetExtensionByFormat(base.ExportIntoFileType);
					rDoc.ExportToDisk(base.ExportIntoFileType, fileName);						
				}
				else
					open=false;
				rDoc.Close();
			}
			// On the HTML path fileName comes from generateReport. On the Crystal path it stays ""
			// unless the report was exported.
			if(open==true && bRunsInJobManager==false)
				base.openReport(fileName);
			this.savePathForJM=fileName;
			savePath="";
		}
		catch(Exception e)
		{
			throw e;
		}
		finally
		{				
			// Runs even after an exception, so the next run starts with no save path and no
			// dataset.
			savePath="";
			myDataSet=null;
			GC.Collect();
			UnloadWaitHelper();
		}			
	}

	//returns the report dataset
	private DataSet CreateDataSet()
	{			
		try
		{	
			
			return myDataSet;
		}
		catch (Exception e)
		{
			throw e;
		}
	}
	
	/// <summary>
	/// Writes one table per data row, with every text value HTML-encoded and the DateTime column
	/// parsed as text and converted from UTC. Requires myDataSet to hold a table named
	/// LogOnLogOffReportTable. If a row fails, the handler reports it, and rows built before it are
	/// still appended in finally.
	/// </summary>
	protected override void generateReportData(ref string reportBody)
	{
		
		Key key;
		string[] mystyle = new string[2];	
		int iRowStyle=0;
		mystyle[0]= "ReportEntryCell1";
		mystyle[1]= "ReportEntryCell2";
		reportBody="";		
		StringBuilder htmlBody=new StringBuilder();		
		try
		{		
			foreach(DataRow row in myDataSet.Tables["LogOnLogOffReportTable"].Rows)
			{				
				htmlBody.Append("<table Class=\""+mystyle[iRowStyle]
					+ "\" width=\"100%\"><tr><td width=\"120\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["Machine"]))
					+ "</td><td width=\"225\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["User"]))
					+ "</td><td width=\"125\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["UserName"]))
					+ "</td><td width=\"100\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["Domain"]))
					+ "</td><td width=\"100\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["LogonID"]))
					+ "</td><td width=\"75\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["LogonType"]))
					+ "</td><td width=\"75\" nowrap align=\"left\">"
					+ System.Net.WebUtility.HtmlEncode(Convert.ToString(row["LogonLogoff"]))
					+ "</td><td width=\"135\" nowrap align=\"center\">"
					+ this.UTCToLocalTime(DateTime.Parse(row["DateTime"].ToString()))	
					+ "</td></tr>\r\n</table>");					
				// Toggles 0, 1, 0, … so neighbouring rows alternate between ReportEntryCell1 and
				// ReportEntryCell2.
				if(iRowStyle==0)
					iRowStyle=1;
				else
					iRowStyle=0;
			}
			htmlBody.Append("</table>");
		}
		catch(Exception ex)
		{
			Telvizo.DalteTro.Console.CStaticHelpers.HandleException(ex,true,"LogOnLogOff|generateReportData| ");
		}			
		finally
		{
			// clean up must be done here
			reportBody=reportBody + htmlBody.ToString();
			htmlBody=null;
		}
	}



		
	//read the Xml info and put into member variables
	public void readXML(String xmlString)
	{			
		// Null or blank XML keeps the current settings. int.Parse throws if an extracted value is
		// not an integer.
		if(xmlString==null || xmlString.Trim().Length==0)
			return;
		logOnLogOffValue=int.Parse(extractString("<LogOnLogOffValue>","</LogOnLogOffValue>",xmlString));
		sortOrder=int.Parse(extractString("<SortOrder>","</SortOrder>",xmlString));
		sortField=int.Parse(extractString("<SortField>","</SortField>",xmlString));
	}
	
	//wtite the Xml info and stuff from the member variables into the XMLfile
	public void writeXML(System.Xml.XmlTextWriter x)
	{				
		// Element names must match the tags readXML extracts.
		x.WriteStartElement("AdvancedFilters");
		x.WriteElementString("LogOnLogOffValue",this.logOnLogOffValue.ToString());
		x.WriteElementString("SortOrder",this.sortOrder.ToString());
		x.WriteElementString("SortField",this.sortField.ToString());
		x.WriteEndElement();
	}
				
	/// <summary>
	/// The dialog writes straight into this instance when Set is pressed.
	/// </summary>
	public void showFilterForm(string advancedFilters)
	{						
		FilterForm f=new FilterForm(this);
		f.ShowDialog();						
	}
	
            
	protected override string applyReportHeader()
	{
		string reportHeader="";
		
		reportHeader= reportHeader + "<table Class=\"ReportHeader1\" width=\"100%\">";
		reportHeader= reportHeader + "<tr>";
		reportHeader= reportHeader + "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
		reportHeader= reportHeader + "<td width=\"100%\" nowrap align=\"center\">";
		reportHeader= reportHeader + reportTitle;
		reportHeader= reportHeader + "</td>";
		reportHeader= reportHeader + "<td rowspan=\"4\" nowrap align=\"right\">";
		reportHeader= reportHeader + "<a href=\"http://www.daltetro.com\"><img src=\"" + imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
		reportHeader= reportHeader + "</td>";
		reportHeader= reportHeader + "</tr>\r\n";
		reportHeader= reportHeader + "<tr>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">For more info on this report</td>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\"> <a href=\"http://www.daltetro.com/Common/en/SecurityReference/Event-ID-538-Explained.asp\">http://www.daltetro.com/Common/en/SecurityReference/Event-ID-538-Explained.asp</a> </td>";
		reportHeader= reportHeader + "</tr>";
		reportHeader= reportHeader + "<tr>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">"+ this.licenseName.ToString() + "</td> ";
		reportHeader= reportHeader + "</tr>";

		reportHeader= reportHeader + "<tr>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 1</td>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + "Report Type: "  + getReportType(logOnLogOffValue)+ "</td>";
		reportHeader= reportHeader + "</tr>";
		reportHeader= reportHeader + "<tr>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Input Parameter 2</td>";
		reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">" 
			+ "Sort Order: " 
			+ giveSortString(sortOrder) 
			+ " on " 
			+ giveSortField(sortField) + "</td> " ;
		reportHeader= reportHeader + "</tr>";
		// The third parameter row appears only when a where clause is set.
		if(whereClause.Length !=0)
		{
			reportHeader= reportHeader + "<tr>";
			reportHeader= reportHeader + "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 3</td>";
			reportHeader= reportHeader + "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + this.whereClauseForHeader + "</td> ";
			reportHeader= reportHeader + "</tr>";
		}
		reportHeader= reportHeader + "</table>";
        // Column widths 120, 225, 125, 100, 100, 75, 75 and 135 must match those in
        // generateReportData and Key.getContentsOfKey so headers line up with data.
        reportHeader= reportHeader + "<table Class=\"ReportHeader2\" width=\"100%\">";
        reportHeader= reportHeader + "<tr>";           
		reportHeader= reportHeader + "<td width=\"120\" nowrap align=\"center\">Machine</td>";
		reportHeader= reportHeader + "<td width=\"225\" nowrap align=\"center\">User</td>";
		reportHeader= reportHeader + "<td width=\"125\" nowrap align=\"center\">User Name</td>";
		reportHeader= reportHeader + "<td width=\"100\" nowrap align=\"center\">Domain</td>";
		reportHeader= reportHeader + "<td width=\"100\" nowrap align=\"center\">Logon ID</td>";
		reportHeader= reportHeader + "<td width=\"75\" nowrap align=\"center\">Logon Type</td>";
		reportHeader= reportHeader + "<td width=\"75\" nowrap align=\"center\">Logon/Logoff</td>";            
		reportHeader= reportHeader + "<td width=\"135\" nowrap align=\"center\">Date and Time</td>";            
        reportHeader= reportHeader + "</tr>\r\n";
        reportHeader= reportHeader + "</table>";
		return reportHeader;
	}
			
	private string getReportType(int id)
	{
		if(id==LogOnLogOff.LOG_OFFS_ONLY)
			return "User LOG OFF Report";
		else if(id==LogOnLogOff.LOG_ONS_ONLY)
			return "User LOG ON Report";
		else
			return "User LOG ON / LOG OFF Report";
	}

	/// <summary>
	/// Parameter names are matched case-insensitively, so "PARAM0" also fills UserName. Names other
	/// than param0 to param3 are ignored.
	/// </summary>
	private void fillKey(Key key,string paramName,string paramValue)
	{
		if(paramName.ToLower().Equals("param0"))
			key.UserName=paramValue;
		else if(paramName.ToLower().Equals("param1"))
			key.Domain=paramValue;
		else if(paramName.ToLower().Equals("param2"))
			key.LogonId=paramValue;
		else if(paramName.ToLower().Equals("param3"))
			key.LogonType=paramValue;
	}

	/// <summary>
	/// Every id other than 528 is labelled log off.
	/// </summary>
	private string getEventType(int eventId)
	{
		if(eventId==LogOnLogOff.LOG_ONS_ONLY)
			return "Log on (528)";
		else 
			return "Log off(538)";
	}

	#endregion
	
	#region Non public methods

	
	private string giveStringForSort(int id)
	{
		if(id==ASC)
			return "Asc";
		else 
			return "Desc";
	}

	/// <summary>
	/// Column lists in sort priority. Machine and user sorts break ties on deviceReportedTime, and
	/// any unknown id sorts by time alone.
	/// </summary>
	private string giveStringForSortField(int id)
	{
		if(id==SORT_BY_MACHINE_DATE_AND_TIME)
			return "FromHost, deviceReportedTime";
		else if(id==SORT_BY_USER_DATE_AND_TIME)
			return "Eventuser, deviceReportedTime";
		else
			return "deviceReportedTime";
	}
	
	/// <summary>
	/// FilterForm_Load sets the combo text from this string and getSortFieldValue compares it back,
	/// so it must match the combo items exactly.
	/// </summary>
	public string giveSortField(int id)
	{
		if(id==SORT_BY_MACHINE_DATE_AND_TIME)
			return "Machine";
		else if(id==SORT_BY_USER_DATE_AND_TIME)
			return "User";
		else 
			return "Date and Time";
	}		

	/// <summary>
	/// Any id other than ASC reads as "Descending", which getSortOrderValue turns back into 2.
	/// </summary>
	public string giveSortString(int id)
	{
		if(id==ASC)
			return "Ascending";
		else 
			return "Descending";
	}

	#endregion	
}

/// <summary>
/// Keys count as equal when their systemId matches. Text fields start as "", so HtmlEncode gets
/// empty strings rather than null.
/// </summary>
public class Key : System.IComparable
{	
	#region Constructors
	public Key()
	{
	
	}

	public Key(int systemId, string fromHost,string eventUser,string logonLogoff,DateTime dt,LogOnLogOff l)
	{
		this.systemId=systemId;
		this.fromHost=fromHost;
		this.eventUser=eventUser;
		this.logonLogoff=logonLogoff;
		dateTime=dt;
		report=l;
	}

	public Key(Key key)
	{
	}
	#endregion

	#region public accessors
	public string UserName
	{
		get
		{
			return userName;
		}
		set
		{
			userName=value;
		}
	}
	public string Domain
	{
		get
		{
			return domain;
		}
		set
		{
			domain=value;
		}
	}
	public string LogonId
	{
		get
		{
			return logonId;
		}
		set
		{
			logonId=value;
		}
	}
	public string LogonType
	{
		get
		{
			return logonType;
		}
		set
		{
			logonType=value;
		}
	}
	public DateTime DateTime
	{
		get
		{
			return dateTime;
		}
		set
		{
			dateTime=value;
		}
	}
	public int SystemId
	{
		get
		{
			return systemId;
		}
		set
		{
			systemId=value;
		}
	}	
	public string FromHost
	{
		get
		{
			return fromHost;
		}
		set
		{
			fromHost=value;
		}
	}	
	public string EventType
	{
		get
		{
			return eventType;
		}
		set
		{
			eventType=value;
		}
	}
	public string EventUser
	{
		get
		{
			return eventUser;
		}
		set
		{
			eventUser=value;
		}
	}
	#endregion

	#region Variable declaration
	private string logonLogoff="";
	private string fromHost="";
	private string eventType="";
	private string eventUser="";
	private string userName="";
	private string domain="";
	private string logonId="";
	private string logonType="";
	private int systemId=-1;
	private DateTime dateTime;		
	private LogOnLogOff report=null;
	#endregion

	#region Public methods
	/// <summary>
	/// The hash is built from systemId alone, so keys that CompareTo treats as equal also hash
	/// alike.
	/// </summary>
	public override int GetHashCode()
	{
		string val=systemId.ToString();
		return val.GetHashCode();
	}
    
	/// <summary>
	/// Returns 0 only when both keys have the same systemId and -1 for every other key, whichever
	/// way round they are compared, so it tests equality rather than giving an order. Passing
	/// anything that is not a Key throws InvalidCastException at the cast.
	/// </summary>
	public int CompareTo(Object key)
	{
		Key myKey=(Key)key;
		if(systemId==myKey.systemId)               
			return 0;                       
		else
			return -1;
	}
	/// <summary>
	/// Needs the report set by the six-argument constructor, since it converts the time through it.
	/// </summary>
	public string getContentsOfKey(string szMyRowStyle)
	{
		return "<table Class=\"" + szMyRowStyle 
			+ "\" width=\"100%\"><tr><td width=\"120\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(fromHost)
			+ "</td><td width=\"225\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(eventUser)
			+ "</td><td width=\"125\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(userName)
			+ "</td><td width=\"100\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(domain)
			+ "</td><td width=\"100\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(logonId)
			+ "</td><td width=\"75\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(logonType)
			+ "</td><td width=\"75\" nowrap align=\"left\">"
			+ System.Net.WebUtility.HtmlEncode(logonLogoff)
			+ "</td><td width=\"135\" nowrap align=\"center\">"
			+ report.UTCToLocalTime(dateTime)				
			+ "</td></tr>\r\n</table>";
	}
	#endregion	
}
