using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Telvizo.DalteTro.Console;
using Telvizo.DalteTro.JobManager;
using Xunit;

namespace DalteTro.Tests
{
	public class JobManagerTests : IDisposable
	{
		/// <summary>the service as mono-service starts and stops it</summary>
		class JobManager : MWCJobManager
		{
			public void Start() { OnStart(new string[0]); }
			public void Stop() { OnStop(); }
			public void Tick() { OnTimer(null, null); }
			public bool Checking { get { return timer1.Enabled; } }
		}

		static readonly string Day = DateTime.Now.DayOfWeek.ToString().ToLower();
		readonly string outDir = Path.Combine(Path.GetTempPath(), "jm-test-" + Guid.NewGuid().ToString("N"));

		public JobManagerTests()
		{
			TestDatabase.Reset();
			Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey).SetValue("AppStartUpPath", TestDatabase.InstallDir);
			Directory.CreateDirectory(outDir);
		}

		public void Dispose()
		{
			Directory.Delete(outDir, true);
		}

		/// <summary>a saved VPNLockedAccounts report (id 1) over one lock-out, scheduled for now today as frmJMSettingsForm writes it</summary>
		CJMSettings Schedule(string dll, string format)
		{
			TestDatabase.Execute("UPDATE DataSources SET DSN = '" + TestDatabase.Dsn + "'");
			TestDatabase.Execute("INSERT INTO SavedReports (ID, RTID, XML) VALUES (1, 1, '')");
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (1, 1)");
			TestDatabase.Execute("INSERT INTO reportproperties_has_semobjlib (reportproperties_id, semobjlib_name) VALUES (1, 'VPN-User-Activity')");
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, Message) VALUES ('vpn1', NOW(), " +
				"'SEV=3 AUTH/36 RPT=1 192.0.2.20 Authentication rejected: Reason = Account locked handle = 7, server = Internal, user = carol, domain = <not specified>')");
			CJMSettings s = new CJMSettings();
			string b = "Default_VPN Nightly-";
			object[] keys = { "id", "1", "lastGenerated", "19900101000000", "dllFileName", dll + ".dll", "reportType", "Dll",
				"utcOffset", "0", "ExportAs", "Text (*.txt)", Day, true, Day + "Time", DateTime.Today.ToString("yyyyMMddHHmmss"),
				Day + "ReRun", false, "format", format, "fileName", "nightly", "fileLocation", outDir };
			for (int i = 0; i < keys.Length; i += 2)
				s.Add(b + keys[i], keys[i + 1]);
			return s;
		}

		static JobManager Started()
		{
			JobManager jm = new JobManager();
			TestDatabase.Use(); // the constructor loaded the DSN from the registry
			jm.Start();
			return jm;
		}

		static void RunTick()
		{
			JobManager jm = Started();
			jm.Tick();
			jm.Stop();
		}

		[Fact]
		public void ATickRunsADueReportIntoTheFolderOnceADay()
		{
			Schedule("VPNLockedAccounts", "file").write();
			JobManager jm = Started();

			jm.Tick();
			string[] files = Directory.GetFiles(outDir, "nightly-Default-*.txt");
			Assert.Single(files);
			Assert.Contains("192.0.2.20\tcarol", File.ReadAllText(files[0]));
			Assert.StartsWith(DateTime.Now.ToString("yyyyMMdd"), (string)TestDatabase.Scalar("SELECT PropValue FROM JMSettings WHERE Name = 'Default_VPN Nightly-lastGenerated'"));

			File.Delete(files[0]);
			jm.Tick(); // already run today
			jm.Stop();
			Assert.Empty(Directory.GetFiles(outDir));
		}

		[Fact]
		public void ATickMailsADueReportThroughTheNamedServer()
		{
			CJMSettings s = Schedule("VPNLockedAccounts", "email");
			object[] keys = { "serverName", "127.0.0.1", "to", "admin@example.org", "from", "jm@example.org", "cc", "", "bcc", "",
				"subject", "Nightly VPN", "message", "see attachment", "embedded", "yes" };
			for (int i = 0; i < keys.Length; i += 2)
				s.Add("Default_VPN Nightly-" + keys[i], keys[i + 1]);
			s.write();
			string maildir = Path.Combine(outDir, "mail");
			Process sink = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + maildir) { UseShellExecute = false });
			try
			{
				System.Threading.Thread.Sleep(1500);
				RunTick();
			}
			finally
			{
				sink.Kill();
			}

			string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(maildir, "new"))[0]);
			Assert.Contains("Subject: Nightly VPN", mail);
			Assert.Contains("carol", mail);
			Assert.Empty(Directory.GetFiles(TestDatabase.InstallDir, "*VPNLockedAccounts*.txt")); // the sent report is deleted
		}

		[Fact]
		public void AReportThatFailsToLoadLeavesTheTimerRunning()
		{
			Schedule("Uninstalled", "file").write();
			JobManager jm = Started();
			jm.Tick();
			bool checking = jm.Checking;
			jm.Stop();
			Assert.True(checking);
		}

		[Fact]
		public void APixReportAfterItsTrialIsSkipped()
		{
			Schedule("BlockedPortsActivity", "file").write();
			CStaticHelpers.fillModuleCodes();
			CLicenseDetails pix = new CLicenseDetails();
			pix.RegistryPath = CStaticHelpers.szRegKey + "\\General\\" + CStaticHelpers.module_pixReports;
			pix.ModuleName = CStaticHelpers.module_pixReports;
			pix.insert();
			RegistryKey general = Registry.LocalMachine.CreateSubKey(CStaticHelpers.szRegKey + "\\General");
			object trialStart = general.GetValue("bTi_15");
			general.SetValue("bTi_15", BitConverter.GetBytes((int)(DateTime.Now.AddDays(-40) - new DateTime(1970, 1, 1)).TotalSeconds));
			try
			{
				RunTick();
			}
			finally
			{
				if (trialStart == null) general.DeleteValue("bTi_15"); else general.SetValue("bTi_15", trialStart);
			}

			Assert.Empty(Directory.GetFiles(outDir));
			Assert.Equal("19900101000000", TestDatabase.Scalar("SELECT PropValue FROM JMSettings WHERE Name = 'Default_VPN Nightly-lastGenerated'"));
		}

		static long Count(string namePrefix)
		{
			return Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM JMSettings WHERE Name LIKE '" + namePrefix + "%'"));
		}

		[Fact]
		public void StartDropsTheSettingsOfADeletedSavedReport()
		{
			TestDatabase.Execute("INSERT INTO SavedReports (ID, RTID, XML) VALUES (1, 1, '<Report/>')");
			TestDatabase.Execute("INSERT INTO JMSettings (Name, PropValue) VALUES ('Default_Kept A-id', '1'), ('Default_Kept A-format', 'file'), " +
				"('Default_Gone B-id', '2'), ('Default_Gone B-format', 'file')");

			Started().Stop();

			Assert.Equal(0L, Count("Default_Gone B"));
			Assert.Equal(2L, Count("Default_Kept A"));
		}
	}
}
