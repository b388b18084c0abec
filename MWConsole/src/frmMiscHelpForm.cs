using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// The Online Help page (MDI child of the main window, opened from the tree's "Online Help"
	/// node). Mono has no WebBrowser, so the help is shown as text in the window itself.
	/// </summary>
	public class frmMiscHelpForm : System.Windows.Forms.Form
	{
		private RichTextBox txtHelp = new RichTextBox();

		public frmMiscHelpForm()
		{
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.Dock = DockStyle.Fill;
			this.txtHelp.ReadOnly = true;
			this.txtHelp.BackColor = System.Drawing.SystemColors.Window;
			this.txtHelp.Text = string.Join("\n", new string[] {
				"DalteTro Console - Online Help",
				"",
				"The tree on the left opens the parts of the console:",
				"  Events View     - saved views of the events in the database; open a view to browse its events grouped by its fields.",
				"  Devices         - the devices that send events; right-click a device for the network tools (ping, trace route, port scan).",
				"  Reports         - report templates and saved reports; open one to set its filter and generate it.",
				"  Knowledge Base  - articles about events, linked to devices.",
				"",
				"Tools menu:",
				"  Database > Delete records   - removes events older than the given number of days (optionally backing them up first).",
				"  Database > Backup records   - writes the events older than the given number of days into an XML file.",
				"  Database > Retrieve records - reads such a backup file and puts its events back into the database.",
				"  Database > Create indexes   - indexes the events table so that views open faster.",
				"  Network Tools               - ping, trace route and port scanner.",
				"  ICMP lookup                 - describes an ICMP type and code.",
				"",
				"File > Export/Import saves the chosen settings tables into an XML file and reads them back.",
				"Options > General sets the idle auto-delete: after the given idle time the console deletes the events older than the given days.",
				"",
				"Help > Manual opens the manual (MWConsole.chm) where a viewer for it is installed."
			});
			this.Controls.Add(this.txtHelp);
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Name = "frmMiscHelpForm";
			this.Text = "Online Help";
		}

		public StatusBar StatusBar
		{
			get { return CMWGlobals.StatusBar; }
		}
	}
}
