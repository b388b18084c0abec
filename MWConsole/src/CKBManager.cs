/*
 * Loads, searches and saves knowledge-base articles over ODBC, using the KBEntries, KBLinks,
 * DeviceToKB and IUTs tables. Every helper opens and closes the one shared connection cn itself,
 * so they run strictly one after another, and the public methods close cn again in their finally
 * blocks if a step throws. Reads fill an article collection keyed by KBID from KBEntries first;
 * getUrls then attaches the KBLinks rows to articles already in that collection. create and update
 * chain URL deletion, entry insert or update, and link insert in a fixed order. discoverIUTID maps
 * an event data row to an IUTs id and can insert a new IUTs row when none matches.
 */
#region Using
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Collections;
#endregion

namespace Telvizo.DalteTro.Console
{
	public class CKBManager:IKBManager
	{

		#region .: Data Members :.
		/// <summary>
		/// insertKBEntries and insertDeviceToKb only look at ids below 40000 when they work out the
		/// next id. If the largest such id is 120, the new article gets 121, whatever larger ids
		/// exist.
		/// </summary>
		const int MAX_User_VALUE = 40000;
		/// <summary>
		/// Kept so insertInIUTsTable can open a second connection while cn is held open by
		/// discoverIUTID.
		/// </summary>
		String cnStr;
		/// <summary>
		/// Shared by every method here. OdbcConnection.Open throws on a connection that is already
		/// open, so no helper may be called while another still holds cn open.
		/// </summary>
		OdbcConnection cn;
		#endregion

		#region .: Construct :.
		/// <summary>
		/// Only builds the connection and does not open it; each method opens it as needed.
		/// </summary>
		public CKBManager()
		{
			cnStr = CMWGlobals.ConnectionString;
			cn = new OdbcConnection(cnStr);
		}
		#endregion

