using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Job Manager's mail message. Only the members its callers use so far; its job is the Job Manager issue's.
	/// </summary>
	public class frmOptionsMessageForm : System.Windows.Forms.Form
	{
		public string To = "";
		public string From = "";
		public string CC = "";
		public string BCC = "";
		public string Subject = "";
		public string Message = "";
	}
}
