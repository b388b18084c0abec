using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
using Microsoft.Data.Odbc;

using System.ServiceProcess;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// CJMSettings is an extention to the collections object.  It is used to store the user settings
	/// from the console.  Whenever instantiated, it reads the database into its collection.
	/// When asked, it writes its data back to the database, saving any user settings that were
	/// changed and saved, restarting the job manager to move these changes into effect.
	/// </summary>
	public class CJMSettings : SortedList
	{
		private string cnStr = "";

		/// <summary>
		/// Constructor for settings object.
		/// </summary>
		public CJMSettings()
		{
		}

		/// <summary>
		/// Set or read the string used for database access.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return cnStr;
			}
			set
			{
				cnStr = value;
			}
		}

		/// <summary>
		/// Transfer the settings from the database into the collection
		/// </summary>
		public void read()
		{
			// Each row becomes a CUserPrefs marked neither new nor dirty, so write() sends nothing
			// back until a value changes. The connection is built here but opened only inside the
			// try.
			OdbcConnection myConnection = new OdbcConnection(cnStr);
			CUserPrefs prefs = null;

			try
			{
				OdbcCommand myCommand = new OdbcCommand();
				myCommand.CommandType = CommandType.Text;
				myCommand.CommandTimeout = 0;
				string commandString;
				// The column names are read back by ordinal lookup below. A duplicate name in the
				// table makes base.Add throw, because SortedList keys must be unique.
				commandString = "select name,propvalue from JMSettings";
				myCommand.CommandText = commandString;

				myConnection.Open();
				myCommand.Connection = myConnection;
				OdbcDataReader dataReader = myCommand.ExecuteReader();

				while (dataReader.Read())
				{
					prefs = new CUserPrefs();
					// The cast requires the name column to come back as a string.
					prefs.Key = (string) dataReader.GetValue(dataReader.GetOrdinal("Name"));
					prefs.DBValue = dataReader.GetValue(dataReader.GetOrdinal("propValue"));
					prefs.IsDirty = false;
					prefs.IsNew = false;
					
					// base.Add is used on purpose: the override below would mark every loaded row
					// as new.
					base.Add(prefs.Key,prefs);
				}

				myConnection.Close();
			}
			catch(Exception ex)
			{
				// Every failure is rethrown through CMWGlobals.handleException, so callers see
				// that method's result, not the raw ODBC exception.
				throw CMWGlobals.handleException(ex);
			}
			finally
			{
				if (myConnection.State == ConnectionState.Open)
					myConnection.Close();
			}
		}

		/// <summary>
		/// Write all settings marked as dirty or new back to the database and instruct the 
		/// Jom Manager service to restart.
		/// </summary>
		public void write()
		{
			OdbcConnection myConnection = new OdbcConnection(cnStr);
			string commandString = "";
			// One command object is reused for every row; the parameters are cleared before each
			// statement so the two placeholders always get exactly two values in order.
			OdbcCommand myCommand = new OdbcCommand();
			myCommand.CommandTimeout = 0;
			myCommand.CommandType = CommandType.Text;

			try
			{
				// GetValueList yields the entries in key order, so inserts and updates run in
				// sorted-name order.
				foreach(CUserPrefs cup in this.GetValueList())
				{
					if (cup.IsNew)
					{
						// The ODBC placeholders are positional, so the parameters must be added in
						// the same order as the question marks.
						commandString = "Insert into JMSettings (name,propvalue) values (?,?)";

						myCommand.CommandText = commandString;
						myCommand.Parameters.Clear();
						myCommand.Parameters.Add(new OdbcParameter("name", cup.Key));
						// DBValue is stored as text. A null DBValue throws here and aborts the
						// remaining rows.
						myCommand.Parameters.Add(new OdbcParameter("propvalue", cup.DBValue.ToString()));

						// The connection is opened and closed around each statement, so each row
						// is written on its own. Rows already written stay written if a later one
						// fails.
						myConnection.Open();
						myCommand.Connection = myConnection;
						myCommand.ExecuteNonQuery();
						myConnection.Close();
						cup.IsNew = false;
					}
					else if ((cup.IsDirty) && (cup.Key.IndexOf("lastGenerated") == -1))
					{
						commandString = "Update JMSettings set propValue = ? where name = ?";

						myCommand.CommandText = commandString;
						myCommand.Parameters.Clear();
						// The order here is value then name, matching the Update placeholders,
						// which is the reverse of the insert.
						myCommand.Parameters.Add(new OdbcParameter("propValue", cup.DBValue.ToString()));
						myCommand.Parameters.Add(new OdbcParameter("name", cup.Key));

						myConnection.Open();
						myCommand.Connection = myConnection;
						myCommand.ExecuteNonQuery();
						myConnection.Close();
					}
				}
				// The service is restarted only after every row has been written, and not at all
				// if any write throws.
				restartService();
            }
            catch (Exception ex)
			{
				throw CMWGlobals.handleException(ex);
			}
			finally
			{
				if (myConnection.State == ConnectionState.Open)
					myConnection.Close();
			}
		}

		/// <summary>
		/// Provide an interface to an external process to execute a custom query through this object.
		/// </summary>
		/// <param name="query"></param>
		public void executeQuery(string query)
		{
			// The query text is executed exactly as passed, with no parameters.
			OdbcConnection myConnection = new OdbcConnection(cnStr);

			try
			{
				OdbcCommand myCommand = new OdbcCommand();
				myCommand.CommandType = CommandType.Text;
				myCommand.CommandTimeout = 0;
				myCommand.CommandText = query;

				myConnection.Open();
				myCommand.Connection = myConnection;
				myCommand.ExecuteNonQuery();
				myConnection.Close();
			}
			catch(Exception ex)
			{
				throw CMWGlobals.handleException(ex);
			}
			finally
			{
				if (myConnection.State == ConnectionState.Open)
					myConnection.Close();
			}
		}

		/// <summary>
		/// Overide the add method of the SortedList to perform custom actions.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="val"></param>
		public override void Add(object key, object val)
		{
			// Adding an existing key overwrites its value and marks it dirty instead of throwing
			// as SortedList.Add would. An unknown key becomes a new entry to be inserted on
			// write(). The key must be a string.
			if (this.ContainsKey(key))
			{
				CUserPrefs get = (CUserPrefs) this[key];
				get.IsDirty = true;
				get.DBValue = val;
			}
			else
			{
				CUserPrefs prefs = new CUserPrefs();
				prefs.IsNew = true;
				prefs.Key = (string) key;
				prefs.DBValue = val;
				base.Add(prefs.Key, prefs);
			}
		}

		/// <summary>
		/// Stops and then starts the job manager service.
		/// </summary>
		private void restartService()
		{
			// This only restarts a service that is already running. A stopped service is left
			// stopped and the user is told to start it.
			ServiceController sc = new ServiceController("TelvizoMWCJobManager");

			try
			{
				if (sc.Status == ServiceControllerStatus.Running)
				{
					sc.Stop();
					// The one-second pause gives the stop request time to take effect before the
					// first Start attempt.
					System.Threading.Thread.Sleep(1000);
					int countStart = 0;
					// Start is tried up to 10 times, with no delay between attempts. It breaks out
					// as soon as Start succeeds or the status already reads Running.
					while (countStart < 10)
					{
						try
						{
							// Status is refreshed from the service before it is checked.
							sc.Refresh();
							if (sc.Status != ServiceControllerStatus.Running)
							{
								sc.Start();
							}
							break;
						}
						catch (Exception ex)
						{
							countStart += 1;
							if (countStart >= 10)
							{
								CMWException insideEx = new CMWException("The Job Manager service cannot be started. Please check if the service, \"TelvizoMWCJobManager \", has been installed. Following error has been returned\n",ex);
								// After the tenth failure the error is reported through
								// CMWGlobals.HandleException with the raw exception, and
								// restartService returns normally.
								CMWGlobals.HandleException(ex,true);
								break;
							}
						}
					}
				}
				else
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_jm_startService"),CMWGlobals.GetMsg("cap_JM"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception e)
			{
				CMWException insideEx = new CMWException("The Job Manager service cannot be started. Please check if the service, \"TelvizoMWCJobManager \", has been installed. Following error has been returned\n",e);
				// Errors are reported, not rethrown, so write() still completes after a failed
				// restart.
				CMWGlobals.HandleException(e,true);
			}
		}
	}

	/// <summary>
	/// Summary description for CLicenseDetails.
	/// </summary>
	public class CLicenseDetails
	{
		private DateTime uiEndDate;
		private bool displayFinalDialog = true;
		private int numberOfTimeTrialRequested = 0;
		private bool enable = false;
		private bool licensed = false;
		private bool trial = false;
		private string moduleName = "";
		private string licName = "";
		private long licKey1 = 0;
		private long licKey2 = 0;
		private long licKey3 = 0;
		private long licKey4 = 0;
		private long licKey5 = 0;
		private bool isTraversed = false;
		private string verifyLink = "";
		private string uId = "";
		private string orderId = "";
		private string oLineId = "";
		private string oLinePin = "";
		private int daysToExpiryOfUI = 0;
		private string uiRenewalLink = "";
		private bool overwrite = false;
		private bool duplicate = false;
		private string registryPath = "";
		private long daysLeft = 0;
		private object bTi = 0;


		public string OrderId
		{
			get
			{
				return orderId;
			}
			set
			{
				orderId = value;
			}
		}

		public string OLineId
		{
			get
			{
				return oLineId;
			}
			set
			{
				oLineId = value;
			}
		}

		public string OLinePin
		{
			get
			{
				return oLinePin;
			}
			set
			{
				oLinePin = value;
			}
		}

		public string UIRenewalLink
		{
			get
			{
				return uiRenewalLink;
			}
			set
			{
				uiRenewalLink = value;
			}
		}

		public int DaysToExpiryOfUI
		{
			get
			{
				return daysToExpiryOfUI;
			}
			set
			{
				daysToExpiryOfUI = value;
			}
		}

		public bool OverWrite
		{
			get
			{
				return overwrite;
			}
			set
			{
				overwrite = value;
			}
		}

		public bool Duplicate
		{
			get
			{
				return duplicate;
			}
			set
			{
				duplicate = value;
			}
		}

		public int NumberOfTimesTrialRequested
		{
			get
			{
				return numberOfTimeTrialRequested;
			}
			set
			{
				numberOfTimeTrialRequested = value;
			}
		}

		public object BTI
		{
			get
			{
				return bTi;
			}
			set
			{
				bTi = value;
			}
		}

		public bool Enable
		{
			get 
			{
				return enable;
			}
			set 
			{
				enable = value;
			}
		}

		public bool Licensed
		{
			get 
			{
				return licensed;
			}
			set 
			{
				licensed = value;
			}
		}

		public bool Trial
		{
			get 
			{
				return trial;
			}
			set 
			{
				trial = value;
			}
		}

		public long DaysLeft
		{
			get 
			{
				return daysLeft;
			}
			set 
			{
				daysLeft = value;
			}
		}
		public string ModuleName
		{
			get 
			{
				return moduleName;
			}
			set 
			{
				moduleName = value;
			}
		}
		public string RegistryPath
		{
			get 
			{
				return registryPath;
			}
			set 
			{
				registryPath = value;
			}
		}
		public string LicName
		{
			get 
			{
				return licName;
			}
			set 
			{
				licName = value;
			}
		}
		public long LicKey1
		{
			get 
			{
				return licKey1;
			}
			set 
			{
				licKey1 = value;
			}
		}
		public long LicKey2
		{
			get 
			{
				return licKey2;
			}
			set 
			{
				licKey2 = value;
			}
		}
		public long LicKey3
		{
			get 
			{
				return licKey3;
			}
			set 
			{
				licKey3 = value;
			}
		}
		public long LicKey4
		{
			get 
			{
				return licKey4;
			}
			set 
			{
				licKey4 = value;
			}
		}
		public long LicKey5
		{
			get 
			{
				return licKey5;
			}
			set 
			{
				licKey5 = value;
			}
		}
		public string VerifyLink
		{
			get 
			{
				return verifyLink;
			}
			set 
			{
				verifyLink = value;
			}
		}

		public string UID
		{
			get 
			{
				return uId;
			}
			set 
			{
				uId = value;
			}
		}

		public bool IsTraversed
		{
			get 
			{
				return isTraversed;
			}
			set 
			{
				isTraversed = value;
			}
		}
		
		public DateTime UIEndDate
		{
			get
			{
				return uiEndDate;
			}
			set
			{
				uiEndDate = value;
			}
		}

		public CLicenseDetails()
		{
		}
		public CLicenseDetails(string licName,long key1,long key2,long key3,long key4,long key5,string regPath,string moduleName)
		{
			this.licName = licName;
			this.licKey1 = key1;
			this.licKey2 = key2;
			this.licKey3 = key3;
			this.licKey4 = key4;
			this.licKey5 = key5;
			this.registryPath = regPath;
			this.moduleName = moduleName;
		}
		
		public bool getdisplayFinalDialog()
		{
			return displayFinalDialog;
		}

		public void SetdisplayFinalDialog(bool booleanSetter)
		{
			displayFinalDialog = booleanSetter;
		}

		/// <summary>
		/// This writes all license fields under HKLM\registryPath and creates the key if it is
		/// missing. The optional string values are written only when they are non-blank, so blank
		/// fields leave any existing registry value in place.
		/// </summary>
		public void insert()
		{
			RegistryKey licKey = null;
			try
			{
				licKey = Registry.LocalMachine.OpenSubKey(registryPath,true);
				if(licKey == null)
				{
					licKey = Registry.LocalMachine.CreateSubKey(registryPath);
				}
				licKey.SetValue("szModuleName",moduleName);
				licKey.SetValue("szLicenseName",licName);
				licKey.SetValue("nLicKey1",licKey1);
				licKey.SetValue("nLicKey2",licKey2);
				licKey.SetValue("nLicKey3",licKey3);
				licKey.SetValue("nLicKey4",licKey4);
				licKey.SetValue("nLicKey5",licKey5);
				if(verifyLink.Trim().Length > 0)
				{
					licKey.SetValue("verifyLink",verifyLink);
				}
				if(uId.Trim().Length > 0)
				{
					licKey.SetValue("uid",uId);
					// The end date is stored as the date part only, in text form. It is written
					// only together with a non-blank uid.
					licKey.SetValue("uiEndDate",uiEndDate.Date.ToString());
				}
				if(orderId.Trim().Length > 0)
				{
					licKey.SetValue("orderId",orderId);
				}
				if(oLineId.Trim().Length > 0)
				{
					licKey.SetValue("oLineId",oLineId);
				}
				if(oLinePin.Trim().Length > 0)
				{
					licKey.SetValue("oLinePin",oLinePin);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(licKey!=null)
				{
					licKey.Close();
				}
				licKey = null;
			}
		}

		/// <summary>
		/// This zeroes the keys and name and clears the flags, then persists them through update().
		/// The registry key itself stays.
		/// </summary>
		public void delete()
		{
			licKey1 = 0;
			licKey2 = 0;
			licKey3 = 0;
			licKey4 = 0;
			licKey5 = 0;
			licName = "";
			licensed = false;
			enable = false;
			trial = false;
			update();

		}
		
		/// <summary>
		/// Unlike insert(), this never creates the key. A missing key shows an error box and
		/// returns without writing anything.
		/// </summary>
		public void update()
		{
			RegistryKey licKey = null;
			try
			{
				licKey = Registry.LocalMachine.OpenSubKey(registryPath,true);
				if(licKey == null)
				{
					// this should never be the case!!
					MessageBox.Show("This key is not present in the registry so it cannot be updated","License Details", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				licKey.SetValue("szModuleName",moduleName);
				licKey.SetValue("szLicenseName",licName);
				licKey.SetValue("nLicKey1",licKey1);
				licKey.SetValue("nLicKey2",licKey2);
				licKey.SetValue("nLicKey3",licKey3);
				licKey.SetValue("nLicKey4",licKey4);
				licKey.SetValue("nLicKey5",licKey5);
				// displayFinalDialog is stored as "True" or "False" text, which getAllLicKeys
				// reads back with Boolean.Parse.
				licKey.SetValue("displayFinalDialog",displayFinalDialog.ToString());
				if(verifyLink.Trim().Length > 0)
				{
					licKey.SetValue("verifyLink",verifyLink);
				}
				if(uId.Trim().Length > 0)
				{
					licKey.SetValue("uid",uId);
					licKey.SetValue("uiEndDate",uiEndDate.Date.ToString());
				}
				if(orderId.Trim().Length > 0)
				{
					licKey.SetValue("orderId",orderId);
				}
				if(oLineId.Trim().Length > 0)
				{
					licKey.SetValue("oLineId",oLineId);
				}
				if(oLinePin.Trim().Length > 0)
				{
					licKey.SetValue("oLinePin",oLinePin);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(licKey!=null)
				{
					licKey.Close();
				}
				licKey = null;
			}
		}

		/// <summary>
		/// This returns one CLicenseDetails per subkey of regPath, keyed by module name. It creates
		/// regPath when absent. Two subkeys with the same module name make licList.Add throw.
		/// </summary>
		public SortedList getAllLicKeys(string regPath)
		{
			SortedList licList = new SortedList();
			RegistryKey LicDetails = Registry.LocalMachine.OpenSubKey(regPath,false);
			RegistryKey subKey = null;
			CLicenseDetails lic = null;
			if(LicDetails == null)
			{
				LicDetails = Registry.LocalMachine.CreateSubKey(regPath);
			}
			try
			{
				foreach(string subKeyName in LicDetails.GetSubKeyNames())
				{
					subKey = LicDetails.OpenSubKey(subKeyName,false);
					lic = new CLicenseDetails();
					lic.registryPath = regPath + "\\" + subKeyName;
					lic.ModuleName = subKey.GetValue("szModuleName","").ToString();
					lic.LicName = subKey.GetValue("szLicenseName","").ToString();
					// The key values are parsed as Int32 and default to "0" when absent.
					lic.LicKey1 = Int32.Parse(subKey.GetValue("nLicKey1","0").ToString());
					lic.LicKey2 = Int32.Parse(subKey.GetValue("nLicKey2","0").ToString());
					lic.LicKey3 = Int32.Parse(subKey.GetValue("nLicKey3","0").ToString());
					lic.LicKey4 = Int32.Parse(subKey.GetValue("nLicKey4","0").ToString());
					lic.LicKey5 = Int32.Parse(subKey.GetValue("nLicKey5","0").ToString());
					lic.VerifyLink = subKey.GetValue("verifyLink","").ToString();
					lic.displayFinalDialog = Boolean.Parse(subKey.GetValue("displayFinalDialog","true").ToString());
					lic.UID = subKey.GetValue("uid","").ToString();
					lic.orderId = subKey.GetValue("orderId","").ToString();
					lic.oLineId = subKey.GetValue("oLineId","").ToString();
					lic.oLinePin = subKey.GetValue("oLinePin","").ToString();
					if(lic.UID.Trim().Length > 0)
					{
						// A missing uiEndDate falls back to the current time, and only when uid is
						// set.
						lic.UIEndDate = DateTime.Parse(subKey.GetValue("uiEndDate",DateTime.Now).ToString());
					}
					int featureVersion = CMWGlobals.getVersion(lic.ModuleName);
					// License state is evaluated only for subkeys with a module name. A blank name
					// needs a moduleCodes entry for that name.
					if(lic.ModuleName.Trim().Length > 0)
					{
						int featureID = Int32.Parse(CMWGlobals.moduleCodes[lic.ModuleName].ToString());
						lic.CheckLicense(featureID,featureVersion);
					}
					licList.Add(lic.ModuleName,lic);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(LicDetails!=null)
				{
					LicDetails.Close();
				}
				if(subKey!=null)
				{
					subKey.Close();
				}
				LicDetails = null;
				subKey = null;
			}

			return licList;
		}


		/// <summary>
		/// This returns the value decoded from a key using nMyMagic, or -1 when the key is zero,
		/// the license name is empty, or either division leaves a remainder. The key must be a
		/// multiple of TelvizoMagic and, after subtracting GetCustID(licName), of nMyMagic. The
		/// last division by 7 truncates.
		/// </summary>
		public long checkLicenseKey(long nMyLicKey,long nMyMagic)
		{
			if (nMyLicKey == 0 || licName == "")
				return -1;

			long VersK;
			long CustK;

			long tmp = nMyLicKey / CMWGlobals.TelvizoMagic;

			if ((nMyLicKey % CMWGlobals.TelvizoMagic) != 0)
				return -1;

			CustK = tmp - GetCustID(licName);
			VersK = CustK / nMyMagic; 

			if ((CustK % nMyMagic) != 0) 
				return -1;

			VersK = VersK / 7;

			return VersK;
		}

		/// <summary>
		/// This sums the character codes with alternating weights 1 and 2. For example, "AB" gives
		/// 65*1 + 66*2 = 197.
		/// </summary>
		private static long GetCustID(String myString)
		{
			Char[] Cs = myString.ToCharArray();

			long Cust = 0;
			int Magi = 1;

			for (int i = 0; i < myString.Length; i++)
			{
				Cust = Cust + (Cs[i] * Magi);
				if (Magi == 1)
				{
					Magi = 2;
				}
				else
				{
					Magi = 1;
				}
			}
			return Cust;
		}

		/// <summary>
		/// This reads the stored trial start for this module from the General key and returns 0
		/// when the key or value is absent. It also sets numberOfTimeTrialRequested from the bTt_
		/// value.
		/// </summary>
		public long getExpireTimeValue()
		{
			long bTiWinVal = 0;
			RegistryKey licKey = null;

			try
			{
				licKey = Registry.LocalMachine.OpenSubKey(CMWGlobals.szRegKey + "\\General",false);
				if(licKey == null)
				{
					bTiWinVal = 0;
				}
				else
				{
					Array byteArray;
					int featureID = Int32.Parse(CMWGlobals.moduleCodes[moduleName].ToString());
					object val1 = licKey.GetValue("bTi_"+featureID,"0");
					int val2 = Int32.Parse(licKey.GetValue("bTt_"+featureID,"0").ToString());
					// This is the inverse of writeBtiValue: a stored value of (n*id)+id gives back
					// n. For example, with id 5 and stored 15, the result is 2.
					numberOfTimeTrialRequested = ((val2 - featureID)/featureID);
					if(val1.ToString() == "0")
					{
						bTiWinVal = 0;
					}
					else
					{
						byteArray = (Array)val1;
						// The four bytes are combined little-endian, the reverse of the
						// BitConverter split in writeBtiValue. For example, bytes 1,0,0,0 give 1.
						bTiWinVal = (Int32.Parse(byteArray.GetValue(3).ToString()) << 24) + (Int32.Parse(byteArray.GetValue(2).ToString()) << 16) + 
							(Int32.Parse(byteArray.GetValue(1).ToString()) << 8) + Int32.Parse(byteArray.GetValue(0).ToString());
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(licKey!=null)
				{
					licKey.Close();
				}
				licKey = null;
			}

			return bTiWinVal;
		}

		/// <summary>
		/// This returns whole seconds since 1970-01-01. DateTime Ticks are 100 ns, so it divides by
		/// 10,000,000. No time zone conversion is done.
		/// </summary>
		public long ConvertToTime_T(DateTime DotNetDate)
		{
			DateTime April1_1970 = new DateTime(1970,1,1,0,0,0,0);
			long timeToDaysDiff = (long)DotNetDate.Ticks - (long)April1_1970.Ticks;
			timeToDaysDiff = timeToDaysDiff/(10*1000*1000);
			return timeToDaysDiff;
		}
		private bool CheckTrial(int FeatureID)
		{
			long bTiCurVal = ConvertToTime_T(DateTime.Now);
			long bTiWinVal;
			long bTiTriEnd;
			bTiWinVal = getExpireTimeValue();
			// A stored start that is not in the past counts as no trial, and an end of 0 makes the
			// check below fail. 2678400 seconds is 31 days of 86400 seconds.
			if(bTiWinVal >= bTiCurVal)
				bTiTriEnd = 0;
			else
				bTiTriEnd = bTiWinVal + 2678400L;
			
			// Integer division truncates, and the result goes negative once expired.
			daysLeft = (bTiTriEnd - bTiCurVal)/(60*60*24);
			if(bTiTriEnd > bTiCurVal )
			{
				return true;
			}
			return false; //sTrialExpired
		}
		
		/// <summary>
		/// Return codes: 1 means licensed with no time limit, 2 means trial, 3 means the version is
		/// too low, and 0 means expired or not enabled. When the feature key does not match, only
		/// the registry trial window decides.
		/// </summary>
		public int CheckLicense(int featureID,int featureVersion)
		{
			// The License Details are checked here.
			long ProdK;
			long FeatK;
			long bTiEnd;
			ProdK = this.checkLicenseKey(licKey1,CMWGlobals.ProductMagic);
			FeatK = this.checkLicenseKey(licKey2,CMWGlobals.FeatureMagic);
			bTiEnd = this.checkLicenseKey(licKey3,CMWGlobals.TimeMagic);

			if ((featureID == FeatK))
			{
				if (ProdK >= featureVersion)
				{
					if (bTiEnd == 0)
					{
						licensed = true;
						enable = true;
						return 1;
					}
					else
					{
						DateTime April1_2004 = new DateTime(2004,1,1);
						DateTime currentDate = System.DateTime.Now;
						TimeSpan timeToDaysDiff = currentDate.Subtract(April1_2004);
						int result = (int)timeToDaysDiff.Days;
						// The day count from the third key is compared with whole days since
						// 2004-01-01. A value up to 30 days old still counts as a trial, leaving
						// 31 minus that many days.
						int dayDifference = (int)(result - bTiEnd);
						if(dayDifference <= 30)
						{
							daysLeft = (31 - dayDifference);
							trial = true;
							enable = true;
							return 2;
						}
						else
						{
							trial = false;
							licensed = false;
							enable = false;
							return 0;
						}
					}
				}
				else
				{
					licensed = false;
					enable = false;
					return 3;
				}
			}
			else
			{
				if(CheckTrial(featureID))
				{
					trial = true;
					enable = true;
					return 2;
				}
				else
				{
					trial = false;
					licensed = false;
					enable = false;
					return 0;
				}
			}
		}

		/// <summary>
		/// This stores today's date, at midnight local time, as 4 low bytes of a seconds-since-1970
		/// value. The bTt_ counter is stored as (n*moduleCode)+moduleCode, which getExpireTimeValue
		/// decodes.
		/// </summary>
		public void writeBtiValue(int moduleCode)
		{
			DateTime bTi = DateTime.Now.Date;
			DateTime April1_1970 = new DateTime(1970,1,1,0,0,0,0);
		
			// Calculate time_t value
			long timeToDaysDiff = (long)bTi.Ticks - (long)April1_1970.Ticks;
			timeToDaysDiff = timeToDaysDiff/(10*1000*1000);

			byte[] timeByte  = BitConverter.GetBytes(timeToDaysDiff);
			byte[] timeValue = new byte[4];
			timeValue[0] = timeByte[0];
			timeValue[1] = timeByte[1];
			timeValue[2] = timeByte[2];
			timeValue[3] = timeByte[3];

			RegistryKey licKey = null;
			try
			{
				licKey = Registry.LocalMachine.OpenSubKey(CMWGlobals.szRegKey + "\\General",true);
				if(licKey == null)
				{
					licKey = Registry.LocalMachine.CreateSubKey(CMWGlobals.szRegKey + "\\General");
				}
				licKey.SetValue("bTi_"+moduleCode,timeValue);
				int value = (numberOfTimeTrialRequested*moduleCode) + moduleCode;
				licKey.SetValue("bTt_"+moduleCode,value);

			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(licKey!=null)
				{
					licKey.Close();
				}
				licKey = null;
			}

		}

		public override string ToString()
		{
			return this.ModuleName;
		}

	}
}
