using System;
using System.Windows.Forms;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>Devices, knowledge base and web-search URLs, through the classes the forms call.</summary>
	public class DeviceKbTests
	{
		public DeviceKbTests()
		{
			TestDatabase.Reset();
			CMWGlobals.DSN = TestDatabase.Dsn;
			CMWGlobals.BuildConnectionString();
			CMWGlobals.TimeZones = new CTimeZoneCollection(CMWGlobals.ConnectionString);
			CMWGlobals.TimeZones.getAllTimeZone();
			CMWGlobals.CurrentUser = new CUser();
			CMWGlobals.CurrentUser.TimeZone = (int)CMWGlobals.TimeZones.GetKey(0);
			CMWGlobals.CurrentUser.DisplayName = "Tester";
		}

		/// <summary>Runs a call that shows message boxes (CKBManager, CKBCategoryTable) and closes each box.</summary>
		private static void ClosingBoxes(Action call)
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
					f.Close();
			};
			t.Start();
			try { call(); }
			finally { t.Stop(); t.Dispose(); }
		}

		private static Device NewDevice(string name)
		{
			Device d = new Device();
			d.DeviceAssignedName = name;
			d.DeviceIPMain = "10.0.0.1";
			d.DeviceType = 0; d.DeviceStatus = 0; d.RecordStatus = 0; d.DeviceTimeZone = 1;
			return d;
		}

		[Fact]
		public void DevicesAreAddedUpdatedAndRemovedAndTheListIsTold()
		{
			CDeviceCollection dvc = new CDeviceCollection(CMWGlobals.ConnectionString);
			int changes = 0;
			dvc.DeviceListChanged += delegate { changes++; };
			dvc.add(NewDevice("fw1"));
			Device d2 = NewDevice("fw2");
			dvc.add(d2);
			d2.Location = "rack 2";
			dvc.update(d2);
			dvc.remove(((Device)dvc.GetByIndex(0)).DeviceID);
			Assert.Equal(4, changes);

			CDeviceCollection fresh = new CDeviceCollection(CMWGlobals.ConnectionString);
			Assert.Equal(1, fresh.getAllDevices());
			Assert.Equal("rack 2", ((Device)fresh[d2.DeviceID]).Location);
		}

		[Fact]
		public void UpdatingADeviceNoLongerStoredFails()
		{
			CDeviceCollection dvc = new CDeviceCollection(CMWGlobals.ConnectionString);
			Device d = NewDevice("gone");
			dvc.add(d);
			TestDatabase.Execute("DELETE FROM Devices");
			Exception e = Assert.ThrowsAny<Exception>(() => dvc.update(d));
			Assert.Equal("msg_devColl", e.Message);
		}

		[Fact]
		public void AnArticleCreatedForADeviceIsFoundWithItsLinkAndBlocksItsCategory()
		{
			CKBArticle a = new CKBArticle();
			a.Title = "Reboot loops";
			a.Description = "Check the power supply.";
			a.Category = 2;
			a.DeviceIds.Add(7);
			CMiscUrl url = new CMiscUrl();
			url.UrlLink = "http://example.org/psu";
			url.Description = "PSU";
			url.IsNew = true;
			a.Urls.Add(url);
			CKBManager kbm = new CKBManager();
			ClosingBoxes(() => kbm.create(a, true));

			CKBArticleCollection found = kbm.search(7, true);
			CKBArticle stored = (CKBArticle)found[a.Id];
			Assert.Equal("Reboot loops", stored.Title);
			Assert.Equal(-1, stored.IUTID);
			Assert.Equal("http://example.org/psu", ((CMiscUrl)stored.Urls[0]).UrlLink);

			CKBCategoryTable categories = new CKBCategoryTable();
			categories.fill();
			bool deleted = true;
			ClosingBoxes(() => deleted = categories.delete(2));
			Assert.False(deleted);
			Assert.True(categories.delete(3));
		}

		[Fact]
		public void UpdatingAnArticleReplacesTheLinksMarkedDeleted()
		{
			CKBArticle a = new CKBArticle();
			a.Title = "Old";
			CMiscUrl old = new CMiscUrl();
			old.UrlLink = "http://old"; old.Description = ""; old.IsNew = true;
			a.Urls.Add(old);
			CKBManager kbm = new CKBManager();
			ClosingBoxes(() => kbm.create(a, false));

			old.IsNew = false;
			old.IsDeleted = true;
			CMiscUrl added = new CMiscUrl();
			added.UrlLink = "http://new"; added.Description = "new"; added.IsNew = true;
			a.Urls.Add(added);
			a.Title = "New";
			ClosingBoxes(() => kbm.update(a));

			CKBArticle stored = (CKBArticle)kbm.getAllArticles()[a.Id];
			Assert.Equal("New", stored.Title);
			Assert.Single(stored.Urls);
			Assert.Equal("http://new", ((CMiscUrl)stored.Urls[0]).UrlLink);
		}

		[Fact]
		public void WebSearchUrlsAreAddedEditedAndDeletedInTheTable()
		{
			CWebSearchUrlCollection urls = new CWebSearchUrlCollection();
			urls.ConnectionString = CMWGlobals.ConnectionString;
			urls.refresh();
			Assert.Equal(2, urls.Count);
			CWebSearchUrl u = new CWebSearchUrl();
			u.Title = "Whois"; u.Url = "https://whois.example/%FromHost%"; u.Description = "";
			urls.add(u);
			u.Title = "Whois lookup";
			urls.update(u);
			urls.delete(((CWebSearchUrl)urls.GetByIndex(0)).ID);

			CWebSearchUrlCollection fresh = new CWebSearchUrlCollection();
			fresh.ConnectionString = CMWGlobals.ConnectionString;
			fresh.refresh();
			Assert.Equal(2, fresh.Count);
			Assert.Equal("Whois lookup", ((CWebSearchUrl)fresh[u.ID]).Title);
		}
	}
}
