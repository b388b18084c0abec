using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;

using Parser;
using BaseClassForReports;
using vpnlogonfailures;
using Telvizo.DalteTro.Console;



public partial class VPNLogonFailures : BaseClassForReports.ReportsBaseClass ,BaseClassForReports.IReportInterface
{
			
			//****their variables*******
			private DateTime dateToGenerateReportOn ;			
			string sortOn;
			ArrayList vpnData;
			SortedList inoutSortedList;
			public string SortOn
			{
				get
				{
					return sortOn;
				}
				set
				{
					sortOn = value;
				}
			}
			public DateTime DateToGenerateReportOn
			{
				get
				{
					return dateToGenerateReportOn;
				}
				set
				{
					dateToGenerateReportOn = value;
				}
			}
					
			//*************************
		public VPNLogonFailures()
		{
			///Initialize my local variables
			dateToGenerateReportOn = System.DateTime.Now;
			// FilterForm compares against exactly "user". Any other value, including "datetime",
			// selects the Date Time option.
			sortOn = "user";			

			vpnData = new ArrayList();
			inoutSortedList = new SortedList();
			
			reportVersion = 3;
			reportType = "Bonus";
			reportTitle = "Cisco VPN Concentrator Logon Failures";
			reportDescription = "IIt displays logon failures of VPN sessions of various users (only Cisco IOS compatible format is supported)"; 
			excludedFields = this.addExcludedFields ();
			
            disableAdvancedFilters = false;
            disableSelectFormulaControl = false;

			this.SupportsCrystal = true;			
			this.OpenInReportViewer = true;
			this.ExportIntoFile = false;			
			open = false;
			GenerateReportType = (int) BaseClassForReports.ReportsBaseClass.ReportTypes.CRYSTAL_REPORTS;			
			string [] array1 = {"VPN-User-Activity" };
			RequiredSemObj = array1;					
		}
				
		public override void startAlgo()
		{
			try
			{
				// The count sizes the wait display. Keep it in step with the IncrementWaitStatus
				// calls made below.
				base.InitWaitHelper (5); //5 action which are performed in this report.

				// Must run before the Crystal branch, which loads the report from this same
				// relative path under CurrentDirectory.
				this.CheckAndCreateReportFile ("VPNLogonFailures.VPNLogonFailuresReport.rpt","\\reports\\VPNLogonFailuresReport.rpt" ,typeof(VPNLogonFailures).Assembly );  

				this.IncrementWaitStatus("Getting Data ");				
				// Runs before the output type is checked, so both branches work from the data it
				// gathers.
				this.getReportData();				
				this.IncrementWaitStatus("Generating Report");					

				this.IncrementWaitStatus("Creating Report");
			     string path = "";    
				 ReportDocument  rpt;
				 DataSet ds;
										
				   

				// Only XML_FILE and CRYSTAL_REPORTS are handled. Any other type leaves path empty
				// and produces no output here.
				if (this.GenerateReportType == (int)ReportsBaseClass.ReportTypes.XML_FILE )
				{
					path = this.generateReport();                 					
					 HideWaitHelper();
				}
				else if (this.GenerateReportType == (int)ReportsBaseClass.ReportTypes.CRYSTAL_REPORTS)
				{
					GenerateReportFileName ("VPNLogonFailures");
					rpt = new ReportDocument();
					rpt.Load (this.CurrentDirectory + "\\reports\\VPNLogonFailuresReport.rpt");  
					IncrementWaitStatus("Filling Report with Data");
					ds = this.CreateDataSet(); 
					

					rpt.SummaryInfo.ReportTitle = this.reportTitle;
					rpt.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;	
					rpt.SummaryInfo.ReportComments = this.reportDescription;
					rpt.SetDataSource (ds);   		
					rpt.Database.Tables[0].SetDataSource(ds.Tables[0]);		
					
					// Under the job manager the viewer is never shown, even when
					// OpenInReportViewer is set.
					if (this.bOpenInReportViewer == true && this.bRunsInJobManager == false )
					{	
						this.HideWaitHelper();
						ShowReportInWindow (rpt);  
					}

					// Under the job manager the report is always exported, whatever ExportIntoFile
					// says. Otherwise open is cleared, so the empty path is never opened below.
					if (this.bExportIntoFile == true || this.bRunsInJobManager == true )
					{						
						path =this.savePath + this.GetExtensionByFormat(this.ExportIntoFileType);				  
						rpt.ExportToDisk(this.ExportIntoFileType, path); 						 												
					}
					else 
						this.open = false;

					rpt.Close();
				}

				

				//CR:Dont check for open, if we are runing from JM
				if (open && !bRunsInJobManager)
				{
						openReport(path);	
				}

				// This is empty when nothing was written to disk, for example a Crystal run shown
				// only in the viewer.
				savePathForJM = path;
				this.savePath = "";
		
			}
			catch (Exception e)
			{				
				throw e;
			}
			finally
			{
				// Cleared here as well, so a run that throws does not leave its path behind for
				// the next run.
				this.savePath = "";
				UnloadWaitHelper();
			}
		}
				
