using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using BaseClassForReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using PossibleAttacksReport.possibleattacksreport;
using Telvizo.LogAnalyzer;
using Telvizo.DalteTro.Console;

namespace PossibleAttacksReport
{
	/// <summary>
	/// This Utility enables you to see various attacks that have been attmpted on the network
	/// </summary>
	public class PossibleAttacksReport   : ReportsBaseClass, IReportInterface  
	{
		/// <summary>
		/// The report date defaults to the current time. Only the filter dialog and readXML change
		/// it.
		/// </summary>
		private DateTime dateToGenerateReportOn;	

		/// <summary>
		/// attackData holds one Data entry per distinct message code, in the order each code was
		/// first seen. reportData only wraps that list under the key "Events" for the chart. Both
		/// are created at the start of startAlgo and set to null in its finally block, so anything
		/// that reads them must run inside that call.
		/// </summary>
		ArrayList attackData;
		SortedList reportData;

		public DateTime DateToGenerateReportOn
		{
			get{return this.dateToGenerateReportOn;}
			set{dateToGenerateReportOn = value;}
		}

		public PossibleAttacksReport()
		{
			dateToGenerateReportOn = DateTime.Now;
			this.logFileReport = true;
			this.reportVersion = 3;

			this.reportType = "PIX";
			this.reportTitle = "Possible Attacks Report";
			this.reportDescription = "It displays various attacks that have been attempted on your network, their explanation and what should be done to avoid them";

			excludedFields = "SystemEvents.EventUser SystemEvents.FromHost SystemEvents.Message SystemEvents.ID SystemEvents.Checksum SystemEvents.EventBinaryData SystemEvents.Facility SystemEvents.Priority SystemEvents.NTSeverity SystemEvents.Importance SystemEvents.EventSource SystemEvents.EventCategory SystemEvents.EventID SystemEvents.CurrUsage SystemEvents.MinUsage SystemEvents.MaxUsage SystemEvents.MaxAvailable SystemEvents.InfoUnitID SystemEvents.SysLogTag SystemEvents.EventLogType SystemEvents.GenericFileName";

			this.disableAdvancedFilters = true;
			this.disableSelectFormulaControl = false;
			this.SupportsCrystal = true;
			this.OpenInReportViewer = true;
			this.ExportIntoFile  = false;

			// open is only checked at the end of startAlgo. While it is false, no report is opened
			// after generation.
			open = false;

			GenerateReportType = CReportType.rtCrystal;
			this.RequiredSemObj=new string[1] {"Firewall-Summary"};
		}		

		#region Overridden functions from the base class

