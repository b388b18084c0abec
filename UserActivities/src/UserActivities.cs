namespace UserActivities
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlClient;
	using BaseClassForReports;
	using CrystalDecisions.Shared;
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.CrystalReports;
	using System.Xml;
	
	
	public partial class UserActivities : ReportsBaseClass, IReportInterface
	{
		private const int ASC = 1;
		private const int DESC = 2;
		
		private DataSet myDataSet;
		private int sortOrder;
		private bool includeMessage;
		private bool onlySecurityEvents;
		
		public bool IncludeMessage{
			get{
				return includeMessage;
			}
			set{
				includeMessage = value;
			}
		}
		
		public bool OnlySecurityEvents{
			get{
				return onlySecurityEvents;
			}
			set{
				onlySecurityEvents = value;
			}
		}
		
		public int SortOrder{
			get{
				return sortOrder;
			}
			set{
				sortOrder = value;
			}
		}
		
		public UserActivities()
		{
			myDataSet = null;
			sortOrder = DESC;
			includeMessage = false;
			onlySecurityEvents = true;
			
			logFileReport = false;
			reportVersion = 3;
			reportType = "Windows";
			reportTitle = "User Activities Report";
			reportDescription = "Show and explain the activity of users.";
			excludedFields = "SystemEvents.ID SystemEvents.Checksum SystemEvents.SystemID " + 
				"SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.Importance " +  
				"SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable " +
				"SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.GenericFileName SystemEvents.CustomerID";
			disableAdvancedFilters=true;
			disableSelectFormulaControl = false;
			SupportsCrystal = true;
			OpenInReportViewer = true;
			ExportIntoFile = false;
			
			open = false;
			GenerateReportType = GenerationTypes.CrystalReport;	// Default on ....
			DisableLegacyHTMLOption = true;
			RequiredSemObj = new string[] { "WindowsEvents-General" }; 
		}
	
		/// <summary>
		/// Runs the Crystal path: copies the embedded report and init files out if needed, collects
		/// the data, then shows and/or exports the report. Four wait steps are announced to match
		/// the four status increments below.
		/// </summary>
		public override void startAlgo()
		{
			try
			{
				InitWaitHelper(4);
				
				CheckAndCreateReportFile("UserActivities.UserActivitiesDataReport.rpt", "\\reports\\UserActivitiesDataReport.rpt", typeof(UserActivities).Assembly);
				CheckAndCreateReportFile("UserActivities.UserActivitiesInitData.xml", "\\reports\\UserActivitiesInitData.xml", typeof(UserActivities).Assembly);
				
				IncrementWaitStatus("Getting Data ");
				generateUserActivitiesData();
				IncrementWaitStatus("Creating Report");

				string exportFile = "";
				// Only report type 1 builds a Crystal document; any other value skips straight to
				// the open check with an empty export file name.
				if (GenerateReportType == GenerationTypes.CrystalReport)
				{
					GenerateReportFileName("UserActivitiesReport");
					ReportDocument myReportDoc = new ReportDocument();
					myReportDoc.Load(CurrentDirectory + "\\reports\\UserActivitiesDataReport.rpt"); 
					IncrementWaitStatus("Filling Report with Data");
					// This local hides the field of the same name, so the field is not what the
					// finally block clears.
					DataSet myDataSet = CreateDataSet();
					myReportDoc.SummaryInfo.ReportTitle = reportTitle;
					myReportDoc.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
					myReportDoc.SummaryInfo.ReportComments = reportDescription;
					myReportDoc.SetDataSource(myDataSet);
					// The data source must be bound per table as well as on the document, and
					// again for every subreport, or those tables stay unfilled.
					foreach( DataTable t in myDataSet.Tables)
						myReportDoc.Database.Tables[t.TableName].SetDataSource(t);

					for(int i = 0; i < myReportDoc.Subreports.Count; i++)
					{
						myReportDoc.Subreports[i].SetDataSource(myDataSet);
						foreach( DataTable t in myDataSet.Tables)
							myReportDoc.Subreports[i].Database.Tables[t.TableName].SetDataSource(t);
					}

					// Inside the job manager the viewer is never shown, since no user is there to
					// see it.
					if (bOpenInReportViewer  && bRunsInJobManager == false)
					{
						HideWaitHelper();
						ShowReportInWindow(myReportDoc);
					}

					// The job manager always exports, whatever the user chose, because the export
					// file is its only result.
					if (bExportIntoFile || bRunsInJobManager == true)
					{
						// savePath holds the base name without extension; the extension comes from
						// the chosen format.
						exportFile = savePath + GetExtensionByFormat(ExportIntoFileType);
						myReportDoc.ExportToDisk(ExportIntoFileType, exportFile);
						string NewFile = CheckandPackData2Report(myReportDoc, myDataSet, ExportIntoFileType, exportFile);
						// A non-empty return means the export was repacked into another file,
						// which then becomes the file to report.
						if (NewFile.Length > 0)
							exportFile = NewFile;
					}
					else
						open = false;
					myReportDoc.Close();
				}
				if (open && bRunsInJobManager == false)
					openReport(exportFile);
					
				// Kept for the job manager before savePath is cleared for the next run.
				savePathForJM = exportFile;
				savePath = "";
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				// Cleared again here so a failed run leaves no stale path behind.
				savePath = "";
				myDataSet = null;
				System.GC.Collect();
				UnloadWaitHelper();
			}
		}

		/// <summary>
		/// HTML header for the legacy page: report parameters first, then the column headings,
		/// where the Message column appears only when messages are included.
		/// </summary>
		protected override string applyReportHeader()
		{
			string c = "";
			c += "<table Class=\"ReportHeader1\" width=\"100%\">";
			c += "<tr>";
			c += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
			c += "<td width=\"100%\" nowrap align=\"center\">";
			c += reportTitle;
			c += "</td>";
			c += "<td rowspan=\"4\" nowrap align=\"right\">";
			c += "<a href=\"http://www.reportvendor.example\"><img src=\"" + imageLocation + "/Telvizo-logo.gif\" border=0 width=100 height=41></a><br>";
			c += "</td>";
			c += "</tr>\r\n";
			c += "<tr>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">" + this.licenseName.ToString() + "</td> ";
			c += "</tr>";
			c += "<tr>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 1</td>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Show User Activities</td>";
			c += "</tr>";
			c += "<tr>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Input Parameter 2</td>";
			c += "<td nowrap align=\"center\" Class=\"ReportEntryCell2\">Sort Order: " + giveSortString(sortOrder) + " by Time and User</td> ";
			c += "</tr>";
			// The filter row is shown only when a where clause is set.
			if(whereClause.Length!=0)
			{
				c += "<tr>";
				c += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter 3</td>";
				c += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">" + whereClauseForHeader + "</td> ";
				c += "</tr>";
			}
			c += "</table>";
			
			c += "<BR><table Class=\"ReportHeader2\" width=\"750\">";
			c += "<tr>";
			c += "<td width=\"150\" nowrap align=\"center\">Time</td>";
			c += "<td width=\"100\" nowrap align=\"center\">EventID</td>";
			c += "<td width=\"200\" nowrap align=\"center\">User</td>";
			if(IncludeMessage)
				c += "<td width=\"300\" nowrap align=\"center\">Message</td>";
			c += "</tr>\r\n";
			c += "</table>";

			return(c);
		}
		
		

		/// <summary>
		/// Empty or null input keeps the current settings. All three elements must be present and
		/// parse, or the parse throws.
		/// </summary>
		public void readXML(string xmlString)
		{
			if(!(xmlString == null || xmlString.Trim().Length == 0))
			{
				string temp = extractString("<SortOrder>", "</SortOrder>", xmlString);
				sortOrder = int.Parse(temp);

				temp = extractString("<IncludeMessage>", "</IncludeMessage>", xmlString);
				includeMessage = bool.Parse(temp);

				temp = extractString("<OnlySecurityEvents>", "</OnlySecurityEvents>", xmlString);
				onlySecurityEvents = bool.Parse(temp);
			}
		}


		/// <summary>
		/// Element names must match those that readXML extracts.
		/// </summary>
		public void writeXML(XmlTextWriter x)	
		{
			x.WriteStartElement("AdvancedFilters");

			x.WriteElementString("SortOrder",sortOrder.ToString());
			x.WriteElementString("IncludeMessage",includeMessage.ToString());
			x.WriteElementString("OnlySecurityEvents",onlySecurityEvents.ToString());

			x.WriteEndElement();
		}

		public void showFilterForm(string advancedFilters)
		{
			FilterForm form = new FilterForm(this);

			form.ShowDialog();
		}
	
		
		private DataSet CreateDataSet()
		{
			try
			{
				return(myDataSet);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
		/// <summary>
		/// Any value other than ASC gives descending, so an unknown sort order falls back to Desc.
		/// </summary>
		private string giveSQLStringForSort(int id)
		{
			if(id == ASC)
				return("Asc");
			else
				return("Desc");
		}
		
		
		public string giveSortString(int id)
		{
			if(id == ASC)
				return("Ascending");
			else
				return("Descending");
		}

		
		/// <summary>
		/// Builds the legacy HTML page and returns its full path, named as prefix, title with
		/// spaces turned into dashes, and date; for example "User Activities Report" on 2024-03-05
		/// becomes "User-Activities-Report-2024-03-05.html".
		/// </summary>
		protected override string generateReport()
		{
			string content = "";
			string template = this.readTemplate();
			
			//all above here is basically needed to generate reports without any crystal-reports
			//--------------------------------------------------

			//set a saving directory
			if( savePath.Trim().Length == 0 )
				savePath = currentDirectory + "\\";
			else
			{
				// Ensures exactly one separator before the file name.
				if (savePath.EndsWith("\\"))
					savePath = savePath;
				else
					savePath += "\\";
			}

			savePath = savePath + filePrefix + Title.Replace(" ","-") + "-" +  DateTime.Today.ToString("yyyy-MM-dd") + ".html"; 

			//the file to save the report in
			System.IO.FileStream fs   = new System.IO.FileStream(savePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
			//--------------------------------------------------

			// FileStream and StreamWriter always have to be closed via the .Close() method!
			try
			{
				//fill templatestring with reportcontent

				//title
				template = template.Replace("<%TITLE%>", licenseName + " - " + reportTitle);

				//stylesheet
				string sstring = this.applyStyle();
				template = template.Replace("<%STYLESHEET%>", sstring);

				//javascript
				string jstring = applyJavaScript();
				template = template.Replace("<%JAVASCRIPT%>", jstring);

				//reportheader
				template = template.Replace("<%REPORTHEADER%>",applyReportHeader());

				//reportcontent
				generateUserActivitiesData();
				// content is never filled here, so the page body stays empty.
				template = template.Replace("<%REPORTCONTENT%>",content);

				//write into a file
				sw.WriteLine(template);
				// Flushed before the content is kept for the database.
				sw.Flush();
				
				//only save the contents of the report to save it in the db
				reportContents = template;
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				//closing file stream
				sw.Close();	sw = null;
				fs.Close(); fs = null;
			}
			return (savePath);
		}
	}
}
