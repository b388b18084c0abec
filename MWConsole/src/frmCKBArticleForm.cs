using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits one knowledge-base article: title, category, text and links (one ctlURLInfoControl
	/// each), and saves it with CKBManager (create when new, linked to its device when isDevice).
	/// </summary>
	public class frmCKBArticleForm : System.Windows.Forms.Form
	{
		private CKBArticle article;
		private bool isNew;
		private bool isDevice;
		private CKBCategoryTable categories = new CKBCategoryTable();
		private ToolBar tbrArticle;
		private TextBox txtTitle;
		private ComboBox cboCategory;
		private Label lblInfo;
		private TextBox txtText;
		private TextBox txtUrl;
		private TextBox txtUrlDescription;
		private Panel pnlUrls;

		public frmCKBArticleForm(CKBArticle article, bool isNew, bool isDevice)
		{
			this.article = article;
			this.isNew = isNew;
			this.isDevice = isDevice;
			InitializeComponent();
			try
			{
				categories.fill();
				cboCategory.DataSource = categories;
				cboCategory.DisplayMember = "Descr";
				cboCategory.ValueMember = "KBCatID";
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void InitializeComponent()
		{
			this.tbrArticle = new ToolBar();
			this.txtTitle = new TextBox();
			this.cboCategory = new ComboBox();
			this.lblInfo = new Label();
			this.txtText = new TextBox();
			this.txtUrl = new TextBox();
			this.txtUrlDescription = new TextBox();
			this.pnlUrls = new Panel();

			string[] tags = {"Save", "Clear", "Close"};
			for (int i = 0; i < tags.Length; i++)
			{
				ToolBarButton b = new ToolBarButton(tags[i]);
				b.Tag = tags[i];
				this.tbrArticle.Buttons.Add(b);
			}
			this.tbrArticle.Appearance = ToolBarAppearance.Flat;
			this.tbrArticle.TextAlign = ToolBarTextAlign.Right;
			this.tbrArticle.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrArticle_ButtonClick);

			addLabel("Title:", 8, 40);
			this.txtTitle.Location = new System.Drawing.Point(100, 38);
			this.txtTitle.Size = new System.Drawing.Size(560, 20);
			addLabel("Category:", 8, 68);
			this.cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboCategory.Location = new System.Drawing.Point(100, 66);
			this.cboCategory.Size = new System.Drawing.Size(200, 21);
			this.lblInfo.Location = new System.Drawing.Point(310, 68);
			this.lblInfo.Size = new System.Drawing.Size(460, 20);
			addLabel("Text:", 8, 96);
			this.txtText.Location = new System.Drawing.Point(100, 94);
			this.txtText.Size = new System.Drawing.Size(560, 160);
			this.txtText.Multiline = true;
			this.txtText.ScrollBars = ScrollBars.Vertical;
			addLabel("URL:", 8, 266);
			this.txtUrl.Location = new System.Drawing.Point(100, 264);
			this.txtUrl.Size = new System.Drawing.Size(300, 20);
			addLabel("Description:", 410, 266);
			this.txtUrlDescription.Location = new System.Drawing.Point(490, 264);
			this.txtUrlDescription.Size = new System.Drawing.Size(170, 20);
			addButton("Add Link", 670, 262, new System.EventHandler(this.cmdAddUrl_Click));
			addButton("Remove Checked", 670, 292, new System.EventHandler(this.cmdRemoveUrl_Click));
			this.pnlUrls.Location = new System.Drawing.Point(100, 292);
			this.pnlUrls.Size = new System.Drawing.Size(564, 200);
			this.pnlUrls.AutoScroll = true;
			this.pnlUrls.BorderStyle = BorderStyle.Fixed3D;

			this.Controls.AddRange(new Control[] {this.tbrArticle, this.txtTitle, this.cboCategory, this.lblInfo,
				this.txtText, this.txtUrl, this.txtUrlDescription, this.pnlUrls});
			this.ClientSize = new System.Drawing.Size(800, 510);
			this.Name = "frmCKBArticleForm";
			this.Text = CMWGlobals.GetMsg("cap_kb");
			this.Load += new System.EventHandler(this.frmCKBArticleForm_Load);
		}

		private void addLabel(string text, int left, int top)
		{
			Label lbl = new Label();
			lbl.Text = text;
			lbl.AutoSize = true;
			lbl.Location = new System.Drawing.Point(left, top);
			this.Controls.Add(lbl);
		}

		private void addButton(string text, int left, int top, System.EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Location = new System.Drawing.Point(left, top);
			b.Size = new System.Drawing.Size(110, 24);
			b.Click += click;
			this.Controls.Add(b);
		}

		private void frmCKBArticleForm_Load(object sender, System.EventArgs e)
		{
			txtTitle.Text = article.Title;
			txtText.Text = article.Description;
			if (!isNew)
				cboCategory.SelectedValue = article.Category;
			showInfo();
			fillUrls();
		}

		private void showInfo()
		{
			this.Text = CMWGlobals.GetMsg("cap_kb") + (isNew ? "" : " - " + article.Title);
			lblInfo.Text = isNew ? "" : article.SuppliedBy + ", " + article.CreatedBy + " " + article.CreatedAt
				+ " / " + article.LastUpdator + " " + article.LastUpdate;
		}

		/// <summary>
		/// Shows one link control for each link not marked deleted.
		/// </summary>
		private void fillUrls()
		{
			pnlUrls.Controls.Clear();
			int top = 0;
			foreach (CMiscUrl url in article.Urls)
			{
				if (url.IsDeleted)
					continue;
				ctlURLInfoControl ctl = new ctlURLInfoControl();
				ctl.LinkURL = url.UrlLink;
				ctl.Description = url.Description;
				ctl.Tag = url;
				ctl.Location = new System.Drawing.Point(0, top);
				ctl.MyWidth = 540;
				ctl.LinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_Clicked);
				pnlUrls.Controls.Add(ctl);
				top += ctl.Height;
			}
		}

		private void link_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void cmdAddUrl_Click(object sender, System.EventArgs e)
		{
			if (txtUrl.Text.Trim() == "")
				return;
			CMiscUrl url = new CMiscUrl();
			url.UrlLink = txtUrl.Text.Trim();
			url.OldUrlLink = url.UrlLink;
			url.Description = txtUrlDescription.Text;
			url.IsNew = true;
			article.Urls.Add(url);
			txtUrl.Text = "";
			txtUrlDescription.Text = "";
			fillUrls();
		}

		/// <summary>
		/// Marks the checked links deleted (CKBManager removes them on save); links never saved are
		/// dropped at once.
		/// </summary>
		private void cmdRemoveUrl_Click(object sender, System.EventArgs e)
		{
			foreach (ctlURLInfoControl ctl in pnlUrls.Controls)
			{
				if (ctl.IsSelected)
				{
					CMiscUrl url = (CMiscUrl)ctl.Tag;
					if (url.IsNew)
						article.Urls.Remove(url);
					else
						url.IsDeleted = true;
				}
			}
			fillUrls();
		}

		private void tbrArticle_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			switch (e.Button.Tag.ToString())
			{
				case "Save":
					save();
					break;
				case "Clear":
					txtTitle.Text = "";
					txtText.Text = "";
					txtUrl.Text = "";
					txtUrlDescription.Text = "";
					CMWGlobals.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_kba_clear");
					break;
				case "Close":
					this.Close();
					break;
			}
		}

		/// <summary>
		/// Creates (new) or updates the article; a new article may not repeat an existing title.
		/// </summary>
		private void save()
		{
			if (txtTitle.Text.Trim() == "")
			{
				txtTitle.Focus();
				return;
			}
			try
			{
				CKBManager kbm = new CKBManager();
				if (isNew)
				{
					foreach (CKBArticle other in kbm.getAllArticles().GetValueList())
					{
						if (other.Title == txtTitle.Text.Trim())
						{
							MessageBox.Show(CMWGlobals.GetMsg("msg_art_ext"), CMWGlobals.GetMsg("cap_CKBManager"));
							return;
						}
					}
				}
				string user = CMWGlobals.CurrentUser == null ? "" : CMWGlobals.CurrentUser.DisplayName;
				article.Title = txtTitle.Text.Trim();
				article.Description = txtText.Text;
				if (cboCategory.SelectedValue != null)
					article.Category = Convert.ToInt32(cboCategory.SelectedValue);
				article.LastUpdate = DateTime.Now;
				article.LastUpdator = user;
				if (isNew)
				{
					article.CreatedAt = article.LastUpdate;
					article.CreatedBy = user;
					kbm.create(article, isDevice);
					isNew = false;
					CMWGlobals.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_kba_create");
				}
				else
				{
					kbm.update(article);
					CMWGlobals.StatusBar.Panels[1].Text = CMWGlobals.GetMsg("status_kba_update");
				}
				// what is stored now is the links' original state
				foreach (CMiscUrl url in article.Urls)
				{
					url.IsNew = false;
					url.IsUpdated = false;
					url.OldUrlLink = url.UrlLink;
				}
				showInfo();
				refreshManager();
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		/// <summary>
		/// Lets an open knowledge-base manager show the saved article.
		/// </summary>
		private void refreshManager()
		{
			if (this.MdiParent == null)
				return;
			foreach (Form frm in this.MdiParent.MdiChildren)
			{
				if (frm.GetType() == typeof(frmCKBManagerForm))
				{
					frmCKBManagerForm kbm = (frmCKBManagerForm)frm;
					kbm.Articles = null;
					kbm.fillList();
				}
			}
		}
	}
}
