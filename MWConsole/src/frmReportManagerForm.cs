using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The report manager (MDI child): the report templates and, under each, its saved reports.
	/// Opens them in the report filter form, deletes one or all saved reports, refreshes the list
	/// and registers the report DLLs again.
	/// </summary>
	public class frmReportManagerForm : System.Windows.Forms.Form
	{
		private CReportsTemplateCollection templates;
		private ListView lvwReports;
		private ContextMenu ctxReports;

		public frmReportManagerForm(CReportsTemplateCollection templates)
		{
			this.templates = templates;
			Text = CMWGlobals.GetMsg("cap_ReportManager");
			Size = new Size(760, 480);

			lvwReports = new ListView();
			lvwReports.Dock = DockStyle.Fill;
			lvwReports.View = View.Details;
			lvwReports.FullRowSelect = true;
			lvwReports.HideSelection = false;
			lvwReports.Columns.Add("Title", 260, HorizontalAlignment.Left);
			lvwReports.Columns.Add("Kind", 110, HorizontalAlignment.Left);
			lvwReports.Columns.Add("Description", 360, HorizontalAlignment.Left);
			lvwReports.DoubleClick += new EventHandler(mnuOpen_Click);

			ctxReports = new ContextMenu();
			ToolBar tbr = new ToolBar();
			tbr.Appearance = ToolBarAppearance.Flat;
			tbr.TextAlign = ToolBarTextAlign.Right;
			tbr.ButtonClick += new ToolBarButtonClickEventHandler(tbr_ButtonClick);
			string[] actions = { "Open", "Delete", "Delete all", "Refresh", "Register reports", "Close" };
			EventHandler[] handlers = { new EventHandler(mnuOpen_Click), new EventHandler(mnuDelete_Click),
				new EventHandler(mnuDeleteAll_Click), new EventHandler(mnuRefresh_Click), new EventHandler(mnuRegister_Click),
				new EventHandler(mnuClose_Click) };
			for (int i = 0; i < actions.Length; i++)
			{
				ToolBarButton b = new ToolBarButton(actions[i]);
				b.Tag = handlers[i];
				tbr.Buttons.Add(b);
				ctxReports.MenuItems.Add(actions[i], handlers[i]);
			}
			lvwReports.ContextMenu = ctxReports;
			Controls.Add(lvwReports);
			Controls.Add(tbr);
			Load += new EventHandler(frmReportManagerForm_Load);
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}

		private void frmReportManagerForm_Load(object sender, EventArgs e)
		{
			fillList(null);
		}

		private void tbr_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			((EventHandler)e.Button.Tag)(sender, e);
		}

		private void SetStatus(string key)
		{
			if (StatusBar != null && StatusBar.Panels.Count > 1)
				StatusBar.Panels[1].Text = CMWGlobals.GetMsg(key);
		}

		/// <summary>deletes every saved report after asking (the templates stay)</summary>
		public void deleteAll()
		{
			if (MessageBox.Show(CMWGlobals.GetMsg("msg_rep_delAll"), CMWGlobals.GetMsg("cap_Rep_Mgr"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;
			ArrayList all = new ArrayList();
			foreach (CReportsTemplate t in templates.GetValueList())
				all.AddRange(t.SavedReports);
			foreach (CReportsSaved s in all)
				templates.delete(s, s.ID);
			SetStatus("status_rm_deleteAll");
		}

		/// <summary>lists every template and, indented under it, its saved reports; selects the given one</summary>
		public void fillList(object selected)
		{
			if (IsDisposed) // closed by the user; the main window still holds it
				return;
			lvwReports.BeginUpdate();
			lvwReports.Items.Clear();
			foreach (CReportsTemplate t in templates.GetValueList())
			{
				AddItem(t.ReportHeading, "Template", t.Description, t, selected);
				foreach (CReportsSaved s in t.SavedReports)
					AddItem("    " + s.FilterTitle, "Saved report", s.FilterDescription, s, selected);
			}
			lvwReports.EndUpdate();
		}

		private void AddItem(string title, string kind, string description, object tag, object selected)
		{
			ListViewItem item = new ListViewItem(new string[] { title, kind, description == null ? "" : description });
			item.Tag = tag;
			if (kind != "Template")
				item.ForeColor = Color.DarkBlue;
			lvwReports.Items.Add(item);
			item.Selected = tag == selected;
		}

		private object SelectedTag()
		{
			if (lvwReports.SelectedItems.Count == 0)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_rep_selection"), CMWGlobals.GetMsg("cap_Rep_Mgr"));
				return null;
			}
			return lvwReports.SelectedItems[0].Tag;
		}

		private void mnuOpen_Click(object sender, EventArgs e)
		{
			object tag = SelectedTag();
			if (tag == null)
				return;
			SetStatus("status_rm_openReport");
			frmReportFilterForm frm;
			if (tag is CReportsTemplate)
			{
				frm = new frmReportFilterForm((CReportsTemplate)tag, templates);
				frm.LicenseName = ((CLicenseDetails)CStaticHelpers.keys[CStaticHelpers.module_windowsReports]).LicName;
			}
			else
				frm = new frmReportFilterForm((CReportsSaved)tag, templates, ((CReportsSaved)tag).ParentTemplate);
			frm.ShowDialog(this);
		}

		private void mnuDelete_Click(object sender, EventArgs e)
		{
			object tag = SelectedTag();
			if (tag == null || MessageBox.Show(CMWGlobals.GetMsg("msg_rep_del"), CMWGlobals.GetMsg("cap_Rep_Mgr"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;
			if (tag is CReportsTemplate)
				templates.delete((CReportsTemplate)tag, ((CReportsTemplate)tag).Id);
			else
				templates.delete((CReportsSaved)tag, ((CReportsSaved)tag).ID);
			SetStatus("status_rm_delete");
		}

		private void mnuDeleteAll_Click(object sender, EventArgs e)
		{
			deleteAll();
		}

		private void mnuRefresh_Click(object sender, EventArgs e)
		{
			templates.refresh();
			SetStatus("status_rm_refresh");
		}

		private void mnuRegister_Click(object sender, EventArgs e)
		{
			SetStatus("status_rm_repReg");
			((frmMainForm)MdiParent).saveDLLReportsToDataBase();
			templates.refresh();
		}

		private void mnuClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
