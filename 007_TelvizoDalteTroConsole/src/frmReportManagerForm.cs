using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The report manager (MDI child). Only the members its callers use so far; its job is the console reports issue's.
	/// </summary>
	public class frmReportManagerForm : System.Windows.Forms.Form
	{
		private CReportsTemplateCollection templates;

		public frmReportManagerForm(CReportsTemplateCollection templates)
		{
			this.templates = templates;
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}

		public void deleteAll()
		{
			throw new NotImplementedException("frmReportManagerForm.deleteAll");
		}

		public void fillList(object selected)
		{
			throw new NotImplementedException("frmReportManagerForm.fillList");
		}
	}
}