		/// <summary>
		/// Runs one report: collect the counts, then either build HTML or fill the Crystal
		/// document. The result path ends up in savePathForJM, which stays empty when nothing was
		/// written to a file.
		/// </summary>
		public override void startAlgo()
		{
			try
			{
                // New lists on every run, because the finally block below sets them to null and a
                // second run would otherwise work on null lists.
                attackData = new ArrayList();
                reportData = new SortedList();

				InitWaitHelper(5);
				// The relative path given here must stay identical to the one Load reads below,
				// and this call has to come before that load.
				CheckAndCreateReportFile("PossibleAttacksReport.PossibleAttacksReportReport.rpt",@"\reports\PossibleAttacksReportReport.rpt",typeof(PossibleAttacksReport).Assembly);

				IncrementWaitStatus("Getting Data ");		
				this.getReportData();

				IncrementWaitStatus("Generating Report");
				IncrementWaitStatus("Creating Report");
                string returnString = "";

				// A report type other than HTML or Crystal produces no output and leaves
				// returnString empty.
				if(GenerateReportType == CReportType.rtHTML)
				{
					returnString = generateReport();
					HideWaitHelper();
				}
				else
				{
					if(GenerateReportType == CReportType.rtCrystal)
					{
                        GenerateReportFileName("PossibleAttacksReport");
						ReportDocument reportDocument = new ReportDocument();
						reportDocument.Load(CurrentDirectory + @"\reports\PossibleAttacksReportReport.rpt");

						IncrementWaitStatus("Filling Report with Data");
                        DataSet ds = CreateDataSet();
						reportDocument.SummaryInfo.ReportTitle = this.reportTitle;
						reportDocument.SummaryInfo.ReportAuthor = "Telvizo GmbH | Licensed to " + this.licenseName;
						reportDocument.SummaryInfo.ReportComments = this.reportDescription;
						reportDocument.SetDataSource(ds);
						// The report's first table is also bound directly to the DataSet's first
						// table. If the typed DataSet gains tables, this pairing has to be checked
						// again.
						reportDocument.Database.Tables[0].SetDataSource(ds.Tables[0]);

						// Inside the job manager no window is shown, so an unattended run never
						// waits on a viewer; it exports instead.
						if(bOpenInReportViewer && !bRunsInJobManager)
						{
							HideWaitHelper();

							ShowReportInWindow(reportDocument);
						}

						// When nothing is exported, open is cleared so that openReport below is
						// never given the empty returnString.
						if(bExportIntoFile || bRunsInJobManager)
						{
							returnString = savePath + GetExtensionByFormat(ExportIntoFileType);
							reportDocument.ExportToDisk(ExportIntoFileType,returnString);

						}
						else
							open = false;

						reportDocument.Close();
					}
				}
				if(open && !bRunsInJobManager)
					openReport(returnString);

				// Holds the exported file path or the HTML result, and stays empty when the
				// Crystal report was only viewed.
				savePathForJM = returnString;

				this.savePath = "";
			}
			catch(Exception x)
			{
				throw x;
			}
			finally
			{
				// Cleared on failure as well, so a path from a failed run is not picked up by the
				// next one.
				this.savePath = "";
				attackData = null;
				reportData = null;
				GC.Collect();
				this.UnloadWaitHelper();			
			}		
			
		}

		/// <summary>
		/// Builds the HTML header: report name with logo, license name, and a row with the input
		/// parameters only when a where clause is set.
		/// </summary>
		protected override string applyReportHeader()
		{
			string returnString ="";

			returnString +=@"<table Class=""ReportHeader1"" width=""100%"">";
			returnString +="<tr>";
			returnString +=@"<td width=""160"" nowrap align=""center"">Reportname: </td>";
			returnString+=@"<td width=""100%"" nowrap align=""center"">";
			returnString += reportTitle;						
			returnString +="</td>";	
			returnString +="<td rowspan=\"4\" nowrap align=\"right\">";	
			returnString += @"<a href=""http://www.vendor.example""><img src=""" + imageLocation + @"/Telvizo-logo.gif"" border=0 width=100 height=41></a><br>";
			returnString +="</td>";			
			returnString +="</tr>\r\n";

			//Second Row
			returnString +="<tr>";
			returnString +=@"<td nowrap align=""center"" Class=""ReportEntryCell1"">License Name: </td>";
			returnString +=@"<td nowrap align=""center"" Class=""ReportEntryCell1"">" + this.licenseName.ToString() + "</td> ";		
			returnString +="</tr>";	

			if(this.whereClause.Length != 0)
			{
				returnString +="<tr>";
				returnString +=@"<td nowrap align=""center"" Class=""ReportEntryCell1"">Input Parameter</td>";
				returnString +=@"<td wrap align=""center"" Class=""ReportEntryCell1"">" + whereClauseForHeader + "</td> ";		
				returnString +="</tr>";	
			}

			returnString += "</table>";

			return returnString;
		}

		/// <summary>
		/// A null or blank string leaves the date unchanged. The date is parsed with the current
		/// culture, and writeXML formats it with the current culture too, so saved filters read
		/// back only under a matching culture. Text that does not parse as a date throws
		/// FormatException.
		/// </summary>
		public void readXML(string xmlString)
		{
			if(xmlString != null && xmlString.Trim().Length != 0)
			{
				string stringDateOne = base.extractString("<Date>","</Date>",xmlString);		
				dateToGenerateReportOn = System.DateTime.Parse(stringDateOne);			
			}
		}

		/// <summary>
		/// Counterpart of readXML: an AdvancedFilters element with a single Date child.
		/// </summary>
		public void writeXML(System.Xml.XmlTextWriter x)
		{
			x.WriteStartElement("AdvancedFilters");			
			x.WriteElementString("Date",dateToGenerateReportOn.ToString());
			x.WriteEndElement();
		}