		protected override string applyReportHeader()
		{
			string body = "";

			body += "<table Class=\"ReportHeader1\" width=\"100%\">";

			body +=	"<tr>";
			body +=	"<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
			body +=	"<td width=\"100%\" nowrap align=\"center\">";
			body += reportTitle;
			body +=	"</td>";
			body +=	"<td rowspan=\"4\" nowrap align=\"right\">";			
			body +=		"<a href=\"http://www.product-site.example\"><img src=\""+ imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			body +=	"</td>";			
			body += "</tr>\r\n";
			
			body +=	"<tr>";
			body +=	"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
			body +=	"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + licenseName.ToString () + "</td> ";
			body +=	"</tr>";


			// The Input Parameter row appears only when a filter clause is set.
			if (this.whereClause.Length != 0)
			{
				body +=	"<tr>";
				body +=	"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";
				body +=	"<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+ this.whereClauseForHeader +"</td> ";
				body +=	"</tr>";
			}


			body +=	"<tr>";
			body +=	"<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Sort on</td>";
			// sortOn can come from saved XML, so it is encoded before it goes into the page.
			body +=	"<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+ System.Net.WebUtility.HtmlEncode(sortOn) +"</td> ";
			body +=	"</tr>";
			body += "</table>";

			return body;
		}


		/// <summary>
		/// Null or blank input keeps the current sort, which is "user" by default.
		/// </summary>
		public void readXML( string xmlString)
		{
			if (xmlString != null && xmlString.Trim().Length > 0 )
			{
				string sortString = base.extractString ("<SortOn>","</SortOn>" ,xmlString);
				this.sortOn = sortString;
			}

		}

		public void writeXML ( XmlTextWriter x)
		{
			x.WriteStartElement ("AdvancedFilters");
			
			// The element name must match the tag readXML looks for, or saved settings will not
			// load again.
			x.WriteElementString ("SortOn" , this.sortOn);
 			
			x.WriteEndElement ();
		}

		public void showFilterForm(string advancedFilters)
		{
			FilterForm x = new FilterForm(this);
			// The dialog is modal. SortOn changes only when Set is pressed, and Cancel leaves it
			// as it was.
			x.ShowDialog();
		}


		protected override void generateReportData (ref string reportBody)
		{            
            try
            {
                reportBody += "<BR><Center><H3>VPN - Logon Failures</H3></Center><BR>";
                this.generateHTML(ref reportBody);                
            }
            catch (Exception e)
            {
                CStaticHelpers.HandleException(e, true, "VPNLogonVailures|generateReportData| ");
            }
		}

		private DataSet CreateDataSet()
		{		
			DataSet ds = new vpnlogonfailures.VPNLogonFailuresData();			
            try
            {


                DataRow dr;
                
                // One row per vpnData entry, in list order. An empty list yields an empty table.
                foreach (Parser.Key vpn in vpnData)
                {
                    dr = ds.Tables["VPNLogonFailuresTable"].NewRow();

                    // Stored as text in the current culture's date format, not as a DateTime
                    // value.
                    dr["DateTime"] = vpn.DateTimeStamp.ToString();
                    dr["SourceIP"] = vpn.IP;
                    dr["User"] = vpn.User;

                    ds.Tables["VPNLogonFailuresTable"].Rows.Add(dr);
                }


                //Fill the structure and return it;
                return ds;

            }
            catch (Exception excp)
            {
                //If there was an error, throw it so the caller can handle it.
                throw excp;
            }
		}

