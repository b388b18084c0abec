// Stand-in for the Crystal Reports viewer control (CrystalDecisions.Windows.Forms), a renderer that
// can't be had here: it shows the report's title and comments and a grid for each of its tables.
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public delegate void ExceptionEventHandler(object source, ExceptionEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
        public object UserData { get; private set; }
        public bool Handled { get; set; }
    }

    public class CrystalReportViewer : UserControl
    {
        object reportSource;

        public int ActiveViewIndex { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool EnableToolTips { get; set; }
        public bool DisplayToolbar { get; set; }
        public bool ShowTextSearchButton { get; set; }
        public event ExceptionEventHandler Error;

        public object ReportSource
        {
            get { return reportSource; }
            set { reportSource = value; RefreshReport(); }
        }

        public void RefreshReport()
        {
            Controls.Clear();
            try
            {
                ReportDocument report = (ReportDocument)reportSource;
                if (report == null)
                    return;
                DataSet ds = report.GetData();
                // Docked controls are laid out last-added first, so they go in in reverse.
                for (int i = ds.Tables.Count - 1; i >= 0; i--)
                {
                    DataGridView grid = new DataGridView();
                    grid.Dock = i == ds.Tables.Count - 1 ? DockStyle.Fill : DockStyle.Top;
                    grid.ReadOnly = true;
                    grid.AllowUserToAddRows = false;
                    grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    grid.DataSource = ds.Tables[i];
                    Controls.Add(grid);
                    Controls.Add(new Label { Text = ds.Tables[i].TableName, Dock = DockStyle.Top, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
                }
                Controls.Add(new Label { Text = report.SummaryInfo.ReportComments, Dock = DockStyle.Top, AutoSize = false, Height = 32 });
                Controls.Add(new Label { Text = report.SummaryInfo.ReportTitle, Dock = DockStyle.Top, Height = 28, Font = new System.Drawing.Font(Font.FontFamily, 14, System.Drawing.FontStyle.Bold) });
            }
            catch (Exception e)
            {
                ExceptionEventArgs args = new ExceptionEventArgs(e);
                if (Error != null)
                    Error(this, args);
                if (!args.Handled)
                    throw;
            }
        }
    }
}
