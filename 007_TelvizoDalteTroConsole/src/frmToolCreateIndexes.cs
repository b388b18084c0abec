using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The form for the indexes of the events table, opened with ShowDialog/Show. Only what its callers use so far; its job is
	/// the tools issue's.
	/// </summary>
	public class frmToolCreateIndexes : Form
	{
	}
}