		private void generateHTML(ref string reportBody)
		{
			//We need this so we can alternate between cell colors
			string [] cellColor = {"ReportEntryCell1" , "ReportEntryCell2" };

			// Index into cellColor runs 0, 1, 0, 1, so the first record uses ReportEntryCell1 and
			// the second uses ReportEntryCell2.
			int rowColorNumber = 0;

			reportBody += "<BR>";
			// The header and every record are separate tables 600 wide. Columns line up only while
			// these widths stay equal.
			reportBody += "<table Class=\"ReportHeader2\" width=\"600\">";					
								
			reportBody += "<tr>";
			reportBody += "<td width=\"300\" nowrap align=\"center\">Date Time</td>";
			reportBody += "<td width=\"300\" nowrap align=\"center\">Source IP</td>";
			reportBody += "<td width=\"300\" nowrap align=\"center\">User</td>";
			reportBody += "</tr>\r\n";
		
			reportBody += "</table>";

			StringBuilder sb = new StringBuilder ();
			
			bool bNoRecords = false;
			foreach ( Key vpnKey in vpnData)
			{	
				// Set once any record is written. Despite the name, true means records exist.
				bNoRecords = true;
				sb.Append("<table Class=\"" + cellColor[rowColorNumber] + "\" width=\"600\">");
				sb.Append("<tr>");
				sb.Append("<td width=\"300\" nowrap align=\"center\">"+ vpnKey.DateTimeStamp.ToString() +"</td>");
				// Log values are HTML-encoded. Convert.ToString turns a null into an empty cell.
				sb.Append("<td width=\"300\" nowrap align=\"center\">"+ System.Net.WebUtility.HtmlEncode(Convert.ToString(vpnKey.IP)) +"</td>");
				sb.Append("<td width=\"300\" nowrap align=\"center\">"+ System.Net.WebUtility.HtmlEncode(Convert.ToString(vpnKey.User)) +"</td>");
				sb.Append("</tr>");
				sb.Append("</table>");

				if (rowColorNumber == 0)
				{
					rowColorNumber = 1;
				}
				else
				{
					rowColorNumber = 0;
				}
			}	
			
			reportBody += sb.ToString() ;
			sb = null;
			
			// The troubleshooting text is shown only when vpnData had no entries.
			if (bNoRecords == false)
			{	
                //CR:The following lines add the Troubleshooting message.
                reportBody += "<p><p><table Class=\"ReportHeader2\">";
                reportBody += "<tr><td><B>FOR LOG FILES REPORTS:</B></td></tr>";
                reportBody += "<tr><td>=========================</td></tr>";
                reportBody += "<tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.console-manual.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">  <A HREF = \"http://www.console-manual.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";
                
                reportBody += "<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr>";
                reportBody += "<tr><td>=========================</td></tr>";                                
                reportBody += "<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
                reportBody += "<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr>";

                reportBody += "<tr><td>=========================</td></tr>";
                reportBody += "<tr><td></td></tr> ";
                reportBody += "<tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr>";                
                reportBody += "</table>";                               
            }
		}
}




public class FilterForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdSet;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.RadioButton rdoUser;
	private System.Windows.Forms.RadioButton rdoDateTime;
	VPNLogonFailures report;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public FilterForm()
	{
		InitializeComponent();
	}

	public FilterForm(VPNLogonFailures r)
	{
		InitializeComponent();	
		report = r;
		// Any value other than "user", including null, checks Date Time. The radio buttons share a
		// group box, so checking one clears the other.
		if (report.SortOn == "user")
		{
			rdoUser.Checked = true;
		}
		else
		{
			rdoDateTime.Checked = true;
		}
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
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdSet = new System.Windows.Forms.Button();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.rdoDateTime = new System.Windows.Forms.RadioButton();
		this.rdoUser = new System.Windows.Forms.RadioButton();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(128, 96);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.TabIndex = 5;
		this.cmdCancel.Text = "Cancel";
		// 
		// cmdSet
		// 
		this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdSet.Location = new System.Drawing.Point(40, 96);
		this.cmdSet.Name = "cmdSet";
		this.cmdSet.TabIndex = 4;
		this.cmdSet.Text = "Set";
		this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.rdoDateTime);
		this.groupBox1.Controls.Add(this.rdoUser);
		this.groupBox1.Location = new System.Drawing.Point(8, 8);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(224, 80);
		this.groupBox1.TabIndex = 6;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Sort the data based on";
		// 
		// rdoDateTime
		// 
		this.rdoDateTime.Location = new System.Drawing.Point(16, 48);
		this.rdoDateTime.Name = "rdoDateTime";
		this.rdoDateTime.TabIndex = 1;
		this.rdoDateTime.Text = "Date Time";
		// 
		// rdoUser
		// 
		this.rdoUser.Checked = true;
		this.rdoUser.Location = new System.Drawing.Point(16, 24);
		this.rdoUser.Name = "rdoUser";
		this.rdoUser.TabIndex = 0;
		this.rdoUser.TabStop = true;
		this.rdoUser.Text = "User";
		// 
		// FilterForm
		// 
		this.AcceptButton = this.cmdSet;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(242, 128);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdSet);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FilterForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Advanced Filter Form";
		this.Load += new System.EventHandler(this.FilterForm_Load);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	private void cmdSet_Click(object sender, System.EventArgs e)
	{
		// Runs before the dialog closes with OK, since cmdSet carries that DialogResult.
		if (rdoUser.Checked)
			report.SortOn = "user";
		else
			report.SortOn = "datetime";
	}

	private void FilterForm_Load(object sender, System.EventArgs e)
	{
	
	}
}
