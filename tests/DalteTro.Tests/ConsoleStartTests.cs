using System;
using System.Data.Odbc;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>The console's start: first-run setup on an empty database, then the login.</summary>
	public class ConsoleStartTests
	{
		private static void DropAllTables()
		{
			using (OdbcConnection cn = new OdbcConnection(TestDatabase.ConnectionString))
			{
				cn.Open();
				System.Collections.ArrayList tables = new System.Collections.ArrayList();
				using (OdbcDataReader r = new OdbcCommand("SHOW TABLES", cn).ExecuteReader())
					while (r.Read())
						tables.Add(r.GetString(0));
				TestDatabase.Execute(cn, "SET FOREIGN_KEY_CHECKS=0");
				foreach (string t in tables)
					TestDatabase.Execute(cn, "DROP TABLE `" + t + "`");
			}
		}

		[Fact]
		public void FirstRunOnAnEmptyDatabaseCreatesTheSchemaAndTheFirstUser()
		{
			TestDatabase.Use();
			DropAllTables();
			CMWGlobals.CurrentUser = null;
			CMWGlobals.LoadSettings(new frmSplash());
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.BuildConnectionString();
			Assert.True(CMWGlobals.isFirstTime("isTimeZoneSet"));

			frmStartupWizardForm wizard = new frmStartupWizardForm();
			Assert.True(wizard.ConnectDatabase(TestDatabase.Dsn, "", ""));
			Assert.Equal("MYSQL", CMWGlobals.Provider);
			Assert.True(wizard.CreateSchema(null));
			Assert.True(wizard.CreateFirstUser("admin", "Administrator", "secret", 1));

			Assert.Equal("4", TestDatabase.Scalar("SELECT PropValue FROM Userprefs WHERE Name = 'DBSchemaVersion'").ToString());
			Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM Users WHERE UserIDText = 'admin' AND UserType = 1")));
			Assert.True(Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM HelperTZ")) > 0);
			// what Main reads next
			Assert.Equal("admin", CMWGlobals.CurrentUser.UserIDText);
			Assert.Equal("en-US", CMWGlobals.CurrentUser.UserLanguage);
			Assert.NotNull(CMWGlobals.TimeZones);
		}

		[Fact]
		public void TheLoginAcceptsTheUsersPasswordAndRefusesAWrongOne()
		{
			TestDatabase.Reset();
			TestDatabase.Execute("INSERT INTO Users (UserIDText, Password, DisplayName, UserType, HomeTZ, PrefCulture) VALUES ('admin', 'secret', 'Administrator', 1, 1, 'en-US')");
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.BuildConnectionString();
			CMWGlobals.CurrentUser = null;

			frmStartupLoginForm login = new frmStartupLoginForm();
			Assert.False(login.cmdEnter.Enabled);
			login.txtUserID.Text = "admin";
			login.txtPassword.Text = "wrong";
			Assert.Equal(-1, login.proceed());
			Assert.Null(login.CurrentUser);
			Assert.Null(CMWGlobals.CurrentUser);

			login.txtPassword.Text = "secret";
			Assert.True(login.cmdEnter.Enabled);
			Assert.NotEqual(-1, login.proceed());
			Assert.Equal("Administrator", login.CurrentUser.DisplayName);
			Assert.Same(login.CurrentUser, CMWGlobals.CurrentUser);
		}
	}
}
