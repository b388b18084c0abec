using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The form for the index optimizer notice, opened with ShowDialog/Show. Only what its callers use so far; its job is
	/// the event views issue's.
	/// </summary>
	public class frmMiscIndexOptimizerMsgBox : Form
	{
	}
}
