using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AccessedWebSitesReport
{
	/// <summary>
	/// Dialog for the display settings of the report.
	/// </summary>
	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdSet;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown nudTopRecords;
		private System.Windows.Forms.CheckBox chkResolveNames;

		private AccessedWebSitesReport report;
		private System.ComponentModel.Container components = null;

		public FilterForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public FilterForm(AccessedWebSitesReport r)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			report = r;
			chkResolveNames.Checked = report.ResolveHostNames;
			// The control accepts only 0 to 1000, since Maximum is set in InitializeComponent. A
			// TopRecords value outside that range makes this assignment throw.
			nudTopRecords.Value = decimal.Parse( report.TopRecords.ToString() );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterForm));
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdSet = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkResolveNames = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.nudTopRecords = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTopRecords)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(160, 144);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "Cancel";
			// 
			// cmdSet
			// 
			this.cmdSet.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdSet.Location = new System.Drawing.Point(80, 144);
			this.cmdSet.Name = "cmdSet";
			this.cmdSet.TabIndex = 4;
			this.cmdSet.Text = "Set";
			this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkResolveNames);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.nudTopRecords);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(24, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 120);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Display settings";
			// 
			// chkResolveNames
			// 
			this.chkResolveNames.Location = new System.Drawing.Point(32, 16);
			this.chkResolveNames.Name = "chkResolveNames";
			this.chkResolveNames.Size = new System.Drawing.Size(232, 32);
			this.chkResolveNames.TabIndex = 15;
			this.chkResolveNames.Text = "Resolve host names (If checked, report becomes slow)";
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Yellow;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Location = new System.Drawing.Point(16, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(240, 23);
			this.label4.TabIndex = 14;
			this.label4.Text = "To select all records, put 0 in the above control";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(168, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 24);
			this.label3.TabIndex = 13;
			this.label3.Text = "Records";
			// 
			// nudTopRecords
			// 
			this.nudTopRecords.Location = new System.Drawing.Point(104, 56);
			this.nudTopRecords.Maximum = new System.Decimal(new int[] {
																		  1000,
																		  0,
																		  0,
																		  0});
			this.nudTopRecords.Name = "nudTopRecords";
			this.nudTopRecords.Size = new System.Drawing.Size(56, 20);
			this.nudTopRecords.TabIndex = 12;
			this.nudTopRecords.Value = new System.Decimal(new int[] {
																		10,
																		0,
																		0,
																		0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Display top ";
			// 
			// FilterForm
			// 
			this.AcceptButton = this.cmdSet;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(330, 183);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdSet);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Advanced Filter Form";
			this.Load += new System.EventHandler(this.FilterForm_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudTopRecords)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		

		/// <summary>
		/// This runs before the dialog closes with OK, so the report changes only on Set. Cancel
		/// leaves both settings as they were. A value of 0 here means all records.
		/// </summary>
		private void cmdSet_Click(object sender, System.EventArgs e)
		{
			report.ResolveHostNames = chkResolveNames.Checked;
			report.TopRecords = decimal.ToInt32( nudTopRecords.Value );
		}

		private void FilterForm_Load(object sender, System.EventArgs e)
		{
		
		}


		
	}
}
