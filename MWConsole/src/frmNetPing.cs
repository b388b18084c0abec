using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Ping dialog; a background thread created on Load does the pinging while the form stays
	/// responsive.
	/// </summary>
	public class frmNetPing : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblIP;
		public System.Windows.Forms.TextBox txtIP;
		private System.Windows.Forms.Label lblCount;
		internal System.Windows.Forms.NumericUpDown nmCount;
		internal System.Windows.Forms.NumericUpDown nmBufferSize;
		private System.Windows.Forms.Label lblBufferSize;
		internal System.Windows.Forms.Button cmdPing;
		internal System.Windows.Forms.TextBox txtresult;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.NumericUpDown nmTimeOut;
		private System.Windows.Forms.Label lblTimeOut;
		private System.Windows.Forms.Label lblBytes;
		private System.Windows.Forms.Label lblMseconds;
		internal System.Windows.Forms.NumericUpDown nmSleep;
		private System.Windows.Forms.Label lblSleep;
		private System.Windows.Forms.Label lblMSeconds2;
		internal System.Windows.Forms.Button cmdCancel;
		public Thread myThread;
		private frmNetPingThreadHelper myHelper;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;

		public bool bDoPing;
		public frmNetPing()
		{
			//
			// Required for Windows Form Designer support
			//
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmNetPing));
			this.lblIP = new System.Windows.Forms.Label();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.lblCount = new System.Windows.Forms.Label();
			this.nmCount = new System.Windows.Forms.NumericUpDown();
			this.nmBufferSize = new System.Windows.Forms.NumericUpDown();
			this.lblBufferSize = new System.Windows.Forms.Label();
			this.cmdPing = new System.Windows.Forms.Button();
			this.txtresult = new System.Windows.Forms.TextBox();
			this.nmTimeOut = new System.Windows.Forms.NumericUpDown();
			this.lblTimeOut = new System.Windows.Forms.Label();
			this.lblBytes = new System.Windows.Forms.Label();
			this.lblMseconds = new System.Windows.Forms.Label();
			this.nmSleep = new System.Windows.Forms.NumericUpDown();
			this.lblSleep = new System.Windows.Forms.Label();
			this.lblMSeconds2 = new System.Windows.Forms.Label();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.nmCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmBufferSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmTimeOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmSleep)).BeginInit();
			this.SuspendLayout();
			// 
			// lblIP
			// 
			this.lblIP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblIP.Location = new System.Drawing.Point(8, 8);
			this.lblIP.Name = "lblIP";
			this.lblIP.Size = new System.Drawing.Size(128, 16);
			this.lblIP.TabIndex = 0;
			this.lblIP.Text = "IP / Hostname";
			// 
			// txtIP
			// 
			this.txtIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtIP.Location = new System.Drawing.Point(144, 8);
			this.txtIP.Name = "txtIP";
			this.txtIP.Size = new System.Drawing.Size(390, 20);
			this.txtIP.TabIndex = 1;
			this.txtIP.Text = "127.0.0.1";
			this.toolTip1.SetToolTip(this.txtIP, "The hostname or IP Address which you wish to ping.");
			// 
			// lblCount
			// 
			this.lblCount.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblCount.Location = new System.Drawing.Point(8, 32);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(128, 16);
			this.lblCount.TabIndex = 2;
			this.lblCount.Text = "Count";
			// 
			// nmCount
			// 
			this.nmCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nmCount.Location = new System.Drawing.Point(144, 32);
			this.nmCount.Maximum = new System.Decimal(new int[] {
																	10000,
																	0,
																	0,
																	0});
			this.nmCount.Name = "nmCount";
			this.nmCount.Size = new System.Drawing.Size(390, 20);
			this.nmCount.TabIndex = 6;
			this.toolTip1.SetToolTip(this.nmCount, "The number of Pings you want to do. Enter 0 for continuous pinging.");
			this.nmCount.Value = new System.Decimal(new int[] {
																  4,
																  0,
																  0,
																  0});
			// 
			// nmBufferSize
			// 
			this.nmBufferSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nmBufferSize.Increment = new System.Decimal(new int[] {
																		   2,
																		   0,
																		   0,
																		   0});
			this.nmBufferSize.Location = new System.Drawing.Point(144, 56);
			this.nmBufferSize.Maximum = new System.Decimal(new int[] {
																		 10240,
																		 0,
																		 0,
																		 0});
			this.nmBufferSize.Minimum = new System.Decimal(new int[] {
																		 2,
																		 0,
																		 0,
																		 0});
			this.nmBufferSize.Name = "nmBufferSize";
			this.nmBufferSize.Size = new System.Drawing.Size(302, 20);
			this.nmBufferSize.TabIndex = 8;
			this.toolTip1.SetToolTip(this.nmBufferSize, "The datasize, which is sent to the target. By default, this is 32 bytes. This can" +
				" be up to 10240 bytes (10 Kbytes).");
			this.nmBufferSize.Value = new System.Decimal(new int[] {
																	   32,
																	   0,
																	   0,
																	   0});
			this.nmBufferSize.ValueChanged += new System.EventHandler(this.nmBufferSize_ValueChanged);
			// 
			// lblBufferSize
			// 
			this.lblBufferSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBufferSize.Location = new System.Drawing.Point(8, 56);
			this.lblBufferSize.Name = "lblBufferSize";
			this.lblBufferSize.Size = new System.Drawing.Size(128, 16);
			this.lblBufferSize.TabIndex = 7;
			this.lblBufferSize.Text = "BufferSize";
			// 
			// cmdPing
			// 
			this.cmdPing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdPing.Location = new System.Drawing.Point(192, 136);
			this.cmdPing.Name = "cmdPing";
			this.cmdPing.Size = new System.Drawing.Size(64, 24);
			this.cmdPing.TabIndex = 9;
			this.cmdPing.Text = "Ping";
			this.toolTip1.SetToolTip(this.cmdPing, "Hit this button to start the ping operation. Once started, you will be able to ab" +
				"ort it by clicking the cancel button, or closing the window.");
			this.cmdPing.Click += new System.EventHandler(this.cmdPing_Click);
			// 
			// txtresult
			// 
			this.txtresult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtresult.Location = new System.Drawing.Point(8, 168);
			this.txtresult.Multiline = true;
			this.txtresult.Name = "txtresult";
			this.txtresult.ReadOnly = true;
			this.txtresult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtresult.Size = new System.Drawing.Size(526, 250);
			this.txtresult.TabIndex = 10;
			this.txtresult.Text = "";
			this.toolTip1.SetToolTip(this.txtresult, "Displays the results");
			// 
			// nmTimeOut
			// 
			this.nmTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nmTimeOut.Location = new System.Drawing.Point(144, 80);
			this.nmTimeOut.Maximum = new System.Decimal(new int[] {
																	  60000,
																	  0,
																	  0,
																	  0});
			this.nmTimeOut.Name = "nmTimeOut";
			this.nmTimeOut.Size = new System.Drawing.Size(302, 20);
			this.nmTimeOut.TabIndex = 12;
			this.toolTip1.SetToolTip(this.nmTimeOut, "The value in milliseconds for which the ping waits for a response from the target" +
				". Its maximum value can be 60000 milliseconds.");
			this.nmTimeOut.Value = new System.Decimal(new int[] {
																	1000,
																	0,
																	0,
																	0});
			// 
			// lblTimeOut
			// 
			this.lblTimeOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTimeOut.Location = new System.Drawing.Point(8, 80);
			this.lblTimeOut.Name = "lblTimeOut";
			this.lblTimeOut.Size = new System.Drawing.Size(128, 16);
			this.lblTimeOut.TabIndex = 11;
			this.lblTimeOut.Text = "TimeOut";
			// 
			// lblBytes
			// 
			this.lblBytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblBytes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBytes.Location = new System.Drawing.Point(454, 56);
			this.lblBytes.Name = "lblBytes";
			this.lblBytes.Size = new System.Drawing.Size(80, 16);
			this.lblBytes.TabIndex = 13;
			this.lblBytes.Text = "bytes";
			// 
			// lblMseconds
			// 
			this.lblMseconds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMseconds.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMseconds.Location = new System.Drawing.Point(454, 80);
			this.lblMseconds.Name = "lblMseconds";
			this.lblMseconds.Size = new System.Drawing.Size(80, 16);
			this.lblMseconds.TabIndex = 14;
			this.lblMseconds.Text = "milliseconds";
			// 
			// nmSleep
			// 
			this.nmSleep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.nmSleep.Location = new System.Drawing.Point(144, 104);
			this.nmSleep.Maximum = new System.Decimal(new int[] {
																	60000,
																	0,
																	0,
																	0});
			this.nmSleep.Minimum = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.nmSleep.Name = "nmSleep";
			this.nmSleep.Size = new System.Drawing.Size(302, 20);
			this.nmSleep.TabIndex = 16;
			this.toolTip1.SetToolTip(this.nmSleep, "Just like the real System Ping command, you can specify a wait time between each" +
				" ping. This can be maximum 60000 milliseconds.");
			this.nmSleep.Value = new System.Decimal(new int[] {
																  200,
																  0,
																  0,
																  0});
			// 
			// lblSleep
			// 
			this.lblSleep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSleep.Location = new System.Drawing.Point(8, 104);
			this.lblSleep.Name = "lblSleep";
			this.lblSleep.Size = new System.Drawing.Size(128, 16);
			this.lblSleep.TabIndex = 15;
			this.lblSleep.Text = "Sleep between Pings";
			// 
			// lblMSeconds2
			// 
			this.lblMSeconds2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblMSeconds2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMSeconds2.Location = new System.Drawing.Point(454, 104);
			this.lblMSeconds2.Name = "lblMSeconds2";
			this.lblMSeconds2.Size = new System.Drawing.Size(80, 16);
			this.lblMSeconds2.TabIndex = 17;
			this.lblMSeconds2.Text = "milliseconds";
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdCancel.Location = new System.Drawing.Point(264, 136);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(64, 24);
			this.cmdCancel.TabIndex = 18;
			this.cmdCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.cmdCancel, "Use this button to abort the ping operation.");
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// frmNetPing
			// 
			this.AcceptButton = this.cmdPing;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(542, 423);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lblMSeconds2);
			this.Controls.Add(this.nmSleep);
			this.Controls.Add(this.lblSleep);
			this.Controls.Add(this.lblMseconds);
			this.Controls.Add(this.lblBytes);
			this.Controls.Add(this.nmTimeOut);
			this.Controls.Add(this.lblTimeOut);
			this.Controls.Add(this.txtresult);
			this.Controls.Add(this.cmdPing);
			this.Controls.Add(this.nmBufferSize);
			this.Controls.Add(this.lblBufferSize);
			this.Controls.Add(this.nmCount);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.txtIP);
			this.Controls.Add(this.lblIP);
			this.helpProvider1.SetHelpKeyword(this, "PingTool.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(550, 450);
			this.Name = "frmNetPing";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ping";
			this.Load += new System.EventHandler(this.frmNetPing_Load);
			this.Closed += new System.EventHandler(this.frmNetPing_Closed);
			((System.ComponentModel.ISupportInitialize)(this.nmCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmBufferSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmTimeOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmSleep)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmNetPing_Load(object sender, System.EventArgs e)
		{
			CStaticHelpers.setToolTipForNumericUpDownControl(this.nmBufferSize, this.toolTip1, "The datasize, which is sent to the target. By default, this is 32 bytes. This can be up to 10240 bytes (10 Kbytes)");
			CStaticHelpers.setToolTipForNumericUpDownControl(this.nmCount, this.toolTip1, "The number of Pings you want to do. Enter 0 for continuous pinging.");
			CStaticHelpers.setToolTipForNumericUpDownControl(this.nmSleep, this.toolTip1, "Just like the real System Ping command, you can specify a wait time between each ping. This can be maximum 60000 milliseconds");
			CStaticHelpers.setToolTipForNumericUpDownControl(this.nmTimeOut, this.toolTip1, "The value in milliseconds for which the ping waits for a response from the target. Its maximum value can be 60000 milliseconds");	

			// Cancel stays off until a ping starts.
			cmdCancel.Enabled = false;
			cmdPing.Enabled = true;

			myHelper = new frmNetPingThreadHelper();
			myHelper.myFrm = this;
			myThread = new Thread(new ThreadStart(myHelper.HandleThread)); 
			
			myThread.Start();
			// The worker is parked as soon as it starts, and Ping resumes it.
			myThread.Suspend();
		}

		private void cmdPing_Click(object sender, System.EventArgs e)
		{
			cmdCancel.Enabled = true;
			cmdPing.Enabled = false;

			// Set before Resume so the woken worker finds a run request.
			bDoPing = true;
			myThread.Resume();			
		}

		private void frmNetPing_Closed(object sender, System.EventArgs e)
		{
			myHelper.bAbortThread = true;
			// Resume throws on a thread that is not suspended, so it is only called while the
			// worker is parked. The abort flag is set first so the woken thread sees it.
			if (myThread.ThreadState == System.Threading.ThreadState.Suspended)
			{
				myThread.Resume();
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			bDoPing = false;
		}

		private void nmBufferSize_ValueChanged(object sender, System.EventArgs e)
		{
			// Typed input can be odd, so it is bumped up to the next even value: 33 becomes 34 and
			// 10239 becomes 10240, still within the maximum. The assignment raises ValueChanged
			// again, which finds an even value and stops.
			if (this.nmBufferSize.Value % 2 != 0)
			{
				this.nmBufferSize.Value = Math.Ceiling(this.nmBufferSize.Value / 2) * 2;
			}
		}

	}
}
