using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits one knowledge-base article. Only the members its callers use so far; its job is the knowledge base issue's.
	/// </summary>
	public class frmCKBArticleForm : System.Windows.Forms.Form
	{
		private CKBArticle article;
		private bool isNew;
		private bool isDevice;

		public frmCKBArticleForm(CKBArticle article, bool isNew, bool isDevice)
		{
			this.article = article;
			this.isNew = isNew;
			this.isDevice = isDevice;
		}
	}
}
