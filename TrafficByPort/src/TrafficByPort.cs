using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Text;
using BaseClassForReports;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public partial class TrafficByPort : BaseClassForReports.ReportsBaseClass 
	,BaseClassForReports.IReportInterface
{
	private DateTime dateToGenerateReportOn;
	private ArrayList inboundReportData;
	private ArrayList outboundReportData;
	/// <summary>
	/// Maps a connection ID (Int64) to its direction: true for inbound, false otherwise. Only the
	/// first record for an ID is kept, and byte events whose ID was never added here are dropped.
	/// </summary>
	private SortedList inoutSortedList;
	private const bool INBOUND=true;
	private const bool NOTINBOUND=false;
	public DateTime DateToGenerateReportOn
	{
		set
		{
			dateToGenerateReportOn = value;
		}
		get
		{
			return dateToGenerateReportOn;
		}
	}
	public TrafficByPort ()
	{
		dateToGenerateReportOn = DateTime.Now;
		inboundReportData = new ArrayList();
		outboundReportData = new ArrayList();
		inoutSortedList = new SortedList();

		this.logFileReport = true;
		this.reportVersion =3;
		this.reportType = "PIX";
		this.reportTitle = "Traffic By Port Report";
		this.reportDescription = "It displays the break down of total internet traffic for your " +
			"network based on TCP Ports for each hour of the specified day";
		this.excludedFields = "SystemEvents.EventUser SystemEvents.FromHost SystemEvents.Message SystemEvents.ID SystemEvents.Checksum" +
			" SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance" +
			" SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage" +
			" SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType" +
			" SystemEvents.GenericFileName";
		
		this.disableAdvancedFilters = true;
		this.disableSelectFormulaControl = false;
		
		this.SupportsCrystal = true;
		this.OpenInReportViewer = true;
		this.ExportIntoFile = false;
		this.open = false;

		// 1 selects the Crystal Reports branch in startAlgo; 0 selects the HTML branch.
		this.GenerateReportType=GenerationTypes.CrystalReport;
		String[] semObj = new String[1];
		semObj [0] = "Traffic";
		this.RequiredSemObj = semObj;
	}
	
	/// <summary>
	/// Collects the data, then builds either the HTML report (type 0) or the Crystal report (type
	/// 1). The finally block empties both lists and the ID map, so every run starts from nothing.
	/// </summary>
	public override void startAlgo()
	{
		//5 is the precalculated number of increments that this function will do
		//if this number changes and you change this, the status bar will act a bit strange
		try{
			InitWaitHelper(5);

			//Check if the reportfile is there, if it's not it creates it
			this.CheckAndCreateReportFile("TrafficByPort.TrafficByPortReport.rpt",
				"\\reports\\TrafficByPortReport.rpt", typeof(TrafficByPort).Assembly);
		
			IncrementWaitStatus("Getting Data ");
			getReportData();
			IncrementWaitStatus("Generating Report");
		
			IncrementWaitStatus("Creating Report");
			// Stays empty unless a file is produced; that value is still stored in savePathForJM.
			string filePath="";
		
			if(this.GenerateReportType == GenerationTypes.HTML_Report)
			{
				filePath = generateReport();
				HideWaitHelper();
			}
			else if(this.GenerateReportType == GenerationTypes.CrystalReport)
			{
				GenerateReportFileName("TrafficByPort");
		
				ReportDocument myReport = new ReportDocument();
				myReport.Load(this.CurrentDirectory + "\\reports\\TrafficByPortReport.rpt");
				IncrementWaitStatus("Filling Report with Data");

				DataSet myDataSet = CreateDataSet();
		
				myReport.SummaryInfo.ReportTitle = reportTitle;
				myReport.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
				myReport.SummaryInfo.ReportComments = reportDescription;
				myReport.SetDataSource (myDataSet);
				myReport.Database.Tables[0].SetDataSource(myDataSet.Tables[0]);
		
				// Under the job manager the viewer is skipped and the report is exported by the
				// next branch instead.
				if(this.bOpenInReportViewer && !this.bRunsInJobManager)
				{
					this.HideWaitHelper();
					ShowReportInWindow(myReport);
				}	
		
				if(this.bExportIntoFile || this.bRunsInJobManager)
				{
					filePath = savePath + GetExtensionByFormat(this.ExportIntoFileType);
					myReport.ExportToDisk(this.ExportIntoFileType, filePath);
				}
				else
				{
					// No file was written, so openReport must not run below.
					this.open = false;
				}
				myReport.Close();
			}

			if(this.open && !this.bRunsInJobManager)
				openReport(filePath);
			savePathForJM = filePath;
			savePath = "";
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			// Reset here as well so a failed run does not leave its path for the next one.
			savePath = "";
			this.inboundReportData.Clear();
			this.outboundReportData.Clear();
			this.inoutSortedList.Clear();
			this.UnloadWaitHelper();
		}
	}
	
	protected override string applyReportHeader()
	{
		string returnValue ="";
		returnValue += "<table Class=\"ReportHeader1\" width=\"100%\">";
		returnValue += "<tr>";
		returnValue += "<td width=\"160\" nowrap align=\"center\">Reportname: </td>";
		returnValue += "<td width=\"100%\" nowrap align=\"center\">";
		returnValue += reportTitle;
		returnValue += "</td>";	
		// rowspan 4 covers the most rows this table can have: title, license, input parameter and
		// date.
		returnValue += "<td rowspan=\"4\" nowrap align=\"right\">";
		returnValue += "<a href=\"http://www.vendor-site.example\"><img src=\"" + imageLocation + @"/Telvizo-logo.gif" + "\" border=0 width=100 height=41></a><br>";
		returnValue += "</td>";
		returnValue += "</tr>\r\n";	
		returnValue += "<tr>";
		returnValue += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">License Name: </td>";
		returnValue += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">"+ this.licenseName.ToString() +"</td> ";	
		returnValue += "</tr>";
		if(whereClause.Length != 0)
		{
			returnValue += "<tr>";
			returnValue += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">Input Parameter</td>";
			returnValue += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+this.WhereClauseForHeader+"</td> ";	
			returnValue += "</tr>";		
		}
		if(!this.IsDatabaseReport)
		{
			returnValue += "<tr>";
			returnValue += "<td nowrap align=\"center\" Class=\"ReportEntryCell1\">DateTime is greater than</td>";
			returnValue += "<td wrap align=\"center\" Class=\"ReportEntryCell1\">"+this.filterDate.ToString()+"</td> ";	
			returnValue += "</tr>";		
		}
		returnValue += "</table>";
		return returnValue;
	}
	
	//advanced filters
	public void readXML(string xmlString)
	{		
		// Null or blank XML leaves the current date as it is.
		if(xmlString == null || xmlString.Trim().Length == 0)
			return;			
		string oldFilterDate = extractString("<Date>", "</Date>", xmlString);
		// Parse and the ToString in writeXML both use the current culture, so the value reads back
		// only under the same culture.
		dateToGenerateReportOn = DateTime.Parse(oldFilterDate);

	}
	//advanced filters
	public void writeXML (XmlTextWriter x)
	{	
		x.WriteStartElement("AdvancedFilters");
		x.WriteElementString("Date", this.dateToGenerateReportOn.ToString());
		x.WriteEndElement();
	}
	//advanced filters
	public void showFilterForm(string advancedFilters)
	{
		FilterForm dlg = new FilterForm(this);
		dlg.ShowDialog();		
	}
	/// <summary>
	/// Rows come from the inbound list, largest byte count first. ColorDecider alternates 0, 1, 0,
	/// ... for row striping.
	/// </summary>
	private DataSet CreateDataSet()
	{
		DataSet oDSet = new trafficbyport.TrafficByPortData();
		try
		{
			int count = 0;
			int color = 0;
			// Data.CompareTo orders by byte count descending.
			inboundReportData.Sort();
			outboundReportData.Sort();
			DataRow row;
			Data d;
			foreach(Object o in this.inboundReportData)
			{
				d = (Data) o;
				row = oDSet.Tables["trafficbyporttable"].NewRow();
				row["PortNumber"] = d.Key.ToString();
				row["Bytes"] = d.Value.ToString();
				row["ColorDecider"] = color;
				if(color == 0)
					color = 1;
				else
					color = 0;
				oDSet.Tables["trafficbyporttable"].Rows.Add(row);
				count++;
			}
			return oDSet;
		}
		catch(Exception e)
		{
			throw e;
		}
	}
	/// <summary>
	/// Inbound chart and table first, then outbound. The same Graph is reused with only Data
	/// swapped. Exceptions are handled here and not rethrown, so reportBody may be left partly
	/// built.
	/// </summary>
	protected override void generateReportData(ref string reportBody)
	{
		try
		{			
			Graph g = new Graph();			
			inboundReportData.Sort();
			outboundReportData.Sort();
			SortedList sl = new SortedList();			
			sl["InboundPorts"] = inboundReportData;			
			g.Data = sl;
			g.TableWidth = "900";			
			g.ImagePath = this.imageLocation;		
			reportBody += "<BR><Center><H3>Port vs. KiloBytes (For Inbound Traffic)</H3></Center><BR>";
			reportBody += g.generateGraphHTMLString();
			this.generateHTML(ref reportBody, inboundReportData, "Inbound");				
			reportBody += "<BR><HR><BR>";
			SortedList sl1 = new SortedList();			
			sl1["OutboundPorts"] = outboundReportData;			
			g.Data = sl1;
			g.TableWidth = "900";			
			g.ImagePath = this.imageLocation;		
			reportBody += "<BR><Center><H3>Port vs. KiloBytes (For Outbound Traffic)</H3></Center><BR>";
			reportBody += g.generateGraphHTMLString();
			this.generateHTML(ref reportBody, outboundReportData, "Outbound");		
			
		}
		catch(Exception e)
		{
			Telvizo.DalteTro.Console.CStaticHelpers.HandleException(e, true, "TrafficByPort|generateReportData| ");
		}
	}
	/// <summary>
	/// Reads the ID after the word "connection" and one separator character, up to the next space.
	/// Example: "connection 1234 for" gives 1234. Without a space after the ID, Substring throws.
	/// </summary>
	private Int64 getIDFromMessage(string message)
	{
		int beginIndex = message.IndexOf("connection");
		int firstFiveChars = beginIndex + "connection".Length + 1;
		int nextSpace = message.IndexOf(" ", firstFiveChars);
		int lastChars = nextSpace-firstFiveChars;
		Int64 parsed = Int64.Parse(message.Substring(firstFiveChars,lastChars));
		return parsed;	
	}
	private string getPort(string message, string field)
	{
		int ipIndex = message.IndexOf(field);
		int parseIndex = message.IndexOf("/", ipIndex);	
		int port=parseIndex+1;
		int nextspace = message.IndexOf(" ", port);
		int count = nextspace-port;
		return message.Substring(port, count);
	}
	/// <summary>
	/// Mode 0 takes the port after the first "/" in the message, and mode 1 the port after the
	/// first "/" that follows "to". Any other mode returns null. IndexOf matches "to" anywhere,
	/// even inside a longer word.
	/// </summary>
	private string getPort(string message,int inoutbound)
	{
		if(inoutbound == 0)
		{
			int ipIndex = message.IndexOf("/");	
			int port=ipIndex+1;
			int nextspace = message.IndexOf(" ", port);
			int count = nextspace-port;
			return message.Substring(port, count);
		}
		else if (inoutbound == 1)
		{
			int ndex  = message.IndexOf("to");
			int ipIndex = message.IndexOf("/",ndex);	
			int port =ipIndex+1;
			int nextspace = message.IndexOf(" ", port);
			int count = nextspace-port;
			return message.Substring(port, count);
		}
		else
			return null;
	}
	/// <summary>
	/// The first two tags only record a connection's direction. Every other tag is treated as a
	/// byte event and adds its bytes to that connection's port, but only when its ID was recorded
	/// earlier.
	/// </summary>
	private void checkInboundOutbound(string message, string syslogtag, Int64 bytes)
	{
		Int64 id = getIDFromMessage(message);
		if((syslogtag.Equals("PIX-6-302001")) || (syslogtag.Equals("PIX-6-302013")))
		{	
			if( (message.IndexOf("inbound")) != -1)
			{
				if(!inoutSortedList.ContainsKey(id))
					inoutSortedList.Add(id, INBOUND);
			}
			else
			{
				if(!inoutSortedList.ContainsKey(id))
					inoutSortedList.Add(id, NOTINBOUND);
			}
		}
		else
		{
			if(inoutSortedList.ContainsKey(id))
			{
				// The map stores boxed bools, so the value goes through ToString and bool.Parse.
				bool keyInOutbound = bool.Parse(inoutSortedList[id].ToString());
				if(keyInOutbound)
				{
					string port = "";
					// When neither tag matches, port stays "" and the bytes are totalled under an
					// empty key.
					if(syslogtag.Equals("PIX-6-302002"))
						port = getPort(message,"gaddr");
					if(syslogtag.Equals("PIX-6-302014"))
						port = getPort(message,0);
					// One entry per port string; a port seen again adds to the existing entry.
					int index = find(inboundReportData, port);
					if(index == -1)
					{
						Data d = new Data(port, bytes);
						inboundReportData.Add(d);
					}
					else
					{
						Data d =  (Data) inboundReportData[index];
						// Value is held as object, so it is parsed back to Int64 before adding.
						d.Value = Int64.Parse(d.Value.ToString()) + bytes;
					}
				}
				else
				{
					string port = "";
					if(syslogtag.Equals("PIX-6-302002"))
						port = getPort(message, "faddr");
					if(syslogtag.Equals("PIX-6-302014"))
						port = getPort(message, 1);
					int index = find(outboundReportData, port);
					if(index == -1)
					{
						Data d = new Data(port, bytes);
						outboundReportData.Add(d);
					}
					else
					{
						Data d =  (Data) outboundReportData[index];
						d.Value = Int64.Parse(d.Value.ToString()) + bytes;
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the sum in whole KiB, truncated. Example: 1500 + 700 bytes gives 2.
	/// </summary>
	private Int64 getTotalBytes(ArrayList reportData)
	{
		Int64 total = 0;
		Int64 bytes = 0;
		Data d = null;
		for(int count=0; count<reportData.Count; count++)
		{
			d = (Data) reportData[count];
			bytes = Int64.Parse(d.Value.ToString());
			total += bytes;
		}
		return total/1024;
	}
	private void generateHTML(ref string reportBody, ArrayList reportData, string direction)
	{
		IncrementWaitStatus("Filling Report with Data");
		float percent = 0;
		Int64 bytes=0;
		double kbytes = 0;
		string[] cla = new string[2];
		int clCount = 0;
		cla[0] = "ReportEntryCell1";
		cla[1] = "ReportEntryCell2";	
		reportBody += "<BR><table Class=\"ReportHeader2\" width=\"600\">";
		reportBody += "<tr>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">Port Number</td>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">KiloBytes</td>";
		reportBody += "<td width=\"300\" nowrap align=\"center\">Percentage of the Total Bytes</td>";
		reportBody += "</tr>\r\n";
		reportBody += "</table>";
		
		Int64 totalBytes = getTotalBytes(reportData);
		bool ok = false;
		StringBuilder sbTable = new StringBuilder();
		foreach(Data d in reportData)
		{
			ok = true;
			string port = d.Key.ToString();
			bytes = Int64.Parse(d.Value.ToString());
			// The integer division truncates before the value is widened to double: 1023 bytes
			// gives 0, which prints as "below 1".
			kbytes = bytes / 1024;
			// Relative to the truncated total. Example: 512 KiB out of 2048 KiB gives 25.
			percent = (float) System.Math.Round((((kbytes/totalBytes)*100)), 2);
			string sbRow = "<table Class=\"" + cla[clCount] +"\" width=\"600\">"+
				"<tr><td width=\"300\" nowrap align=\"center\">" + port +
				"</td><td width=\"300\" nowrap align=\"center\">";
			if(kbytes>0)
				sbRow += kbytes.ToString();
			else
				sbRow += "below 1";
			sbRow +=	"</td><td width=\"300\" nowrap align=\"center\">";
			// Values of 0.99 or less print as "below 1".
			if(percent>0.99)
				sbRow += percent.ToString("");
			else
				sbRow += "below 1";
			sbRow +=	"%</td></tr></table>";
			sbTable.Append(sbRow);
			if(clCount == 0)
			{
				clCount = 1;
			}
			else
			{
				clCount = 0;
			}
		}		
		reportBody += sbTable.ToString();		
		// ok is set only when at least one row was written; an empty list gets the help text
		// instead of a total row.
		if(ok)
		{
			// clCount already points at the next stripe class, so the total row continues the
			// alternation.
			reportBody += "<table Class=\"" + cla[clCount] +"\" width=\"600\">";	
			reportBody += "<tr>";
			reportBody += "<td width=\"300\" nowrap align=\"center\"> </td>";
			reportBody += "<td width=\"300\" nowrap align=\"center\">Total KiloBytes</td>";
			reportBody += "<td width=\"300\" nowrap align=\"center\">" + totalBytes.ToString()+ "</td>";
			reportBody += "</tr></table>";
		}
		else
		{
			reportBody += "<p><p><table Class=\"ReportHeader2\">"+
				"<tr>"+
				"<td><B>FOR LOG FILES REPORTS:</B></td>"+
				"</tr>"+
				"<tr>"+
				"<td>=========================</td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">1. Log file path is not correct</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">3. Log file path is correct but it does not contain any "+
				"log files that start with the given prefix</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">4. Log file format is not correct</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">  <A HREF = \"http://www.vendor-docs.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">  <A HREF = \"http://www.vendor-docs.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">6. No records were returned because of the applied filter</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td>"+
				"</tr>"+
				"<tr>"+
				"<td>=========================</td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td>"+
				"</tr>"+
				"<tr>"+
				" <td><p align = \"left\">3. No records were returned because of the applied filter</p></td>"+
				"</tr>"+
				"<tr>"+
				"<td>=========================</td>"+
				"</tr>"+
				"<tr>"+
				"<td></td>"+
				"</tr>"+
				" <tr>"+
				"<td><p><p align = \"left\">For further details, please see the Application Event Log </p></td>"+
				"</tr>"+
				"</table>";
		}
	}
	/// <summary>
	/// Returns the number that follows "bytes " when a space comes after it, and 0 otherwise.
	/// Example: "bytes 5120 (x)" gives 5120, while "bytes 5120" at the very end gives 0.
	/// </summary>
	private Int64 isValidMessage(string message)
	{
		Int64 bytes = 0;
		int identifier = message.IndexOf("bytes");
		if(identifier!=-1)
		{
			int beginIndex = identifier + "bytes".Length + 1;
			int nextSpace = message.IndexOf(" ", beginIndex);
			if(nextSpace == -1)
				return bytes;
			int lastChars = nextSpace-beginIndex;
			bytes = Int64.Parse(message.Substring(beginIndex,lastChars));
		}
		return bytes;
	}
	/// <summary>
	/// Compares keys as strings and returns the first matching index, or -1.
	/// </summary>
	private int find(ArrayList reportData, object k)
	{
		string key1 = k.ToString();
		Data d=null; 
		string key2="";
		for(int i=0; i<reportData.Count; i++)
		{
			d = (Data) reportData[i];
			key2 = d.Key.ToString();
			if(key1.Equals(key2))
				return i;
		}
		return -1;
	}
}
