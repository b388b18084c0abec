using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Lists, adds, edits and deletes the web-search URLs (CMWGlobals.WebUrls, the WebSearch table).
	/// </summary>
	public class frmMiscCWebSearchUrlForm : System.Windows.Forms.Form
	{
		private IList urls;
		private ListView lvwUrls;
		private TextBox txtTitle;
		private TextBox txtUrl;
		private TextBox txtDescription;
		private Button cmdNew;
		private Button cmdSave;
		private Button cmdDelete;
		private Button cmdClose;

		public frmMiscCWebSearchUrlForm(IList urls)
		{
			this.urls = urls;
			InitializeComponent();
			fillList();
		}

		private void InitializeComponent()
		{
			this.lvwUrls = new ListView();
			this.txtTitle = new TextBox();
			this.txtUrl = new TextBox();
			this.txtDescription = new TextBox();
			this.cmdNew = new Button();
			this.cmdSave = new Button();
			this.cmdDelete = new Button();
			this.cmdClose = new Button();

			this.lvwUrls.View = View.Details;
			this.lvwUrls.FullRowSelect = true;
			this.lvwUrls.HideSelection = false;
			this.lvwUrls.MultiSelect = false;
			this.lvwUrls.Location = new System.Drawing.Point(8, 8);
			this.lvwUrls.Size = new System.Drawing.Size(584, 200);
			this.lvwUrls.Columns.Add("Title", 150, HorizontalAlignment.Left);
			this.lvwUrls.Columns.Add("URL", 260, HorizontalAlignment.Left);
			this.lvwUrls.Columns.Add("Description", 170, HorizontalAlignment.Left);
			this.lvwUrls.SelectedIndexChanged += new System.EventHandler(this.lvwUrls_SelectedIndexChanged);

			addField(CMWGlobals.GetMsg("input_title_label"), this.txtTitle, 220);
			addField("URL:", this.txtUrl, 250);
			addField(CMWGlobals.GetMsg("input_desc_label"), this.txtDescription, 280);

			addButton(this.cmdNew, "&New", 8, new System.EventHandler(this.cmdNew_Click));
			addButton(this.cmdSave, "&Save", 96, new System.EventHandler(this.cmdSave_Click));
			addButton(this.cmdDelete, "&Delete", 184, new System.EventHandler(this.cmdDelete_Click));
			addButton(this.cmdClose, "&Close", 512, new System.EventHandler(this.cmdClose_Click));
			this.cmdClose.DialogResult = DialogResult.Cancel;

			this.Controls.Add(this.lvwUrls);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(600, 352);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "frmMiscCWebSearchUrlForm";
			this.Text = CMWGlobals.GetMsg("cap_input_url");
		}

		private void addField(string caption, TextBox box, int top)
		{
			Label lbl = new Label();
			lbl.Text = caption;
			lbl.Location = new System.Drawing.Point(8, top + 3);
			lbl.Size = new System.Drawing.Size(90, 20);
			box.Location = new System.Drawing.Point(100, top);
			box.Size = new System.Drawing.Size(492, 20);
			this.Controls.Add(lbl);
			this.Controls.Add(box);
		}

		private void addButton(Button b, string text, int left, System.EventHandler click)
		{
			b.Text = text;
			b.Location = new System.Drawing.Point(left, 316);
			b.Size = new System.Drawing.Size(80, 26);
			b.Click += click;
			this.Controls.Add(b);
		}

		/// <summary>
		/// Shows the URLs; the list is the collection's own value list, so it follows every change.
		/// </summary>
		private void fillList()
		{
			lvwUrls.Items.Clear();
			foreach (CWebSearchUrl u in urls)
			{
				ListViewItem item = new ListViewItem(new string[] {u.Title, u.Url, u.Description});
				item.Tag = u;
				lvwUrls.Items.Add(item);
			}
		}

		private CWebSearchUrl selected()
		{
			if (lvwUrls.SelectedItems.Count == 0)
				return null;
			return (CWebSearchUrl)lvwUrls.SelectedItems[0].Tag;
		}

		private void lvwUrls_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CWebSearchUrl u = selected();
			if (u != null)
			{
				txtTitle.Text = u.Title;
				txtUrl.Text = u.Url;
				txtDescription.Text = u.Description;
			}
		}

		private void cmdNew_Click(object sender, System.EventArgs e)
		{
			lvwUrls.SelectedItems.Clear();
			txtTitle.Text = "";
			txtUrl.Text = "";
			txtDescription.Text = "";
			txtTitle.Focus();
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			if (txtUrl.Text.Trim() == "")
			{
				MessageBox.Show(CMWGlobals.GetMsg("msg_input_url"), CMWGlobals.GetMsg("cap_input_url"));
				txtUrl.Focus();
				return;
			}
			try
			{
				CWebSearchUrl u = selected();
				bool isNew = (u == null);
				if (isNew)
					u = new CWebSearchUrl();
				u.Title = txtTitle.Text;
				u.Url = txtUrl.Text.Trim();
				u.Description = txtDescription.Text;
				if (isNew)
					CMWGlobals.WebUrls.add(u);
				else
					CMWGlobals.WebUrls.update(u);
				fillList();
				foreach (ListViewItem item in lvwUrls.Items)
					item.Selected = (item.Tag == u);
				MessageBox.Show(CMWGlobals.GetMsg(isNew ? "msg_web_ins" : "msg_web_upd"), CMWGlobals.GetMsg("cap_input_url"));
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			CWebSearchUrl u = selected();
			if (u == null)
				return;
			if (MessageBox.Show(CMWGlobals.GetMsg("msg_web_delete"), CMWGlobals.GetMsg("cap_input_url"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				CMWGlobals.WebUrls.delete(u.ID);
				fillList();
				cmdNew_Click(sender, e);
				MessageBox.Show(CMWGlobals.GetMsg("msg_web_del"), CMWGlobals.GetMsg("cap_input_url"));
			}
			catch (Exception exc)
			{
				CStaticHelpers.HandleException(exc, true);
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
