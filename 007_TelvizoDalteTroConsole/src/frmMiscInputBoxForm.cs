using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Asks for a title and a description. Only the members its callers use so far; its job is the console reports issue's.
	/// </summary>
	public class frmMiscInputBoxForm : System.Windows.Forms.Form
	{
		public string LabelText = "";
		public string TextFieldText = "";
		public string TextFieldDescription = "";
	}
}
