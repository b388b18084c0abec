using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits the settings common to all event views. Only the members its callers use so far; its job is the event views issue's.
	/// </summary>
	public class frmCommonFilterForm : System.Windows.Forms.Form
	{
		private CViewCommonSettings commonSettings;

		public CViewCommonSettings CommonSettings
		{
			get { return commonSettings; }
			set { commonSettings = value; }
		}
	}
}
