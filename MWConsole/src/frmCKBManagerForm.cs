using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The knowledge-base manager (MDI child): lists the articles it is given (all articles when
	/// none are set) by category, searches their titles and texts, and adds, edits and deletes
	/// articles and categories.
	/// </summary>
	public class frmCKBManagerForm : System.Windows.Forms.Form
	{
		private CKBArticleCollection articles;
		private CKBManager kbm = new CKBManager();
		private CKBCategoryTable categories = new CKBCategoryTable();
		private ToolBar tbrKB;
		private Panel pnlFilter;
		private ComboBox cboCategory;
		private TextBox txtSearch;
		private TextBox txtCategory;
		private ListView lvwArticles;
		private TextBox txtPreview;

		public frmCKBManagerForm()
		{
			InitializeComponent();
			fillCategories();
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}

		public CKBArticleCollection Articles
		{
			get { return articles; }
			set { articles = value; }
		}

		private void InitializeComponent()
		{
			this.tbrKB = new ToolBar();
			this.pnlFilter = new Panel();
			this.cboCategory = new ComboBox();
			this.txtSearch = new TextBox();
			this.txtCategory = new TextBox();
			this.lvwArticles = new ListView();
			this.txtPreview = new TextBox();

			string[] tags = {"New", "Edit", "Delete", "DeleteAll", "Refresh"};
			string[] texts = {"New Article", "Edit", "Delete", "Delete All", "Refresh"};
			for (int i = 0; i < tags.Length; i++)
			{
				ToolBarButton b = new ToolBarButton(texts[i]);
				b.Tag = tags[i];
				this.tbrKB.Buttons.Add(b);
			}
			this.tbrKB.Appearance = ToolBarAppearance.Flat;
			this.tbrKB.TextAlign = ToolBarTextAlign.Right;
			this.tbrKB.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrKB_ButtonClick);

			this.pnlFilter.Dock = DockStyle.Top;
			this.pnlFilter.Height = 64;
			addLabel("Category:", 8, 8);
			this.cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboCategory.Location = new System.Drawing.Point(80, 6);
			this.cboCategory.Size = new System.Drawing.Size(180, 21);
			this.cboCategory.SelectedIndexChanged += new System.EventHandler(this.filter_Changed);
			addLabel("Search:", 280, 8);
			this.txtSearch.Location = new System.Drawing.Point(340, 6);
			this.txtSearch.Size = new System.Drawing.Size(220, 20);
			this.txtSearch.KeyDown += new KeyEventHandler(this.txtSearch_KeyDown);
			addButton("&Search", 570, 4, new System.EventHandler(this.filter_Changed));
			addLabel("Category name:", 8, 38);
			this.txtCategory.Location = new System.Drawing.Point(110, 36);
			this.txtCategory.Size = new System.Drawing.Size(150, 20);
			addButton("Add Category", 265, 34, new System.EventHandler(this.cmdAddCategory_Click));
			addButton("Rename Category", 380, 34, new System.EventHandler(this.cmdRenameCategory_Click));
			addButton("Delete Category", 500, 34, new System.EventHandler(this.cmdDeleteCategory_Click));
			this.pnlFilter.Controls.Add(this.cboCategory);
			this.pnlFilter.Controls.Add(this.txtSearch);
			this.pnlFilter.Controls.Add(this.txtCategory);

			this.lvwArticles.Dock = DockStyle.Fill;
			this.lvwArticles.View = View.Details;
			this.lvwArticles.FullRowSelect = true;
			this.lvwArticles.HideSelection = false;
			this.lvwArticles.MultiSelect = false;
			this.lvwArticles.Columns.Add("ID", 50, HorizontalAlignment.Left);
			this.lvwArticles.Columns.Add("Title", 300, HorizontalAlignment.Left);
			this.lvwArticles.Columns.Add("Category", 130, HorizontalAlignment.Left);
			this.lvwArticles.Columns.Add("Supplied By", 80, HorizontalAlignment.Left);
			this.lvwArticles.Columns.Add("Created By", 110, HorizontalAlignment.Left);
			this.lvwArticles.Columns.Add("Last Update", 150, HorizontalAlignment.Left);
			this.lvwArticles.SelectedIndexChanged += new System.EventHandler(this.lvwArticles_SelectedIndexChanged);
			this.lvwArticles.DoubleClick += new System.EventHandler(this.lvwArticles_DoubleClick);

			this.txtPreview.Dock = DockStyle.Bottom;
			this.txtPreview.Height = 120;
			this.txtPreview.Multiline = true;
			this.txtPreview.ReadOnly = true;
			this.txtPreview.ScrollBars = ScrollBars.Vertical;

			this.Controls.Add(this.lvwArticles);
			this.Controls.Add(this.txtPreview);
			this.Controls.Add(this.pnlFilter);
			this.Controls.Add(this.tbrKB);
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Name = "frmCKBManagerForm";
			this.Text = CMWGlobals.GetMsg("cap_CKBManager");
			this.Load += new System.EventHandler(this.frmCKBManagerForm_Load);
			this.Activated += new System.EventHandler(this.frmCKBManagerForm_Activated);
		}

		private void addLabel(string text, int left, int top)
		{
			Label lbl = new Label();
			lbl.Text = text;
			lbl.AutoSize = true;
			lbl.Location = new System.Drawing.Point(left, top + 2);
			this.pnlFilter.Controls.Add(lbl);
		}

		private void addButton(string text, int left, int top, System.EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Location = new System.Drawing.Point(left, top);
			b.Size = new System.Drawing.Size(110, 24);
			b.Click += click;
			this.pnlFilter.Controls.Add(b);
		}

		/// <summary>
		/// Loads the categories (KBCategories) into the category filter, after "(all)".
		/// </summary>
		private void fillCategories()
		{
			try
			{
				categories.Clear();
				categories.fill();
				cboCategory.Items.Clear();
				cboCategory.Items.Add("(all)");
				foreach (DataRow row in categories.Rows)
					cboCategory.Items.Add(row["Descr"].ToString());
				cboCategory.SelectedIndex = 0;
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private string categoryName(int id)
		{
			foreach (DataRow row in categories.Rows)
				if (Convert.ToInt32(row["KBCatID"]) == id)
					return row["Descr"].ToString();
			return "";
		}

		/// <summary>
		/// The KBCatID of the category chosen in the filter; -1 for "(all)".
		/// </summary>
		private int selectedCategory()
		{
			if (cboCategory.SelectedIndex < 1)
				return -1;
			return Convert.ToInt32(categories.Rows[cboCategory.SelectedIndex - 1]["KBCatID"]);
		}

		/// <summary>
		/// Shows the articles (all of them when none were set) of the chosen category whose title
		/// or text holds the search text.
		/// </summary>
		public void fillList()
		{
			try
			{
				if (articles == null)
					articles = kbm.getAllArticles();
				int category = selectedCategory();
				string search = txtSearch.Text.Trim().ToLower();
				lvwArticles.Items.Clear();
				txtPreview.Text = "";
				foreach (CKBArticle a in articles.GetValueList())
				{
					if (category != -1 && a.Category != category)
						continue;
					if (search != "" && a.Title.ToLower().IndexOf(search) == -1 && a.Description.ToLower().IndexOf(search) == -1)
						continue;
					ListViewItem item = new ListViewItem(new string[] {a.Id.ToString(), a.Title, categoryName(a.Category),
						a.SuppliedBy, a.CreatedBy, a.LastUpdate.ToString()});
					item.Tag = a;
					lvwArticles.Items.Add(item);
				}
				if (StatusBar != null)
					StatusBar.Panels[1].Text = lvwArticles.Items.Count + " / " + articles.Count + " " + CMWGlobals.GetMsg("msg_articles");
				if (search != "" && lvwArticles.Items.Count == 0)
					MessageBox.Show(CMWGlobals.GetMsg("msg_kb_search"), CMWGlobals.GetMsg("cap_CKBManager"));
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private CKBArticle selectedArticle()
		{
			if (lvwArticles.SelectedItems.Count == 0)
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_kb_edit"), CMWGlobals.GetMsg("cap_CKBManager"));
				return null;
			}
			return (CKBArticle)lvwArticles.SelectedItems[0].Tag;
		}

		private void tbrKB_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			CKBArticle a;
			try
			{
				switch (e.Button.Tag.ToString())
				{
					case "New":
						openArticle(new CKBArticle(), true);
						break;
					case "Edit":
						a = selectedArticle();
						if (a != null)
							openArticle(a, false);
						break;
					case "Delete":
						a = selectedArticle();
						if (a != null && MessageBox.Show(CMWGlobals.GetMsg("msg_kb_del"), CMWGlobals.GetMsg("cap_CKBManager"),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							kbm.delete(a.Id);
							articles.Remove(a.Id);
							fillList();
							StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_kbm_del");
						}
						break;
					case "DeleteAll":
						// deletes the articles the manager holds (all, or those of a device search)
						if (articles != null && articles.Count > 0 && MessageBox.Show(CMWGlobals.GetMsg("msg_kb_delAll"),
							CMWGlobals.GetMsg("cap_CKBManager"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							kbm.deleteAll(articles);
							fillList();
						}
						break;
					case "Refresh":
						articles = kbm.refresh();
						fillList();
						StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_kbm_refresh");
						break;
				}
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void openArticle(CKBArticle a, bool isNew)
		{
			frmCKBArticleForm frm = new frmCKBArticleForm(a, isNew, false);
			frm.MdiParent = this.MdiParent;
			frm.Show();
		}

		private void filter_Changed(object sender, System.EventArgs e)
		{
			if (articles != null)
				fillList();
		}

		private void txtSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				fillList();
		}

		private void lvwArticles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvwArticles.SelectedItems.Count > 0)
				txtPreview.Text = ((CKBArticle)lvwArticles.SelectedItems[0].Tag).Description;
		}

		private void lvwArticles_DoubleClick(object sender, System.EventArgs e)
		{
			if (lvwArticles.SelectedItems.Count > 0)
				openArticle((CKBArticle)lvwArticles.SelectedItems[0].Tag, false);
		}

		private void cmdAddCategory_Click(object sender, System.EventArgs e)
		{
			if (txtCategory.Text.Trim() == "")
				return;
			try
			{
				categories.add(txtCategory.Text.Trim());
				fillCategories();
				cboCategory.SelectedIndex = cboCategory.Items.Count - 1;
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void cmdRenameCategory_Click(object sender, System.EventArgs e)
		{
			int id = selectedCategory();
			if (id == -1 || txtCategory.Text.Trim() == "")
				return;
			try
			{
				if (categories.update(txtCategory.Text.Trim(), id))
					fillCategories();
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void cmdDeleteCategory_Click(object sender, System.EventArgs e)
		{
			int id = selectedCategory();
			if (id == -1)
				return;
			try
			{
				if (categories.delete(id))
					fillCategories();
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void frmCKBManagerForm_Load(object sender, System.EventArgs e)
		{
			if (articles == null)
				fillList();
		}

		private void frmCKBManagerForm_Activated(object sender, System.EventArgs e)
		{
			StatusBar.Panels[0].Text = CMWGlobals.GetMsg("cap_CKBManager");
		}
	}
}
