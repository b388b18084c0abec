using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Telvizo.DalteTro.Console;
using Telvizo.DalteTro.Console.Parser;

namespace DalteTro.Tests
{
	/// <summary>
	/// The wizards (019, 020) loaded from wizards/ as frmMainForm.ShowWizard loads them, their steps
	/// filled in and moved on with BaseWizard.MoveNext as the Next button does.
	/// </summary>
	public class WizardTests
	{
		public WizardTests()
		{
			TestDatabase.Reset();
			CStaticHelpers.WizardPath = Path.Combine(TestDatabase.InstallDir, "wizards") + Path.DirectorySeparatorChar;
		}

		private static BaseWizard.BaseWizard Open(string name, string mode)
		{
			Assembly assembly = Assembly.LoadFrom(CStaticHelpers.WizardPath + name + ".dll");
			object wizard = assembly.CreateInstance("Telvizo.DalteTro.Console.Wizard." + name);
			wizard.GetType().GetProperty("EditMode").SetValue(wizard, mode, null);
			BaseWizard.BaseWizard form = (BaseWizard.BaseWizard)wizard;
			form.Show(); // loads the steps and shows the first one
			return form;
		}

		private static Control Find(Control parent, string name)
		{
			foreach (Control c in parent.Controls)
			{
				if (c.Name == name && c.Visible)
					return c;
				Control found = Find(c, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void Pick(Control wizard, string combo, string text)
		{
			ComboBox cb = (ComboBox)Find(wizard, combo);
			cb.SelectedIndex = cb.FindStringExact(text);
		}

		private static void Next(BaseWizard.BaseWizard wizard, int times)
		{
			for (int i = 0; i < times; i++)
				wizard.MoveNext();
		}

		[Fact]
		public void DataSourceIsSavedWithItsFormats()
		{
			BaseWizard.BaseWizard wizard = Open("wizardDataSource", "new");
			Next(wizard, 1);
			Find(wizard, "textDataSourceName").Text = "PIX firewall";
			Pick(wizard, "cbDataSourceType", "MySQL");
			Next(wizard, 1);
			Find(wizard, "textDataSourceDSN").Text = TestDatabase.Dsn;
			Next(wizard, 1);
			CheckedListBox formats = (CheckedListBox)Find(wizard, "clbAllFormats");
			formats.SetItemChecked(formats.FindStringExact("MonitorWare SystemEvents"), true);
			Next(wizard, 3); // confirm, save, finished
			Assert.Equal(DialogResult.OK, wizard.DialogResult);

			CDataSource ds = new CDataSource();
			Assert.True(ds.LoadDataSourceByName("PIX firewall"));
			Assert.Equal((int)DataSourceTypes.MySQL, ds.Type);
			Assert.Equal("SystemEvents", ds.DataContainer);
			Assert.Equal("SystemEventsProperties", ds.DetailPropertyTable);
			Assert.Equal("MonitorWare SystemEvents", TestDatabase.Scalar("SELECT format_formatname FROM datasources_has_format WHERE datasources_id=" + ds.ID));
		}

		[Fact]
		public void EmptyDataSourceNameIsRefused()
		{
			BaseWizard.BaseWizard wizard = Open("wizardDataSource", "new");
			Next(wizard, 1);
			string shown = null;
			Timer closer = new Timer();
			closer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f != wizard) { shown = f.Text; f.Close(); closer.Stop(); break; }
			};
			closer.Start();
			Next(wizard, 1);
			Assert.Equal("Invalid input", shown);
			Control details = Find(wizard, "dsContainerBaseStep"); // still on the name step
			Assert.Equal("Data source name is too short.", ((CDataSource)details.GetType().GetField("ds").GetValue(details)).GetLastErrorMsg());
			wizard.Close();
			Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM DataSources")));
		}

		[Fact]
		public void FormatRulesAreSavedAndUsedByTheParser()
		{
			TestDatabase.Execute("INSERT INTO semobjlib (name) VALUES ('Connections')");
			BaseWizard.BaseWizard wizard = Open("wizardParserFormat", "new");
			Next(wizard, 1);
			Find(wizard, "txtFormatName").Text = "PIX connections";
			Next(wizard, 1);
			Find(wizard, "txtKeyName").Text = "PIX-302013";
			Next(wizard, 1);
			Pick(wizard, "cbProperty", "syslogtag");
			Pick(wizard, "cbSyntax", "Character_Match");
			Find(wizard, "txtValue").Text = "%PIX-6-302013:";
			((Button)Find(wizard, "cmdInsert")).PerformClick();
			// a custom time format keeps its value when its row is selected after another type's row
			Pick(wizard, "cbSyntax", "Timestamp_Custom_Format");
			Find(wizard, "txtValue").Text = "dd.MM.yyyy";
			((Button)Find(wizard, "cmdInsert")).PerformClick();
			ListView keyRules = (ListView)Find(wizard, "lvRules");
			keyRules.SelectedItems.Clear();
			keyRules.Items[0].Selected = true;
			keyRules.SelectedItems.Clear();
			keyRules.Items[1].Selected = true;
			Assert.Equal("dd.MM.yyyy", keyRules.Items[1].SubItems[2].Text);
			((Button)Find(wizard, "cmdDelete")).PerformClick();
			Next(wizard, 1);
			Pick(wizard, "cbProperty", "message");
			Pick(wizard, "cbSyntax", "Word");
			Find(wizard, "cbPropertyOut").Text = "action";
			((Button)Find(wizard, "cmdInsert")).PerformClick();
			((ListView)Find(wizard, "lvRules")).SelectedItems.Clear();
			Pick(wizard, "cbSyntax", "Rest_of_Message");
			Find(wizard, "cbPropertyOut").Text = "detail";
			((Button)Find(wizard, "cmdInsert")).PerformClick();
			Next(wizard, 1);
			ListBox available = (ListBox)Find(wizard, "lbAvailableSemObjs");
			available.ClearSelected();
			available.SelectedIndex = available.FindStringExact("Connections");
			((Button)Find(wizard, "cmdAdd")).PerformClick();
			Next(wizard, 3); // confirm, save, finished
			Assert.Equal(DialogResult.OK, wizard.DialogResult);
			Assert.Equal((int)OperationTypes.Rest_of_Message, Convert.ToInt32(TestDatabase.Scalar("SELECT operationtype FROM templates WHERE keylist_name='PIX-302013' AND pos=2")));

			// the seeded local source reads through the new format for a report on "Connections"
			TestDatabase.Execute("UPDATE DataSources SET DSN = '" + TestDatabase.Dsn + "'");
			TestDatabase.Execute("INSERT INTO datasources_has_format (datasources_id, format_formatname) VALUES (1, 'PIX connections')");
			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) VALUES (1, '')");
			int report = Convert.ToInt32(TestDatabase.Scalar("SELECT MAX(ID) FROM SavedReports"));
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (" + report + ", 1)");
			TestDatabase.Execute("INSERT INTO reportproperties_has_semobjlib (reportproperties_id, semobjlib_name) VALUES (" + report + ", 'Connections')");
			TestDatabase.Execute("INSERT INTO SystemEvents (FromHost, DeviceReportedTime, SysLogTag, Message) VALUES ('fw1', NOW(), '%PIX-6-302013:', 'Built outbound TCP connection 17')");

			CReportProperties properties = new CReportProperties(report);
			Hashtable record = new CUpperIO(ref properties).GetRecord();
			Assert.Equal("Built", record["action"]);
			Assert.Equal(" outbound TCP connection 17", record["detail"]);
		}

