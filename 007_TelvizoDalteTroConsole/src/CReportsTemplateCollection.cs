using System;
using System.Collections;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The report templates (SavedTemplates) with their saved reports. The main window keeps one
	/// and rebuilds its Reports node on TemplateCollectionChanged. Loading and changing it is the
	/// console reports issue's job: only the members its callers use so far.
	/// </summary>
	public class CReportsTemplateCollection : SortedList
	{
		public event EventHandler TemplateCollectionChanged;

		public CReportsTemplateCollection()
		{
		}

		protected void OnTemplateCollectionChanged()
		{
			if (TemplateCollectionChanged != null)
				TemplateCollectionChanged(this, EventArgs.Empty);
		}

		public void loadAll()
		{
			throw new NotImplementedException("CReportsTemplateCollection.loadAll");
		}

		public void refresh()
		{
			throw new NotImplementedException("CReportsTemplateCollection.refresh");
		}

		public void add(CReportsSaved saved)
		{
			throw new NotImplementedException("CReportsTemplateCollection.add");
		}

		public void delete(CReportsTemplate template, int id)
		{
			throw new NotImplementedException("CReportsTemplateCollection.delete");
		}

		public void delete(CReportsSaved saved, int id)
		{
			throw new NotImplementedException("CReportsTemplateCollection.delete");
		}
	}
}
