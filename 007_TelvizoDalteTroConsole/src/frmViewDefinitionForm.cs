using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Defines an event view. Only the members its callers use so far; its job is the event views issue's.
	/// </summary>
	public class frmViewDefinitionForm : System.Windows.Forms.Form
	{
		public event SaveViewEventHandler SaveView;
		private CViewDetails view;
		private bool isNew;

		public CViewDetails View
		{
			get { return view; }
			set { view = value; }
		}

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}
	}
}
