using System;
using System.Windows.Forms;
using System.Collections;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CUserCollection.
	/// </summary>
	public class CUserCollection:SortedList
	{
		private OdbcConnection cn; 
		private string cnStr;
		//-------------------BEGIN=FUNCTIONS-------------------------------
		//---------------------------------------------------------------------------------
	
		public CUserCollection()
		{
		}
		public CUserCollection(string ConnectionString)
		{
			cnStr = ConnectionString;
			cn = new OdbcConnection(cnStr);
		}
		public CUser verifyUser(string uid,string pwd)
		{
			CUser usr = null;

			// load timezones
			CTimeZoneCollection tzc = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			tzc.getAllTimeZone();
			
			try
			{
				if(uid.IndexOf("%")>-1)
				{
					CStaticHelpers.ShowErrorMessage("Do not use % in user name!", "Bad character dedected");
					return null;
				}
				if(pwd.IndexOf("%")>-1)
				{
					CStaticHelpers.ShowErrorMessage("Do not use % in password!", "Bad character dedected");
					return null;
				}

				OdbcCommand cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandTimeout = 0;

				if(pwd=="")
					cmd.CommandText = "select UserID, UserIDText, Password, DisplayName, LastLogon, UserType, HomeTZ, PrefCulture from Users where Users.UserIDText = ? AND (Users.Password = ? OR Users.Password is null)";
				else
					cmd.CommandText = "select UserID, UserIDText, Password, DisplayName, LastLogon, UserType, HomeTZ, PrefCulture from Users where Users.UserIDText = ? AND Users.Password = ?";
				cmd.Parameters.AddWithValue("@uid", uid);
				cmd.Parameters.AddWithValue("@pwd", pwd);

				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader objRead = cmd.ExecuteReader();

                if (objRead.Read())
                {
                    usr = new CUser();

                    usr.DisplayName = objRead.GetString(objRead.GetOrdinal("DisplayName"));
                    usr.TimeZone = objRead.GetInt32(objRead.GetOrdinal("HomeTZ"));

                    // adjust lastlogon to user timezone
                    DateTime dtTmp;
                    try
                    {
                        dtTmp = (DateTime)objRead.GetValue(objRead.GetOrdinal("LastLogon"));
                    }
                    catch (Exception)
                    {
                        dtTmp = DateTime.Now;
                    }

                    int offset = tzc.UTCOffsetOf(usr.TimeZone);
                    dtTmp = dtTmp.AddMinutes(Convert.ToDouble(offset));
                    usr.LastLogon = dtTmp;

                    if (objRead.GetValue(objRead.GetOrdinal("Password")) != DBNull.Value)
                        usr.Password = objRead.GetString(objRead.GetOrdinal("Password"));
                    else
                        usr.Password = "";

                    usr.TimeZone = objRead.GetInt32(objRead.GetOrdinal("HomeTZ"));
                    usr.UserIDText = objRead.GetString(objRead.GetOrdinal("UserIDText"));
                    usr.UserLanguage = objRead.GetString(objRead.GetOrdinal("PrefCulture"));
                    //handle UNIX PrefCulture="en" -> MS=en-US
                    if (usr.UserLanguage == "en")
                        usr.UserLanguage = "en-US";

                    usr.UserType = objRead.GetInt32(objRead.GetOrdinal("UserType"));

                    objRead.Close();

                    // set new lastlogon time
                    DateTime newLastLogon = DateTime.Now;

                    offset = tzc.UTCOffsetOf(usr.TimeZone);
                    newLastLogon = newLastLogon.AddMinutes(-offset);

                    String sLastLogon = CMWGlobals.ModifyString(newLastLogon);
                    cmd.CommandText = "UPDATE Users SET LastLogon= " + sLastLogon + " where UserIDText=?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@uid", uid);
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    usr = null;
                }
					
              
				objRead.Close();
				cmd.Dispose();

			}
			catch(Exception e)
			{
				throw CStaticHelpers.HandleException(e); 
			}
			finally
			{
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return usr;
		}
		public bool add(CUser usr)
		{
			
			bool ret = false;
	
			try
			{
				bool available = isLoginIDAvailable(usr.UserIDText);
								
				if(available)
				{
					OdbcCommand cmd = new OdbcCommand();
					cmd.CommandType = System.Data.CommandType.Text;
					cmd.CommandTimeout = 0;
					cmd.Connection = cn;

					string sqlPwdField;
					if(CMWGlobals.Provider == "JET")
						sqlPwdField = "[Password]";
					else
						sqlPwdField = "Password";

					cmd.CommandText = "INSERT into Users(UserIDText, "
						+sqlPwdField +", DisplayName, LastLogon, UserType, HomeTZ, PrefCulture) VALUES (?,?,?,"
						+ CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(usr.LastLogon))
						+"," + usr.UserType + "," + usr.TimeZone + ",?)" ;
					cmd.Parameters.AddWithValue("@uid", usr.UserIDText);
					cmd.Parameters.AddWithValue("@pwd", usr.Password);
					cmd.Parameters.AddWithValue("@displayname", usr.DisplayName);
					cmd.Parameters.AddWithValue("@lang", usr.UserLanguage);
					cn.Open();	
					int ret1 = cmd.ExecuteNonQuery();
					
					if(ret1 != 0 )
					{
						this.Add(usr.UserIDText, usr);
						ret = true;
					}

				}
				else
				{
					MessageBox.Show("User Already Exists. Cannot create Duplicate Values.","Success - Telvizo DalteTro");
					ret=false;
				}
			}
			catch(Exception er)
			{
				throw CStaticHelpers.HandleException(er); 
			}
			finally
			{	
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return ret;
			
		}
		public bool remove(string uid)
		{
			try
			{
				OdbcCommand cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandTimeout = 0;
				cmd.Connection = cn;

				cmd.CommandText="select * from Users where Users.UserIDText = ?";
				cmd.Parameters.AddWithValue("@uid", uid);
				cn.Open();
				OdbcDataReader objRead = cmd.ExecuteReader();
				if(objRead.Read())
				{
					objRead.Close();
					cmd.CommandText="Delete from Users where Users.UserIDText=?";
					int ret = cmd.ExecuteNonQuery();
					if(ret != 0)
					{
						this.Remove(uid);
						return true;
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("User being Deleted does not Exist. Deletion Failed.","Error - Telvizo DalteTro");
					return false;
				}
				cmd.Dispose();
				
			}
			catch(Exception e)
			{
				throw CStaticHelpers.HandleException(e); 
			}
			finally
			{
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
			}
			return false;

		}
		public bool update(CUser usr)
		{
			//update on the basis of uid field
			
			try
			{
				
				// Verify UID paramater has proper value
				OdbcCommand cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandTimeout = 0;
				
				cmd.CommandText="select * from Users where Users.UserIDText=?";
				cmd.Parameters.AddWithValue("@uid", usr.UserIDText);
				cn.Open();
				cmd.Connection = cn;
				OdbcDataReader objRead = cmd.ExecuteReader();
				if(objRead.Read())//It exists
				{
					objRead.Close();
					cmd.CommandText="UPDATE Users SET Users.Password=?, " + 
						"Users.DisplayName=?, Users.LastLogon=" 
						+CMWGlobals.ModifyString(CMWGlobals.LocalTimeToUTC(usr.LastLogon))
						+", Users.UserType=" + usr.UserType + ", Users.HomeTZ =" + usr.TimeZone 
						+ ", Users.PrefCulture=? WHERE Users.UserIDText=?";  
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@password", usr.Password);
					cmd.Parameters.AddWithValue("@dname", usr.DisplayName);
					cmd.Parameters.AddWithValue("@lang", usr.UserLanguage);
					cmd.Parameters.AddWithValue("@uid", usr.UserIDText);
					
					int ret=cmd.ExecuteNonQuery();
					if(ret == 0 )
					{
						return false;
					}
					else
					{
						this.Remove(usr.UserIDText);
						this.Add(usr.UserIDText,usr);
						return true;
					}
				}
				else //Doesn't exist
				{
					System.Windows.Forms.MessageBox.Show("User being Updated doesnot Exist. Update Failed.","Error - Telvizo DalteTro");
					return false;
				}
			}
			catch(Exception e)
			{
				throw CStaticHelpers.HandleException(e); 
			}
			finally
			{
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
			}

		}
		public void getAllUsers()
		{
			this.Clear();
			try
			{
				CDebugLogger.WriteDebugLog("CUserCollection|getAllUsers| start", DebugLevel.ALL);
				cn.Open();
				OdbcCommand cmd = new OdbcCommand();
				cmd.Connection = cn; 
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandText = "select * from Users";
				cmd.CommandTimeout = 0;
				OdbcDataReader objRead = cmd.ExecuteReader();
				Object lastLoginObj = null;
				while(objRead.Read())
				{
					CUser usr = new CUser();
					usr.DisplayName = objRead.GetValue(objRead.GetOrdinal("DisplayName")).ToString();
					lastLoginObj = objRead.GetValue(objRead.GetOrdinal("LastLogon"));
					if ( (lastLoginObj != null) && (lastLoginObj.GetType() != typeof(DBNull)) )
					{
						try
						{
							usr.LastLogon	= CMWGlobals.UTCToLocalTime(DateTime.Parse(lastLoginObj.ToString()));
						}
						catch (Exception)
						{
							usr.LastLogon = DateTime.Now;
						}
					}
					else
					{
						usr.LastLogon = DateTime.Now;
					}
					usr.Password= objRead.GetValue(objRead.GetOrdinal("Password")).ToString();
                    usr.TimeZone = objRead.GetInt32(objRead.GetOrdinal("HomeTZ"));
					usr.UserIDText = objRead.GetValue(objRead.GetOrdinal("UserIDText")).ToString();
                    usr.UserLanguage = objRead.GetValue(objRead.GetOrdinal("PrefCulture")).ToString();
					usr.UserType = objRead.GetInt32(objRead.GetOrdinal("UserType"));
					
					if (this.ContainsKey(usr.UserIDText) == false)
					{
						this.Add(usr.UserIDText,usr);
					}
				}
			}
			catch(Exception e)
			{
				CStaticHelpers.HandleException(e, true, "CUserCollection|getAllUsers|");
			}
			finally
			{
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}
		public bool isLoginIDAvailable(string uid)
		{
			bool available = true;

			OdbcDataReader objRead = null;
			OdbcCommand cmd = null;

			try
			{
				cmd = new OdbcCommand();
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.CommandTimeout = 0;
				cmd.CommandText = "select * from Users where Users.UserIDText = ?";
				cmd.Parameters.AddWithValue("@uid", uid);
				cn.Open();
				cmd.Connection = cn;
				objRead = cmd.ExecuteReader();
				if (objRead.Read())
				{
					available = false;
				}
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e); 
			}
			finally
			{
				//Explicit Close Needed to allow other functions to use cn properly
				if(cn.State == System.Data.ConnectionState.Open)
				{
					cn.Close();
				}
				if (objRead != null)
				{
					if (objRead.IsClosed == false)
						objRead.Close();
					objRead=null;
				}
				if (cmd != null)
					cmd.Dispose();			
			}

			return available;
		}
		//-------------------END==FUNCTIONS-------------------------------
	}
}