		/// <summary>
		/// Opens the date dialog modally. The date changes only when Set is clicked; Cancel keeps
		/// the previous one.
		/// </summary>
		public void showFilterForm(string advancedFilters)
		{	
			FilterForm fF= new FilterForm(this);
			fF.ShowDialog();			
		}
		#endregion

		/// <summary>
		/// Appends the Events vs Frequency chart and then the detail table, both drawn from the
		/// same attackData list. Errors go to HandleException instead of being thrown, so
		/// reportBody may hold only part of the page.
		/// </summary>
		protected override void generateReportData(ref string reportBody)
		{
			try
			{ 
				Graph g = new Graph();
				this.reportData["Events"] = this.attackData;
				g.Data = this.reportData;
				g.TableWidth = "900";
				g.ImagePath = this.imageLocation;
				reportBody += "<BR><Center><H3>Events vs Frequency</H3></Center><BR>";
				reportBody += g.generateGraphHTMLString();

				this.generateHTML(ref reportBody,attackData); 
			}
			catch(Exception exc)
			{
				CStaticHelpers.HandleException(exc,true,"PossibleAttacksReport|generateReportData| ");
			}
		}

		/// <summary>
		/// One row per counted message code; an empty list gives an empty table. The table and
		/// column names must exist in the typed PossibleAttacksReportData, or the indexers throw.
		/// Count is stored as text.
		/// </summary>
		private DataSet CreateDataSet()
		{
			DataSet returnDataSet = new PossibleAttacksReportData();

			try
			{
				DataRow drOuter ;
				string eventid;

                foreach (Data d in this.attackData)
                {
					eventid = d.Key.ToString();
					drOuter = returnDataSet.Tables["PossibleAttacksReportTable"].NewRow();						

				    drOuter["EventID"] = d.Key;
					drOuter["Message"] = d.Message;
					drOuter["Count"]= d.Value.ToString();
					drOuter["Explanation"]= d.Explanation;
					drOuter["Action"]= d.Action;

						
					returnDataSet.Tables["PossibleAttacksReportTable"].Rows.Add(drOuter);						
				}

				return returnDataSet;
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Counts one occurrence of a message code. Only the thirteen codes below are counted and
		/// any other tag is ignored; matching is exact and case-sensitive, and a null tag throws.
		/// The first hit adds a Data entry with count 1 and its message, explanation and action.
		/// Later hits raise that entry's count, so each code appears at most once in attackData.
		/// </summary>
		/// <summary>
		/// Reads the report's records and counts, through addToList, the attack messages logged on
		/// the chosen date (DateToGenerateReportOn).
		/// </summary>
		private void getReportData()
		{
			foreach(Hashtable record in ReadRecords())
			{
				if(Convert.ToDateTime(record["devicereportedtime"]).Date == dateToGenerateReportOn.Date)
					addToList(Convert.ToString(record["syslogtag"]));
			}
		}

		private void addToList(string syslogtag)
		{
			int loc = -1;
			Data d = null;

			// A new code needs its own branch with the same find, add and increment steps.
			if(syslogtag.Equals("PIX-7-106011"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					 d = new Data(syslogtag,1);
					d.Message="Deny inbound";
					d.Explanation="This is a connection-related message. This message occurs when a packet is sent to the same interface that it arrived on. This usually indicates that a security breach is occurring. When the PIX Firewall receives a packet, it tries to establish a translation slot based on the security policy you set with the global and conduit commands, and your routing policy set with the route command. Failing both policies, PIX Firewall allows the packet to flow from the higher priority network to a lower priority network, if it is consistent with the security policy. If a packet comes from a lower priority network and the security policy does not allow it, PIX Firewall routes the packet back to the same interface";
					d.Action="Fix your configuration to reflect your security policy for handling these attack events.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					// Value starts as a boxed int and is replaced by a long here, so it goes
					// through ToString and Parse instead of a cast. For example, 1 (int) becomes 2
					// (long) on the second hit.
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}			
			else
			if(syslogtag.Equals("PIX-2-106012"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					 d = new Data(syslogtag,1);
					d.Message="Deny IP from specific IP address to a specific IP address";
					d.Explanation="This is a connection-related message. An IP packet was seen with IP options.  Because IP options are considered a security risk, the packet was discarded.";
					d.Action="A security breach was probably attempted. Check the local site for loose source or strict source routing.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-2-106016"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="Deny IP spoof from (IP_addr) to IP_addr on interface int_name";
					d.Explanation="This message is logged when the PIX Firewall discards a packet with an invalid source address. ";
					d.Action="Determine if an external user is trying to compromise the protected network. Check for misconfigured clients.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-2-106017"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					 d = new Data(syslogtag,1);
					d.Message="Deny IP due to Land Attack from IP_addr to IP_addr";
					d.Explanation="This message appears when PIX Firewall receives a packet with the IP source address equal to the IP destination, and the destination port equal to the source port. This indicates a spoofed packet designed to attack systems. This attack is referred to as a Land Attack.";
					d.Action=" this message persists, an attack may be in progress. The packet does not provide enough information to determine where the attack originates.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-1-106021"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="Deny protocol reverse path check from _addr to dest_addr on interface int_name ";
					d.Explanation="Someone is attempting to spoof an IP address on an inbound connection. Unicast Reverse Path Forwarding, also known as reverse route lookup, detected a packet that does not have a source address represented by a route and assumes it to be part of an attack on your PIX Firewall.";
					d.Action="This message appears when you have enabled Unicast Reverse Path Forwarding with the ip verify reverse-path command. This feature works on packets input to an interface; if it is configured on the outside, then PIX Firewall checks packets arriving from the outside. An attack is in progress. With this feature enabled, no user action is required. PIX Firewall repels the attack.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-1-106022"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="Deny protocol connection spoof from _addr to dest_addr on interface int_name ";
					d.Explanation="This message only appears if a connection exists and a packet matching the connection arrives on a different interface than the interface the connection began on.";
					d.Action="This message appears when the ip verify reverse-path command is not configured. Ensure routing is not asymmetric.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}									
			else
			if(syslogtag.Equals("PIX-1-107001"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="RIP auth failed from IP_addr: version=vers, type=type, mode=mode, sequence=seq on interface int_name ";
					d.Explanation="This is an alert log message. PIX Firewall received a RIP reply message with bad authentication. This could be due to misconfiguration on the router or the PIX Firewall or it could be a unsuccessful attempt to attack the PIX Firewall unit's routing table.";
					d.Action="This may be an attack and should be monitored. If you are not familiar with the source IP address listed in this message, change your RIP authentication keys between trusted entities. An attacker may be trying to deduce the existing keys.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-1-107002"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="RIP pkt failed from IP_addr: version=vers on interface int_name ";
					d.Explanation="This is an alert message. This could be a router bug, a packet with non-RFC values inside, or a malformed entry. This should not happen, and may be an attempt to exploit the PIX Firewall unit's routing table.";
					d.Action="This may be an attack and should be monitored. The packet has passed authentication, if enabled, and bad data is in the packet. The situation should be monitored and the keys should be changed if there are any doubts as to the originator of the packet.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-2-201003"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="Embryonic limit exceeded neconns/elimit for faddr/fport (gaddr) laddr/lport on interface int_name ";
					d.Explanation="This is a connection-related message. This message is logged when the maximum number of embryonic connections from the specified foreign address via the specified static global address to the specified local address has been exceeded. When the limit on embryonic connections is reached, the PIX Firewall attempts to accept them anyway, but puts a time limit on the connections. This allows some connections to succeed even if the PIX Firewall is very busy. The neconns variable lists the number of embryonic connections received and elimit lists the maximum number of embryonic connections specified in the static or nat command.";
					d.Action="This message indicates a more serious overload than message 201002. It could be caused by a SYN attack, or simply a very heavy load of legitimate traffic. Use the show static command to check the limit imposed on embryonic connections to a static address.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-4-209003"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="Fragment database limit of counts exceeded: = IP_addr, dest = IP_addr, proto = protocol, id = ID ";
					d.Explanation="Too many IP fragments are currently awaiting reassembly. The PIX Firewall limits the number of IP fragments that can be concurrently reassembled. This restriction prevents memory depletion at the firewall under abnormal network conditions. In general, fragmented traffic should be a small percentage of the total traffic mix. A noticeable exception is in the network environment with NFS over UDP. Consider NFS over TCP in such an environment, if such traffic is to be relayed through the PIX Firewall. Refer to the fragment command page and the sysopt connection tcpmss bytes command page in Chapter 5, \"Command Reference\" of the Configuration Guide for the Cisco Secure PIX Firewall Version 6.0 for more information.";
					d.Action="If this message persists, a DoS (denial of service) attack might be in progress. Contact the remote peer's administrator or upstream provider.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-6-315003"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="SSH login session failed from IP_addr on (num attempts) on interface int_name by user \"user_id\" ";
					d.Explanation="This SSH message appears after an incorrect user ID or password were entered num times for the same connection. Up to three attempts are allowed to log into a SSH console session. The ip_addr, IP address, is the address of the host with the SSH client. The int_name, interface name, is the interface through which the SSH session is started. The user_ID is the username that the client is attempting to access. If the user_id is pix, the connection attempt was to the PIX Firewall console.";
					d.Action="If this message appears infrequently, no action is required. If this message appears frequently, it can indicate an attack. Inform the user to verify their username and password.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-4-402101"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="decaps: rec'd IPSEC packet has invalid spi for destaddr=IP_addr, prot=protocol, spi=spi ";
					d.Explanation="Received IPSec packet specifies SPI that does not exist in SADB. This may be a temporary condition due to slight differences in aging of SAs between the IPSec peers, or it may be because the local SAs have been cleared. It may also be because of incorrect packets sent by the IPSec peer. This may also be an attack.";
					d.Action="The peer may not acknowledge that the local SAs have been cleared. If a new connection is established from the local router, the two peers may then reestablish successfully. Otherwise, if the problem occurs for more than a brief period, either attempt to establish a new connection or contact the peer's administrator.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}
			else
			if(syslogtag.Equals("PIX-4-402102"))
			{	
				loc = this.find(attackData,syslogtag);
				if(loc == -1)
				{
					d = new Data(syslogtag,1);
					d.Message="decapsulate: packet missing packet_type, destadr=dest_addr, actual prot=protocol ";
					d.Explanation="Received IPSec packet missing an expected AH or ESP header. The peer is sending packets that do not match the negotiated security policy. This may be an attack. packet_type is either AH or ESP.";
					d.Action="Contact the peer's administrator.";				
					this.attackData.Add(d);
				}
				else
				{
					d = ((Data)attackData[loc]);
					d.Value = long.Parse(d.Value.ToString()) + 1; 
				}
			}																																																																															
		}

		/// <summary>
		/// Appends a column header table, then one table per entry. The reportData parameter is the
		/// ArrayList of Data, not the SortedList field with the same name.
		/// </summary>
		private void generateHTML(ref string reportBody, ArrayList reportData)
		{
			long count = 0;
			string[] bgColor = new String[2];
			int alt =0;

			bgColor[0] = "ReportEntryCell1";
			bgColor[1] = "ReportEntryCell2";

			reportBody +="<BR><table Class=\"ReportHeader2\" width=\"600\">";
			reportBody +="<tr>";
			reportBody +="<td width=\"50\" nowrap align=\"center\">Event Id</td>";
			reportBody +="<td width=\"300\" nowrap align=\"center\">Message</td>";
			reportBody +="<td width=\"50\" nowrap align=\"center\">Count</td>";
			reportBody +="<td width=\"300\" nowrap align=\"center\">Explanation</td>";
			reportBody +="<td width=\"300\" nowrap align=\"center\">Action</td>";
			reportBody +="</tr>\r\n";	
			reportBody +="</table>";

			// Rows are collected here and added to reportBody once, instead of growing the body
			// string for every row.
			System.Text.StringBuilder localString =new System.Text.StringBuilder();

			bool IsRowNewlyAdded = false;

			string eventid;

			foreach (Data d in reportData) 
			{
				IsRowNewlyAdded =true;
					
				eventid	= d.Key.ToString();
				count = long.Parse(d.Value.ToString());


				localString.Append(@"<table Class=""" + bgColor[alt] + @""" width=""600""><tr><td width=""50"" nowrap align=""center"">" + eventid);
				localString.Append(@"</td><td width=""300"" nowrap align=""center"">" + d.Message);
				localString.Append(@"</td><td width=""50"" nowrap align=""center"">" + count);
				localString.Append(@"</td><td width=""300"" nowrap align=""center"">" + d.Explanation);
				localString.Append(@"</td><td width=""300"" nowrap align=""center"">" + d.Action);
				localString.Append("</td></tr></table>");

				// alt toggles 0 and 1, so rows 1, 2 and 3 get ReportEntryCell1, ReportEntryCell2
				// and ReportEntryCell1.
				if(alt == 0)
				{
					alt = 1;
				}
				else
				{
					alt=0;
				}
			}
			reportBody += localString.ToString();
				
			localString = null;

			// The troubleshooting text is added only when the list had no entries, in place of the
			// rows.
			if(!IsRowNewlyAdded)
			{
				reportBody +="<p><p><table Class=\"ReportHeader2\"><tr><td><B>FOR LOG FILES REPORTS:</B></td></tr><tr><td>=========================</td></tr><tr> <td><p align = \"left\">The report didnt return any results. This can happen when:</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">1. Log file path is not correct</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">2. Log file path is correct but it does not contain any log files </p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">3. Log file path is correct but it does not contain any log files that start with the given prefix</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">4. Log file format is not correct</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">  <A HREF = \"http://www.vendor-manual.example/en/Manual/Current/pixreportingmodule.htm\">Click here to see PIX log file format</A></p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">  <A HREF = \"http://www.vendor-manual.example/en/Manual/Current/windowsreportingmodule.htm\">Click here to see Windows log file format</A></p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">5. Wrong Parser is selected before generation of the report</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">6. No records were returned because of the applied filter</p></td></tr>";

				reportBody +="<tr> <td><B><p align = \"left\">FOR DATABASE REPORTS:</B></p></td></tr><tr><td>=========================</td></tr>";
				reportBody +="<tr> <td><p align = \"left\">1. DSN is not pointing to the correct database</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">2. SystemEvents table does not contain any records</p></td></tr>";
				reportBody +="<tr> <td><p align = \"left\">3. No records were returned because of the applied filter</p></td></tr><tr><td>=========================</td></tr>";

				reportBody +="<tr><td></td></tr> <tr><td><p><p align = \"left\">For further details, please see the Application Event Log </p></td></tr></table>";

			}
		}

		/// <summary>
		/// Linear search by the string form of the key. Returns the index of the first match, or -1
		/// when no entry matches. Every element must be a Data, or the cast throws.
		/// </summary>
		private int find(ArrayList reportData, object k)
		{
			string key =k.ToString();
			Data d = null;
			string tempkey = "";
			for(int i =0;i<reportData.Count;i++)
			{
				d = (Data)reportData[i];
				tempkey = d.Key.ToString();
				if(key.Equals(tempkey))
					return i;
			}
			return -1;
		}

	}

    /// <summary>
    /// One counted message code: Key is the code, Value its count held as an object, plus the texts
    /// shown in the report. CompareTo orders by count in descending order, so counts 3, 7 and 1
    /// sort as 7, 3, 1.
    /// </summary>
    public class Data : IComparable
    {

        object key = null;
        object val = null;

        string message = "";
        string explanation = "";
        string action = "";

        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        public string Explanation
        {
            get { return this.explanation; }
            set { this.explanation = value; }
        }

        public string Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        public object Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        public object Value
        {
            get { return this.val; }
            set { this.val = value; }
        }

        public Data(object key, object val)
        {
            this.key = key;
            this.val = val;
        }

        public int CompareTo(Object key)
        {
            // Throws InvalidCastException when given anything but a Data, and FormatException when
            // either Value does not print as a whole number.
            Data d = (Data)key;

            long me = long.Parse(this.val.ToString());
            long them = long.Parse(d.Value.ToString());

            if (me < them) return 1;
            if (me > them) return -1;
            return 0;
        }

    }
}
