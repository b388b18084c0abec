using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Online Help page (MDI child). Only the members its callers use so far; its job is the tools issue's.
	/// </summary>
	public class frmMiscHelpForm : System.Windows.Forms.Form
	{
		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}
	}
}
