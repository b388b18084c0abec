using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Edits the Job Manager profiles. Only the members its callers use so far; its job is the Job Manager issue's.
	/// </summary>
	public class frmCJMProfilesForm : System.Windows.Forms.Form
	{
		private CJMProfilesCollection profiles;

		public frmCJMProfilesForm(CJMProfilesCollection profiles)
		{
			this.profiles = profiles;
		}
	}
}
