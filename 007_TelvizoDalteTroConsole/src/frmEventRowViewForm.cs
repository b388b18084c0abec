using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Shows one event record at a time. Only the members its callers use so far; its job is the event views issue's.
	/// </summary>
	public class frmEventRowViewForm : System.Windows.Forms.Form
	{
		public DataView dataView;
		private int records;
		private int position;

		public int Records
		{
			get { return records; }
			set { records = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}
	}
}
