using System;
using System.Data.Odbc;
using System.Data;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// CReportsTemplate - To handle the user defined report.
	/// </summary>
	public class CReportsTemplate
	{
		/// <summary>
		/// Set from RTID after save, or by the caller.
		/// </summary>
		private int id;
		private string xmlString;
		private string path;
		private string description;
		private string reportHeading;
    	
		/// <summary>
		/// Each instance owns its own connection, which is opened and closed per call.
		/// </summary>
		private string cnStr;
		private OdbcConnection cn;
		private ArrayList savedReport = new ArrayList();
		private ArrayList joinConditions = new ArrayList();
	
		/// <summary>
		/// Only stored and returned here.
		/// </summary>
		private string pixOrWindows = "";
    
		public CReportsTemplate(string xmlString)
		{
			
			try
			{
				
				this.xmlString = xmlString;
				this.cnStr = CMWGlobals.ConnectionString;
				this.cn = new OdbcConnection(cnStr);
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("CReportsTemplate|Constructor| exception occured", DebugLevel.Error);
				throw CStaticHelpers.HandleException(ex);
			}
		}

		public CReportsTemplate()
		{
			this.cnStr = CMWGlobals.ConnectionString;
			this.cn = new OdbcConnection(cnStr);
		}

		#region Properties
		
		#region 'Out Engine Properties

		/// <summary>
		/// Only stored and returned here.
		/// </summary>
		public string PixOrWindows
		{
			get {return pixOrWindows;}
			set {pixOrWindows = value;}
		}

		public ArrayList SavedReports
		{
			get {return savedReport;}			
		}

		public ArrayList JoinConditions
		{
			get {return joinConditions;}
			set {joinConditions = value;}
		}

		#endregion

		#region Common Properties

		public int Id
		{
			get {return id;}
			set {id = value;}
		}
		
		public string Path
		{
			get {return this.path;}
			set {this.path = value;}
		}
		
		public string Description
		{
			get {return this.description;}
			set {this.description = value;}
		}

		public string ReportHeading
		{
			get {return this.reportHeading;}
			set {this.reportHeading = value;}
		}
    
		#endregion

		#endregion
		
		#region public Methods
		
		/// <summary>
		/// isAlreadyPresent - To check whether a saved template already holds the path of this report.
		/// </summary>
		private bool isAlreadyPresent(string xmlFileContents)
		{
			// The connection opens before the try, so an Open failure leaves the finally unrun.
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandTimeout = 0;
			cmd.CommandType = CommandType.Text;
			this.cn.Open();
			cmd.Connection = this.cn;
			
			cmd.CommandText = "select xml from SavedTemplates";
			try 
			{	
				OdbcDataReader odr = cmd.ExecuteReader();  
				string compString = "";
				while(odr.Read())
				{	
					compString = odr.GetString(odr.GetOrdinal("xml"));
					// The whole Path element is matched, so only an equal saved path counts as present.
					if(compString.IndexOf(pathElement(this.path)) != -1)
						return true;
				}
			}
			catch(Exception ex)
			{
				throw (ex);
			}
			finally
			{
				if (this.cn.State == System.Data.ConnectionState.Open) this.cn.Close();
				cmd.Dispose();
				cmd = null;
			}
			return false;
		}

		private static string pathElement(string p)
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);
			w.WriteElementString("Path", p);
			w.Close();
			return sw.ToString();
		}

		/// <summary>
		/// Appends to the current list without clearing it; calling this twice doubles the entries.
		/// </summary>
		public void fillJoinList(string joinConditions)
		{
			string joinCondition = joinConditions;
			string[] joinArray;

			// Splitting on single spaces keeps empty entries where spaces repeat, and
			// generateJoinString rejoins them unchanged.
			joinArray = joinCondition.Split(' ');
			
			for(int count = 0; count < joinArray.Length; count ++)
				this.joinConditions.Add(joinArray[count]);			
		}
		
		public string generateJoinString()
		{
			string retString = "";
			for(int i = 0; i < this.joinConditions.Count; i++)
			{
				retString = retString + (string)this.joinConditions[i];
				if(i != this.joinConditions.Count - 1)
					retString = retString + " ";
			}
			
			return retString;
		}
    
    	
		/// <summary>
		/// save - To save the Report.
		/// </summary>
		public bool save()
		{
			
			// The XML is written as UTF-16 and decoded back with the same encoding, so the string
			// matches what load re-encodes.
			MemoryStream output = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(output, Encoding.Unicode);
			writer.WriteStartDocument();
			writer.WriteStartElement("SavedCReportsTemplate");
			writer.WriteElementString("Path", this.path);
			writer.WriteElementString("Description", this.description);
			writer.WriteElementString("ReportHeading", this.reportHeading);
			if((joinConditions).Count != 0)
				writer.WriteElementString("JoinConditions", this.generateJoinString());
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
     
			byte[] content = new byte[(int)output.Length];
			// ToArray replaces the array allocated on the line above.
			content = output.ToArray();
			string contents = Encoding.Unicode.GetString(content);
			writer.Close();
		
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0;
		
			try 
			{
				// Returns false without inserting when the path is already saved.
				if(!isAlreadyPresent(contents))
				{			
					string insertString = "INSERT INTO SavedTemplates (xml) values(?)";
					cmd.CommandText = insertString;
					cmd.Parameters.AddWithValue("@xml", contents);
					cn.Open();
					cmd.Connection = this.cn;
					cmd.ExecuteNonQuery();				
					cmd.Parameters.Clear();
					cmd.CommandText = "SELECT @@IDENTITY";
					id = Convert.ToInt32(cmd.ExecuteScalar());
					return true;
				} 
				else 
					return false;
			} 
			catch (Exception ex) 
			{
				throw CStaticHelpers.HandleException(ex);
			}
			finally 
			{
				if (this.cn.State == System.Data.ConnectionState.Open) this.cn.Close();
			}
		}
    
		/// <summary>
		/// load - To load a report.
		/// </summary>
		public void load()
		{
			
			// A leading ? is stripped before parsing; load re-encodes as UTF-16 to match how save
			// produced the text.
			if(xmlString.StartsWith("?"))
				xmlString = xmlString.Remove(0, 1);
			
			byte[] bytes = Encoding.Unicode.GetBytes(xmlString);
			MemoryStream input = new MemoryStream(bytes);
			XmlTextReader reader = new XmlTextReader(input);
			// Null resolver keeps external entities and DTDs from being fetched.
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			
			try 
			{
				reader.MoveToContent();
          
				while (reader.Read())
				{
						// ReadElementString moves past the element, so the following checks test
						// the next node.
						if(reader.LocalName.Equals("Path"))
							path = reader.ReadElementString("Path");						
						if(reader.LocalName.Equals("Description"))
							description = reader.ReadElementString("Description");
						if(reader.LocalName.Equals("ReportHeading"))
							reportHeading = reader.ReadElementString("ReportHeading");
						if(reader.LocalName.Equals("JoinConditions"))
							this.fillJoinList(reader.ReadElementString("JoinConditions"));
				}
			} 
			catch (Exception ex) 
			{
				CDebugLogger.WriteDebugLog("CReportsTemplate|load| exception occured", DebugLevel.Error);
				throw CStaticHelpers.HandleException(ex);
			}
		}


		#endregion

	}
}
