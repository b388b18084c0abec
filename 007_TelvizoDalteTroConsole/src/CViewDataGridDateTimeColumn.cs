using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// An event view's date/time column. Only what its caller uses so far; its job is the event
	/// views issue's.
	/// </summary>
	public class CViewDataGridDateTimeColumn : DataGridTextBoxColumn
	{
	}
}
