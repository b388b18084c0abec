using System;
using System.Xml;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Globalization;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// This class stores information and settings for database restore and backup.
	/// It creates and handles the backup file as well.
	/// </summary>
	public class CDatabaseSettings
	{
		private string		connectionString = "";
		private string		saveLocation = "";
		private string		fileName = "";
		private string		fileToRestore = "";
		private bool		backupUsers = false;
		private bool		backupWebSearch = false;
		private bool		backupUserprefs = false;
		private bool		backupReportsRelated = false;
		private bool		backupJMRelated = false;

		/// <summary>
		/// This build a SavedReports table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveSavedTemplatesReportsTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from Saved Templates
			query = "select * from SavedTemplates";

			OdbcDataReader dataReader = null;
			OdbcDataReader inner	  = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("SavedTemplates");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					// retrieve the id of the template to use it in the select query for savedreports
					tmp = dataReader.GetValue(dataReader.GetOrdinal("RTID"));
					int templateID = int.Parse(tmp.ToString());
					
					tmp = dataReader.GetValue(dataReader.GetOrdinal("XML"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("XML", tmp.ToString());
					}
					
					x.WriteStartElement("SavedReports");
					
					// get savedreports entries
					CDatabaseQuery inner_anotherQueryObject = new CDatabaseQuery(connectionString);
					String squery = "select * from SavedReports where RTID = " + templateID;
					inner = queryObject.executeSelectQuery(squery);
					while(inner.Read())
					{
						tmp = inner.GetValue(inner.GetOrdinal("XML"));
						if(tmp.GetType() != typeof(DBNull))
						{
							x.WriteElementString("ReportXML", tmp.ToString());
						}
					}
					x.WriteEndElement();

					x.WriteEndElement();
					
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
				if(inner != null)
				{
					inner.Close();
				}
				inner = null;
			}
		}

		/// <summary>
		/// This build a JMProfiles table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveCJMProfilesTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from JMProfiles
			query = "select * from JMProfiles";

			OdbcDataReader dataReader = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("JMProfiles");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					tmp = dataReader.GetValue(dataReader.GetOrdinal("ProfileName"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("ProfileName", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("ProfileDescription"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("ProfileDescription", tmp.ToString());
					}

					x.WriteEndElement();
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
			}
		}

		/// <summary>
		/// This build a JMSettings table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveJMSettingsTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from JMSettings
			query = "select * from JMSettings";

			OdbcDataReader dataReader = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("JMSettings");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Name"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Name", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("PropValue"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("PropValue", tmp.ToString());
					}

					x.WriteEndElement();
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
			}
		}
		

		/// <summary>
		/// This build a Users table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveUsersTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from Users
			query = "select * from Users";

			OdbcDataReader dataReader = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("Users");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					tmp = dataReader.GetValue(dataReader.GetOrdinal("UserIDText"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("UserIDText", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Password"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Password", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("DisplayName"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("DisplayName", tmp.ToString());
					}
										
					tmp = dataReader.GetValue(dataReader.GetOrdinal("LastLogon"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("LastLogon", tmp.ToString());
					}
					
					tmp = dataReader.GetValue(dataReader.GetOrdinal("UserType"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("UserType", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("HomeTZ"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("HomeTZ", tmp.ToString());
					}
					
					tmp = dataReader.GetValue(dataReader.GetOrdinal("PrefCulture"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("PrefCulture", tmp.ToString());
					}

					x.WriteEndElement();
					
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
			}
		}


		/// <summary>
		/// This build a Userprefs table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveUserprefsTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from Userprefs
			query = "select * from Userprefs";

			OdbcDataReader dataReader = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("Userprefs");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					tmp = dataReader.GetValue(dataReader.GetOrdinal("UserLogin"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("UserLogin", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Name"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Name", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("PropValue"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("PropValue", tmp.ToString());
					}

					x.WriteEndElement();
					
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
			}
		}
		
		
		/// <summary>
		/// This build a Websearch table and writes it into the backup file.
		/// </summary>
		/// <param name="x">Reference to the XmlTextWriter class that writes the file.</param>
		private void saveWebSearchTable(ref XmlTextWriter x)
		{
			// variable that determines if the root element for the class is needed
			bool	writeRootElement = true;

			string query;

			// object for other queries
			CDatabaseQuery queryObject = new CDatabaseQuery(connectionString);

			// start by selecting everything from websearch
			query = "select * from WebSearch";

			OdbcDataReader dataReader = null;
			try
			{
				dataReader = queryObject.executeSelectQuery(query);
				// variable for general values
				object tmp = null;

				while(dataReader.Read())
				{
					if(writeRootElement == true)
					{
						x.WriteStartElement("WebSearch");
						writeRootElement = false;
					}
					x.WriteStartElement("Record");

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Url"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Url", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Title"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Title", tmp.ToString());
					}

					tmp = dataReader.GetValue(dataReader.GetOrdinal("Description"));
					if(tmp.GetType() != typeof(DBNull))
					{
						x.WriteElementString("Description", tmp.ToString());
					}

					x.WriteEndElement();
					
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// close root element
				if(writeRootElement == false)
				{
					// close the root element
					x.WriteEndElement();
				}
				dataReader.Close();
				dataReader = null;
				queryObject = null;
			}
		}

		/// <summary>
		/// This creates an xml backup file with all database information out of the 
		/// previously specified tables.
		/// </summary>
		public void save()
		{
			// complete file path
			string fp = this.getFullPath();
			XmlTextWriter xmlWriter = new XmlTextWriter(fp, System.Text.Encoding.Unicode);

			try
			{
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("Tables");
			
				// write websearch table elements
				if(this.backupWebSearch == true)
				{
					// save websearch table to file
					this.saveWebSearchTable(ref xmlWriter);
				}

				// write Users table elements
				if(this.backupUsers == true)
				{
					// save users table to file
					this.saveUsersTable(ref xmlWriter);
				}

				// write Userprefs table elements
				if(this.backupUserprefs == true)
				{
					// save userprefs table to file
					this.saveUserprefsTable(ref xmlWriter);
				}

				if(this.backupReportsRelated == true)
				{
					// save templates and reports table
					this.saveSavedTemplatesReportsTable(ref xmlWriter);
				}

				// Save JetManager tables
				if(this.backupJMRelated == true)
				{
					saveCJMProfilesTable(ref xmlWriter);
					saveJMSettingsTable(ref xmlWriter);
				}

				// close root element
				xmlWriter.WriteEndElement();

				xmlWriter.Flush();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				xmlWriter.Close();
				xmlWriter = null;
			}
		}

		/// <summary>
		/// this starts the restore process
		/// </summary>
		public void restore()
		{
			// create table father string
			string queryTable;

			// use query object to perform 
			CDatabaseQuery queryObject;

			// open the backup file for restore
			System.Xml.XmlTextReader xmlReader = new XmlTextReader(this.fileName);
			xmlReader.XmlResolver = null;
			xmlReader.WhitespaceHandling = WhitespaceHandling.None;
			xmlReader.MoveToContent();

			try
			{
				while(xmlReader.Read())
				{
					if(xmlReader.LocalName.Equals("WebSearch")) // restore websearch table 
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupWebSearch == true)
						{
							// delete events out of table
							queryTable = "delete from websearch";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}
						
						
						// variables to save read stuff
						string url = "", title = "", description = "";
						xmlReader.Read();
						while(xmlReader.LocalName.Equals("WebSearch") == false)
						{
							if(xmlReader.LocalName.Equals("Record") && (xmlReader.IsStartElement() == false))
							{
								// this is the end of a Record, use the values we found to write the entry into the database

								// perform query at this point
								if(this.backupWebSearch == true)
								{
									queryTable = "insert into websearch (Url, Title, Description) Values ('" + url + "','" + title + "','" + description + "')";
									queryObject.executeNonSelectQuery(queryTable);
								}

								// reinit values
								url = "";
								title = "";
								description = "";

								xmlReader.Read(); // should go to First row again
							}
							else if(xmlReader.LocalName.Equals("Url"))
							{
								url = xmlReader.ReadElementString("Url");
								url = url.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("Title"))
							{
								title = xmlReader.ReadElementString("Title");
								title = title.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("Description"))
							{
								description = xmlReader.ReadElementString("Description");
								description = description.Replace("'", "''");
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}

					else if(xmlReader.LocalName.Equals("Users")) // restore Users table 
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupUsers == true)
						{
							// delete events out of table
							queryTable = "delete from Users";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}

						xmlReader.Read();

						// variables to save read stuff
						string userIDText = "", password = "", displayName = "", lastLogon = "", userType = "", HomeTZ = "", PrefCulture = "";
						while(xmlReader.LocalName.Equals("Users") == false)
						{
							if(xmlReader.LocalName.Equals("Record") && (xmlReader.IsStartElement() == false))
							{
								// this is the end of a Record, use the values we found to write the entry into the database

								// perform query at this point
								if(this.backupUsers == true)
								{
									string userTypeLiteral = toNumericLiteral(userType);
									string homeTZLiteral = toNumericLiteral(HomeTZ);
									if(password.Trim().Length == 0)
									{
										queryTable = "insert into Users (UserIDText, DisplayName,UserType,HomeTZ,PrefCulture) Values " +
										"('" + userIDText + "','" + displayName + "'," + userTypeLiteral
										+ "," + homeTZLiteral + ",'" + PrefCulture + "')";
									}
									else
									{
										queryTable = "insert into Users (UserIDText, Password, DisplayName,UserType,HomeTZ,PrefCulture) Values " +
											"('" + userIDText + "','" + password + "','" + displayName + "'," + userTypeLiteral
											+ "," + homeTZLiteral + ",'" + PrefCulture + "')";
										
									}
									queryObject.executeNonSelectQuery(queryTable);
								}

								// reinit values
								userIDText = "";
								password = "";
								displayName = "";
								lastLogon = "";
								userType = "";
								HomeTZ = "";
								PrefCulture = "";

								xmlReader.Read(); // should go to First row again
							}
							else if(xmlReader.LocalName.Equals("UserIDText"))
							{
								userIDText = xmlReader.ReadElementString("UserIDText");
								userIDText = userIDText.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("Password"))
							{
								password = xmlReader.ReadElementString("Password");
								password = password.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("DisplayName"))
							{
								displayName = xmlReader.ReadElementString("DisplayName");
								displayName = displayName.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("LastLogon"))
							{
								lastLogon = xmlReader.ReadElementString("LastLogon");
								lastLogon = lastLogon.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("UserType"))
							{
								userType = xmlReader.ReadElementString("UserType");
								userType = userType.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("HomeTZ"))
							{
								HomeTZ = xmlReader.ReadElementString("HomeTZ");
								HomeTZ = HomeTZ.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("PrefCulture"))
							{
								PrefCulture = xmlReader.ReadElementString("PrefCulture");
								PrefCulture = PrefCulture.Replace("'", "''");
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}

					else if(xmlReader.LocalName.Equals("Userprefs")) // restore userprefs table 
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupUserprefs == true)
						{
							// delete events out of table
							queryTable = "delete from Userprefs";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}

						xmlReader.Read();

						// variables to save read stuff
						string login = "", name = "", PropValue = "";
						while(xmlReader.LocalName.Equals("Userprefs") == false)
						{
							if(xmlReader.LocalName.Equals("Record") && (xmlReader.IsStartElement() == false))
							{
								// this is the end of a Record, use the values we found to write the entry into the database

								// perform query at this point
								if(this.backupUserprefs == true)
								{
									queryTable = "insert into Userprefs (UserLogin, Name,PropValue) Values " +
										"('" + login + "','" + name + "','" + PropValue + "')";
									queryObject.executeNonSelectQuery(queryTable);
								}

								// reinit values
								login = "";
								name = "";
								PropValue = "";

								xmlReader.Read(); // should go to First row again
							}
							else if(xmlReader.LocalName.Equals("UserLogin"))
							{
								login = xmlReader.ReadElementString("UserLogin");
								login = login.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("Name"))
							{
								name = xmlReader.ReadElementString("Name");
								name = name.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("PropValue"))
							{
								PropValue = xmlReader.ReadElementString("PropValue");
								PropValue = PropValue.Replace("'", "''");
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}

					else if(xmlReader.LocalName.Equals("SavedTemplates")) // restore saved templates and Reports tables
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupReportsRelated == true)
						{
							// preform query object initialization one for every delete just to be sure that the objects don't overwrite themself
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);

							// delete events out of table
							queryTable = "delete from SavedReports";
							queryObject.executeNonSelectQuery(queryTable);
							
							// delete templates
							queryTable = "delete from SavedTemplates";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}
						
						// variables to save read stuff
						string templateXML = "", reportXML = "";
						int templateID = -1;
						xmlReader.Read();
						while(xmlReader.LocalName.Equals("SavedTemplates") == false)
						{
							if(xmlReader.LocalName.Equals("XML"))
							{
								templateXML = xmlReader.ReadElementString("XML");
								templateXML = templateXML.Replace("'", "''");
								if(this.backupReportsRelated == true)
								{
									queryTable = "insert into SavedTemplates(XML) Values ('" + templateXML + "')";
									queryObject.executeNonSelectQuery(queryTable);
									queryTable = "select max(RTID) from SavedTemplates";
									templateID = queryObject.executeScalar(queryTable);
								}
								templateXML = "";
							}
							else if(xmlReader.LocalName.Equals("SavedReports") && xmlReader.IsStartElement())
							{
								xmlReader.Read();
								if(xmlReader.LocalName.Equals("Record") == false)
								{
									while(xmlReader.LocalName.Equals("SavedReports") == false)
									{
										// RTID has to be set and known before you are here
										if(xmlReader.LocalName.Equals("ReportXML"))
										{
											reportXML = xmlReader.ReadElementString("ReportXML");
											reportXML = reportXML.Replace("'", "''");
											if(this.backupReportsRelated == true)
											{
												queryTable = "insert into SavedReports(RTID,XML) Values (" + templateID + ",'" + reportXML + "')";
												queryObject.executeNonSelectQuery(queryTable);
											}
											reportXML = "";
										}
									}
								}
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}

					else if(xmlReader.LocalName.Equals("JMProfiles")) // restore JM profiles table 
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupJMRelated == true)
						{
							// delete profiles
							queryTable = "delete from JMProfiles";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}

						// variables to save read stuff
						string profileName = "", description = "";
						xmlReader.Read();
						while(xmlReader.LocalName.Equals("JMProfiles") == false)
						{
							if(xmlReader.LocalName.Equals("Record") && (xmlReader.IsStartElement() == false))
							{
								// this is the end of a Record, use the values we found to write the entry into the database

								// perform query at this point
								if(this.backupJMRelated == true)
								{
									queryTable = "insert into JMProfiles (ProfileName, ProfileDescription) Values ('" + profileName + "','" + description + "')";
									queryObject.executeNonSelectQuery(queryTable);
								}

								// reinit values
								profileName = "";
								description = "";

								xmlReader.Read(); // should go to First row again
							}
							else if(xmlReader.LocalName.Equals("ProfileName"))
							{
								profileName = xmlReader.ReadElementString("ProfileName");
								profileName = profileName.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("ProfileDescription"))
							{
								description = xmlReader.ReadElementString("ProfileDescription");
								description = description.Replace("'", "''");
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}

					else if(xmlReader.LocalName.Equals("JMSettings")) // restore JM settings table 
					{
						// init query string
						queryTable = "";

						// perform table delete
						queryObject = null;
						if(this.backupJMRelated == true)
						{
							// delete settings
							queryTable = "delete from JMSettings";
							queryObject = new CDatabaseQuery(CMWGlobals.ConnectionString);
							queryObject.executeNonSelectQuery(queryTable);
						}

						xmlReader.Read();

						// variables to save read stuff
						string name = "", PropValue = "";
						while(xmlReader.LocalName.Equals("JMSettings") == false)
						{
							if(xmlReader.LocalName.Equals("Record") && (xmlReader.IsStartElement() == false))
							{
								// this is the end of a Record, use the values we found to write the entry into the database

								// perform query at this point
								if(this.backupJMRelated == true)
								{
									queryTable = "insert into JMSettings (Name, PropValue) Values ('" + name + "','" + PropValue + "')";
									queryObject.executeNonSelectQuery(queryTable);
								}

								// reinit values
								name = "";
								PropValue = "";

								xmlReader.Read(); // should go to First row again
							}
							else if(xmlReader.LocalName.Equals("Name"))
							{
								name = xmlReader.ReadElementString("Name");
								name = name.Replace("'", "''");
							}
							else if(xmlReader.LocalName.Equals("PropValue"))
							{
								PropValue = xmlReader.ReadElementString("PropValue");
								PropValue = PropValue.Replace("'", "''");
							}
							else
							{
								// pass to next row and try again
								xmlReader.Read();
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(xmlReader != null)
				{
					xmlReader.Close();
				}
				xmlReader = null;
			}
		}

		/// <summary>
		/// Converts a numeric value read from the backup file into a numeric SQL literal.
		/// </summary>
		/// <param name="value">The numeric value as text.</param>
		/// <returns>Returns the number formatted for use in a query.</returns>
		private static string toNumericLiteral(string value)
		{
			if(value.Trim().Length == 0)
			{
				return "null";
			}
			return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Get the complete path of the backup file.
		/// </summary>
		/// <returns>Returns the complete path.</returns>
		private string getFullPath()
		{
			if(this.saveLocation.Trim().EndsWith(@"\") == true)
			{
				return this.saveLocation + this.fileName + ".xml";
			}
			return this.saveLocation + @"\" + this.fileName + ".xml";
		}

		#region Properties

		/// <summary>
		/// Indicates if JM related database tables should be backuped upon.
		/// </summary>
		public bool BackupJMRelated
		{
			get
			{
				return this.backupJMRelated;
			}
			set
			{
				this.backupJMRelated = value;
			}
		}

		/// <summary>
		/// Indicates if Reports related database tables should be backuped upon.
		/// </summary>
		public bool BackupReportsRelated
		{
			get
			{
				return this.backupReportsRelated;
			}
			set
			{
				this.backupReportsRelated = value;
			}
		}

		public bool BackupUserprefs
		{
			get
			{
				return this.backupUserprefs;
			}
			set
			{
				this.backupUserprefs = value;
			}
		}

		public bool BackupUsers
		{
			get
			{
				return this.backupUsers;
			}
			set
			{
				this.backupUsers = value;
			}
		}

		public bool BackupWebSearch
		{
			get
			{
				return this.backupWebSearch;
			}
			set
			{
				this.backupWebSearch = value;
			}
		}

		/// <summary>
		/// The file that has to be restored later.
		/// </summary>
		public string FileToRestore
		{
			get
			{
				return this.fileToRestore;
			}
			set
			{
				this.fileToRestore = value;
			}
		}

		/// <summary>
		/// The save location where to save the backup file to (folderpath).
		/// </summary>
		public string SaveLocation
		{
			get
			{
				return this.saveLocation;
			}
			set
			{
				this.saveLocation = value;
			}
		}

		/// <summary>
		/// The connection string to the database.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return this.connectionString;
			}
			set
			{
				this.connectionString = value;
			}
		}
		
		/// <summary>
		/// The file name to use for the backup.
		/// </summary>
		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}

		#endregion
	}
}
