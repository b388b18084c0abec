using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// An event view's date/time column (ReceivedAt, DeviceReportedTime): the stored UTC time is
	/// shown in the user's time zone.
	/// </summary>
	public class CViewDataGridDateTimeColumn : DataGridTextBoxColumn
	{
		protected override object GetColumnValueAtRow(CurrencyManager cmgr, int row)
		{
			object val = base.GetColumnValueAtRow(cmgr, row);
			try
			{
				if (val is DateTime)
					return CMWGlobals.UTCToLocalTime((DateTime)val);
			}
			catch (Exception)
			{
				// no time zone for the user: the stored time is shown (this runs on every paint)
			}
			return val;
		}
	}
}
