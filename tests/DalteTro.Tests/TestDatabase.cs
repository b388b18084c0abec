using System;
using System.Data.Odbc;
using System.IO;
using Telvizo.DalteTro.Console;

namespace DalteTro.Tests
{
	/// <summary>
	/// The tests' database (DSN MWTEST of scripts/db-start.sh), made anew from the install
	/// folder's MYSQL/*.txt schema and data/*.sql seed rows, and the process set up as the
	/// programs set it up (current directory = install folder, settings pointing at the DSN).
	/// </summary>
	public static class TestDatabase
	{
		public static readonly string Dsn = Environment.GetEnvironmentVariable("DALTETRO_TEST_DSN") ?? "MWTEST";
		public static readonly string InstallDir = Path.GetFullPath(Path.Combine(
			Path.GetDirectoryName(new Uri(typeof(TestDatabase).Assembly.CodeBase).LocalPath), "..", "..", "..", "out"));

		public static string ConnectionString
		{
			get { return "dsn=" + Dsn + ";uid=;pwd="; }
		}

		public static void Use()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "daltetro-test-registry-" + System.Diagnostics.Process.GetCurrentProcess().Id));
			Environment.CurrentDirectory = InstallDir;
			CStaticHelpers.StartupFolder = InstallDir;
			CStaticHelpers.CurrentRunMode = RunMode.RunInJobManager; // no message boxes
			CGlobalSettings.DatabaseDSN = Dsn;
			CGlobalSettings.DatabaseUser = "";
			CGlobalSettings.DatabasePass = "";
		}

		/// <summary>drops every table and creates the schema and seed rows again</summary>
		public static void Reset()
		{
			Use();
			using (OdbcConnection cn = new OdbcConnection(ConnectionString))
			{
				cn.Open();
				Execute(cn, "SET FOREIGN_KEY_CHECKS=0");
				OdbcCommand list = new OdbcCommand("SHOW TABLES", cn);
				System.Collections.ArrayList tables = new System.Collections.ArrayList();
				using (OdbcDataReader r = list.ExecuteReader())
					while (r.Read())
						tables.Add(r.GetString(0));
				foreach (string t in tables)
					Execute(cn, "DROP TABLE `" + t + "`");
				foreach (string f in Directory.GetFiles(Path.Combine(InstallDir, "MYSQL"), "*.txt"))
					Execute(cn, File.ReadAllText(f));
				foreach (string f in Directory.GetFiles(Path.Combine(InstallDir, "data"), "*.sql"))
					foreach (string line in File.ReadAllLines(f))
						if (line.Trim().Length > 0)
							Execute(cn, line);
			}
		}

		public static int Execute(OdbcConnection cn, string sql)
		{
			return new OdbcCommand(sql, cn).ExecuteNonQuery();
		}

		public static int Execute(string sql)
		{
			using (OdbcConnection cn = new OdbcConnection(ConnectionString))
			{
				cn.Open();
				return Execute(cn, sql);
			}
		}

		public static object Scalar(string sql)
		{
			using (OdbcConnection cn = new OdbcConnection(ConnectionString))
			{
				cn.Open();
				return new OdbcCommand(sql, cn).ExecuteScalar();
			}
		}
	}
}