		[Fact]
		public void TextFileSourceIsReadThroughItsFormat()
		{
			string dir = Path.Combine(Path.GetTempPath(), "wiztest-" + TestDatabase.Dsn);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "pix-" + DateTime.Now.ToString("yyyyMMdd") + ".log"), "Built conn 1\nTeardown conn 1\nBuilt conn 2\n");
			TestDatabase.Execute("INSERT INTO format (formatname) VALUES ('PIX')");
			TestDatabase.Execute("INSERT INTO keylist (name, format_formatname) VALUES ('PIX-302013', 'PIX')");
			TestDatabase.Execute("INSERT INTO keyoperations (keylist_name, property, operationtype, stringval, pos) VALUES ('PIX-302013', 'message', " + (int)OperationTypes.Character_Match + ", 'Built', 1)");
			TestDatabase.Execute("INSERT INTO templates (keylist_name, property, operationtype, stringval, pos, propertyout, intval, optional) VALUES ('PIX-302013', 'message', " + (int)OperationTypes.Rest_of_Message + ", '', 1, 'detail', 0, 0)");
			TestDatabase.Execute("INSERT INTO semobjlib (name) VALUES ('Connections')");
			TestDatabase.Execute("INSERT INTO semobjlib_has_keylist (semobjlib_name, keylist_name) VALUES ('Connections', 'PIX-302013')");

			BaseWizard.BaseWizard wizard = Open("wizardDataSource", "new");
			Next(wizard, 1);
			Find(wizard, "textDataSourceName").Text = "PIX text log";
			Pick(wizard, "cbDataSourceType", "Textfile");
			Next(wizard, 1);
			string container = dir.Replace('/', '\\') + "\\pix-%Y%m%d.log"; // Windows form, mapped by MONO_IOMAP
			Find(wizard, "textDataSourceContainer").Text = container;
			Next(wizard, 1);
			CheckedListBox formats = (CheckedListBox)Find(wizard, "clbAllFormats");
			formats.SetItemChecked(formats.FindStringExact("PIX"), true);
			Next(wizard, 3); // confirm, save, finished
			CDataSource ds = new CDataSource();
			Assert.True(ds.LoadDataSourceByName("PIX text log"));
			Assert.Equal(container, ds.DataContainer);

			TestDatabase.Execute("INSERT INTO SavedReports (RTID, XML) VALUES (1, '')");
			int report = Convert.ToInt32(TestDatabase.Scalar("SELECT MAX(ID) FROM SavedReports"));
			TestDatabase.Execute("INSERT INTO reportproperties_has_datasources (reportproperties_id, datasources_id) VALUES (" + report + ", " + ds.ID + ")");
			TestDatabase.Execute("INSERT INTO reportproperties_has_semobjlib (reportproperties_id, semobjlib_name) VALUES (" + report + ", 'Connections')");
			CReportProperties properties = new CReportProperties(report);
			CUpperIO io = new CUpperIO(ref properties);
			Assert.Equal("Built conn 1", io.GetRecord()["detail"]); // the key only picks the template; its rules start at 0
			Assert.Equal("Built conn 2", io.GetRecord()["detail"]);
			Assert.Null(io.GetRecord());
		}

		[Fact]
		public void DeleteModeRemovesTheSourceAndItsFormats()
		{
			BaseWizard.BaseWizard wizard = Open("wizardDataSource", "delete");
			Next(wizard, 1);
			Pick(wizard, "cbSelectDataSource", "Local event database");
			Next(wizard, 3); // confirm, delete, finished
			Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM DataSources")));
			Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("SELECT COUNT(*) FROM datasources_has_format")));
		}
	}
}
