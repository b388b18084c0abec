using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The knowledge-base manager (MDI child). Only the members its callers use so far; its job is the knowledge base issue's.
	/// </summary>
	public class frmCKBManagerForm : System.Windows.Forms.Form
	{
		private CKBArticleCollection articles;

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}

		public CKBArticleCollection Articles
		{
			get { return articles; }
			set { articles = value; }
		}

		public void fillList()
		{
			throw new NotImplementedException("frmCKBManagerForm.fillList");
		}
	}
}
