using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Job Manager's mail server. Only the members its callers use so far; its job is the Job Manager issue's.
	/// </summary>
	public class frmOptionsSMTPSettings : System.Windows.Forms.Form
	{
		private string serverName = "";

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}
	}
}
