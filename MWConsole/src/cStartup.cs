using System;
using System.Data;
using System.Data.Odbc;
using System.Collections;
using System.Resources;
using System.Security.Principal;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Threading;
using System.Globalization;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Runs the console's startup sequence and owns the background thread that triggers unattended
	/// deletion once the application has been idle long enough.
	/// </summary>
	public class CStartup
	{
		public static Thread myBackGroundThread = null;

		public CStartup()
		{			
		}

		/// <summary>
		/// Adds a registry entry for each module code that has no licence key yet. Modules that
		/// already have a key are left untouched.
		/// </summary>
		private static void writeStuffInRegistry()
		{
			WriteLastVersionRun();			
			CLicenseDetails myCLicenseDetails = null;

			foreach (string strModuleName in CStaticHelpers.moduleCodes.Keys )
			{
				myCLicenseDetails = new CLicenseDetails();
				// If the key list was never loaded, nothing is inserted. Existing keys are
				// therefore never overwritten.
				if ( CStaticHelpers.keys != null && !CStaticHelpers.keys.ContainsKey( strModuleName ) )
				{
					myCLicenseDetails.RegistryPath = CStaticHelpers.szRegKey+ "\\General\\" + strModuleName;
					myCLicenseDetails.ModuleName = strModuleName;
					myCLicenseDetails.insert();
				}
			}
		}

		/// <summary>
		/// Records the running assembly version in three parts, for example 4.2.1 for version
		/// 4.2.1.0. Failures are reported and do not stop startup.
		/// </summary>
		private static void WriteLastVersionRun()
		{
			try
			{
				RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey( CStaticHelpers.szRegKey, true );
				if (myRegKey == null)
				{
					myRegKey = Registry.LocalMachine.CreateSubKey( CStaticHelpers.szRegKey );										
				}

				System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();


				myRegKey.SetValue( "LastVersionRun", myAssembly.GetName().Version.ToString(3));
		
				myRegKey.Close();
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException( ex );
			}
		}

		/// <summary>
		/// BTI values are written only when isFirstRun reports a first run. Because isFirstRun sets
		/// its marker as it checks, they are written at most once per machine while the check
		/// succeeds.
		/// </summary>
		private static void setBtiValues()
		{
			if ( isFirstRun() )
			{
				CLicenseDetails myCLicenseDetails = new CLicenseDetails();
				foreach (int nBti in CStaticHelpers.moduleCodes.Values )
				{
					myCLicenseDetails.writeBtiValue( nBti );
				}
			}
		}

		
		/// <summary>
		/// A row named isTimeZoneSet in Userprefs is what the startup check looks for. Once this
		/// row is inserted, the wizard is no longer shown.
		/// </summary>
		private static void disableCStartupWizardForFuture()
		{
			CDatabaseQuery dbQuery=null;
			try
			{
				dbQuery = new CDatabaseQuery( CMWGlobals.ConnectionString );
				string strSQLStatement = "insert into Userprefs (name) values ('isTimeZoneSet')";
				dbQuery.executeNonSelectQuery ( strSQLStatement );
			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException( ex );
			}
			finally
			{
				dbQuery = null;
			}
		}

		/// <summary>
		/// Reports true while the "ft" value is absent or 0, and stores "1" as a side effect. Only
		/// the first successful call returns true. If reading fails, the default of true is
		/// returned.
		/// </summary>
		private static bool isFirstRun()
		{
			RegistryKey myRegKey = null;
			Boolean bIsFirstRun = true;
			string strSubKey = "SYSTEM\\CurrentControlSet\\Services\\.NETFramework";
			try
			{

				myRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKey, false);				
				
				if (myRegKey != null)
				{
					
						// If the value is missing, the default "0" applies. A non-numeric value
						// throws and is handled by the catch below.
						int nValue=int.Parse(myRegKey.GetValue("ft","0").ToString());
						if (nValue == 0)
						{
							bIsFirstRun = true;
							myRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKey, true);
							if ( myRegKey == null)
							{
								myRegKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( strSubKey );
							}				
							myRegKey.SetValue( "ft", "1" );
						}
						else
						{
							bIsFirstRun = false;
						}
				}
				else
				{					

					myRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strSubKey,true);
					if (myRegKey == null)
					{
						myRegKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( strSubKey );
					}				
					myRegKey.SetValue( "ft", "1" );

				}

			}
			catch (Exception ex)
			{
				CStaticHelpers.HandleException( ex );
			}
			finally 
			{
				if ( myRegKey != null)
				{
					myRegKey.Close();
					myRegKey=null;
				}
			}
			return bIsFirstRun;			
		}


		/// <summary>
		/// Sets the stored schema version to 3, updating the row if it exists and inserting it if
		/// not, so there is never more than one DBSchemaVersion row.
		/// </summary>
		public static void addSchemaVersionToDatabase()
		{
			OdbcConnection myConn = new OdbcConnection(CMWGlobals.ConnectionString);
			OdbcCommand myCmd = new OdbcCommand();
			myCmd.CommandType= CommandType.Text;
			myCmd.CommandTimeout=0;
			myCmd.Connection=myConn;
			
			string szSql = "select * from Userprefs where name = 'DBSchemaVersion' ";
			myCmd.CommandText = szSql;
			myConn.Open();

			try
			{
				OdbcDataReader myReader = myCmd.ExecuteReader();
				if (myReader.Read() )
				{
					// The reader still holds the connection. Closing and reopening it allows the
					// same command to run the write.
					myConn.Close();
					szSql = "Update Userprefs set PropValue = '3' where name = 'DBSchemaVersion'";
				}
				else
				{
					myConn.Close();
					szSql = "Insert into Userprefs (Name,PropValue) values('DBSchemaVersion','3')";
				}
				myCmd.CommandText = szSql;
				myConn.Open();
				myCmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{		
				// The exception is passed on to the caller; only the finally block's cleanup is
				// added.
				throw(ex);
			}
			finally
			{
				if ( myConn.State == System.Data.ConnectionState.Open)
				{
					myConn.Close();
				}
				
				myCmd.Dispose();
				myCmd = null;
				myConn.Dispose();
				myConn = null;
			}
		}

		/// <summary>
		/// Polls once per second. Deletion starts only after initialization, when an idle deadline
		/// is set (nIdleStart 0 means unset) and has passed. Any exception ends the loop silently.
		/// </summary>
		public static void BackGroundTasks()
		{
			try
			{
				while (true)
				{

					if ( CMWGlobals.Initialized )
					{
						long lNow = CStaticHelpers.Ticks2UnixTimeStamp(System.DateTime.Now.Ticks );

						if (CMWGlobals.nIdleStart > 0 && lNow > CMWGlobals.nIdleStart &&  CMWGlobals.isAutoDeleteRequired)
						{
							// The form lives on the main window's thread (WinForms windows belong
							// to the thread that makes them); Invoke waits there for it.
							CMWGlobals.myMainForm.Invoke(new System.Windows.Forms.MethodInvoker(delegate
							{
							frmToolDeleteForm myfrmToolDeleteForm = new frmToolDeleteForm();
							myfrmToolDeleteForm.bUnAttendend = true;
							myfrmToolDeleteForm.nDaysToDelete = CMWGlobals.nDaysAutoDelete;							
							myfrmToolDeleteForm.szBasisIdleAutoDelete = CMWGlobals.szBasisIdleAutoDelete;
							// ShowDialog blocks this loop until the delete form closes, so only
							// one unattended deletion runs at a time.
							myfrmToolDeleteForm.ShowDialog( CMWGlobals.myMainForm );
							}));
							// The next run waits for the next idle time.
							CMWGlobals.nIdleStart = 0;
						}
					}
					Thread.Sleep(1000);

				}
			}
			catch( ThreadInterruptedException)
			{}
			catch( ThreadAbortException)
			{}
			catch
			{}
		}

		/// <summary>
		/// The first idle event of an idle period sets the deadline: now = 1000 and wait = 600
		/// gives nIdleStart = 1600. Later idle events leave it until it is reset to 0 (the main
		/// form activated or deactivated, or the cleanup run).
		/// </summary>
		public static void ApplicationIdle(object sender, EventArgs e)
		{

			if ( CMWGlobals.Initialized && CMWGlobals.myMainForm != null && CMWGlobals.myMainForm.bActiveForm && CMWGlobals.nIdleStart == 0 )
			{
				CMWGlobals.nIdleStart = CStaticHelpers.Ticks2UnixTimeStamp(System.DateTime.Now.Ticks ) +  CMWGlobals.nWaitTimeForAutoDelete;
			}
		}

		/// <summary>
		/// Stops the polling thread so it does not outlive the message loop.
		/// </summary>
		public static void ApplicationExits(object sender,EventArgs e)
		{

			try
			{
				if (myBackGroundThread != null)
				{
					myBackGroundThread.Abort();
					myBackGroundThread = null;
				}

			}
			catch(Exception)
			{ }

		}

		[STAThread]
		static void Main() 
		{
			try
			{
				CStaticHelpers.CurrentRunMode = RunMode.MODE_WORKSTATION;

				System.Windows.Forms.Application.Idle += new EventHandler(ApplicationIdle);
				System.Windows.Forms.Application.ApplicationExit += new EventHandler(ApplicationExits);
				// The thread starts before settings load, but it does nothing until
				// CMWGlobals.Initialized is set just before the main form opens.
				myBackGroundThread = new Thread(new ThreadStart(BackGroundTasks));
				myBackGroundThread.Priority = ThreadPriority.Lowest;
				myBackGroundThread.Name = "BackgroundWorker";
				myBackGroundThread.IsBackground = true;
				myBackGroundThread.Start();
												

				frmSplash myfrmSplash = new frmSplash();
				myfrmSplash.Show();
				myfrmSplash.SetStatusText( "Initializing DalteTro Console");

				CStaticHelpers.StartupFolder = System.Environment.CurrentDirectory;
				CStaticHelpers.ReportsPath = System.Environment.CurrentDirectory + "\\Reports\\";
				CStaticHelpers.WizardPath = System.Environment.CurrentDirectory + "\\wizards\\";
				CMWGlobals.TemplatesPath = System.Environment.CurrentDirectory + "\\Templates\\";
				
				CMWGlobals.CurrentDirectory = System.Environment.CurrentDirectory;
				CMWGlobals.ParsersPath = System.Environment.CurrentDirectory + "\\Parsers\\";

				CStaticHelpers.fillModuleCodes();

				CLicenseDetails myCLicenseDetails = new CLicenseDetails();

				

				setBtiValues();

				// Keys are read before writing so that only modules without a key get an entry.
				// They are read again afterwards so the list includes the entries just added.
				CStaticHelpers.keys = myCLicenseDetails.getAllLicKeys( CStaticHelpers.szRegKey + "\\General" );
				writeStuffInRegistry();
				CStaticHelpers.keys.Clear();
				CStaticHelpers.keys = myCLicenseDetails.getAllLicKeys( CStaticHelpers.szRegKey + "\\General" );

				myfrmSplash.SetStatusText( "Loading Ressources");
				// The resource manager must exist before settings and login, which may need
				// localized messages.
				CMWGlobals.ResMan = new ResourceManager("Telvizo.DalteTro.Console.RessourceMessages",
					System.Reflection.Assembly.GetExecutingAssembly());
				
				CMWGlobals.LoadSettings( myfrmSplash );

				// load the global settings from the database
				CGlobalSettings.Load();

				CMWGlobals.BuildConnectionString();

				myfrmSplash.SetStatusText( "Finishing loading sequence");

                CMWGlobals.ViewsFolder = CStaticHelpers.StartupFolder + "\\views";

				// Set when the wizard is cancelled. In that case the main form is never opened.
				bool bAborted = false;

				//check whether timezonewizard has been already run and if not, start it
				if (CMWGlobals.isFirstTime("isTimeZoneSet") ) 
				{
					CDebugLogger.WriteDebugLog("CStartup|Main| first time dedected", DebugLevel.DL_INFO);					
					 
					myfrmSplash.Hide();

					frmStartupWizardForm myfrmStartupWizardForm = new frmStartupWizardForm();
					System.Windows.Forms.DialogResult diaRes = myfrmStartupWizardForm.ShowDialog();
					if (diaRes == System.Windows.Forms.DialogResult.OK)
					{
						disableCStartupWizardForFuture();
					}
					else
					{
						bAborted = true;
						System.Windows.Forms.Application.Exit();
						// Nothing was set up, so there is no one to log in.
						myfrmSplash.Close();
						return;
					}

					frmStartupLoginForm myfrmStartupLoginForm = new frmStartupLoginForm();
					// If the login form cannot proceed on its own, the login dialog is forced to
					// show now and on later starts.
					if ( ! myfrmStartupLoginForm.cmdEnter.Enabled )
					{
						CMWGlobals.bDisplay = true;
						CMWGlobals.SaveSettings();
						myfrmStartupLoginForm.ShowDialog();		
					}

					myfrmSplash.Show();
                }
				else
				{
					frmStartupLoginForm myfrmStartupLoginForm = new frmStartupLoginForm();
					if ( CMWGlobals.bDisplay )
					{						
						myfrmSplash.Hide();
						myfrmStartupLoginForm.ShowDialog();
						myfrmSplash.Show();
					}
					else
					{
						Application.DoEvents();
						// A return of -1 means silent login failed, so the dialog is shown and
						// stays enabled for later starts.
						int nRet = myfrmStartupLoginForm.proceed();
						if ( nRet == -1  )
						{
							CMWGlobals.bDisplay = true;
							CMWGlobals.SaveSettings();
							myfrmStartupLoginForm.ShowDialog();		
						}						
					}

					if ( CMWGlobals.bExit )
					{
						myfrmSplash.Close();
						return;
					}

					CMWGlobals.CurrentUser = myfrmStartupLoginForm.CurrentUser;
					
					CMWGlobals.TimeZones = new CTimeZoneCollection( CMWGlobals.ConnectionString );
					CMWGlobals.TimeZones.getAllTimeZone();	
				}

												
				myfrmSplash.SetStatusText( "Opening the MainForm");
				//start the mainform
				if ( ! bAborted )
				{
					// The UI culture must be set before the main form is created so its resources
					// load in the user's language.
					Thread.CurrentThread.CurrentUICulture = new CultureInfo( CMWGlobals.CurrentUser.UserLanguage, true );
					try
					{
						// Settings are saved before continuing. A failure here is treated as
						// missing registry permission and ends the application.
						CMWGlobals.SaveSettings();
					}
					catch (Exception ex)
					{
						CStaticHelpers.HandleException( ex, false );
						MessageBox.Show("You do not have sufficient permissions to write something to the registry. Please contact your administrator and try again later. Application will now close.", 
							"DalteTro Console" ,MessageBoxButtons.OK,MessageBoxIcon.Stop);
						return;
					}
					// From here on, the idle handler and the background thread begin acting.
					CMWGlobals.Initialized = true;

                    frmMainForm myfrmMainForm = new frmMainForm();
                    myfrmMainForm.myFrmSplash = myfrmSplash;
                    System.Windows.Forms.Application.Run(myfrmMainForm);
                }
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException( ex );
			}
			
		}
	}


	public class CKBArticleCollection : SortedList
	{
		public CKBArticleCollection()
		{
		}
	}
}
