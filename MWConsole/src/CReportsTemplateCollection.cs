using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The report templates (SavedTemplates) with their saved reports (SavedReports), keyed by
	/// RTID. The main window keeps one and rebuilds its Reports node on TemplateCollectionChanged.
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

		/// <summary>reads every template and, under its template, every saved report</summary>
		public void loadAll()
		{
			Clear();
			OdbcConnection cn = new OdbcConnection(CMWGlobals.ConnectionString);
			ArrayList saved = new ArrayList();
			try
			{
				cn.Open();
				OdbcDataReader r = new OdbcCommand("SELECT RTID, XML FROM SavedTemplates", cn).ExecuteReader();
				while (r.Read())
				{
					CReportsTemplate t = new CReportsTemplate(r.GetString(1));
					t.Id = Convert.ToInt32(r.GetValue(0));
					t.load();
					this[t.Id] = t;
				}
				r.Close();
				r = new OdbcCommand("SELECT ID, RTID, XML FROM SavedReports ORDER BY ID", cn).ExecuteReader();
				while (r.Read())
					saved.Add(new object[] { Convert.ToInt32(r.GetValue(0)), r.IsDBNull(1) ? -1 : Convert.ToInt32(r.GetValue(1)), r.IsDBNull(2) ? "" : r.GetString(2) });
				r.Close();
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e);
			}
			finally
			{
				cn.Close();
			}
			// CReportsSaved.load opens its own connections (report properties)
			foreach (object[] row in saved)
			{
				CReportsTemplate t = (CReportsTemplate)this[(int)row[1]];
				if (t == null)
					continue;
				CReportsSaved s = new CReportsSaved((string)row[2], t);
				s.ID = (int)row[0];
				try
				{
					s.load();
					t.SavedReports.Add(s);
				}
				catch (Exception e)
				{
					CStaticHelpers.HandleException(e, false, "CReportsTemplateCollection|loadAll| " + CMWGlobals.GetMsg("msg_rm_invalidXml") + " ");
				}
			}
			OnTemplateCollectionChanged();
		}

		public void refresh()
		{
			loadAll();
		}

		/// <summary>a newly saved report joins its template</summary>
		public void add(CReportsSaved saved)
		{
			saved.ParentTemplate.SavedReports.Add(saved);
			OnTemplateCollectionChanged();
		}

		/// <summary>deletes a template with its saved reports</summary>
		public void delete(CReportsTemplate template, int id)
		{
			foreach (CReportsSaved s in template.SavedReports)
				deleteSaved(s.ID);
			Execute("DELETE FROM SavedTemplates WHERE RTID = ?", id);
			Remove(id);
			OnTemplateCollectionChanged();
		}

		public void delete(CReportsSaved saved, int id)
		{
			deleteSaved(id);
			saved.ParentTemplate.SavedReports.Remove(saved);
			OnTemplateCollectionChanged();
		}

		/// <summary>the saved report and its links to data sources and semantic objects</summary>
		private static void deleteSaved(int id)
		{
			Execute("DELETE FROM reportproperties_has_datasources WHERE reportproperties_id = ?", id);
			Execute("DELETE FROM reportproperties_has_semobjlib WHERE reportproperties_id = ?", id);
			Execute("DELETE FROM SavedReports WHERE ID = ?", id);
		}

		private static void Execute(string sql, int id)
		{
			OdbcConnection cn = new OdbcConnection(CMWGlobals.ConnectionString);
			try
			{
				cn.Open();
				OdbcCommand cmd = new OdbcCommand(sql, cn);
				cmd.Parameters.Add("@id", OdbcType.Int).Value = id;
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw CStaticHelpers.HandleException(e);
			}
			finally
			{
				cn.Close();
			}
		}
	}
}
