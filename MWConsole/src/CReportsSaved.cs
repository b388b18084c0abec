using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Text;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Persists one saved report as a single XML document in SavedReports.xml and rebuilds its
	/// filter condition tree on load. Database work goes through one ODBC connection per instance,
	/// opened and closed inside each call.
	/// </summary>
	public class CReportsSaved
	{	
		private string dsn="";
		private string szUser="";
		private string pass="";
		private CReportProperties oReportProperties=null;
		private string reportType="";
		private string logFilePrefix="";
		private string logFilePath="";
		private string logFormat="";
		private string logFileNaming="";
		private string logFileFilter="";
		private string singleLogFilePath="";
		
		private long nReportEngineType=1;
		private string szImageLocation="";
		private string szTemplate="default";
		private long nOpenHtmlAfterCreation=1;
		
		private long  nReportViewer=1;
		private long nExportIntoFile=1;
		private string szExportAs="PDF (*.pdf)";
		private long nOpenCrystalAfterCreation=0;
		private CReportsTemplate parent;
		private SortedList filterList=new SortedList();
		private int id;	
		private string filterTitle;
		private string filterDescription;
		private string sqlString="";//request string.
		private string sqlDbString="";//used querystring.
		
		public CFilterCondition root;
		public CFilterCondition condition;
		public CFilterCondition parentNode;
		public CFilterCondition parentFound;
		private ArrayList myFilterList =new ArrayList();
		private string xmlString;
		private string cnStr;
		private OdbcConnection  cn ;
		private XmlTextReader reader;
		private string advancedFilterString="";
		
		

		public CReportsSaved(CFilterCondition fc,CReportsTemplate t)
		{
			root=fc;
			parent=t;
				
			cnStr=CMWGlobals.ConnectionString;
			cn = new OdbcConnection(cnStr);
		
			if(myFilterList==null)
			{
				myFilterList =new ArrayList();
			}
			
			this.myFilterList.Clear();
					
		}


		public CReportsSaved(string xmlString,CReportsTemplate t)
		{
			cnStr=CMWGlobals.ConnectionString;
			cn = new OdbcConnection(cnStr);
			this.xmlString=xmlString;
			parent=t;
			if(myFilterList==null)
			{
				myFilterList =new ArrayList();
			}
			
			this.myFilterList.Clear();
		}

		public CReportProperties ReportProperties
		{
			get
			{
				return oReportProperties;
			}

			set
			{
				oReportProperties = value;
			}

		}

		public string SingleLogFilePath
		{
			get
			{
				return singleLogFilePath;
			}

			set
			{
				singleLogFilePath = value;
			}

		}

		public string LogFileNaming
		{
			get
			{
				return logFileNaming;
			}

			set
			{
				logFileNaming = value;
			}

		}

		public string LogFileFilter
		{
			get
			{
				return logFileFilter;
			}

			set
			{
				logFileFilter = value;
			}

		}

		public string DSN
		{
			get
			{
				return dsn;
			}

			set
			{
				dsn = value;
			}

		}

		public string User
		{
			get
			{
				return szUser;
			}
			set
			{
				szUser = value;
			}

		}

		public string Password
		{
			get
			{
				return pass;
			}

			set
			{
				pass = value;
			}

		}

		public string ReportType
		{
			get
			{
				return reportType;
			}

			set
			{
				reportType = value;
			}

		}

		public string LogFilePrefix
		{
			get
			{
				return logFilePrefix;
			}

			set
			{
				logFilePrefix = value;
			}

		}

		public string LogFilePath
		{
			get
			{
				return logFilePath;
			}

			set
			{
				logFilePath = value;
			}

		}

		public string LogFormat
		{
			get
			{
				return logFormat;
			}

			set
			{
				logFormat = value;
			}

		}

        public string AdvancedFilterString
        {
            get
            {
                return advancedFilterString;
            }

            set
            {
                advancedFilterString = value;
            }

        }
		
		public int ID
		{
			get
			{
				return this.id;
			}
			set
			{
				 this.id=value;
			}
		}

		public long ReportEngineType
		{
			get
			{
				return nReportEngineType;
			}
			set
			{
				nReportEngineType = value;
			}
		}

		public string ImageLocation
		{
			get
			{
				return szImageLocation;
			}

			set
			{
				szImageLocation = value;
			}
		}

		public string Template
		{
			get
			{
				return szTemplate;
			}

			set
			{
				szTemplate = value;
			}
		}

		public long OpenHtmlAfterCreation
		{
			get
			{
				return nOpenHtmlAfterCreation;
			}

			set
			{
				nOpenHtmlAfterCreation = value;
			}
		}

		public long ReportViewer
		{
			get
			{
				return nReportViewer;
			}

			set
			{
				nReportViewer = value;
			}
		}

		public long ExportIntoFile
		{
			get
			{
				return nExportIntoFile;
			}

			set
			{
				nExportIntoFile = value;
			}
		}

		public string ExportAs
		{
			get
			{
				return szExportAs;
			}

			set
			{
				szExportAs = value;
			}
		}

		public long OpenCrystalAfterCreation
		{
			get
			{
				return nOpenCrystalAfterCreation;
			}

			set
			{
				nOpenCrystalAfterCreation = value;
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
				parent=value;
			}
		}

		public string FilterTitle
		{
			get
			{
				return filterTitle;
			}
			set
			{
				filterTitle=value;
			}
		}

		public string FilterDescription
		{
			get
			{
				return filterDescription;
			}
			set
			{
				filterDescription=value;
			}
		}

		public string SQLString
		{
			get
			{
				return this.sqlString;
			}
			set
			{
				sqlString = value;
			}
		}

		public string SQLDbString
		{
			get
			{
				return this.sqlDbString;
			}
			set
			{
				sqlDbString = value;
			}
		}
			
			
		public SortedList FilterList
		{
			get
			{
				return this.filterList;
			}
		}

		/// <summary>
		/// Loads the stored XML for this.id. When several rows match, the last one read wins; when
		/// none match the string stays empty. The AdvancedFilters block is copied out as raw text,
		/// from its start tag through the end of its closing tag.
		/// </summary>
		public void getXmlString()
		{
			OdbcCommand cmd = new OdbcCommand();
			// A timeout of 0 makes the command wait without limit.
			cmd.CommandTimeout = 0;
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = "select xml from SavedReports where id = " + this.id;			
			
			try
			{
				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader dataReader = cmd.ExecuteReader();
				this.xmlString = "";
				while(dataReader.Read())
				{
					this.xmlString =(string)dataReader.GetValue(dataReader.GetOrdinal("xml"));
				}
				int startIndex=this.xmlString.IndexOf("<AdvancedFilters>");
				int endIndex=0, length=0;
				if(startIndex!=-1)
				{
					endIndex = this.xmlString.IndexOf("</AdvancedFilters>");
					endIndex+="</AdvancedFilters>".Length;
					length=endIndex-startIndex;
					this.advancedFilterString=this.xmlString.Substring(startIndex,length);
				}
				
			}
			catch(Exception err)
			{
				throw CStaticHelpers.HandleException(err);
			}
			finally{
				
				if(this.cn.State == ConnectionState.Open)
				{
					this.cn.Close();
				}
			}
		}

		/// <summary>
		/// Serialises every setting and the whole filter tree into a UTF-16 XML string. It then
		/// inserts a new row (fk is the rtid) or updates row id. obj and saveMethod let the caller
		/// append its own elements, such as the advanced filters, before SavedFilter is closed.
		/// </summary>
		public bool save(int fk,CFilterCondition rootCondition,bool isNew,System.Reflection.MethodInfo saveMethod,object obj, string[] semObj)
		{
			
			// The tree is flattened depth-first, parents before children, so load can rebuild it
			// in a single pass.
			myFilterList.Clear();
			if(rootCondition!=null)
			{
				CreateArrayListFromTree(rootCondition);
			}
		
			CFilterCondition cond;
			System.IO.MemoryStream memStream= new System.IO.MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(memStream, System.Text.Encoding.Unicode);
			writer.WriteStartDocument();
			writer.WriteStartElement("SavedFilter");		

						 writer.WriteElementString("Title",CMWGlobals.ModifyString(this.filterTitle));
						 writer.WriteElementString("Description",CMWGlobals.ModifyString(this.filterDescription));
						 writer.WriteElementString("DSN",this.dsn);
						 writer.WriteElementString("UserName",this.User);
						 writer.WriteElementString("Password",this.pass);
						 writer.WriteElementString("FilePrefix",this.logFilePrefix);

						 writer.WriteElementString("FilePath",this.logFilePath);
						 writer.WriteElementString("FileFormat",this.logFormat);
						 writer.WriteElementString("LogFileNaming",this.logFileNaming);
						writer.WriteElementString("ReportType",this.reportType);
						writer.WriteElementString("LogFileFilter",this.logFileFilter);
						
						writer.WriteElementString("ReportEngineType",this.ReportEngineType.ToString());
						writer.WriteElementString("ImageLocation",this.ImageLocation);
						writer.WriteElementString("Template",this.Template);
						writer.WriteElementString("OpenHtmlAfterCreation",this.OpenHtmlAfterCreation.ToString());
						writer.WriteElementString("ReportViewer",this.ReportViewer.ToString());
						writer.WriteElementString("ExportIntoFile",this.ExportIntoFile.ToString());
						writer.WriteElementString("ExportAs",this.ExportAs);
						writer.WriteElementString("OpenCrystalAfterCreation",this.OpenCrystalAfterCreation.ToString());

						writer.WriteElementString("SingleLogFilePath",this.singleLogFilePath);
						if(this.sqlString.Length!=0)
						{
							//SAVE FOR SQL QUERY
							writer.WriteElementString("SQLString",CMWGlobals.ModifyString(this.sqlString));
						}
						
						if(this.sqlDbString.Length!=0)
						{
							//SAVE FOR SQL QUERY
							writer.WriteElementString("SQLDbString",CMWGlobals.ModifyString(this.sqlDbString));
						}
			if(myFilterList.Count!=0)
			{
				writer.WriteStartElement("Filter");
				int cnt = myFilterList.Count;
				for(int i = 0 ; i < cnt ; i++)
				{
					bool isDate=false;
			
					cond=(CFilterCondition)myFilterList[i];
					// Element names carry the position (Condition0, Condition1, ...), which keeps
					// the order of the tree walk.
					writer.WriteStartElement("Condition" + i);

						 writer.WriteElementString("ColumnName",CMWGlobals.ModifyString(cond.ColumnName.ToString()));
						
						 writer.WriteElementString("TableName",CMWGlobals.ModifyString(cond.TableName.ToString()));

						// A column name starting with '!' or a non-empty TimeFilter marks a date
						// condition. Its values must then be DateTime, or the cast below throws.
						if(cond.ColumnName.ToString().StartsWith("!") )
						{
							isDate=true;
						}
						
						if(cond.TimeFilter.Trim().Length != 0)
						{
							isDate=true;
							 writer.WriteElementString("TimeFilter",CMWGlobals.ModifyString(cond.TimeFilter));
						}
						 writer.WriteElementString("Operator",CMWGlobals.ModifyString(cond.OperatorName.ToString()));
						
						 writer.WriteElementString("OperatorId",CMWGlobals.ModifyString(cond.OperatorId.ToString()));
						
						 writer.WriteElementString("OperatorIndex",CMWGlobals.ModifyString(cond.OperatorIndex.ToString()));
						
						 writer.WriteElementString("BranchOperation",CMWGlobals.ModifyString(cond.BranchOperation.ToString()));
						
						 writer.WriteElementString("IsLeaf",CMWGlobals.ModifyString(cond.IsLeaf.ToString()));
						 
						 writer.WriteElementString("IsRoot",CMWGlobals.ModifyString(cond.IsRoot.ToString()));

						
						 writer.WriteElementString("IsValueSet",CMWGlobals.ModifyString(cond.IsValueSet.ToString()));
						
						 writer.WriteElementString("ParentNodePath",CMWGlobals.ModifyString(cond.ParentNodePath));
						
						 writer.WriteElementString("PropertyType",CMWGlobals.ModifyString(((int)cond.PropertyType).ToString()));
			

						writer.WriteStartElement("Values");

						if(cond.ValueList!=null)
						{
							
							int valCount=cond.ValueList.Count;
							
							for(int j=0;j<valCount;j++)
							{
								string value = "";

								if(isDate)
								{
									// Dates use a fixed culture-neutral pattern, for example
									// 2024-03-05 14:07:09, so DateTime.Parse in load can read them
									// back.
									value = CMWGlobals.LocalTimeToUTC((DateTime)cond.ValueList[j]).ToString("yyyy-MM-dd HH:mm:ss");
									if (value.StartsWith("{"))
									{
										value = value.Replace("{ts","");
										value = value.Replace("}","");
									}
								}
								else
								{
									value = cond.ValueList[j].ToString();
								}

								writer.WriteElementString("Value" + j,value);
							}
							
						}
						
						writer.WriteEndElement();

					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			//					save Advanced Filters
			object[] param= new object[1];
			param[0] = writer;
			// Called before SavedFilter is closed, so whatever it writes ends up inside the root
			// element.
			if(saveMethod != null)
			{
				saveMethod.Invoke(obj,param);
			}
			writer.WriteEndElement();


			writer.WriteEndDocument();
			writer.Flush();
			
			Byte[] bytes=new Byte[(int)memStream.Length];
			bytes=memStream.ToArray();
			// MemoryStream.ToArray already gives the full buffer; decoding with the same Unicode
			// encoding as the writer yields the XML text.
			// The writer's byte order mark is not part of the text (XmlDocument.LoadXml refuses it).
			string xml = System.Text.Encoding.Unicode.GetString(bytes).TrimStart('\uFEFF');
			
			// The quote-doubled copy is used only for the report properties update; the database
			// write itself goes through parameters with the raw xml.
			string output = xml.Replace("'","''");
			
			writer.Close();
			
			OdbcCommand cmd = new OdbcCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandTimeout = 0;
			if(isNew)
			{	
				// ODBC uses positional '?' markers, so the order of the Add calls must match the
				// order in the SQL; the names are ignored.
				cmd.CommandText = "INSERT INTO SavedReports(rtid,xml) values(?,?)";
				cmd.Parameters.Add("@rtid", OdbcType.Int).Value = fk;
				cmd.Parameters.Add("@xml", OdbcType.NText).Value = xml;
			}
			else
			{
				cmd.CommandText = "Update SavedReports set xml = ? where id = ?";
				cmd.Parameters.Add("@xml", OdbcType.NText).Value = xml;
				cmd.Parameters.Add("@id", OdbcType.Int).Value = this.id;
			}
			
			
			try
			{
				cn.Open();
				cmd.Connection = cn;
				cmd.ExecuteNonQuery();
				if(isNew)
				{
					cmd.Parameters.Clear();
					cmd.CommandText = "SELECT @@IDENTITY";
					this.id = Convert.ToInt32(cmd.ExecuteScalar());

					// create new report properties entry
					this.LoadReportProperties();
                    // Semantic objects are linked only for new reports, after LoadReportProperties
                    // has set ReportProperties to a properties object for the new id.
                    this.SaveSemObjRelation(semObj);
				}
				else
				{
					// update existing report properties object
					this.oReportProperties.SetReportPropertiesFilter(output);
				}
				
				return true;
			}
			catch(Exception err)
			{
				throw CStaticHelpers.HandleException(err);
			}
			finally{
				if(this.cn.State == ConnectionState.Open)
				{
					this.cn.Close();
				}
			}
				
		}


		/// <summary>
		/// Saves without semantic objects. For a new report this shows the "no semantic object"
		/// error, but the save still succeeds.
		/// </summary>
		public bool save(int fk, CFilterCondition rootCondition, bool isNew, System.Reflection.MethodInfo saveMethod, object obj)
		{
		
			return save(fk, rootCondition, isNew, saveMethod, obj, null);
		}

		public void load()
		{
			bool isOldReport=true;

			if(myFilterList !=null)
			{
				myFilterList.Clear();
			}

			CFilterCondition tempFC=new CFilterCondition();
			ArrayList tempList= new ArrayList();
			
			// Trim Leading ?
			if (xmlString.StartsWith("?"))
			{
                this.xmlString = this.xmlString.Remove(0, 1);
			}

			byte[] byteArray = Encoding.Unicode.GetBytes(this.xmlString);
			System.IO.MemoryStream memStream= new System.IO.MemoryStream(byteArray);
			
			XmlTextReader reader=new XmlTextReader(memStream); 
			
			reader.WhitespaceHandling=WhitespaceHandling.None;
			try
			{
				reader.MoveToContent();
			
				// Flat scan: each known element name is matched on its own, and ReadElementString
				// moves the reader past the element. Several fields can therefore be consumed in
				// one pass of the loop, as long as the checks follow the order save writes them in.
				while(reader.Read())
				{
					bool isDate=false;
					
					
						if (reader.LocalName.Equals("Title"))
						{
							filterTitle = reader.ReadElementString("Title");
						}

						
						if(reader.LocalName.Equals("Description"))
						{
							this.filterDescription=reader.ReadElementString("Description");
						}
						if (reader.LocalName.Equals("DSN"))
						{
							dsn = reader.ReadElementString("DSN");
						}
						if(reader.LocalName.Equals("UserName"))
						{
							this.User=reader.ReadElementString("UserName");
						}
						if (reader.LocalName.Equals("Password"))
						{
							pass = reader.ReadElementString("Password");
						}

						if(reader.LocalName.Equals("FilePrefix"))
						{
							this.logFilePrefix=reader.ReadElementString("FilePrefix");
						}
						if (reader.LocalName.Equals("FilePath"))
						{
							logFilePath = reader.ReadElementString("FilePath");
						}
						if (reader.LocalName.Equals("FileFormat"))
						{
							logFormat = reader.ReadElementString("FileFormat");
						}
						if(reader.LocalName.Equals("LogFileNaming"))
						{
							this.logFileNaming=reader.ReadElementString("LogFileNaming");
						}
						if (reader.LocalName.Equals("ReportType"))
						{
							reportType = reader.ReadElementString("ReportType");
						}
						if(reader.LocalName.Equals("LogFileFilter"))
						{
							this.logFileFilter=reader.ReadElementString("LogFileFilter");
						}
						
						//load report type information
						if(reader.LocalName.Equals("ReportEngineType"))
						{
							this.ReportEngineType = long.Parse(reader.ReadElementString("ReportEngineType"));
						}
						
						if (reader.LocalName.Equals("ImageLocation"))
						{
							this.ImageLocation = reader.ReadElementString("ImageLocation");
						}
						
						if (reader.LocalName.Equals("Template"))
						{
							this.Template =(reader.ReadElementString("Template"));
						}
						
						if (reader.LocalName.Equals("OpenHtmlAfterCreation"))
						{
							this.OpenHtmlAfterCreation = long.Parse(reader.ReadElementString("OpenHtmlAfterCreation"));
						}
						
						if (reader.LocalName.Equals("ReportViewer"))
						{
							this.ReportViewer = long.Parse(reader.ReadElementString("ReportViewer"));
						}
						
						if (reader.LocalName.Equals("ExportIntoFile"))
						{
							this.ExportIntoFile = long.Parse(reader.ReadElementString("ExportIntoFile"));
						}
						if (reader.LocalName.Equals("ExportAs"))
						{
							this.ExportAs =reader.ReadElementString("ExportAs");
						}
						
						if (reader.LocalName.Equals("OpenCrystalAfterCreation"))
						{
							this.OpenCrystalAfterCreation = long.Parse(reader.ReadElementString("OpenCrystalAfterCreation"));
						}
						if(reader.LocalName.Equals("SingleLogFilePath"))
						{
							this.singleLogFilePath=reader.ReadElementString("SingleLogFilePath");
						}
						
						if(reader.LocalName.Equals("SQLString"))
						{
							this.sqlString=reader.ReadElementString("SQLString");
						}
						if(reader.LocalName.Equals("SQLDbString"))
						{
							this.sqlDbString=reader.ReadElementString("SQLDbString");
						}
						//end of load report properties

						if (reader.LocalName.Equals("ColumnName"))
						{
							tempFC=new CFilterCondition();
							tempList=new ArrayList();
							
							string columnName = reader.ReadElementString("ColumnName");
							tempFC.ColumnName = columnName;
							// A column name starting with '!' marks a date condition, as in save.
							isDate = columnName.StartsWith("!");
						}

						if (reader.LocalName.Equals("TableName"))
						{
							tempFC.TableName = reader.ReadElementString("TableName");
						}
						
						if (reader.LocalName.Equals("TimeFilter"))
						{
							try
							{
								tempFC.TimeFilter = reader.ReadElementString("TimeFilter");
								if (tempFC.TimeFilter.Trim().Length != 0)
								{
									isDate = true;
								}
							}
							catch (Exception ex)
							{
								CDebugLogger.WriteDebugLog("CReportsSaved|load| exception while read TimeFilter ElementString", DebugLevel.Warning);
								throw CStaticHelpers.HandleException(ex);
							}
						}
						
						if (reader.LocalName.Equals("Operator"))
						{
							tempFC.OperatorName = reader.ReadElementString("Operator");
						}
						
						if (reader.LocalName.Equals("OperatorId"))
						{
							tempFC.OperatorId = int.Parse(reader.ReadElementString("OperatorId"));
						}
						
						if (reader.LocalName.Equals("OperatorIndex"))
						{
							tempFC.OperatorIndex = int.Parse(reader.ReadElementString("OperatorIndex"));
						}

						if (reader.LocalName.Equals("BranchOperation"))
						{
							tempFC.BranchOperation = int.Parse(reader.ReadElementString("BranchOperation"));
						}
						
						
						
						// The presence of IsLeaf marks the new format. Reports without it are
						// rebuilt as a flat list under a synthetic root.
						if (reader.LocalName.Equals("IsLeaf"))
						{
							isOldReport=false;
							tempFC.IsLeaf = bool.Parse(reader.ReadElementString("IsLeaf"));
						}
						
						if (reader.LocalName.Equals("IsRoot"))
						{
							tempFC.IsRoot = bool.Parse(reader.ReadElementString("IsRoot"));
						}

						if (reader.LocalName.Equals("IsValueSet"))
						{
							tempFC.IsValueSet = bool.Parse(reader.ReadElementString("IsValueSet"));
						}
						
						
						if (reader.LocalName.Equals("ParentNodePath"))
						{
							tempFC.ParentNodePath = reader.ReadElementString("ParentNodePath");
						}
							
						

						if (reader.LocalName.Equals("PropertyType"))
						{
							tempFC.PropertyType = (PROPERTY_TYPES) int.Parse(reader.ReadElementString("PropertyType"));
						}

						//Load values
						if (reader.LocalName.Equals("Values"))
						{
							// Values are read only for leaves, or for every condition in
							// old-format reports. A branch node gets an empty list, since save
							// writes an empty Values element for it.
							if(tempFC.IsLeaf || isOldReport)
							{
								int valCount=-1;
								// An empty Values element (a leaf without values) has no end tag.
								if(!reader.IsEmptyElement)
									reader.Read();
								// Reads Value0, Value1, ... until the next element name breaks the
								// sequence. valCount is the expected index, so a gap ends the list
								// early.
								while(true)
								{
									valCount++;
									if(!reader.LocalName.Equals("Value" + valCount))
									{
										break;
									}

									string value = reader.ReadElementString("Value" + valCount);
									
									
									// isDate is reset on every reader step, so it is true here
									// only when ColumnName or TimeFilter was read in the same
									// pass. Dates are written as UTC and converted to local time
									// here; an unparsable date is logged and skipped rather than
									// aborting the load.
									if (isDate)
									{
										try
										{
											DateTime tempValue = DateTime.Now;
											tempValue = CMWGlobals.UTCToLocalTime(DateTime.Parse(value));
											tempList.Add(tempValue);
										}
										catch(Exception ex)
										{
											CStaticHelpers.HandleException(ex,true,"CReportsSaved|load| exception at CMWGlobals.UTCToLocalTime(DateTime.Parse(date))");
										}
									}
									else
									{
										tempList.Add(value);
									}
								}
								
								// After the value run the reader should sit on the Values end tag;
								// any other position means the structure was not as expected, and
								// the condition is not added.
								if (reader.LocalName.Equals("Values"))
								{
									tempFC.ValueList = tempList;
									myFilterList.Add(tempFC);
								}
								else
								{
									CDebugLogger.WriteDebugLog("CReportsSaved|load| FATAL ERROR, invalid LocalName value in this context: " + reader.LocalName, DebugLevel.Error);
								}
							}
							else
							{
								tempFC.ValueList = tempList;
								myFilterList.Add(tempFC);
							}
						}
				}
				
			}
			catch(Exception err)
			{
				CDebugLogger.WriteDebugLog("CReportsSaved|load| exception occured", DebugLevel.Warning);
				throw CStaticHelpers.HandleException(err);
			}

			// Report properties and the tree are built only after the XML has been parsed without
			// throwing.
			this.LoadReportProperties();
			
			CreateTreeFromArrayList(myFilterList,isOldReport);
		}

		private void LoadReportProperties()
		{
			if(this.ReportProperties == null)
			{
				// create new report properties
				this.ReportProperties = new CReportProperties(this.id);
			}
			else
			{
				// load report properties, maybe not necessary but anyway
				this.ReportProperties.Load(this.id);
			}
		}

		private void CreateArrayListFromTree(CFilterCondition rootCondition)
		{
			CFilterCondition cond = rootCondition;
			this.myFilterList.Add(cond);
			if(!cond.IsLeaf && cond.NodesList!=null)
			{
				int cnt=cond.NodesList.Count;
						
				for(int i=0;i<cnt;i++)
				{
					CFilterCondition subCondition=(CFilterCondition)rootCondition.NodesList[i];
					CreateArrayListFromTree(subCondition);
				}
			}
		}

		/// <summary>
		/// The list arrives in the depth-first order save wrote it, so every parent precedes its
		/// children. For new-format reports the first entry becomes root; for old-format ones a
		/// synthetic non-leaf root with path "Filter Conditions$ " is created and every condition
		/// hangs directly under it.
		/// </summary>
		private void CreateTreeFromArrayList(ArrayList filtersList,bool isOldReport)
		{
			ArrayList myList = filtersList;
			int cnt=myList.Count;
			for(int i=0;i<cnt;i++)
			{
				CFilterCondition cond=(CFilterCondition)myList[i];
				if(i==0)
				{
					if(isOldReport)
					{
						root=new CFilterCondition();
						root.IsLeaf=false;
						root.BranchOperation=0;
						root.ParentNodePath="Filter Conditions$ ";
					}
					else
					{
						root=cond;
					}
				}
				InsertInTree(cond,isOldReport);
			}
		}

		private void InsertInTree(CFilterCondition cond,bool isOldReport)
		{
			CFilterCondition tempCond=cond;
			

			// The first condition of a new-format report starts the tree and is kept in condition;
			// every later one is searched for from there. On old-format reports condition stays
			// null.
			if(this.condition == null && !isOldReport )
			{
				condition=tempCond;
				parentNode=condition;
			}
			else
			{
				// ParentNodePath ends in the node's own segment, so cutting at the last '$' yields
				// the parent's path. For "A$B$C" the lookup is for "A$B".
				parentNode=null;
				string path= tempCond.ParentNodePath;
				int lastIndex= path.LastIndexOf("$");


				if(lastIndex!=-1)
				{
					FindNodezParent(tempCond.ParentNodePath.Substring(0,lastIndex ),condition);
					// A condition whose parent is not found is dropped after the message box, so
					// the rebuilt tree can hold fewer nodes than the XML.
					if (parentNode==null)
					{
						MessageBox.Show("No Parent found for the node","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					if(parentNode.NodesList==null)
					{
						parentNode.NodesList=new ArrayList();
					}
					parentNode.NodesList.Add(tempCond);
					return;
				}

				
				// Only paths without a '$' reach this point. Such a node is attached to root as a
				// leaf, and is marked value-set when it has values.
				if(root.NodesList==null)
					root.NodesList=new ArrayList();

				if (tempCond.ValueList.Count!=0)
				{
					tempCond.IsValueSet=true;
				}
				tempCond.IsLeaf=true;
				root.NodesList.Add(tempCond);


			}
			
		}

		/// <summary>
		/// Depth-first search that leaves its result in parentNode rather than returning it. Leaves
		/// are skipped, and a later match in the walk overwrites an earlier one.
		/// </summary>
		private void FindNodezParent(string parentPath,CFilterCondition currentBranch)
		{
			CFilterCondition cond=currentBranch;
			if(cond.IsLeaf)
			{
				return;
			}
			if(cond.ParentNodePath.Equals(parentPath))
			{
					this.parentNode=cond;
					return;
			}
			// Non-leaf nodes are assumed to have a NodesList here; a null list throws.
			int nodescount=cond.NodesList.Count;
			for(int i=0;i<nodescount;i++)
			{
				FindNodezParent(parentPath,(CFilterCondition)cond.NodesList[i]);
			}
			
		}
        #region SemanticObject
        /// <summary>
        /// Inserts one link row per name for the current report properties id. Null or empty input
        /// only shows an error and links nothing; a failed insert aborts the rest.
        /// </summary>
        private void SaveSemObjRelation(string[] semobj)
        {
            if(semobj == null)
            {
                CStaticHelpers.ShowErrorMessage("No semantic object is declared for this report. Please contact support.", "Fatal Error");
                return;
            }

            if(semobj.Length == 0)
            {
                CStaticHelpers.ShowErrorMessage("List of semantic object for this report is empty. Please contact support.", "Fatal Error");
                return;
            }
            CDBLayer cDB = CDBHelperObject.CreateDBObject();
            // Names are quote-doubled before being concatenated into the statement.
            foreach(string semName in semobj)
            {
                try
                {
                    cDB.CommandText = "INSERT INTO reportproperties_has_semobjlib "
                                         +"(reportproperties_id, semobjlib_name) "
                                         + "VALUES ("
                                         + this.ReportProperties.ReportPropertiesID + ", '"
                                         + (semName == null ? semName : semName.Replace("'", "''")) + "')"; 
                    cDB.executeNonSelectQuery();
                }
                catch(Exception ex)
                {
                    throw ex;
                }
            }
        }
        #endregion
	}
}
