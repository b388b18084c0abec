using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Sets an event view's automatic refresh. Only the members its callers use so far; its job is the event views issue's.
	/// </summary>
	public class frmToolAutoRefreshForm : System.Windows.Forms.Form
	{
		private int refreshInterval;
		private bool autoRefreshOn;

		public int RefreshInterval
		{
			get { return refreshInterval; }
			set { refreshInterval = value; }
		}

		public bool AutoRefreshOn
		{
			get { return autoRefreshOn; }
			set { autoRefreshOn = value; }
		}
	}
}
