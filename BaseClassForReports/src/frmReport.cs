using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;

/// <summary>
/// This is a generic report form. It can display crystal reports
/// as it carries a Crystal report viewer as a member.
/// 
/// We have a seperate class for handling Reports as we wanted to have
/// an uniformed approach to reports and wanted to add additional 
/// functionality independent of the report type, so that all reports 
/// look alike and give a consistent user interface.
/// </summary>
public class frmReport : System.Windows.Forms.Form
{
	private CrystalDecisions.Windows.Forms.CrystalReportViewer myCrystalViewer;
	private System.Windows.Forms.StatusBar STBMain;
	private System.Windows.Forms.ProgressBar PBStatus;

	private System.Windows.Forms.StatusBarPanel PanelInfo;

	private System.Windows.Forms.Button cmdRefresh;
	private System.Windows.Forms.Timer TMReportLoader;
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Reference to the report document that shall be displayed
	/// </summary>
	public ReportDocument myRep = null;
	public frmReport()
	{
		
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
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
		this.myCrystalViewer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right;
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
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(792, 573);
		this.Controls.Add(this.cmdRefresh);
		this.Controls.Add(this.PBStatus);
		this.Controls.Add(this.STBMain);
		this.Controls.Add(this.myCrystalViewer);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "frmReport";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Report Viewer";
		this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		this.Load += new System.EventHandler(this.frmReport_Load);
		((System.ComponentModel.ISupportInitialize)(this.PanelInfo)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	private void frmReport_Load(object sender, System.EventArgs e)
	{
		this.Cursor = Cursors.WaitCursor;

		myCrystalViewer.EnableToolTips = true;
		myCrystalViewer.DisplayToolbar = true;
		myCrystalViewer.ShowTextSearchButton  = true;
		// The report loads on the first tick, about one second after the form loads.
		TMReportLoader.Enabled  = true;
	}

	/// <summary>
	/// Displays the report and updates the status bar according
	/// to the activity going on
	/// </summary>
	public void ShowReport()
	{
		try
		{
			// Lets pending messages run before the viewer blocks while it loads the report.
			Application.DoEvents();
			
			Thread ProgressBarThread = CreateProgressBarThread();

			StartProgressBar(ProgressBarThread);
		
			try
			{
				myCrystalViewer.ReportSource = myRep;
			}
			finally
			{
				EndProgressBar(ProgressBarThread);
			}
		}
		catch(Exception exp)
		{
			MessageBox.Show("Exception: " + exp.ToString(), 
				"Report could not be created", MessageBoxButtons.OK);
		}
		finally
		{
			// Restores the wait cursor set in frmReport_Load, whether or not loading succeeded.
			this.Cursor = Cursors.Default;
		}

	}

	private Thread CreateProgressBarThread()
	{
		Thread myThread = new Thread(new ThreadStart(ThreadWorkingHelper));
		myThread.Name = "ProgressBar Helper";
		return myThread;
	}

	private void StartProgressBar(Thread myThread)
	{
		
		PBStatus.Visible = true;
		PBStatus.Minimum = 0;
		PBStatus.Maximum = 100;
		PBStatus.Value = 0;

		// Panels[0] is PanelInfo, the only panel in the status bar.
		STBMain.Panels[0].Text = "Getting Data...";
		myThread.Start();

	}

	private void EndProgressBar(Thread myThread)
	{
		// The abort surfaces in the helper as ThreadAbortException, which it catches.
		myThread.Abort();

		PBStatus.Visible  = false;

		STBMain.Panels[0].Text = "Idle";
	}


	public void ThreadWorkingHelper()
	{
		try
		{
			bool Terminate = false;

			// Terminate is never set, so the loop runs until EndProgressBar aborts the thread.
			while (!Terminate)
			{
				this.BeginInvoke((MethodInvoker)delegate
				{
					PBStatus.Value += 1;
					// The limit keeps moving ahead of the value, so the bar never fills. At Maximum
					// 100, value 96 raises Maximum to 150. Integer division keeps 150/100 at 1, so
					// value 97 raises it to 200.
					if ((PBStatus.Value/(PBStatus.Maximum/100)) > 95)	
						PBStatus.Maximum += ((PBStatus.Maximum/100) * 50);
				});
				Thread.Sleep(100);		
			}
		}
		catch(ThreadInterruptedException) {}
		catch(ThreadAbortException) {}
		catch(Exception) {}
	}


	private void myRep_RefreshReport(object sender, EventArgs e)
	{
		
	}

	private void cmdRefresh_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			
			Thread ProgressBarThread = CreateProgressBarThread();

			StartProgressBar(ProgressBarThread);

			myCrystalViewer.RefreshReport();

			EndProgressBar(ProgressBarThread);
		}
		catch(Exception exp)
		{
			MessageBox.Show("Exception: " + exp.ToString(), 
				"Report could not be created", MessageBoxButtons.OK);
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	private void TMReportLoader_Tick(object sender, System.EventArgs e)
	{
		// The timer is switched off before loading, so the report is loaded only once and not
		// again every 1000 ms.
		TMReportLoader.Enabled = false;
		ShowReport();
	}

	private void myCrystalViewer_Error(object source, CrystalDecisions.Windows.Forms.ExceptionEventArgs e)
	{
		var strErr = "Crystal Viewer Error while loading the Report " + source.ToString() + "\r\n\r\n" +
			"Exception details below:\r\n------------------------\r\n" + e.Exception.ToString();

		// UserData details are added only when the viewer supplies them.
		if(e.UserData != null)
			strErr += "\r\n\r\nUserData details below:\r\n------------------------------\r\n" + e.UserData.ToString();

		Telvizo.DalteTro.Console.CStaticHelpers.ShowErrorMessage(strErr, "CrystalViewer");

		// no further handling by CrystalViewer as this would lead to an endless loop!
		e.Handled = true;
	}

}
