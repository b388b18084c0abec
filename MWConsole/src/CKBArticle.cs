using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// A knowledge-base article (KBEntries row) with its links (CMiscUrl) and the devices it is
	/// attached to, as CKBManager reads and writes it.
	/// </summary>
	public class CKBArticle
	{
		public int Id;
		public int IUTID = -1;
		public string Title = "";
		public string Description = "";
		public int Category;
		public string SuppliedBy = "User";
		public DateTime CreatedAt;
		public string CreatedBy = "";
		public DateTime LastUpdate;
		public string LastUpdator = "";
		public ArrayList Urls = new ArrayList();
		public ArrayList DeviceIds = new ArrayList();

		public CKBArticle()
		{
		}
	}
}
