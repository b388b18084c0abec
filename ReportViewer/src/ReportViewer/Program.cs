/*
 * Starts the WinForms app with the first command-line argument as the report path, set on a
 * frmDummy form that is then run; without arguments, an error box is shown instead.
 */
using System;
using System.Windows.Forms;

namespace ReportViewer
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            frmDummy _frmDummy = new frmDummy();
            if (args.Length > 0)
            {
                // Only args[0] is read; any further arguments are ignored.
                _frmDummy.szReportFile = args[0];
                Application.Run(_frmDummy);
            }
            else
            {
                MessageBox.Show("Invalid or missing report file! \r\nReportViewer will be closed now.", "DalteTro Console ReportViewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }
    }
}
