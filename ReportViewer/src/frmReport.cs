using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Crystalvalues = CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;


using Telvizo.DalteTro.Console;

/// <summary>
/// This is the viewer window shown modally by frmDummy. Set myRep and myParent before showing it:
/// Load hides myParent and the timer binds myRep.
/// </summary>
public class frmReport : System.Windows.Forms.Form
{
	private CrystalDecisions.Windows.Forms.CrystalReportViewer myCrystalViewer;
    private System.Windows.Forms.StatusBar STBMain;
    private System.Windows.Forms.ProgressBar PBStatus;
    private System.Windows.Forms.StatusBarPanel PanelInfo;
    private System.Windows.Forms.Button cmdRefresh;
	public ReportDocument myRep;
    public System.Windows.Forms.Form myParent;
    private System.Windows.Forms.Timer TMReportLoader;
	/// <summary>
	/// Required designer variable.
	/// </summary>
    private System.ComponentModel.IContainer components;
	public frmReport()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
        this.myCrystalViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
        this.STBMain = new System.Windows.Forms.StatusBar();
        this.PanelInfo = new System.Windows.Forms.StatusBarPanel();
        this.PBStatus = new System.Windows.Forms.ProgressBar();
        this.cmdRefresh = new System.Windows.Forms.Button();
        this.TMReportLoader = new System.Windows.Forms.Timer(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.PanelInfo)).BeginInit();
        this.SuspendLayout();
        // 
        // myCrystalViewer
        // 
        this.myCrystalViewer.ActiveViewIndex = -1;
        this.myCrystalViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.myCrystalViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.myCrystalViewer.Cursor = System.Windows.Forms.Cursors.IBeam;
        this.myCrystalViewer.Location = new System.Drawing.Point(0, 0);
        this.myCrystalViewer.Name = "myCrystalViewer";
        this.myCrystalViewer.ShowRefreshButton = false;
        this.myCrystalViewer.Size = new System.Drawing.Size(792, 549);
        this.myCrystalViewer.TabIndex = 0;
        this.myCrystalViewer.Error += new CrystalDecisions.Windows.Forms.ExceptionEventHandler(this.myCrystalViewer_Error);
        // 
        // STBMain
        // 
        this.STBMain.Location = new System.Drawing.Point(0, 553);
        this.STBMain.Name = "STBMain";
        this.STBMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.PanelInfo});
        this.STBMain.ShowPanels = true;
        this.STBMain.Size = new System.Drawing.Size(792, 20);
        this.STBMain.TabIndex = 6;
        this.STBMain.Text = "Progress";
        // 
        // PanelInfo
        // 
        this.PanelInfo.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
        this.PanelInfo.Name = "PanelInfo";
        this.PanelInfo.Text = "Reading Data...";
        this.PanelInfo.Width = 140;
        // 
        // PBStatus
        // 
        this.PBStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.PBStatus.Location = new System.Drawing.Point(152, 556);
        this.PBStatus.Name = "PBStatus";
        this.PBStatus.Size = new System.Drawing.Size(616, 16);
        this.PBStatus.TabIndex = 7;
        // 
        // cmdRefresh
        // 
        this.cmdRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.cmdRefresh.Image = ((System.Drawing.Image)(resources.GetObject("cmdRefresh.Image")));
        this.cmdRefresh.Location = new System.Drawing.Point(392, 4);
        this.cmdRefresh.Name = "cmdRefresh";
        this.cmdRefresh.Size = new System.Drawing.Size(24, 24);
        this.cmdRefresh.TabIndex = 8;
        this.cmdRefresh.Visible = false;
        this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
        // 
        // TMReportLoader
        // 
        this.TMReportLoader.Interval = 1000;
        this.TMReportLoader.Tick += new System.EventHandler(this.TMReportLoader_Tick);
        // 
        // frmReport
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(792, 573);
        this.Controls.Add(this.cmdRefresh);
        this.Controls.Add(this.PBStatus);
        this.Controls.Add(this.STBMain);
        this.Controls.Add(this.myCrystalViewer);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "frmReport";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Report Viewer";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Load += new System.EventHandler(this.frmReport_Load);
        ((System.ComponentModel.ISupportInitialize)(this.PanelInfo)).EndInit();
        this.ResumeLayout(false);

	}
    #endregion

    /// <summary>
    /// Binding is deferred to the 1000 ms timer so this window can appear before the report loads.
    /// </summary>
    private void frmReport_Load(object sender, System.EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;

        myCrystalViewer.EnableToolTips = true;
        myCrystalViewer.DisplayToolbar = true;
        myCrystalViewer.ShowTextSearchButton = true;
        TMReportLoader.Enabled = true;
        myParent.Hide();
    }

    public void ShowReport()
    {
        try
        {
            // The progress thread animates the bar while assigning ReportSource keeps this thread
            // busy.
            Application.DoEvents();
            Thread t = CreateProgressBarThread();
            StartProgressBar(t);
            try
            {
                myCrystalViewer.ReportSource = myRep;
            }
            finally
            {
                EndProgressBar(t);
            }
        }
        catch (System.Exception ex)
        {
             MessageBox.Show("Exception: " + ex.ToString(), "Report could not be created", System.Windows.Forms.MessageBoxButtons.OK);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private Thread CreateProgressBarThread()
    {
        Thread th = new Thread(new ThreadStart(ThreadWorkingHelper));
        th.Name = "ProgressBar Helper";
        return th;
    }

    private void StartProgressBar(Thread myThread)
    {
        PBStatus.Visible = true;
        PBStatus.Minimum = 0;
        PBStatus.Maximum = 100;
        PBStatus.Value = 0;
        STBMain.Panels[0].Text = "Getting Data...";
        myThread.Start();
    }

    private void EndProgressBar(Thread myThread)
    {
        myThread.Abort();
        PBStatus.Visible = false;
        STBMain.Panels[0].Text = "Idle";
    }

    /// <summary>
    /// The bar rises by 1 every 100 ms. Near 95% of Maximum the Maximum grows by half, so the bar
    /// never fills. With Maximum 100, value 96 raises it to 150. Maximum/100 is still 1 there, so
    /// value 97 raises it to 200. Every exception is swallowed, so stopping the thread ends it
    /// silently.
    /// </summary>
    public void ThreadWorkingHelper()
    {
        try
        {
        bool bEnd = false;
        while (!bEnd)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                PBStatus.Value = PBStatus.Value + 1;
                if ((PBStatus.Value / (PBStatus.Maximum / 100)) > 95)
                    PBStatus.Maximum = PBStatus.Maximum + ((PBStatus.Maximum / 100)*50);
            });
            Thread.Sleep(100);
        }
    }
    catch (ThreadInterruptedException)
    {    }
    catch (ThreadAbortException)
    {    }
    catch (Exception)
    {    }
    }

    private void myRep_RefreshReport(object sender, EventArgs e)
    {
        
    }

    private void cmdRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            Thread t = CreateProgressBarThread();
            StartProgressBar(t);
            myCrystalViewer.RefreshReport();
            EndProgressBar(t);
        }
        catch (System.Exception ex)
        {
            MessageBox.Show("Exception: " + ex.ToString(), "Report could not be created", System.Windows.Forms.MessageBoxButtons.OK);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void TMReportLoader_Tick(object sender, EventArgs e)
    {
        // The timer is disabled first so ShowReport runs only once.
        TMReportLoader.Enabled = false;
        ShowReport();
    }

    private void myCrystalViewer_Error(object source, CrystalDecisions.Windows.Forms.ExceptionEventArgs e)
    {
        string errormsg = "Crystal Viewer Error while loading the Report " + source.ToString() + "\r\n" +
                            "\r\nException details below:" +
                            "\r\n------------------------" +
                            "\r\n" + e.Exception.ToString();
        // UserData is appended only when present.
        if (null != e.UserData)
            errormsg = String.Concat(errormsg, "\r\n\r\nUserData details below:\r\n------------------------------\r\n", e.UserData.ToString());

        CStaticHelpers.ShowErrorMessage(errormsg, "CrystalViewer");
        e.Handled = true;
    }
    
}
