using System;
using Microsoft.Win32;
using Telvizo.DalteTro.Console;
using Telvizo.DalteTro.JobManager;
using Xunit;

namespace DalteTro.Tests
{
	public class JobManagerTests
	{
		/// <summary>the service as mono-service starts and stops it</summary>
		class JobManager : MWCJobManager
		{
			public void Start() { OnStart(new string[0]); }
			public void Stop() { OnStop(); }
		}

		static long Count(string namePrefix)
		{
			return Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM JMSettings WHERE Name LIKE '" + namePrefix + "%'"));
		}

		[Fact]
		public void StartDropsTheSettingsOfADeletedSavedReport()
		{
			TestDatabase.Reset();
			Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey).SetValue("AppStartUpPath", TestDatabase.InstallDir);
			TestDatabase.Execute("INSERT INTO SavedReports (ID, RTID, XML) VALUES (1, 1, '<Report/>')");
			TestDatabase.Execute("INSERT INTO JMSettings (Name, PropValue) VALUES ('Default_Kept A-id', '1'), ('Default_Kept A-format', 'file'), " +
				"('Default_Gone B-id', '2'), ('Default_Gone B-format', 'file')");

			JobManager jm = new JobManager();
			TestDatabase.Use(); // the constructor loaded the DSN from the registry
			jm.Start();
			jm.Stop();

			Assert.Equal(0L, Count("Default_Gone B"));
			Assert.Equal(2L, Count("Default_Kept A"));
		}
	}
}
