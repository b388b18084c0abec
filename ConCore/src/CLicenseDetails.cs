using System;
using System.Collections;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary desInfoription for CLicenseDetails.
	/// </summary>
	public class CLicenseDetails
	{
		#region Member Variables
		private bool displayFinalDialog = true;

		public string OrderId{
			get {return orderId;}
			set {orderId = value;}
		}
		public string OLineId{
			get {return oLineId;}
			set {oLineId = value;}
		}
		public string OLinePin{
			get {return oLinePin;}
			set {oLinePin = value;}
		}
		public string UIRenewalLink{
			get {return uiRenewalLink;}
			set {uiRenewalLink = value;}
		}
		public int DaysToExpiryOfUI{
			get {return daysToExpiryOfUI;}
			set {daysToExpiryOfUI = value;}
		}
		public bool OverWrite{
			get {return overwrite;}
			set {overwrite = value;}
		}
		public bool Duplicate{
			get {return duplicate;}
			set {duplicate = value;}
		}
		public int NumberOfTimesTrialRequested{
			get {return numberOfTimeTrialRequested;}
			set {numberOfTimeTrialRequested = value;}
		}
		public object BTI{
			get {return	bTi;}
			set {bTi = value;}
		}
		public bool Enable{
			get {return enable;}
			set {enable=value;}
		}
		public bool Licensed{
			get {return licensed;}
			set {licensed=value;}
		}
		public bool Trial{
			get {return trial;}
			set {trial=value;}
		}
		public long DaysLeft{
			get {return daysLeft;}
			set {daysLeft=value;}
		}
		public string ModuleName {
			get {return moduleName;}
			set {moduleName=value;}
		}
		public string RegistryPath {
			get {return registryPath;}
			set {registryPath=value;}
		}
		public string LicName {
			get {return licName;}
			set {licName=value;}
		}
		public long LicKey1{
			get {return licKey1;}
			set {licKey1=value;}
		}
		public long LicKey2{
			get {return licKey2;}
			set {licKey2=value;}
		}
		public long LicKey3{
			get {return licKey3;}
			set {licKey3=value;}
		}
		public long LicKey4{
			get {return licKey4;}
			set {licKey4=value;}
		}
		public long LicKey5{
			get {return licKey5;}
			set {licKey5=value;}
		}
		public string VerifyLink {
			get {return verifyLink;}
			set {verifyLink=value;}
		}
		public string UID {
			get {return uId;}
			set {uId=value;}
		}
		public bool IsTraversed {
			get {return isTraversed;}
			set {isTraversed=value;}
		}
		/// <summary>
		///		Upgrade insurance end date of this license.
		/// </summary>
		public DateTime UIEndDate{
			get {return uiEndDate;}
			set {uiEndDate = value;}
		}

		#endregion
		
		private bool	enable = false;
		private bool	licensed = false;
		private bool	trial = false;

		private string	moduleName = "";
		private string	licName="";
		private long	licKey1=0;
		private long	licKey2=0;
		private long	licKey3=0;
		private long	licKey4=0;
		private long	licKey5=0;
		private bool	isTraversed=false;
		private	string	verifyLink="";
		private	string	uId="";
		/// <summary>
		///		Upgrade insurance end date, stored in the registry when a UID is set.
		/// </summary>
		private DateTime	uiEndDate;
		private string	orderId="";
		private string	oLineId="";
		private string	oLinePin="";
		private int		daysToExpiryOfUI=0;
		private string	uiRenewalLink="";
		private	bool	overwrite = false;
		private bool	duplicate = false;
		private	int		numberOfTimeTrialRequested = 0;
		private string	registryPath="";
		private long	daysLeft=0;
		private object	bTi = 0;

		#region Constructors

		public CLicenseDetails() {}

		public CLicenseDetails(string licName,long key1,long key2,long key3,long key4,long key5,string regPath,string moduleName) {
			this.licName	= licName;
			this.licKey1	= key1;
			this.licKey2	= key2;
			this.licKey3	= key3;
			this.licKey4	= key4;
			this.licKey5	= key5;
			this.registryPath	= regPath;
			this.moduleName		= moduleName;
		}
		#endregion

		public bool getdisplayFinalDialog() {
			return this.displayFinalDialog ;
		}

		public void SetdisplayFinalDialog(bool booleanSetter) {
			this.displayFinalDialog = booleanSetter;
		}
		/// <summary>
		/// Creates the key if it is missing. Optional values are written only when non-blank.
		/// Blanking one in memory therefore leaves the old registry value in place.
		/// </summary>
		public void insert() {
			RegistryKey regKey =null;
			try {
				regKey = Registry.LocalMachine.OpenSubKey(registryPath,true);
				if(regKey==null) { 
					regKey = Registry.LocalMachine.CreateSubKey(registryPath);
				}
				regKey.SetValue("szModuleName",this.moduleName); 
				regKey.SetValue("szLicenseName",this.licName);
				regKey.SetValue("nLicKey1",this.licKey1);
				regKey.SetValue("nLicKey2",this.licKey2);
				regKey.SetValue("nLicKey3",this.licKey3);
				regKey.SetValue("nLicKey4",this.licKey4);
				regKey.SetValue("nLicKey5",this.licKey5);			
				if(verifyLink.Trim().Length !=0) { 
					regKey.SetValue("verifyLink",this.verifyLink);
				}
				if(uId.Trim().Length !=0) {
					regKey.SetValue("uid",this.uId);
					regKey.SetValue("uiEndDate",this.uiEndDate.Date.ToString());
				}
				if(orderId.Trim().Length !=0) {
					regKey.SetValue("orderId",this.orderId);
				}
				if(oLineId.Trim().Length !=0) {
					regKey.SetValue("oLineId",this.oLineId);
				}
				if(oLinePin.Trim().Length !=0) {
					regKey.SetValue("oLinePin",this.oLinePin);
				}
			}
			catch(Exception ex) {
				throw ex;
			}
			finally {
				if(regKey!=null) regKey.Close();
				regKey =null;
			}
		}

		/// <summary>
		/// Zeroes the keys and name, then writes them back through update. The registry key itself
		/// stays.
		/// </summary>
		public void delete() {
			licKey1=0;
			licKey2=0;
			licKey3=0;
			licKey4=0;
			licKey5=0;
			this.licName = "";
			
			this.licensed = false;
			this.enable = false;
			this.trial = false;
			this.update();
		}

		/// <summary>
		/// Unlike insert, this never creates the key; it shows a message box and returns. It also
		/// writes displayFinalDialog, which insert does not.
		/// </summary>
		public void update() {
			RegistryKey regKey = null;
			
			try {
				regKey = Registry.LocalMachine.OpenSubKey(registryPath,true);
				if(regKey==null) {
					MessageBox.Show("This key is not present in the registry so it cannot be updated","License Details",MessageBoxButtons.OK,MessageBoxIcon.Hand);
					return;
				}
				regKey.SetValue("szModuleName",this.moduleName); 
				regKey.SetValue("szLicenseName",this.licName);
				regKey.SetValue("nLicKey1",this.licKey1);
				regKey.SetValue("nLicKey2",this.licKey2);
				regKey.SetValue("nLicKey3",this.licKey3);
				regKey.SetValue("nLicKey4",this.licKey4);
				regKey.SetValue("nLicKey5",this.licKey5);
				regKey.SetValue("displayFinalDialog",this.displayFinalDialog.ToString());
				if(verifyLink.Trim().Length !=0) { 
					regKey.SetValue("verifyLink",this.verifyLink);
				}
				if(uId.Trim().Length !=0) {
					regKey.SetValue("uid",this.uId);
					regKey.SetValue("uiEndDate",this.uiEndDate.Date.ToString());
				}
				if(orderId.Trim().Length !=0) {
					regKey.SetValue("orderId",this.orderId);
				}
				if(oLineId.Trim().Length !=0) {
					regKey.SetValue("oLineId",this.oLineId);
				}
				if(oLinePin.Trim().Length !=0) {
					regKey.SetValue("oLinePin",this.oLinePin);
				}
			}
			catch(Exception ex) {
				throw ex;
			}
			finally {
				if(regKey!=null) regKey.Close();
				regKey =null;
			}
		}
		/// <summary>
		/// returns all License details module wise.
		/// </summary>
		/// <param name="regPath">"registry path to access"</param>
		/// <returns>SortedList of license details keyed by module name</returns>
		public SortedList getAllLicKeys(string regPath) {
			SortedList list = new SortedList();
			// A missing base key is created, so even a read needs write access the first time.
			RegistryKey rkBase = Registry.LocalMachine.OpenSubKey(regPath,false);
			RegistryKey regKey =null;
			CLicenseDetails detail = null;
			if(rkBase == null) // file does not contain a valid section
				rkBase = Registry.LocalMachine.CreateSubKey(regPath);
			try {
				String moduleName;
				string[] subKeyNames = rkBase.GetSubKeyNames();
				for(int i=0;i<subKeyNames.Length;i++) { 
					moduleName = subKeyNames[i];
					// Opened by its full path: under Mono, closing any other handle to the base key
					// (CheckLicense reads it) invalidates rkBase.
					regKey = Registry.LocalMachine.OpenSubKey(regPath+"\\"+moduleName,false);
					
					detail = new CLicenseDetails();
					detail.registryPath	= regPath+"\\"+moduleName;
					detail.ModuleName	= regKey.GetValue("szModuleName","").ToString();
					detail.LicName	= regKey.GetValue("szLicenseName","").ToString();
					// Each key is parsed as Int32. A stored value outside the int range throws,
					// even though the properties are long.
					detail.LicKey1	= System.Int32.Parse(regKey.GetValue("nLicKey1","0").ToString());
					detail.LicKey2	= System.Int32.Parse(regKey.GetValue("nLicKey2","0").ToString());
					detail.LicKey3	= System.Int32.Parse(regKey.GetValue("nLicKey3","0").ToString());
					detail.LicKey4	= System.Int32.Parse(regKey.GetValue("nLicKey4","0").ToString());
					detail.LicKey5	= System.Int32.Parse(regKey.GetValue("nLicKey5","0").ToString());
					detail.VerifyLink	= regKey.GetValue("verifyLink","").ToString();
					// A missing displayFinalDialog defaults to true.
					detail.displayFinalDialog = bool.Parse(regKey.GetValue("displayFinalDialog","true").ToString());
					detail.UID			= regKey.GetValue("uid","").ToString();
					detail.orderId		= regKey.GetValue("orderId","").ToString();
					detail.oLineId		= regKey.GetValue("oLineId","").ToString();
					detail.oLinePin		= regKey.GetValue("oLinePin","").ToString();
					if(detail.UID.Trim().Length !=0) {
						// The date is parsed from text written by DateTime.ToString, so it depends
						// on the current culture matching the one used when it was written.
						detail.UIEndDate	= DateTime.Parse(regKey.GetValue("uiEndDate",DateTime.Now).ToString());
					}
					int iCurrVersionMajor = (int)CStaticHelpers.VERSION_MAJOR;
					int moduleCode=0;
					// A subkey with an empty module name is listed but not license-checked. A
					// module name missing from moduleCodes throws.
					if(detail.ModuleName.Trim().Length != 0) {
						moduleCode = int.Parse(CStaticHelpers.moduleCodes[detail.ModuleName].ToString());
						detail.CheckLicense(moduleCode,iCurrVersionMajor);
					}
					// SortedList.Add throws ArgumentException if two subkeys carry the same module
					// name.
					list.Add(detail.ModuleName,detail);
				}
			}
			catch(Exception ex) {
				throw ex;
			}
			finally {
				if(rkBase != null) rkBase.Close();
				if(regKey !=null ) regKey.Close();
				rkBase = null;
				regKey =null;
			}
			return list;

		}
		

		/// <summary>
		/// checks license key
		/// </summary>
		/// <returns></returns>
		public long checkLicenseKey(long nMyLicKey, long nMyMagic) {
			long div;
			if(nMyLicKey == 0 || licName=="")
				return -1;
			if( (nMyLicKey % CStaticHelpers.TelvizoMagic) != 0 ) {
				return -1;
			}
				
			nMyLicKey /= CStaticHelpers.TelvizoMagic;
			nMyLicKey -= GetCustID(this.licName);
			
			div = nMyLicKey / nMyMagic;
			if( (nMyLicKey % nMyMagic) != 0 ) {
				return -1;
			}
			div /= 7;
			return( div );
		}

		/// <summary>
		/// Character codes weighted alternately by 1 and 2. For example, "AB" gives 65*1 + 66*2 =
		/// 197. An empty name gives 0.
		/// </summary>
		private static long GetCustID(string myString)
		{
			long CustID = 0;
			int factor = 1, i; 
		
			char[] chrAry = myString.ToCharArray();
				
			for (i=0;i<myString.Length;i++) 
			{
				CustID += (int)chrAry[i]*factor;
				
				if (factor == 1) 
					factor = 2;
				else
					factor = 1;
			}
			return CustID;
		}

		/// <summary>
		/// Gets the trial expiration time from registry
		/// </summary>
		/// <returns>trial time</returns>
		public long	getExpireTimeValue()	{
			long	retVal = 0;
			
			RegistryKey regKey = null;

			try {
				regKey = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey + "\\" + "General",false);

				if(regKey == null)
					retVal = 0;
				else {
					object bytes;	//array of 4 bytes value set in key.
					Array byts;
					
					int moduleCode = int.Parse(CStaticHelpers.moduleCodes[this.moduleName].ToString());
					bytes = regKey.GetValue("bTi_" + moduleCode,"0");
					int totalUsageValue = int.Parse(regKey.GetValue("bTt_" + moduleCode,"0").ToString());
					// bTt is stored as n*code + code, so this recovers n. For example, code 5 and
					// a stored 15 give 2. A missing bTt gives (0-5)/5 = -1.
					numberOfTimeTrialRequested = ((totalUsageValue - moduleCode)/moduleCode);
					
					if(bytes.ToString() == "0")
						retVal = 0;
					else {
						byts = (Array)bytes;
									
						/* 
						 * byte 0 = lowest order byte
						 * byte 3 = highest order byte
						 */
						retVal = (int.Parse(byts.GetValue(3).ToString()) << 24) + 
								(int.Parse(byts.GetValue(2).ToString()) << 16) + 
								(int.Parse(byts.GetValue(1).ToString()) << 8) + 
								int.Parse(byts.GetValue(0).ToString());
					}
				}
			}

			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(regKey != null) regKey.Close();
				regKey = null;
			}
			return retVal;
		}

		/// <summary>
		/// Convert the .net date time to a time_t number 
		/// (i.e. the seconds since 1/1/1970)
		/// </summary>
		/// <param name="DotNetDate"> a dot net date time object</param>
		/// <returns>time_t value </returns>
		public long	ConvertToTime_T(DateTime DotNetDate)
		{
			/* time_t = (DotNetDate.Ticks - 621355968000000000) / 10000000 */

			DateTime	BaseTime = new DateTime(1970, 01, 01, 00, 00,00, 00);

			long		TimeSinceEpoche;
			
			TimeSinceEpoche = DotNetDate.Ticks - BaseTime.Ticks;
			
			TimeSinceEpoche /= 10000000; // Change from ticks to seconds

			return(TimeSinceEpoche);
		}

		private bool CheckTrial(int FeatureID)	{
			long	lCurrentTime = this.ConvertToTime_T(DateTime.Now);
			long	trialExpiryTime;
			
			long	lBTime = getExpireTimeValue();
			// A stored time at or after now gives an expiry of 0, so the trial counts as over.
			// Otherwise the trial runs 31 days from the stored time.
			if(lBTime >= lCurrentTime)
				trialExpiryTime = 0;
			else
				trialExpiryTime = lBTime + (60*60*24*31);
			// Integer division truncates. For example, 10.5 days into the trial, daysLeft is 20.
			this.daysLeft = ((trialExpiryTime - lCurrentTime) /(60*60*24));
			if(trialExpiryTime > lCurrentTime)
				return true;
			else 
				return false;
		}
		
		/// <summary>
		/// Checks the license.
		/// </summary>
		/// <returns>Returns 1 for a valid license, 2 for a valid trial returns 0 for invalid.
		/// returns 3 if an upgrade is required.</returns>
		public int CheckLicense(int featureID, int featureVersion)
		{
			// Sets the licensed, trial and enable flags as side effects. The feature is checked
			// first, then the version, then the date key.
			long nLicVer;
			long nLicFeature;
			long nLicDate;

			// Each failed key decodes to -1. A -1 from key 3 is not 0, so it falls into the
			// time-limited branch.
			nLicVer = this.checkLicenseKey(this.licKey1,CStaticHelpers.ProductMagic);
			nLicFeature = this.checkLicenseKey(this.licKey2,CStaticHelpers.FeatureMagic);
			nLicDate = this.checkLicenseKey(this.licKey3,CStaticHelpers.TimeMagic);

			if(featureID == nLicFeature)
			{
				//check version compliance
				if(nLicVer >= featureVersion)
				{
					//licensed and compliant
					if(nLicDate == 0)
					{
						//valid license without expiration
						this.licensed = true;
						this.enable = true;
						return 1;
					}
					else
					{
						//valid license but time restrictions
						DateTime	date2004;
						date2004 = new DateTime(2004,1,1);
						DateTime	currDate;
						currDate = DateTime.Now;
						TimeSpan	diffDays;
						diffDays = currDate - date2004;
						int _diffDays = diffDays.Days;
				
						// Days since 2004-01-01 minus the key's day value. Offsets up to 30 count
						// as trial. For example, offset 30 gives daysLeft 1 and offset 0 gives 31.
						int		offset = (int)(_diffDays - nLicDate); /* this number of days past 2004 */
				
						if(offset <= 30)
						{
							this.daysLeft = 30 + 1 - offset;
							this.trial = true;
							this.enable = true;
							return 2;
						}
						else
						{
							//license expired
							this.trial = false;
							this.licensed = false;
							this.enable = false;
							return 0;
						}
					}
				}
				else
				{
					//old license, upgrade required
					this.licensed = false;
					this.enable = false;
					return 3;
				}
			}
			else
			{
				//not licensed, check trial
				if(this.CheckTrial(featureID))
				{
					this.trial = true;
					this.enable = true;
					return 2;
				}
				else
				{
					//trial time finished
					this.trial = false;
					this.licensed = false;
					this.enable = false;
					return 0;
				}
			}
		}
		
		/// <summary>
		/// Stores today's midnight in local seconds since 1970, keeping only the low 4 bytes.
		/// BitConverter uses the machine's byte order, which is least significant first on x86.
		/// That matches the layout getExpireTimeValue reads.
		/// </summary>
		public void writeBtiValue(int moduleCode)
		{
			DateTime	currDate;
			currDate = DateTime.Now.Date;
			DateTime	date2004 = new DateTime(1970,1,1,0,0,0,0);
			long		TimeSinceEpoche;
			TimeSinceEpoche = currDate.Ticks - date2004.Ticks;
			TimeSinceEpoche /= 10000000;
			byte[] bArr = BitConverter.GetBytes(TimeSinceEpoche);
			byte[] bArrVal = new byte[4];;
			bArrVal[0] = bArr[0];
			bArrVal[1] = bArr[1];
			bArrVal[2] = bArr[2];
			bArrVal[3] = bArr[3];
			
			RegistryKey regKey = null;
			
			try 
			{
				regKey = Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey + "\\" + "General",true);
				if(regKey==null) 
				{ 
					regKey = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey + "\\" + "General");
				}

				regKey.SetValue("bTi_" + moduleCode, bArrVal);
				// The inverse of the count decoding in getExpireTimeValue. For example, n = 2 and
				// code 5 store 15.
				int usageValue = this.numberOfTimeTrialRequested*moduleCode + moduleCode;
				regKey.SetValue("bTt_"+moduleCode,usageValue);
			}
			catch(Exception ex) 
			{
				throw ex;
			}
			finally 
			{
				if(regKey!=null) regKey.Close();
				regKey =null;
			}

		}

		/// <summary>
		/// displays module name also in the combobox for prd selection.
		/// </summary>
		/// <returns>ModuleName</returns>
		public override string ToString()	{
			// The combobox shows this text, so an empty module name shows as a blank entry.
			return ModuleName;
		}
	}
}
