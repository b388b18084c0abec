using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The form for the licences, opened with ShowDialog/Show. Only what its callers use so far; its job is
	/// the options, users and licences issue's.
	/// </summary>
	public class frmLicense : Form
	{
	}
}
