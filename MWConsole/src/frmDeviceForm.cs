using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	// Device Management
	public class frmDeviceForm : System.Windows.Forms.Form
	{

		#region Globals
		CDeviceCollection dvc;
		System.Windows.Forms.StatusBar statusBar;
		int id;
		bool modified=false;

		private System.Windows.Forms.Label lblDeviceID;
		private System.Windows.Forms.Label lblSystemID;
		private System.Windows.Forms.Label lblIPAddress;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblReportedName;
		private System.Windows.Forms.Label lblAssignedName;
		private System.Windows.Forms.Label lblShortDescription;
		private System.Windows.Forms.Label lblLongDescription;
		private System.Windows.Forms.Label lblAdminName;
		private System.Windows.Forms.Label lblMobileContact;
		private System.Windows.Forms.Label lblOfficeContact;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblDateCreated;
		private System.Windows.Forms.Label lblDateLastSeen;
		private System.Windows.Forms.Label lblPager;
		private System.Windows.Forms.Label lblDatePurchased;
		private System.Windows.Forms.Label lblDateRetired;
		private System.Windows.Forms.Label lblRecordStatus;
        private System.Windows.Forms.TextBox txtDeviceID;
		private System.Windows.Forms.TextBox txtAssignedName;
		private System.Windows.Forms.TextBox txtReportedName;
		private System.Windows.Forms.TextBox txtLongDescription;
		private System.Windows.Forms.TextBox txtShortDescription;
		private System.Windows.Forms.TextBox txtPager;
		private System.Windows.Forms.TextBox txtMobileContact;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.TextBox txtAdminName;
		private System.Windows.Forms.TextBox txtOffContact;
		private System.Windows.Forms.TextBox txtLocation;
		private System.Windows.Forms.Label lblTimeZone;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.ComboBox cboTimeZone;
		private System.Windows.Forms.DateTimePicker dtpDateCreated;
		private System.Windows.Forms.DateTimePicker dtpDatePurchased;
		private System.Windows.Forms.DateTimePicker dtpDateRetired;
		private System.Windows.Forms.ComboBox cboSystemID;
		private System.Windows.Forms.DateTimePicker dtpDateLastSeen;
		private System.Windows.Forms.ComboBox cboDeviceType;
		private System.Windows.Forms.ComboBox cboDeviceStatus;
		private System.Windows.Forms.ComboBox cboRecordStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolBarButton tbrSave;
		private System.Windows.Forms.ToolBarButton tbrClear;
		private System.Windows.Forms.ToolBarButton tbrClose;
		private System.Windows.Forms.ToolBarButton sep1;
		private System.Windows.Forms.ToolBarButton sep2;
		private System.Windows.Forms.ToolBar tbrDevices;
		private System.Windows.Forms.ImageList imgDeviecs;
		private System.Windows.Forms.TextBox txtIPA4;
		private System.Windows.Forms.TextBox txtIPA3;
		private System.Windows.Forms.TextBox txtIPA2;
		private System.Windows.Forms.TextBox txtIPA1;
		private System.Windows.Forms.Panel pnlIP;
		private System.Windows.Forms.ToolBarButton tbbCreate;
		private System.Windows.Forms.ToolBarButton tbrSearch;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ImageList imlView;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;
		private CKBManager CKBManager = new CKBManager();
		#endregion

		#region Construction
		public frmDeviceForm()
		{

			try
			{
				InitializeComponent();

				txtIPA1.Leave += new System.EventHandler(this.txtIPA_Leave);
				txtIPA2.Leave += new System.EventHandler(this.txtIPA_Leave);
				txtIPA3.Leave += new System.EventHandler(this.txtIPA_Leave);
				txtIPA4.Leave += new System.EventHandler(this.txtIPA_Leave);

				//Get handle of statusbar
				statusBar = CMWGlobals.StatusBar;

				//Fill Timezone combo box with values
                cboTimeZone.DataSource = CMWGlobals.TimeZones.enumerateTimeZone();
                // DisplayMember and ValueMember name properties of the time zone objects. The
                // saved value is read back as CTimeZone.TimeZoneID.
                cboTimeZone.DisplayMember = "Name";
                cboTimeZone.ValueMember = "TimeZoneID";

			}
			catch(Exception excp)
			{
				// A failure here is passed to the shared handler, and the form is still created.
				CStaticHelpers.HandleException(excp, true);
			}
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public CDeviceCollection DeviceDataSource
		{
			set { dvc = value; }
			get { return dvc; }
		}

		[Browsable(false)]
		public int DeviceID
		{
			set { id = value; }
			get { return id; }
		}
		#endregion

		#region Destruction
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Designer Generated
		
		#region Component Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDeviceForm));
			this.lblDeviceID = new System.Windows.Forms.Label();
			this.lblSystemID = new System.Windows.Forms.Label();
			this.lblIPAddress = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblReportedName = new System.Windows.Forms.Label();
			this.lblAssignedName = new System.Windows.Forms.Label();
			this.lblShortDescription = new System.Windows.Forms.Label();
			this.lblLongDescription = new System.Windows.Forms.Label();
			this.lblAdminName = new System.Windows.Forms.Label();
			this.lblMobileContact = new System.Windows.Forms.Label();
			this.lblOfficeContact = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblDateCreated = new System.Windows.Forms.Label();
			this.lblDateLastSeen = new System.Windows.Forms.Label();
			this.lblPager = new System.Windows.Forms.Label();
			this.lblDatePurchased = new System.Windows.Forms.Label();
			this.lblDateRetired = new System.Windows.Forms.Label();
			this.lblRecordStatus = new System.Windows.Forms.Label();
			this.txtDeviceID = new System.Windows.Forms.TextBox();
			this.txtAssignedName = new System.Windows.Forms.TextBox();
			this.txtReportedName = new System.Windows.Forms.TextBox();
			this.txtLongDescription = new System.Windows.Forms.TextBox();
			this.txtShortDescription = new System.Windows.Forms.TextBox();
			this.txtPager = new System.Windows.Forms.TextBox();
			this.txtMobileContact = new System.Windows.Forms.TextBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.txtAdminName = new System.Windows.Forms.TextBox();
			this.txtOffContact = new System.Windows.Forms.TextBox();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.cboTimeZone = new System.Windows.Forms.ComboBox();
			this.dtpDateCreated = new System.Windows.Forms.DateTimePicker();
			this.dtpDateLastSeen = new System.Windows.Forms.DateTimePicker();
			this.dtpDatePurchased = new System.Windows.Forms.DateTimePicker();
			this.dtpDateRetired = new System.Windows.Forms.DateTimePicker();
			this.cboSystemID = new System.Windows.Forms.ComboBox();
			this.cboDeviceType = new System.Windows.Forms.ComboBox();
			this.cboDeviceStatus = new System.Windows.Forms.ComboBox();
			this.cboRecordStatus = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbrDevices = new System.Windows.Forms.ToolBar();
			this.sep1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tbbCreate = new System.Windows.Forms.ToolBarButton();
			this.tbrSave = new System.Windows.Forms.ToolBarButton();
			this.tbrClear = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbrSearch = new System.Windows.Forms.ToolBarButton();
			this.sep2 = new System.Windows.Forms.ToolBarButton();
			this.tbrClose = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imlView = new System.Windows.Forms.ImageList(this.components);
			this.imgDeviecs = new System.Windows.Forms.ImageList(this.components);
			this.pnlIP = new System.Windows.Forms.Panel();
			this.txtIPA4 = new System.Windows.Forms.TextBox();
			this.txtIPA3 = new System.Windows.Forms.TextBox();
			this.txtIPA2 = new System.Windows.Forms.TextBox();
			this.txtIPA1 = new System.Windows.Forms.TextBox();
			this.cmdClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.pnlIP.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDeviceID
			// 
			this.lblDeviceID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDeviceID.Location = new System.Drawing.Point(8, 96);
			this.lblDeviceID.Name = "lblDeviceID";
			this.lblDeviceID.Size = new System.Drawing.Size(117, 18);
			this.lblDeviceID.TabIndex = 0;
			this.lblDeviceID.Text = "Device ID";
			// 
			// lblSystemID
			// 
			this.lblSystemID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSystemID.Location = new System.Drawing.Point(376, 96);
			this.lblSystemID.Name = "lblSystemID";
			this.lblSystemID.Size = new System.Drawing.Size(117, 18);
			this.lblSystemID.TabIndex = 18;
			this.lblSystemID.Text = "System ID";
			// 
			// lblIPAddress
			// 
			this.lblIPAddress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblIPAddress.Location = new System.Drawing.Point(8, 168);
			this.lblIPAddress.Name = "lblIPAddress";
			this.lblIPAddress.Size = new System.Drawing.Size(117, 19);
			this.lblIPAddress.TabIndex = 6;
			this.lblIPAddress.Text = "Device IP Address";
			// 
			// lblType
			// 
			this.lblType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblType.Location = new System.Drawing.Point(8, 192);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(117, 18);
			this.lblType.TabIndex = 12;
			this.lblType.Text = "Device Type";
			// 
			// lblReportedName
			// 
			this.lblReportedName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblReportedName.Location = new System.Drawing.Point(8, 120);
			this.lblReportedName.Name = "lblReportedName";
			this.lblReportedName.Size = new System.Drawing.Size(150, 18);
			this.lblReportedName.TabIndex = 2;
			this.lblReportedName.Text = "Device Reported Name";
			// 
			// lblAssignedName
			// 
			this.lblAssignedName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAssignedName.Location = new System.Drawing.Point(8, 144);
			this.lblAssignedName.Name = "lblAssignedName";
			this.lblAssignedName.Size = new System.Drawing.Size(159, 18);
			this.lblAssignedName.TabIndex = 4;
			this.lblAssignedName.Text = "Device Assigned Name";
			// 
			// lblShortDescription
			// 
			this.lblShortDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblShortDescription.Location = new System.Drawing.Point(9, 384);
			this.lblShortDescription.Name = "lblShortDescription";
			this.lblShortDescription.Size = new System.Drawing.Size(122, 18);
			this.lblShortDescription.TabIndex = 42;
			this.lblShortDescription.Text = "Short Description";
			// 
			// lblLongDescription
			// 
			this.lblLongDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLongDescription.Location = new System.Drawing.Point(8, 408);
			this.lblLongDescription.Name = "lblLongDescription";
			this.lblLongDescription.Size = new System.Drawing.Size(117, 19);
			this.lblLongDescription.TabIndex = 44;
			this.lblLongDescription.Text = "Long Description";
			// 
			// lblAdminName
			// 
			this.lblAdminName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAdminName.Location = new System.Drawing.Point(376, 144);
			this.lblAdminName.Name = "lblAdminName";
			this.lblAdminName.Size = new System.Drawing.Size(117, 18);
			this.lblAdminName.TabIndex = 22;
			this.lblAdminName.Text = "Admin Name";
			// 
			// lblMobileContact
			// 
			this.lblMobileContact.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMobileContact.Location = new System.Drawing.Point(376, 192);
			this.lblMobileContact.Name = "lblMobileContact";
			this.lblMobileContact.Size = new System.Drawing.Size(117, 18);
			this.lblMobileContact.TabIndex = 26;
			this.lblMobileContact.Text = "Mobile Contact";
			// 
			// lblOfficeContact
			// 
			this.lblOfficeContact.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblOfficeContact.Location = new System.Drawing.Point(376, 168);
			this.lblOfficeContact.Name = "lblOfficeContact";
			this.lblOfficeContact.Size = new System.Drawing.Size(117, 19);
			this.lblOfficeContact.TabIndex = 24;
			this.lblOfficeContact.Text = "Office Contact";
			// 
			// lblStatus
			// 
			this.lblStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStatus.Location = new System.Drawing.Point(8, 240);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(117, 19);
			this.lblStatus.TabIndex = 16;
			this.lblStatus.Text = "Device Status";
			// 
			// lblEmail
			// 
			this.lblEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEmail.Location = new System.Drawing.Point(376, 216);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(117, 19);
			this.lblEmail.TabIndex = 28;
			this.lblEmail.Text = "E-mail";
			// 
			// lblDateCreated
			// 
			this.lblDateCreated.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDateCreated.Location = new System.Drawing.Point(8, 320);
			this.lblDateCreated.Name = "lblDateCreated";
			this.lblDateCreated.Size = new System.Drawing.Size(117, 19);
			this.lblDateCreated.TabIndex = 34;
			this.lblDateCreated.Text = "Date Created";
			// 
			// lblDateLastSeen
			// 
			this.lblDateLastSeen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDateLastSeen.Location = new System.Drawing.Point(8, 344);
			this.lblDateLastSeen.Name = "lblDateLastSeen";
			this.lblDateLastSeen.Size = new System.Drawing.Size(117, 19);
			this.lblDateLastSeen.TabIndex = 36;
			this.lblDateLastSeen.Text = "Date last Seen";
			// 
			// lblPager
			// 
			this.lblPager.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblPager.Location = new System.Drawing.Point(376, 240);
			this.lblPager.Name = "lblPager";
			this.lblPager.Size = new System.Drawing.Size(117, 18);
			this.lblPager.TabIndex = 30;
			this.lblPager.Text = "Pager";
			// 
			// lblDatePurchased
			// 
			this.lblDatePurchased.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDatePurchased.Location = new System.Drawing.Point(376, 320);
			this.lblDatePurchased.Name = "lblDatePurchased";
			this.lblDatePurchased.Size = new System.Drawing.Size(117, 19);
			this.lblDatePurchased.TabIndex = 38;
			this.lblDatePurchased.Text = "Date Purchased";
			// 
			// lblDateRetired
			// 
			this.lblDateRetired.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDateRetired.Location = new System.Drawing.Point(376, 344);
			this.lblDateRetired.Name = "lblDateRetired";
			this.lblDateRetired.Size = new System.Drawing.Size(117, 19);
			this.lblDateRetired.TabIndex = 40;
			this.lblDateRetired.Text = "Date Retired";
			// 
			// lblRecordStatus
			// 
			this.lblRecordStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblRecordStatus.Location = new System.Drawing.Point(376, 120);
			this.lblRecordStatus.Name = "lblRecordStatus";
			this.lblRecordStatus.Size = new System.Drawing.Size(120, 19);
			this.lblRecordStatus.TabIndex = 20;
			this.lblRecordStatus.Text = "Record Status";
			// 
			// txtDeviceID
			// 
			this.txtDeviceID.Location = new System.Drawing.Point(168, 94);
			this.txtDeviceID.Name = "txtDeviceID";
			this.txtDeviceID.ReadOnly = true;
			this.txtDeviceID.Size = new System.Drawing.Size(184, 20);
			this.txtDeviceID.TabIndex = 1;
			this.txtDeviceID.Text = "";
			this.toolTip1.SetToolTip(this.txtDeviceID, "Displays the ID of the device. This field is uneditable");
			// 
			// txtAssignedName
			// 
			this.txtAssignedName.Location = new System.Drawing.Point(168, 144);
			this.txtAssignedName.Name = "txtAssignedName";
			this.txtAssignedName.Size = new System.Drawing.Size(184, 20);
			this.txtAssignedName.TabIndex = 5;
			this.txtAssignedName.Text = "";
			this.toolTip1.SetToolTip(this.txtAssignedName, "Allows you to enter the Device Assigned Name");
			// 
			// txtReportedName
			// 
			this.txtReportedName.Location = new System.Drawing.Point(168, 120);
			this.txtReportedName.Name = "txtReportedName";
			this.txtReportedName.Size = new System.Drawing.Size(184, 20);
			this.txtReportedName.TabIndex = 3;
			this.txtReportedName.Text = "";
			this.toolTip1.SetToolTip(this.txtReportedName, "Allows you to enter the Device Reported Name");
			// 
			// txtLongDescription
			// 
			this.txtLongDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtLongDescription.Location = new System.Drawing.Point(168, 408);
			this.txtLongDescription.Multiline = true;
			this.txtLongDescription.Name = "txtLongDescription";
			this.txtLongDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLongDescription.Size = new System.Drawing.Size(536, 99);
			this.txtLongDescription.TabIndex = 45;
			this.txtLongDescription.Text = "";
			this.toolTip1.SetToolTip(this.txtLongDescription, "Allows you enter a long description of this device");
			// 
			// txtShortDescription
			// 
			this.txtShortDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtShortDescription.Location = new System.Drawing.Point(168, 384);
			this.txtShortDescription.Name = "txtShortDescription";
			this.txtShortDescription.Size = new System.Drawing.Size(536, 20);
			this.txtShortDescription.TabIndex = 43;
			this.txtShortDescription.Text = "";
			this.toolTip1.SetToolTip(this.txtShortDescription, "Allows you enter a short description of this device");
			// 
			// txtPager
			// 
			this.txtPager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPager.Location = new System.Drawing.Point(504, 240);
			this.txtPager.Name = "txtPager";
			this.txtPager.Size = new System.Drawing.Size(200, 20);
			this.txtPager.TabIndex = 31;
			this.txtPager.Text = "";
			this.toolTip1.SetToolTip(this.txtPager, "Allows you to enter the pager of administrator");
			// 
			// txtMobileContact
			// 
			this.txtMobileContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMobileContact.Location = new System.Drawing.Point(504, 192);
			this.txtMobileContact.Name = "txtMobileContact";
			this.txtMobileContact.Size = new System.Drawing.Size(200, 20);
			this.txtMobileContact.TabIndex = 27;
			this.txtMobileContact.Text = "";
			this.toolTip1.SetToolTip(this.txtMobileContact, "Allows you to enter the cell number of administrator");
			// 
			// txtEmail
			// 
			this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEmail.Location = new System.Drawing.Point(504, 216);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(200, 20);
			this.txtEmail.TabIndex = 29;
			this.txtEmail.Text = "";
			this.toolTip1.SetToolTip(this.txtEmail, "Allows you to enter the email of administrator");
			// 
			// txtAdminName
			// 
			this.txtAdminName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtAdminName.Location = new System.Drawing.Point(504, 144);
			this.txtAdminName.Name = "txtAdminName";
			this.txtAdminName.Size = new System.Drawing.Size(200, 20);
			this.txtAdminName.TabIndex = 23;
			this.txtAdminName.Text = "";
			this.toolTip1.SetToolTip(this.txtAdminName, "Allows you to enter the name of the administrator who will be responsible for this" +
				" device");
			// 
			// txtOffContact
			// 
			this.txtOffContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOffContact.Location = new System.Drawing.Point(504, 168);
			this.txtOffContact.Name = "txtOffContact";
			this.txtOffContact.Size = new System.Drawing.Size(200, 20);
			this.txtOffContact.TabIndex = 25;
			this.txtOffContact.Text = "";
			this.toolTip1.SetToolTip(this.txtOffContact, "Allows you to enter the office contact number");
			// 
			// txtLocation
			// 
			this.txtLocation.Location = new System.Drawing.Point(168, 216);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(184, 20);
			this.txtLocation.TabIndex = 15;
			this.txtLocation.Text = "";
			this.toolTip1.SetToolTip(this.txtLocation, "Allows you to enter the location of this device");
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTimeZone.Location = new System.Drawing.Point(8, 280);
			this.lblTimeZone.Name = "lblTimeZone";
			this.lblTimeZone.Size = new System.Drawing.Size(117, 19);
			this.lblTimeZone.TabIndex = 32;
			this.lblTimeZone.Text = "Device Time Zone";
			// 
			// lblLocation
			// 
			this.lblLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLocation.Location = new System.Drawing.Point(8, 216);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(117, 19);
			this.lblLocation.TabIndex = 14;
			this.lblLocation.Text = "Device Location";
			// 
			// cboTimeZone
			// 
			this.cboTimeZone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboTimeZone.ItemHeight = 13;
			this.cboTimeZone.Location = new System.Drawing.Point(168, 280);
			this.cboTimeZone.Name = "cboTimeZone";
			this.cboTimeZone.Size = new System.Drawing.Size(536, 21);
			this.cboTimeZone.TabIndex = 33;
			this.cboTimeZone.Text = "<none>";
			this.toolTip1.SetToolTip(this.cboTimeZone, "Allows you to select the time zone in which this device is located");
			// 
			// dtpDateCreated
			// 
			this.dtpDateCreated.Location = new System.Drawing.Point(168, 320);
			this.dtpDateCreated.Name = "dtpDateCreated";
			this.dtpDateCreated.Size = new System.Drawing.Size(184, 20);
			this.dtpDateCreated.TabIndex = 35;
			this.toolTip1.SetToolTip(this.dtpDateCreated, "Allows you to select the date on which it is created");
			// 
			// dtpDateLastSeen
			// 
			this.dtpDateLastSeen.Location = new System.Drawing.Point(168, 344);
			this.dtpDateLastSeen.Name = "dtpDateLastSeen";
			this.dtpDateLastSeen.Size = new System.Drawing.Size(184, 20);
			this.dtpDateLastSeen.TabIndex = 37;
			this.toolTip1.SetToolTip(this.dtpDateLastSeen, "Allows you to select the date on which it was last seen");
			// 
			// dtpDatePurchased
			// 
			this.dtpDatePurchased.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtpDatePurchased.Location = new System.Drawing.Point(504, 320);
			this.dtpDatePurchased.Name = "dtpDatePurchased";
			this.dtpDatePurchased.TabIndex = 39;
			this.toolTip1.SetToolTip(this.dtpDatePurchased, "Allows you to select the date on which it was purchased");
			// 
			// dtpDateRetired
			// 
			this.dtpDateRetired.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtpDateRetired.Location = new System.Drawing.Point(504, 344);
			this.dtpDateRetired.Name = "dtpDateRetired";
			this.dtpDateRetired.TabIndex = 41;
			this.toolTip1.SetToolTip(this.dtpDateRetired, "Allows you to select the date on which it was retired");
			// 
			// cboSystemID
			// 
			this.cboSystemID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboSystemID.ItemHeight = 13;
			this.cboSystemID.Location = new System.Drawing.Point(504, 88);
			this.cboSystemID.Name = "cboSystemID";
			this.cboSystemID.Size = new System.Drawing.Size(200, 21);
			this.cboSystemID.TabIndex = 19;
			this.cboSystemID.Text = "<none>";
			this.toolTip1.SetToolTip(this.cboSystemID, "Allows you to select the SystemID");
			// 
			// cboDeviceType
			// 
			this.cboDeviceType.ItemHeight = 13;
			this.cboDeviceType.Items.AddRange(new object[] {
															   "Unknown",
															   "NT Server"});
			this.cboDeviceType.Location = new System.Drawing.Point(168, 192);
			this.cboDeviceType.Name = "cboDeviceType";
			this.cboDeviceType.Size = new System.Drawing.Size(184, 21);
			this.cboDeviceType.TabIndex = 13;
			this.cboDeviceType.Text = "<none>";
			this.toolTip1.SetToolTip(this.cboDeviceType, "Allows you to select the type of this device");
			// 
			// cboDeviceStatus
			// 
			this.cboDeviceStatus.ItemHeight = 13;
			this.cboDeviceStatus.Items.AddRange(new object[] {
																 "Doing Well",
																 "Attention Required",
																 "MalFunctioning"});
			this.cboDeviceStatus.Location = new System.Drawing.Point(168, 240);
			this.cboDeviceStatus.Name = "cboDeviceStatus";
			this.cboDeviceStatus.Size = new System.Drawing.Size(184, 21);
			this.cboDeviceStatus.TabIndex = 17;
			this.cboDeviceStatus.Text = "<none>";
			this.toolTip1.SetToolTip(this.cboDeviceStatus, "Allows you to select the device status");
			// 
			// cboRecordStatus
			// 
			this.cboRecordStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboRecordStatus.ItemHeight = 13;
			this.cboRecordStatus.Items.AddRange(new object[] {
																 "Retired",
																 "Created Manually",
																 "Auto Discovered",
																 "Auto Discovered - Acknowleged"});
			this.cboRecordStatus.Location = new System.Drawing.Point(504, 120);
			this.cboRecordStatus.Name = "cboRecordStatus";
			this.cboRecordStatus.Size = new System.Drawing.Size(200, 21);
			this.cboRecordStatus.TabIndex = 21;
			this.cboRecordStatus.Text = "<none>";
			this.toolTip1.SetToolTip(this.cboRecordStatus, "Allows you to select the Recrod Status");
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Info;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(712, 23);
			this.label1.TabIndex = 45;
			this.label1.Text = "Device Information";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbrDevices
			// 
			this.tbrDevices.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbrDevices.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.sep1,
																						  this.toolBarButton1,
																						  this.tbbCreate,
																						  this.tbrSave,
																						  this.tbrClear,
																						  this.toolBarButton2,
																						  this.tbrSearch,
																						  this.sep2,
																						  this.tbrClose});
			this.tbrDevices.ButtonSize = new System.Drawing.Size(60, 40);
			this.tbrDevices.DropDownArrows = true;
			this.tbrDevices.ImageList = this.imageList1;
			this.tbrDevices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tbrDevices.Location = new System.Drawing.Point(0, 23);
			this.tbrDevices.Name = "tbrDevices";
			this.tbrDevices.ShowToolTips = true;
			this.tbrDevices.Size = new System.Drawing.Size(712, 42);
			this.tbrDevices.TabIndex = 46;
			this.tbrDevices.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// sep1
			// 
			this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbCreate
			// 
			this.tbbCreate.ImageIndex = 9;
			this.tbbCreate.Tag = "Create";
			this.tbbCreate.Text = "New KB Article";
			this.tbbCreate.ToolTipText = "Create a new Knowledge Base article";
			// 
			// tbrSave
			// 
			this.tbrSave.ImageIndex = 11;
			this.tbrSave.Tag = "Save";
			this.tbrSave.Text = "Save";
			this.tbrSave.ToolTipText = "Save this Device";
			// 
			// tbrClear
			// 
			this.tbrClear.ImageIndex = 21;
			this.tbrClear.Tag = "Clear";
			this.tbrClear.Text = "Clear";
			this.tbrClear.ToolTipText = "Clear Device Form";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbrSearch
			// 
			this.tbrSearch.ImageIndex = 15;
			this.tbrSearch.Tag = "Search";
			this.tbrSearch.Text = "Search KB";
			this.tbrSearch.ToolTipText = "Search knowledge base for articles associated with this device";
			// 
			// sep2
			// 
			this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep2.Visible = false;
			// 
			// tbrClose
			// 
			this.tbrClose.ImageIndex = 6;
			this.tbrClose.Tag = "Close";
			this.tbrClose.Text = "Close";
			this.tbrClose.ToolTipText = "Close this Form";
			this.tbrClose.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Empty;
			// 
			// imlView
			// 
			this.imlView.ImageSize = new System.Drawing.Size(16, 16);
			this.imlView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlView.ImageStream")));
			this.imlView.TransparentColor = System.Drawing.Color.Empty;
			// 
			// imgDeviecs
			// 
			this.imgDeviecs.ImageSize = new System.Drawing.Size(16, 16);
			this.imgDeviecs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDeviecs.ImageStream")));
			this.imgDeviecs.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnlIP
			// 
			this.pnlIP.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.txtIPA4,
																				this.txtIPA3,
																				this.txtIPA2,
																				this.txtIPA1});
			this.pnlIP.Location = new System.Drawing.Point(168, 168);
			this.pnlIP.Name = "pnlIP";
			this.pnlIP.Size = new System.Drawing.Size(184, 21);
			this.pnlIP.TabIndex = 7;
			// 
			// txtIPA4
			// 
			this.txtIPA4.Location = new System.Drawing.Point(144, 0);
			this.txtIPA4.MaxLength = 3;
			this.txtIPA4.Name = "txtIPA4";
			this.txtIPA4.Size = new System.Drawing.Size(40, 20);
			this.txtIPA4.TabIndex = 11;
			this.txtIPA4.Text = "0";
			this.toolTip1.SetToolTip(this.txtIPA4, "These four text boxes allow you to enter the IP address of this device");
			// 
			// txtIPA3
			// 
			this.txtIPA3.Location = new System.Drawing.Point(96, 0);
			this.txtIPA3.MaxLength = 3;
			this.txtIPA3.Name = "txtIPA3";
			this.txtIPA3.Size = new System.Drawing.Size(40, 20);
			this.txtIPA3.TabIndex = 10;
			this.txtIPA3.Text = "0";
			this.toolTip1.SetToolTip(this.txtIPA3, "These four text boxes allow you to enter the IP address of this device");
			// 
			// txtIPA2
			// 
			this.txtIPA2.Location = new System.Drawing.Point(48, 0);
			this.txtIPA2.MaxLength = 3;
			this.txtIPA2.Name = "txtIPA2";
			this.txtIPA2.Size = new System.Drawing.Size(40, 20);
			this.txtIPA2.TabIndex = 9;
			this.txtIPA2.Text = "0";
			this.toolTip1.SetToolTip(this.txtIPA2, "These four text boxes allow you to enter the IP address of this device");
			// 
			// txtIPA1
			// 
			this.txtIPA1.Location = new System.Drawing.Point(0, 0);
			this.txtIPA1.MaxLength = 3;
			this.txtIPA1.Name = "txtIPA1";
			this.txtIPA1.Size = new System.Drawing.Size(40, 20);
			this.txtIPA1.TabIndex = 8;
			this.txtIPA1.Text = "0";
			this.toolTip1.SetToolTip(this.txtIPA1, "These four text boxes allow you to enter the IP address of this device");
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdClose.ImageIndex = 6;
			this.cmdClose.ImageList = this.imageList1;
			this.cmdClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cmdClose.Location = new System.Drawing.Point(648, 0);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(64, 24);
			this.cmdClose.TabIndex = 52;
			this.cmdClose.Text = "Close";
			this.cmdClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "MWConsole.chm";
			// 
			// frmDeviceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(600, 500);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(712, 517);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdClose,
																		  this.pnlIP,
																		  this.tbrDevices,
																		  this.label1,
																		  this.cboRecordStatus,
																		  this.cboDeviceStatus,
																		  this.cboDeviceType,
																		  this.cboSystemID,
																		  this.dtpDateRetired,
																		  this.dtpDatePurchased,
																		  this.dtpDateLastSeen,
																		  this.dtpDateCreated,
																		  this.cboTimeZone,
																		  this.txtLocation,
																		  this.lblTimeZone,
																		  this.lblLocation,
																		  this.txtPager,
																		  this.txtMobileContact,
																		  this.txtEmail,
																		  this.txtAdminName,
																		  this.txtOffContact,
																		  this.txtShortDescription,
																		  this.txtLongDescription,
																		  this.txtReportedName,
																		  this.txtAssignedName,
																		  this.txtDeviceID,
																		  this.lblRecordStatus,
																		  this.lblDateRetired,
																		  this.lblDatePurchased,
																		  this.lblPager,
																		  this.lblDateLastSeen,
																		  this.lblDateCreated,
																		  this.lblEmail,
																		  this.lblStatus,
																		  this.lblOfficeContact,
																		  this.lblMobileContact,
																		  this.lblAdminName,
																		  this.lblLongDescription,
																		  this.lblShortDescription,
																		  this.lblAssignedName,
																		  this.lblReportedName,
																		  this.lblType,
																		  this.lblIPAddress,
																		  this.lblSystemID,
																		  this.lblDeviceID});
			this.helpProvider1.SetHelpKeyword(this, "CreatinganewDevice.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDeviceForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Device";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDeviceForm_Closing);
			this.Load += new System.EventHandler(this.frmDeviceForm_Load);
			this.Enter += new System.EventHandler(this.frmDeviceForm_Enter);
			this.pnlIP.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		#endregion

		#region Public Methods
		#region Clear frmDeviceForm
		/// <summary>
		/// Resets every field to empty or to its first list item, and all dates to now. Once the
		/// change handlers are attached, clearing marks the form as modified.
		/// </summary>
		private void clearfrmDeviceForm()
		{
			txtDeviceID.Text ="";
			txtReportedName.Text="";
			txtAssignedName.Text="";
			txtIPA1.Text="";
			txtIPA2.Text="";
			txtIPA3.Text="";
			txtIPA4.Text="";
			// SelectedIndex 0 requires each of these lists to contain at least one item. The time
			// zone list depends on the data returned by enumerateTimeZone.
			cboDeviceStatus.SelectedIndex = 0;
			cboDeviceType.SelectedIndex = 0;
			cboRecordStatus.SelectedIndex = 0;
			txtLocation.Text="";
			txtAdminName.Text="";
			txtOffContact.Text="";
			txtMobileContact.Text="";
			txtEmail.Text="";
			txtPager.Text="";
			txtShortDescription.Text="";
			txtLongDescription.Text="";
			cboTimeZone.SelectedIndex = 0;
			cboDeviceStatus.SelectedIndex=0;
			cboDeviceStatus.SelectedIndex=0;
			cboRecordStatus.SelectedIndex=0;
			dtpDateCreated.Format = DateTimePickerFormat.Custom;
			dtpDateCreated.CustomFormat="MMM dd, yyyy hh:mm:ss tt";
			dtpDateCreated.Value = System.DateTime.Now;
			dtpDateLastSeen.Format= DateTimePickerFormat.Custom;
			dtpDateLastSeen.CustomFormat="MMM dd, yyyy hh:mm:ss tt";
			dtpDateLastSeen.Value = System.DateTime.Now;
			dtpDatePurchased.Format= DateTimePickerFormat.Custom;
			dtpDatePurchased.CustomFormat="MMM dd, yyyy hh:mm:ss tt";
			dtpDatePurchased.Value = System.DateTime.Now;
			dtpDateRetired.Format= DateTimePickerFormat.Custom;
			dtpDateRetired.CustomFormat="MMM dd, yyyy hh:mm:ss tt";
			dtpDateRetired.Value = System.DateTime.Now;
		}
		#endregion Clear frmDeviceForm

		#region Give Status Index
		//this is a private method and retrieves the status index
		//& return it back to calling function and stores in DB.
		private int giveStatusIndex(int number)
		{
			// Maps 1000 to 0 and 2000 to 1. Every other value, including 0 and negative numbers,
			// maps to 2.
			if(number == 1000)
			{
				return 0;
			}
			else
			{
				if(number == 2000)
				{
					return 1;
				}
				else
				{
					return 2;
				}
			}

		}
		#endregion giveStatusIndex

		#region START PROCESSING

		#region Diplay Device Stuff
		private void frmDeviceForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				//Get Index of ID in collection
				int index;
				// Load reads the collection, so DeviceDataSource and DeviceID must be set before
				// the form is shown. An id that is not in the collection leaves the designer
				// defaults in place and the caption as "Device".
				index = dvc.IndexOfKey(id);

				//If not -1 use index to get device 
				if (index != -1)
				{
					
					// get System based on index
					Device dev = (Device) dvc.GetByIndex(index); 
					txtDeviceID.Text = dev.DeviceID.ToString();
					txtReportedName.Text = dev.DeviceReportedName;
					txtAssignedName.Text = dev.DeviceAssignedName;

					//Break DeviceIP into 4 pieces for display
					ArrayList ips = split_ipaddress(dev.DeviceIPMain);
					if(ips[0].ToString() != null)
					{
						txtIPA1.Text = ips[0].ToString();
					}
					else
					{
						txtIPA1.Text = "0";
					}
					if(ips[1].ToString() != null)
					{
						txtIPA2.Text = ips[1].ToString();
					}
					else
					{
						txtIPA2.Text = "0";
					}
					if(ips[2].ToString() != null)
					{
						txtIPA3.Text = ips[2].ToString();
					}
					else
					{
						txtIPA3.Text = "0";
					}
					if(ips[3].ToString() != null)
					{
						txtIPA4.Text = ips[3].ToString();
					}
					else
					{
						txtIPA4.Text = "0";
					}

					//Get the combo box status
					cboDeviceType.SelectedIndex = Int32.Parse(dev.DeviceType.ToString());
					txtLocation.Text = dev.Location;
					cboDeviceStatus.SelectedIndex = Int32.Parse(dev.DeviceStatus.ToString());
					cboRecordStatus.SelectedIndex = Int32.Parse(dev.RecordStatus.ToString());
					txtAdminName.Text = dev.AdminName;
					txtOffContact.Text = dev.AdminOfficePhone;
					txtMobileContact.Text = dev.AdminMobilePhone;
					txtEmail.Text = dev.AdminEmail;
					txtPager.Text = dev.AdminPager;
					txtShortDescription.Text = dev.ShortDescription;
					txtLongDescription.Text = dev.LongDescription;

					//Select appropriate timezone
					int tzlistindex = Int32.Parse(dev.DeviceTimeZone.ToString());
					// -1 means no time zone is stored. Any other value is matched by TimeZoneID,
					// because that is the ValueMember of the list.
					if(tzlistindex != -1)
					{
						cboTimeZone.SelectedValue = tzlistindex;
					}
					else
					{
						cboTimeZone.Text = "<none>";
					}
				
					//Get the DateTimePicker with format and value
					DateTime dt = dev.DateCreated;
					// The new format is applied after the value is set, so it only changes how the
					// date is displayed.
					dtpDateCreated.Value = dt;
					dtpDateCreated.Format = DateTimePickerFormat.Custom;
					dtpDateCreated.CustomFormat = "MMMM dd, yyyy - hh:mm:ss tt";
					dt = dev.DateLastSeen;
					dtpDateLastSeen.Value = dt;
					dtpDateLastSeen.Format = DateTimePickerFormat.Custom;
					dtpDateLastSeen.CustomFormat = "MMMM dd, yyyy - hh:mm:ss tt";
					dt = dev.DatePurchased;
					dtpDatePurchased.Value = dt;
					dtpDatePurchased.Format = DateTimePickerFormat.Custom;
					dtpDatePurchased.CustomFormat = "MMMM dd, yyyy - hh:mm:ss tt";
					dt = dev.DateRetired;
					dtpDateRetired.Value = dt;
					dtpDateRetired.Format = DateTimePickerFormat.Custom;
					dtpDateRetired.CustomFormat = "MMMM dd, yyyy - hh:mm:ss tt";
					
					//Stick the name on the form caption
					this.Text = "Device - " + txtAssignedName.Text;

				}
				// The change handlers are attached only after the fields have been filled, so
				// loading a record does not mark the form as modified. Moving this call above the
				// field assignments would make every freshly opened device prompt to save on
				// close.
				registerEvents();
			}
			catch(Exception excep)
			{
				CStaticHelpers.HandleException(excep, true);
			}
		}
		#endregion Display Device Stuff

		#region Add or Update Device
		public void saveDevice()
		{
			try
			{
				//Create device
				if(txtAssignedName.Text!= "")
				{
					// An id found in the collection updates that record; otherwise a new device is
					// added. Clear empties the ID box but leaves the id unchanged, so saving after
					// Clear still targets the same record.
					int index = dvc.IndexOfKey(id);
					if(index > -1)
					{
						Device dev = (Device)dvc.GetByIndex(index);
						dev.DeviceReportedName = txtReportedName.Text;
						dev.DeviceAssignedName = txtAssignedName.Text;
						dev.DeviceIPMain = join_ips(txtIPA1.Text,txtIPA2.Text,txtIPA3.Text,txtIPA4.Text);
						dev.Location = txtLocation.Text;
						dev.AdminName = txtAdminName.Text;
						dev.AdminOfficePhone = txtOffContact.Text;
						dev.AdminMobilePhone = txtMobileContact.Text;
						dev.AdminEmail = txtEmail.Text;
						dev.AdminPager = txtPager.Text;
						dev.ShortDescription = txtShortDescription.Text;
						dev.LongDescription = txtLongDescription.Text;
						// On update, a combo with no selection keeps the stored value instead of
						// writing -1.
						if(cboDeviceType.SelectedIndex != -1)
						{
							dev.DeviceType = cboDeviceType.SelectedIndex;
						}
						if(cboDeviceStatus.SelectedIndex != -1 )
						{
							dev.DeviceStatus = cboDeviceStatus.SelectedIndex;
						}
						if(cboRecordStatus.SelectedIndex != -1)
						{
							dev.RecordStatus = cboRecordStatus.SelectedIndex;
						}
						if(cboTimeZone.SelectedIndex != -1)
						{
							dev.DeviceTimeZone = ((CTimeZone)cboTimeZone.SelectedItem).TimeZoneID;
						}
						dev.DateCreated = dtpDateCreated.Value;
						dev.DateLastSeen = dtpDateLastSeen.Value;
						dev.DatePurchased = dtpDatePurchased.Value;
						dev.DateRetired = dtpDateRetired.Value;
                        dvc.update(dev);
						MessageBox.Show(CMWGlobals.GetMsg("msg_dev_upd"),CMWGlobals.GetMsg("cap_dev_mngr"));
						// The modified flag is reset only after a successful save. A failed add
						// leaves it set, so closing the form still asks about unsaved changes.
						modified = false;
					}
					else
					{
						Device d = new Device();
						d.DeviceReportedName = txtReportedName.Text;
						d.DeviceAssignedName = txtAssignedName.Text;
						d.DeviceIPMain = join_ips(txtIPA1.Text,txtIPA2.Text,txtIPA3.Text,txtIPA4.Text);
						// On add, the selected indexes are stored as they are, including -1 when
						// nothing is selected.
						d.DeviceType = cboDeviceType.SelectedIndex;
						d.Location = txtLocation.Text;
						d.DeviceStatus = cboDeviceStatus.SelectedIndex;
						d.RecordStatus = cboRecordStatus.SelectedIndex;
						d.AdminName = txtAdminName.Text;
						d.AdminOfficePhone = txtOffContact.Text;
						d.AdminMobilePhone = txtMobileContact.Text;
						d.AdminEmail = txtEmail.Text;
						d.AdminPager = txtPager.Text;
						d.ShortDescription = txtShortDescription.Text;
						d.LongDescription = txtLongDescription.Text;
						d.DeviceTimeZone = ((CTimeZone)cboTimeZone.SelectedItem).TimeZoneID;
						d.DateCreated = dtpDateCreated.Value;
						d.DateLastSeen = dtpDateLastSeen.Value;
						d.DatePurchased = dtpDatePurchased.Value;
						d.DateRetired = dtpDateRetired.Value;
				
						long addResult;
						addResult = dvc.add(d);

						//Text in DeviceID Text Box
						if(addResult != -1)
						{		
							txtDeviceID.Text = d.DeviceID.ToString();
							// The new id is kept so that the next save updates this device instead
							// of adding it again.
							id = d.DeviceID;
							MessageBox.Show(CMWGlobals.GetMsg("msg_dev_add"),CMWGlobals.GetMsg("cap_dev_mngr"));
							modified = false;
						}
						else
						{
							// dvc.add signals failure by returning -1.
							MessageBox.Show(CMWGlobals.GetMsg("msg_dev_noadd"),CMWGlobals.GetMsg("cap_dev_mngr"));
						}
					}
				}
				else
				{
					MessageBox.Show(CMWGlobals.GetMsg("msg_dev_Nm"),CMWGlobals.GetMsg("cap_dev_mngr"));
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		
		}
		#endregion Add or Update Device

		#endregion

		#region Need To Modify Events
		private void registerEvents()
		{
			txtAssignedName.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtReportedName.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtLongDescription.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtShortDescription.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtLocation.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtPager.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtMobileContact.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtAdminName.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtEmail.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtOffContact.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtIPA4.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtIPA3.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtIPA2.TextChanged += new System.EventHandler(this.textBox_textChanged);
			txtIPA1.TextChanged += new System.EventHandler(this.textBox_textChanged);

			dtpDateCreated.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
			dtpDateLastSeen.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
			dtpDatePurchased.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
			dtpDateRetired.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);

			cboSystemID.SelectedIndexChanged += new System.EventHandler(this.combo_selectedIndexChanged);
			cboDeviceType.SelectedIndexChanged += new System.EventHandler(this.combo_selectedIndexChanged);
			cboRecordStatus.SelectedIndexChanged += new System.EventHandler(this.combo_selectedIndexChanged);
			cboTimeZone.SelectedIndexChanged += new System.EventHandler(this.combo_selectedIndexChanged);
			cboDeviceStatus.SelectedIndexChanged += new System.EventHandler(this.combo_selectedIndexChanged);

		}
		#endregion

		#region Join and Split IP Address
		//Join, and Split an IP Address
		public string join_ips(string ipa1, string ipa2, string ipa3, string ipa4)
		{
			string piece1 = ipa1 + "." + ipa2+ ".";
			string piece2 = ipa3 + "." + ipa4;
			int index = (piece1.Length);
			piece1 = piece1.Insert(index,piece2);
			return piece1;
		}

		//Splits up an Ip Address
		public ArrayList split_ipaddress(string ipaddress)
		{
			ArrayList ipaSplitValue = new ArrayList(4); 
			int countIPA = 0;
			int index=0;
			char[] cSplitIPA = ipaddress.ToCharArray();
			// The placeholder "a" is removed on the first pass before any character is added, so
			// it never reaches the result.
			string ipatemp = new string('a',1);
			while(countIPA < ipaddress.Length)
			{
				if(ipatemp.Length != 0)
				{
					ipatemp = ipatemp.Remove(0,ipatemp.Length);
				}
				while(countIPA != (ipaddress.Length) && !cSplitIPA[countIPA].ToString().Equals("."))
				{
					ipatemp = ipatemp.Insert(index, cSplitIPA[countIPA].ToString());
					index++;
					countIPA++;
				}
				ipaSplitValue.Add(ipatemp);
				index = 0;
				// Steps past the dot that ended the run, or past the end of the string, which
				// stops the outer loop.
				countIPA++;
			}
			if(ipaddress.EndsWith("."))
			{
				ipaSplitValue.Add("");
			}
			return ipaSplitValue;
		}
		#endregion

		#endregion
		
		#region Validations
		#region Validate IP Address
		private void txtIPA_Leave(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.TextBox tb = (TextBox)sender;
				// An empty box, as Clear leaves it, is not checked.
				if(tb.Text.Length == 0)
					return;

				//Check whether text is a number
				bool proceed = true;
				// Every character must be numeric before the text is parsed. A non-numeric
				// character resets the box to "0" and returns focus to it.
				for(int index = 0; index < tb.Text.Length; index++)
				{
					if(!System.Char.IsNumber(tb.Text.ToString(),index))
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_vld_ip"),CMWGlobals.GetMsg("cap_dev_mngr"));
						tb.Focus();
						tb.Text = "0";
						proceed = false;
						break;
					}
				}
				if(proceed == false)
				{
					tb.Text = "0";
				}
				else
				{
					//If a number then verify IP boundary con
					int number = int.Parse(tb.Text);
					// Each part of the address must be in the range 0 to 255.
					if(number < 0 || number >= 256)
					{
						MessageBox.Show(CMWGlobals.GetMsg("msg_vld_ip"),CMWGlobals.GetMsg("cap_dev_mngr"));
						tb.Text = "0";
						tb.Focus();
					}
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}
		#endregion
		#endregion

		#region Toolbar Stuff
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				// These cases must match the Tag strings set on the toolbar buttons in the
				// designer. A button whose tag is not listed does nothing.
				switch(e.Button.Tag.ToString())
				{
					case "Save":
						saveDevice();
						break;
			
					case "Clear":
						clearfrmDeviceForm();
						break;
			
					case "Close":
						Close();
						break;

					case "Create":
						// The new article is created already linked to this form's device id.
						CKBArticle temp = new CKBArticle();
						temp.DeviceIds.Add(this.DeviceID);
						frmCKBArticleForm ckbaf = new frmCKBArticleForm(temp, true, true);
						ckbaf.MdiParent = this.MdiParent;
						ckbaf.Show();
						break;

					case "Search":
						// A null result does nothing. Otherwise the result is shown in an existing
						// knowledge-base manager window if one is open, so only one such window is
						// kept. This branch requires the form to have an MDI parent.
						CKBArticleCollection col = this.CKBManager.search(this.DeviceID, true);
						if(col != null)
						{
							bool found = false;
							Form [] activeForms = this.MdiParent.MdiChildren;
							foreach(Form frm in activeForms)
							{
								if(frm.GetType() == typeof(frmCKBManagerForm))
								{
									frmCKBManagerForm temp2 = (frmCKBManagerForm) frm;
									temp2.Articles = col;
									temp2.fillList();
									frm.WindowState= FormWindowState.Maximized;
									frm.Activate();
									found = true;
									break;
								}
							}
							if(found == false)
							{
								frmCKBManagerForm ckbmf = new frmCKBManagerForm();
								ckbmf.MdiParent = this.MdiParent;
								ckbmf.WindowState= FormWindowState.Maximized;
								ckbmf.Show();
								// The articles are assigned after Show, so fillList runs on a form
								// that is already loaded.
								ckbmf.Articles = col;
								ckbmf.fillList();
							}
						}
						break;
				}
			}
			catch(Exception excp)
			{
				CStaticHelpers.HandleException(excp, true);
			}
		}
		#endregion

		#region Event Handlers
		private void frmDeviceForm_Enter(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Maximized;
			// The status bar must have at least two panels.
			statusBar.Panels[0].Text = CMWGlobals.GetMsg("cap_dev_mngr");
			statusBar.Panels[1].Text = CMWGlobals.GetMsg("status_dm_open") + " " + id;

		}

		private void textBox_textChanged(object sender, System.EventArgs e)
		{
			modified = true;
		}

		private void combo_selectedIndexChanged(object sender, System.EventArgs e)
		{
			modified = true;
		}

		private void DateTime_ValueChanged(object sender, System.EventArgs e)
		{
			modified = true;
		}

		private void frmDeviceForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(modified)
			{
				DialogResult dr = MessageBox.Show(CMWGlobals.GetMsg("msg_device_exit"), 
					CMWGlobals.GetMsg("cap_dev_mngr"), MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);
				// Yes saves and lets the close go ahead. No closes without saving. Cancel keeps
				// the form open.
				if(dr == DialogResult.Yes)
				{
					this.saveDevice();
				}
				else
				{
					if(dr == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
				}
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
