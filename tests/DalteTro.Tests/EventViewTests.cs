using System;
using System.IO;
using System.Xml;
using Telvizo.DalteTro.Console;
using Xunit;

namespace DalteTro.Tests
{
	/// <summary>event views: view files, common settings, the where/select clauses of a view</summary>
	public class EventViewTests
	{
		public EventViewTests()
		{
			TestDatabase.Reset();
		}

		private static CViewCommonSettings settings(string filter)
		{
			CViewCommonSettings cs = new CViewCommonSettings();
			cs.PageSize = 2;
			cs.Filter = filter;
			cs.ViewColumnMapping.Add("FromHost", new CViewColumnMapping("FromHost", "From Host"));
			cs.ViewColumnMapping.Add("Message", new CViewColumnMapping("Message", "Message"));
			return cs;
		}

		[Fact]
		public void ViewFileIsWrittenAndReadBack()
		{
			CViewDetails view = new CViewDetails();
			view.Title = "Hosts";
			view.FileName = "Hosts";
			view.CommonSettings = settings("Priority <= 4");
			foreach (string name in new string[] { "FromHost", "ReceivedAt" })
			{
				CDatabaseField fld = new CDatabaseField();
				fld.Name = name;
				fld.DataType = name == "FromHost" ? "string" : "DateTime";
				fld.GroupLevel = view.DBFields.Count + 1;
				fld.SortOrder = "Descending on volume";
				fld.MaxNodes = 5;
				view.DBFields.Add(fld.GroupLevel, fld);
			}
			string path = Path.Combine(Path.GetTempPath(), "evtest-Hosts.xml");
			view.write(path);

			CViewDetails read = new CViewDetails();
			read.read(path);
			Assert.Equal("Hosts", read.Title);
			Assert.Equal("ReceivedAt", ((CDatabaseField)read.DBFields[2]).Name);
			Assert.Same(read, ((CDatabaseField)read.DBFields[1]).ParentView);
			Assert.Equal(2, read.CommonSettings.PageSize);
			Assert.Equal("(Priority <= 4)", read.CommonSettings.getWhereClause());
			Assert.Equal("select FromHost, Message", read.CommonSettings.getSelectClause());
		}

		[Fact]
		public void CommonSetXmlIsClosedAndReadBack()
		{
			string path = Path.Combine(Path.GetTempPath(), "evtest-CommonSet.xml");
			CViewCommonSettings cs = new CViewCommonSettings();
			cs.makeDefaultObject();
			cs.PageSize = 7;
			cs.write(new XmlTextWriter(new FileStream(path, FileMode.Create), System.Text.Encoding.Unicode), false);

			CViewCommonSettings read = new CViewCommonSettings();
			read.read(new XmlTextReader(path), false);
			Assert.Equal(7, read.PageSize);
			Assert.Equal(cs.ViewColumnMapping.Count, read.ViewColumnMapping.Count);
			File.Delete(path); // the reader is closed too
		}

		[Fact]
		public void WhereClauseOfFilterAndTimeFilterSelectsTheViewsEvents()
		{
			TestDatabase.Execute("INSERT INTO SystemEvents (ReceivedAt, FromHost, Message) VALUES (UTC_TIMESTAMP(), 'fw-alpha', 'a'), (UTC_TIMESTAMP(), 'srv-beta', 'b'), (UTC_TIMESTAMP() - INTERVAL 3 DAY, 'fw-alpha', 'old')");
			CViewCommonSettings cs = settings("FromHost = 'fw-alpha'");
			Assert.Equal(2L, Convert.ToInt64(TestDatabase.Scalar("select count(*) from SystemEvents where " + cs.getWhereClause())));
			cs.ApplyTimeFilter = true;
			Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("select count(*) from SystemEvents where " + cs.getWhereClause())));
			Assert.Equal("a", TestDatabase.Scalar(cs.getSelectClause().Replace("FromHost,", "") + " from SystemEvents where " + cs.getWhereClause()));
		}
	}
}
