using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits the web-search URLs. Only the members its callers use so far; its job is the tools issue's.
	/// </summary>
	public class frmMiscCWebSearchUrlForm : System.Windows.Forms.Form
	{
		private IList urls;

		public frmMiscCWebSearchUrlForm(IList urls)
		{
			this.urls = urls;
		}
	}
}
