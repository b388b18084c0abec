using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>Options, users, time zones, languages and licences of the console.</summary>
	public class OptionsUsersLicenceTests
	{
		public OptionsUsersLicenceTests()
		{
			TestDatabase.Reset();
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.User = CMWGlobals.Pass = "";
			CMWGlobals.BuildConnectionString();
			CMWGlobals.GetDatabaseProvider(null);
			CMWGlobals.TimeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CMWGlobals.TimeZones.getAllTimeZone();
			TestDatabase.Execute("INSERT INTO Users (UserIDText, Password, DisplayName, UserType, HomeTZ, PrefCulture) VALUES ('admin', 'secret', 'Administrator', 1, 1, 'de-DE')");
			CMWGlobals.CurrentUser = new CUserCollection(CMWGlobals.ConnectionString).verifyUser("admin", "secret");
			CStaticHelpers.fillModuleCodes();
			foreach (string module in CStaticHelpers.moduleCodes.Keys)
				if (Registry.LocalMachine.OpenSubKey(CStaticHelpers.szRegKey + "\\General\\" + module) == null)
					new CLicenseDetails("", 0, 0, 0, 0, 0, CStaticHelpers.szRegKey + "\\General\\" + module, module).insert();
			CStaticHelpers.keys = new CLicenseDetails().getAllLicKeys(CStaticHelpers.szRegKey + "\\General");
		}

		/// <summary>closes the message boxes the code shows by itself while action runs</summary>
		private static void DismissingMessages(Action action)
		{
			Timer closer = new Timer();
			closer.Tick += delegate { foreach (Form f in Application.OpenForms) { f.Close(); break; } };
			closer.Start();
			try { action(); }
			finally { closer.Stop(); }
		}

		[Fact]
		public void AUserIsAddedChangedVerifiedAtLoginAndDeleted()
		{
			CUserCollection users = new CUserCollection(CMWGlobals.ConnectionString);
			CUser u = new CUser();
			u.UserIDText = "bob";
			u.Password = "first";
			u.DisplayName = "Bob";
			u.UserType = (int)CUser.UserTypes.Administrator;
			u.TimeZone = 3;
			u.UserLanguage = "en-US";
			u.LastLogon = new DateTime(1900, 1, 1);
			Assert.True(users.add(u));
			Assert.Equal((int)CUser.UserTypes.Administrator, users.verifyUser("bob", "first").UserType);

			u.Password = "second";
			u.UserType = (int)CUser.UserTypes.User;
			Assert.True(users.update(u));
			Assert.Null(users.verifyUser("bob", "first"));
			CUser login = users.verifyUser("bob", "second");
			Assert.Equal((int)CUser.UserTypes.User, login.UserType);
			Assert.Equal(3, login.TimeZone);
			TestDatabase.Execute("UPDATE Users SET HomeTZ = 999 WHERE UserIDText = 'bob'"); // a time zone no longer in the table
			Assert.Equal(999, users.verifyUser("bob", "second").TimeZone);

			Assert.True(users.remove("bob"));
			Assert.Null(users.verifyUser("bob", "second"));
		}

		[Fact]
		public void ATimeZoneIsAddedAndReadBack()
		{
			CTimeZoneCollection zones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CTimeZone tz = new CTimeZone();
			tz.Name = "Test Standard Time";
			tz.ShortNameStandardTime = "TST";
			tz.UTCOffset = -210;
			tz.DSOffset = -150;
			tz.DSStartTime = new DateTime(2024, 3, 10, 2, 0, 0);
			tz.DSEndTime = new DateTime(2024, 11, 3, 2, 0, 0);
			bool added = false;
			DismissingMessages(delegate { added = zones.addTimeZone(tz); });
			Assert.True(added);
			Assert.True(tz.TimeZoneID > 100000);

			zones.getAllTimeZone();
			CTimeZone read = (CTimeZone)zones[tz.TimeZoneID];
			Assert.Equal("Test Standard Time", read.Name);
			Assert.Equal(-210, read.UTCOffset);
			Assert.Equal(new DateTime(2024, 11, 3, 2, 0, 0), read.DSEndTime);
		}

		[Fact]
		public void TheLanguageIsSavedToTheUser()
		{
			frmOptionsLanguageForm form = new frmOptionsLanguageForm();
			form.cboLang.SelectedIndex = 0; // English, always offered
			Assert.True(form.saveLanguage());
			Assert.Equal("en-US", TestDatabase.Scalar("SELECT PrefCulture FROM Users WHERE UserIDText = 'admin'"));
			Assert.Equal("en-US", new CUserCollection(CMWGlobals.ConnectionString).verifyUser("admin", "secret").UserLanguage);
		}

		[Theory]
		[InlineData("no licence here", "not a license in the right format")]
		[InlineData("<telvizolicensekeys><key SKU=\"OtherVendor_tool\" KEY=\"7919-15838-0-0-0\" NAME=\"Someone\"/></telvizolicensekeys>", "not a license of this product")]
		[InlineData("<telvizolicensekeys><key SKU=\"MWConsole_views\" KEY=\"12-34-56-78-90\" NAME=\"Someone\"/></telvizolicensekeys>", "not")]
		public void AMalformedOrForeignKeyIsRefusedAndTheModuleLeftAsItWas(string pasted, string refusal)
		{
			CLicenseDetails before = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];
			Clipboard.SetDataObject(pasted, true);
			string result = new frmLicense().enterLicense();
			Assert.Contains(refusal, result);
			CLicenseDetails after = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];
			Assert.Equal(0, after.LicKey1 + after.LicKey2 + after.LicKey3);
			Assert.Equal(before.Enable, after.Enable);
			Assert.Equal("0", Registry.LocalMachine.OpenSubKey(before.RegistryPath).GetValue("nLicKey2").ToString());
		}

		[Fact]
		public void TheTrialStateIsComputedFromTheStoredStartDate()
		{
			CLicenseDetails kb = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_kb];
			RegistryKey general = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey + "\\General");
			object saved = general.GetValue("bTi_13");
			try
			{
				foreach (int daysAgo in new int[] { 10, 40, -1 })
				{
					long start = kb.ConvertToTime_T(DateTime.Today.AddDays(-daysAgo));
					general.SetValue("bTi_13", new byte[] { (byte)start, (byte)(start >> 8), (byte)(start >> 16), (byte)(start >> 24) });
					string state = frmLicense.describe(kb);
					if (daysAgo == 10)
						Assert.Equal("Trial: 20 day(s) left", state); // 31 days from the start, whole days
					else
						Assert.False(kb.Enable, daysAgo + " days ago"); // over, or a start in the future
				}
			}
			finally
			{
				if (saved != null) general.SetValue("bTi_13", saved);
				general.Close();
			}
		}

		[Fact]
		public void TheReminderListsOnlyUpgradeInsuranceEndingWithinItsDays()
		{
			CLicenseDetails views = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_views];
			CLicenseDetails kb = (CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_kb];
			views.UID = "UI-1";
			views.UIEndDate = DateTime.Today.AddDays(10);
			kb.UID = "UI-2";
			kb.UIEndDate = DateTime.Today.AddDays(CLicenseUIReminder.ReminderDays + 1);
			CLicenseUIReminder reminder = new CLicenseUIReminder();
			System.Collections.SortedList due = reminder.getExpiryDaysAndRenwalLinks();
			Assert.True(reminder.After_Expiry_Check);
			Assert.Equal(1, due.Count);
			Assert.Equal(10, ((CLicenseDetails)due[CStaticHelpers.module_views]).DaysToExpiryOfUI);
		}

		[Fact]
		public void TheEventIdLicenceIsSavedWhereTheSettingsAreRead()
		{
			new frmEventIdLicenseForm().saveLicense("Jane Doe", "ABC-123");
			CMWGlobals.LoadSettings(new frmSplash());
			Assert.Equal("Jane Doe", CMWGlobals.EventIDLicenseName);
			Assert.Equal("ABC-123", CMWGlobals.EventIDLicenseKey);
		}

		[Fact]
		public void TheDatabaseConnectionIsTestedAndSaved()
		{
			frmDbOptions form = new frmDbOptions();
			form.txtDSN.Text = "NO_SUCH_DSN";
			Assert.False(form.testConnection());
			Assert.Equal("dsn=" + TestDatabase.Dsn + ";uid=;pwd=", CMWGlobals.ConnectionString); // the running connection stays
			form.txtDSN.Text = TestDatabase.Dsn;
			Assert.True(form.testConnection());
			form.saveSettings();
			CGlobalSettings.DatabaseDSN = "";
			CGlobalSettings.Load();
			Assert.Equal(TestDatabase.Dsn, CGlobalSettings.DatabaseDSN);
		}
	}
}