		#region .: Fill KB Article Related :.


		
		/// <summary>
		/// Runs the query and adds one article per row under its KBID. The row must carry all the
		/// listed columns. The two timestamps are stored in UTC and converted to local time here,
		/// which is the reverse of what the write methods do. If a read throws, cn stays open until
		/// the caller's finally block closes it.
		/// </summary>
		private void getKBEntries( String query, CKBArticleCollection articles )
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			// A timeout of 0 makes ADO.NET wait without limit for the query to finish.
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			
			myCommand.CommandText = query;
			cn.Open();
			OdbcDataReader dr = myCommand.ExecuteReader();
			while(dr.Read() )
			{
				CKBArticle article = new CKBArticle();
				article.Id = dr.GetInt32(dr.GetOrdinal("KBID"));
				article.IUTID = dr.GetInt32(dr.GetOrdinal("IUTid"));
				article.Title = dr.GetString(dr.GetOrdinal("Title"));
				article.Description = dr.GetString(dr.GetOrdinal("KBText"));
				article.Category = dr.GetInt32(dr.GetOrdinal("Category"));

				// SuppliedBy 0 maps to "User" and 1 maps to "Telvizo"; any other value leaves the
				// property unset. intSuppliedBy does the reverse mapping.
				int suppliedBy = dr.GetInt32(dr.GetOrdinal("SuppliedBy"));
				// An empty SuppliedBy value would fail before this point, because GetInt32 does
				// not accept DBNull.
				if ( suppliedBy == 0 )
				{
					article.SuppliedBy = "User";
				}
				else if ( suppliedBy == 1 )
				{
					article.SuppliedBy = "Telvizo";
				}

				article.CreatedAt = CMWGlobals.UTCToLocalTime(dr.GetDateTime(dr.GetOrdinal("CreatedAt")));
				article.CreatedBy = dr.GetString(dr.GetOrdinal("CreatedBy"));
				article.LastUpdate = CMWGlobals.UTCToLocalTime(dr.GetDateTime(dr.GetOrdinal("LastUpdate")));
				article.LastUpdator = dr.GetString(dr.GetOrdinal("LastUpdator"));

				articles.Add(article.Id, article);

			}
			cn.Close();
		}
		/// <summary>
		/// Attaches each KBLinks row to the article with the same KBID, so that article must
		/// already be in the collection. Each link is marked as unchanged.
		/// </summary>
		private void getUrls( String query, CKBArticleCollection articles)
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			myCommand.CommandText = query;
			cn.Open();
			OdbcDataReader dr = myCommand.ExecuteReader();
			CMiscUrl url;
			int id = 0;
			while( dr.Read() )
			{
				url = new CMiscUrl();
				id = dr.GetInt32(dr.GetOrdinal("KBID"));
				url.UrlLink = dr.GetString(dr.GetOrdinal("URL"));
				url.Description = dr.GetString(dr.GetOrdinal("ShortDescription"));
				url.IsDeleted = false;
				url.IsNew = false;
				url.IsUpdated = false;
				// OldUrlLink keeps the value as loaded. After the user edits UrlLink, updateUrls
				// uses it to find the row that still holds the old URL.
				url.OldUrlLink = url.UrlLink;

				((CKBArticle)(articles[id])).Urls.Add(url);
			}
			cn.Close();
		}

		/// <summary>
		/// Entries are read before links because getUrls looks up each link's article in the
		/// collection. Failures go through HandleException and the result is rethrown to the
		/// caller.
		/// </summary>
		public CKBArticleCollection getAllArticles()
		{
			CKBArticleCollection  articles= new CKBArticleCollection();
			try{
                string query = "select * from KBEntries";
				getKBEntries(query, articles);
                query = "select * from KBLinks";
				getUrls(query, articles);
			}
			catch(Exception exc)
			{
                throw CStaticHelpers.HandleException(exc);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}
            return articles;
		}

		#endregion

		/// <summary>
		/// o is a SortedList event row when isDevice is false, and a boxed int device id when it is
		/// true. On no match the method shows a message box and returns null; otherwise it returns
		/// the matching articles with their links.
		/// </summary>
		public CKBArticleCollection search(object o, bool isDevice)
		{
            CKBArticleCollection  articles = new CKBArticleCollection();
			if(isDevice == false)
			{
				// With creating false, no IUTs row is inserted. The result is -1 when no row
				// matches or when InfoUnitID is not 1, 3, 5 or 10.
				int iutid = discoverIUTID((SortedList) o, false);

				if(iutid == -1)
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_kb_search"),CMWGlobals.GetMsg("cap_CKBManager"));
					return null;
				}

				String query = "select * from KBEntries where IUTid = " + iutid;

				getKBEntries(query, articles);
				
				if(articles.Count == 0)
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_kb_search"),CMWGlobals.GetMsg("cap_CKBManager"));
					return null;
				}

				// The OR list is built from the loaded articles. For ids 3 and 7 it reads "KBID =
				// 3 OR KBID = 7". The count check above guarantees at least one term.
				query = "select * from KBLinks where ";
				for(int i = 0; i < articles.Count; i++)
				{
					CKBArticle article  =(CKBArticle) articles.GetByIndex(i);
					query = query + "KBID = " + article.Id;
					if(i != articles.Count -1 )
						query += " OR ";
				}
				getUrls(query, articles);

				return articles;
			}
			else
			{
				// The cast requires o to be a boxed int in device mode.
				ArrayList kbIds = getKBIDs((int) o);
				if(kbIds.Count == 0)
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_kb_search"),CMWGlobals.GetMsg("cap_CKBManager"));
					return null;
	            }

				// Same OR pattern as the links query, built here from the DeviceToKB ids.
				string query = "Select * from KBEntries where ";
				for(int i = 0; i < kbIds.Count; i++)
				{
					int kbId = (int) kbIds[i];
					query = query + "KBID = " + kbId;
					if(i != kbIds.Count -1 )
					    query += " OR ";
                }

				// kbIds is not empty here, but the articles collection can still be empty if
				// DeviceToKB refers to missing entries, so that case is reported as no result.
				getKBEntries(query, articles);
				if(articles.Count == 0)
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_kb_search"),CMWGlobals.GetMsg("cap_CKBManager"));
					return null;
				}

                query = "select * from KBLinks where ";
                for(int i = 0; i < articles.Count; i++)
				{
                    CKBArticle article = (CKBArticle) articles.GetByIndex(i);
                    query = query + "KBID = " + article.Id;
					if(i != articles.Count -1 )
						query += " OR ";
                }

                getUrls(query, articles);
                return articles;
			}
	    }

		/// <summary>
		/// Returns the KBIDs linked to the device in DeviceToKB, in reader order. The list is empty
		/// when the device has no links.
		/// </summary>
		private ArrayList getKBIDs(int deviceId)
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			ArrayList kBIds = new ArrayList();

			try
			{
				cn.Open();
				myCommand.CommandText = "Select KBID from DeviceToKB where DeviceId = " + deviceId;
				OdbcDataReader dr = myCommand.ExecuteReader();
				while(dr.Read() )
				{
                    kBIds.Add(dr.GetInt32(dr.GetOrdinal("KBID")));
				}
			}
			catch(Exception exc)
			{
				throw CStaticHelpers.HandleException(exc);
			}
			finally
			{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}
			return kBIds;
		 }
		#region .: Refresh :.

		/// <summary>
		/// Re-reads every article and link from the database; it keeps no cached state.
		/// </summary>
		public CKBArticleCollection refresh()
		{
			CKBArticleCollection articles = getAllArticles();
            return articles;
		}

		#endregion

		#region .: CRUD :.
		/// <summary>
		/// deleteUrls runs first, with the Id the article already carries, and removes deleted
		/// links from article.Urls so insertNewUrls never sees them. insertKBEntries then sets
		/// article.Id, which insertDeviceToKb and insertNewUrls depend on. In device mode the entry
		/// is linked only to the first id in DeviceIds.
		/// </summary>
		public void create(CKBArticle article, bool isDevice)
		{

			try{
				if(!isDevice)
				{
					deleteUrls(article);
					insertKBEntries(article);
					insertNewUrls(article);
				}
				else
				{
					deleteUrls(article);
					insertKBEntries(article);
					insertDeviceToKb(article);
					insertNewUrls(article);
				}
				MessageBox.Show(CMWGlobals.GetMsg("msg_kb_ins"),CMWGlobals.GetMsg("cap_CKBManager"));
			}
			catch(Exception exc)
			{
                throw CStaticHelpers.HandleException(exc);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}
		}
		

		/// <summary>
		/// Any string other than "Telvizo" is stored as 0, the user value.
		/// </summary>
		private int intSuppliedBy(string str)
		{
			// A null SuppliedBy throws NullReferenceException here, because Equals is called on
			// str itself.
			if( str.Equals("User"))
			{
				return 0;
			}
			else if ( str.Equals("Telvizo") )
			{
				return 1;
			}
			else
				return 0;
		}
		/// <summary>
		/// Writes only links that are new and not marked deleted. It first looks for an existing
		/// (KBID, URL) row and skips the insert if one is found, so the same URL is never stored
		/// twice for an article.
		/// </summary>
		private void insertNewUrls(CKBArticle article)
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();
			CMiscUrl url;

			for(int i = 0 ; i < article.Urls.Count; i++)
			{
				url = new CMiscUrl();
				url = (CMiscUrl) article.Urls[i];
				if(url.IsNew && !url.IsDeleted)
				{
					// The command object is reused, so old parameters are cleared; otherwise they
					// would bind to the next statement's placeholders.
					myCommand.Parameters.Clear();
					myCommand.CommandText = "select KBID from KBLinks where KBID = " + article.Id
						+ " AND URL = ?";
					addStringParameter(myCommand, url.UrlLink);
					OdbcDataReader dr = myCommand.ExecuteReader();
					if(!dr.Read())
					{
						// The reader is closed before ExecuteNonQuery runs on the same connection.
						dr.Close();
						myCommand.Parameters.Clear();
						myCommand.CommandText = "insert into KBLinks (KBID, URL, ShortDescription) values(" + 
							article.Id + ",?,?)";
						addStringParameter(myCommand, url.UrlLink);
						addStringParameter(myCommand, url.Description);
						myCommand.ExecuteNonQuery();
					}
					else
						dr.Close();
				}
			}
			cn.Close();
        }
		/// <summary>
		/// Rewrites each link marked IsUpdated, finding its row by OldUrlLink so that a changed URL
		/// still matches. The IsUpdated and OldUrlLink values on the objects are left as they were.
		/// </summary>
		private void updateUrls(CKBArticle article)
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			
			cn.Open();
			CMiscUrl url;

			for(int i = 0 ; i < article.Urls.Count; i++)
			{
				url = new CMiscUrl();
				url = (CMiscUrl) article.Urls[i];
				if(url.IsUpdated)
				{
					myCommand.Parameters.Clear();
					myCommand.CommandText = "Update KBLinks set KBID = " + article.Id + ", URL = ?"
						+ ", ShortDescription = ? where KBID = " + article.Id
						+ " and URL = ?";
					// ODBC binds parameters by position, so the order must follow the
					// placeholders: new URL, then description, then old URL.
					addStringParameter(myCommand, url.UrlLink);
					addStringParameter(myCommand, url.Description);
					addStringParameter(myCommand, url.OldUrlLink);
					
					myCommand.ExecuteNonQuery();
				}
			}
			cn.Close();
		}
		/// <summary>
		/// Rewrites every column except KBID and IUTid. Category, SuppliedBy and both timestamps
		/// are written straight into the SQL, with the times converted from local to UTC. The four
		/// text fields are bound in placeholder order: Title, KBText, CreatedBy, LastUpdator.
		/// </summary>
		private void updateKBEntries(CKBArticle article)
		{
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandText = "Update KBEntries set " + 
				"Title = ?, " + 
				"KBText = ?, " + 
				"Category = " + article.Category + ", "
				+ "CreatedBy = ?" 
				+ ", SuppliedBy = "  + intSuppliedBy(article.SuppliedBy) 
				+ ", CreatedAt = " + CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(article.CreatedAt)) 
				+ ", LastUpdate =" + CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(article.LastUpdate))
				+ ", LastUpdator = ?" 
				+ " where KBID = " + article.Id;
			addStringParameter(myCommand, article.Title);
			addStringParameter(myCommand, article.Description);
			addStringParameter(myCommand, article.CreatedBy);
			addStringParameter(myCommand, article.LastUpdator);
			myCommand.ExecuteNonQuery();
			cn.Close();
		}
		/// <summary>
		/// Gives the article a new id equal to the largest id below 40000 plus one, or 1 when no
		/// such row exists and MAX returns DBNull. The id is written back to article.Id before the
		/// insert so later steps use it. Text fields are bound in the same order as in
		/// updateKBEntries.
		/// </summary>
		private void insertKBEntries(CKBArticle article)
		{
			OdbcCommand myCommand =
				new OdbcCommand();

			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();
			myCommand.CommandText = ("Select max(KBID) from KBEntries where KBID < " + MAX_User_VALUE);
			object maxKBValue = null;
			int newKBvalue = 0;
			maxKBValue = myCommand.ExecuteScalar();
			if(maxKBValue.GetType() == typeof(DBNull))
			{
				newKBvalue = 1;
			}
			else
			{
				newKBvalue = (int)maxKBValue + 1;
			}
			article.Id = newKBvalue;
			myCommand.CommandText = "Insert into KBEntries (KBID, IUTid, Title, KBText, Category, CreatedBy, SuppliedBy, " +
				"CreatedAt, LastUpdate, LastUpdator)" + 
				"values(" + newKBvalue + "," + article.IUTID + ",?,?," + article.Category + ",?," + 
				intSuppliedBy(article.SuppliedBy) + "," + CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(article.CreatedAt)) + "," + 
				CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(article.LastUpdate)) + ",?)";
			addStringParameter(myCommand, article.Title);
			addStringParameter(myCommand, article.Description);
			addStringParameter(myCommand, article.CreatedBy);
			addStringParameter(myCommand, article.LastUpdator);
			
			myCommand.ExecuteNonQuery();
			cn.Close();
		}
		/// <summary>
		/// Reads the largest id below 40000 again. Right after insertKBEntries this is the id just
		/// inserted, so this method must run directly after it. The DeviceToKB row uses
		/// DeviceIds[0].
		/// </summary>
		private void insertDeviceToKb(CKBArticle article)
		{
			OdbcCommand myCommand =
				new OdbcCommand();

			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();
			myCommand.CommandText = ("Select max(KBID) from KBEntries where KBID < " + MAX_User_VALUE);
			int newKBvalue =  (int)myCommand.ExecuteScalar();
			myCommand.CommandText = "Insert into DeviceToKB (DeviceID, KBID) values(" + 
				(int) article.DeviceIds[0] + "," + newKBvalue + ")";
			
			myCommand.ExecuteNonQuery();
			cn.Close();
		}
		/// <summary>
		/// Deletes from KBLinks every link marked IsDeleted, matching on its current UrlLink. The
		/// links are collected and removed from article.Urls only after the loop, because removing
		/// them during the indexed loop would skip the next element.
		/// </summary>
		private void deleteUrls(CKBArticle article)
		{
			ArrayList temp = new ArrayList();
			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();
			CMiscUrl url;

			for(int i = 0 ; i < article.Urls.Count; i++)
			{
				url = (CMiscUrl) article.Urls[i];
				if(url.IsDeleted)
				{
					myCommand.Parameters.Clear();
					myCommand.CommandText = "delete from KBLinks where KBID = " + article.Id + 
						" and URL = ?";
					addStringParameter(myCommand, url.UrlLink);
					myCommand.ExecuteNonQuery();
					temp.Add(url);
				}
			}
			cn.Close();

			deleteMarkedItems(temp,article);
		}

		/// <summary>
		/// ODBC placeholders are positional "?", so the name has no effect; only the order of calls
		/// matters. A null value is sent as DBNull, so it is stored as SQL NULL.
		/// </summary>
		private static void addStringParameter(OdbcCommand command, string value)
		{
			command.Parameters.AddWithValue("?", (object)value ?? DBNull.Value);
		}

		private void deleteMarkedItems(ArrayList temp, CKBArticle article)
		{
			foreach(CMiscUrl url in temp)
			{
				article.Urls.Remove(url);
			}
		}
		/// <summary>
		/// Order matters: deleted links are removed from the list before the insert and update
		/// passes. Then new links are inserted, changed links are rewritten, and the entry row is
		/// updated last.
		/// </summary>
		public void update(CKBArticle article)
		{

			try{
				deleteUrls(article);
				insertNewUrls(article);
				updateUrls(article);
				updateKBEntries(article);
				MessageBox.Show(CMWGlobals.GetMsg("msg_kb_upd"),CMWGlobals.GetMsg("cap_CKBManager"));
			}
			catch(Exception exc)
			{
				throw CStaticHelpers.HandleException(exc);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}
		}
		/// <summary>
		/// Child rows in KBLinks and DeviceToKB are deleted before the KBEntries row. Errors are
		/// rethrown after HandleException.
		/// </summary>
		public void delete(int id)
		{
			OdbcCommand myCommand =
				new OdbcCommand();

			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			cn.Open();

			try
			{
				myCommand.CommandText = "delete from KBLinks where KBID = " + id;
				myCommand.ExecuteNonQuery();

				myCommand.CommandText = "delete from DeviceToKB where KBID = " + id;
				myCommand.ExecuteNonQuery();

				myCommand.CommandText = "delete from KBEntries where KBID = " + id;
				myCommand.ExecuteNonQuery();
			}
			catch(Exception exc)
			{
				throw CStaticHelpers.HandleException(exc);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}
		}

		/// <summary>
		/// One WHERE clause covers all three tables, and children are deleted before entries. On
		/// success the articles are also removed from the in-memory list by their ids. Errors are
		/// passed to HandleException with false and are not rethrown, so a failed delete leaves the
		/// list unchanged without raising anything to the caller.
		/// </summary>
		public void deleteAll( SortedList articles)
		{
			OdbcCommand myCommand =
				new OdbcCommand();

			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;
			String whereClause = generateWhereClause(articles);
			cn.Open();
			try
			{
				myCommand.CommandText = "delete from KBLinks " + whereClause;//delete all relative KB
				myCommand.ExecuteNonQuery();

				myCommand.CommandText = "delete from DeviceToKB " + whereClause;//delete all device relative KB
				myCommand.ExecuteNonQuery();

				myCommand.CommandText = "delete from KBEntries " + whereClause;//delete all KB
				myCommand.ExecuteNonQuery();
				// The ids are copied out first, because removing entries while enumerating
				// GetValueList would change the list during enumeration.
				ArrayList tobedeleted = articlesToBeDeleted(articles);
				for(int i = 0; i < tobedeleted.Count; i++)
				{
					articles.Remove((int) tobedeleted[i]);
				}
			}
			catch(Exception exc)
			{
                CStaticHelpers.HandleException(exc, false);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
				myCommand.Dispose();
				myCommand = null;
			}
		}

		/// <summary>
		/// For two articles with ids 4 and 9 this returns "where KBID = 4 OR KBID = 9".
		/// </summary>
		private String generateWhereClause(SortedList articles) 
		{
			String whereClause = "where ";
			for(int i = 0; i < articles.Count; i++)
			{
                CKBArticle article  =(CKBArticle) articles.GetByIndex(i);
				whereClause = whereClause + "KBID = " + article.Id;
				if(i != articles.Count -1 )
					whereClause+=" OR ";
			}
			return whereClause;
		}

		private ArrayList articlesToBeDeleted(SortedList articles)
		{
			ArrayList result = new ArrayList();
			foreach( CKBArticle tempArticle in articles.GetValueList())
			{
				result.Add(tempArticle.Id);
			}
			return result;
		}
		#endregion

		#region .: EventHelper :.

		/// <summary>
		/// InfoUnitID selects the fields to match: 1 uses SysLogTag, 3 uses EventLogType,
		/// EventSource and EventId, 5 uses GenericFileName, and 10 uses EventSource. Any other
		/// value returns -1 without a query. When no row matches and creating is true, a new IUTs
		/// row is inserted and its id is returned.
		/// </summary>
		public int discoverIUTID(SortedList dataRow, bool creating)
		{
			int utype = (int)dataRow["InfoUnitID"];

			int iutid = -1;

			String querystring = "";

			OdbcCommand myCommand =
				new OdbcCommand();
			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			myCommand.Connection = cn;

			try{
				if( utype != -1)
				{
					if( utype == 1)
					{
						querystring = 
							"Select IUTid from IUTs where Level1Value = " + utype + " and Level2Value = ?";
						addStringParameter(myCommand, dataRow["SysLogTag"].ToString());
					}
					else if ( utype == 3)
					{
						querystring =
							"Select IUTid from IUTs where Level1Value = " + utype + " and Level2Value = ?"
							+ " and Level3Value = ?"
							+ " and Level4Value = '"
							+ int.Parse(dataRow["EventId"].ToString()) + "'";
						addStringParameter(myCommand, dataRow["EventLogType"].ToString());
						addStringParameter(myCommand, dataRow["EventSource"].ToString());
					}
					else if (utype == 5)
					{
						querystring = 
							"Select IUTid from IUTs where Level1Value = "+ utype + " and Level2Value = ?";
						addStringParameter(myCommand, dataRow["GenericFileName"].ToString());

					}
					else if (utype == 10)
					{
						querystring  =
							"Select IUTid from IUTs where Level1Value = "+ + utype + " and Level2Value = ?";
						addStringParameter(myCommand, dataRow["EventSource"].ToString());
					}


					if (querystring.Length == 0)
						return iutid;
					myCommand.CommandText = querystring;
	
					cn.Open();

					object result = null;
					result = myCommand.ExecuteScalar();

					// ExecuteScalar returns null when the query yields no row.
					if ( result == null && creating != false) // then there is not such unit contained!
					{
						// cn is still open at this point, which is why insertInIUTsTable uses a
						// connection of its own.
						iutid = insertInIUTsTable( utype, dataRow );

					}
					else if ( result != null )
					{
						iutid = (int)result;
					}
					cn.Close();

				}

			}
			catch(Exception nException)
			{
				throw CStaticHelpers.HandleException(nException);
			}
			finally{
				if ( cn.State == System.Data.ConnectionState.Open)
					cn.Close();
			}

			return iutid;
		}

		/// <summary>
		/// The new id is the largest IUTid plus one, or 1 when the table is empty. Each level gets
		/// its own fixed ShortDescription and the same level fields that discoverIUTID matches on.
		/// For level 3, EventId is written inline as a number.
		/// </summary>
		private int insertInIUTsTable( int level1, SortedList dataRow )
		{
			String shortDescription = "";

			// handle command
			OdbcCommand myCommand =
				new OdbcCommand();

			myCommand.CommandType = CommandType.Text;
			myCommand.CommandTimeout = 0;
			// cn may already be open in the caller, and opening it again would throw, so this
			// method works on a separate connection.
			OdbcConnection occn = new OdbcConnection(cnStr);
			myCommand.Connection = occn;

			
				// gettin the max iutid
				occn.Open();
				myCommand.CommandText = "Select max(IUTid) from IUTs";
				object maxIUTValue = null;
				int newIUTvalue = 0;
				maxIUTValue = myCommand.ExecuteScalar();
				if(maxIUTValue.GetType() == typeof(DBNull))
				{
					newIUTvalue = 1;
				}
				else
				{
					newIUTvalue = (int)maxIUTValue + 1;
				}
				

				if (level1 == 1)
				{
					shortDescription = "Syslog Reported Event";
					myCommand.CommandText = "Insert into IUTs (IUTid, ShortDescription, Level1Value, Level2Value) values ("
						    + newIUTvalue + ",'" +CMWGlobals.ModifyString(shortDescription) + "'," + level1 + ",?)";
					addStringParameter(myCommand, dataRow["SysLogTag"].ToString());
				}

				else if ( level1 == 3)
				{
					shortDescription = "Windows Event Report";
					myCommand.CommandText = "Insert into IUTs (IUTid, ShortDescription, Level1Value, Level2Value, Level3Value, Level4Value) values ("
						+ newIUTvalue + ",'" + CMWGlobals.ModifyString(shortDescription) + "'," + level1 + ",?,"
						+ "?," + int.Parse(dataRow["EventId"].ToString()) + ")";
					addStringParameter(myCommand, dataRow["EventLogType"].ToString());
					addStringParameter(myCommand, dataRow["EventSource"].ToString());
				}

				else if (level1 == 5)
				{
					shortDescription = "File Monitor";
					myCommand.CommandText = "Insert into IUTs (IUTid, ShortDescription, Level1Value, Level2Value) values ("
						 + newIUTvalue + ",'" + CMWGlobals.ModifyString(shortDescription) + "'," + level1 + ",?)";
					addStringParameter(myCommand, dataRow["GenericFileName"].ToString());
				}

				else if ( level1 == 10)
				{
					shortDescription = "Windows Service Monitor";
					myCommand.CommandText = "Insert into IUTs (IUTid, ShortDescription, Level1Value, Level2Value) values ("
						+ newIUTvalue + ",'" + CMWGlobals.ModifyString(shortDescription) + "'," + level1 + ",?)";
					addStringParameter(myCommand, dataRow["EventSource"].ToString());
				}

				else 
				{
					// discoverIUTID returns before calling this method for any level other than 1,
					// 3, 5 or 10, so it does not reach this branch.
					myCommand.CommandText = "UIT LEVEL NOT FOUND!";
				}

				myCommand.ExecuteNonQuery();
				occn.Close();

			return newIUTvalue;
		}
		#endregion

	}
}
