using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for dataSourceDetails.
	/// </summary>
	public class ctlDataSourceDetails : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelDatasourceDetails;
		private System.Windows.Forms.TextBox textDataSourcePropertyTable;
		private System.Windows.Forms.TextBox textDataSourceContainer;
		private System.Windows.Forms.Label lblDataSourceContainer;
		private System.Windows.Forms.TextBox textDataSourcePass;
		private System.Windows.Forms.Label lblDataSourcePass;
		private System.Windows.Forms.TextBox textDataSourceUID;
		private System.Windows.Forms.Label lblDataSourceUID;
		private System.Windows.Forms.TextBox textDataSourceDSN;
		private System.Windows.Forms.Label lblDataSourceDSN;
		private System.Windows.Forms.ComboBox cbDataSourceType;
		private System.Windows.Forms.Label lblDataSourceType;
		private System.Windows.Forms.TextBox textDataSourceName;
		private System.Windows.Forms.Label lblDataSourceName;
		private System.Windows.Forms.TextBox textDataSourceID;
		private System.Windows.Forms.Label lblDataSourcePropertyTable;
		public CDataSource ds;

		/// <summary>
		/// Running top offset used by RealignElements; it must be 0 when a realign starts, and
		/// RealignElements resets it after each pass.
		/// </summary>
		private int y=0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctlDataSourceDetails()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ds = new CDataSource();
			
			ArrayList typeValues = new ArrayList();

			// ALL is left out of the list, so the combo index matches the enum order minus ALL.
			// FillFields and the validators treat SelectedIndex as ds.Type, which holds only while
			// ALL is not before any real type.
			foreach(DataSourceTypes myEnumMember in System.Enum.GetValues(typeof(DataSourceTypes)))
			{
				if(myEnumMember.Equals(DataSourceTypes.Invalid) == false)
				{
					typeValues.Add(myEnumMember);
				}
			}

			cbDataSourceType.DataSource=typeValues;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelDatasourceDetails = new System.Windows.Forms.Panel();
            this.textDataSourcePropertyTable = new System.Windows.Forms.TextBox();
            this.lblDataSourcePropertyTable = new System.Windows.Forms.Label();
            this.textDataSourceContainer = new System.Windows.Forms.TextBox();
            this.lblDataSourceContainer = new System.Windows.Forms.Label();
            this.textDataSourcePass = new System.Windows.Forms.TextBox();
            this.lblDataSourcePass = new System.Windows.Forms.Label();
            this.textDataSourceUID = new System.Windows.Forms.TextBox();
            this.lblDataSourceUID = new System.Windows.Forms.Label();
            this.textDataSourceDSN = new System.Windows.Forms.TextBox();
            this.lblDataSourceDSN = new System.Windows.Forms.Label();
            this.cbDataSourceType = new System.Windows.Forms.ComboBox();
            this.lblDataSourceType = new System.Windows.Forms.Label();
            this.textDataSourceName = new System.Windows.Forms.TextBox();
            this.lblDataSourceName = new System.Windows.Forms.Label();
            this.textDataSourceID = new System.Windows.Forms.TextBox();
            this.panelDatasourceDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDatasourceDetails
            // 
            this.panelDatasourceDetails.Controls.Add(this.textDataSourcePropertyTable);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourcePropertyTable);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourceContainer);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourceContainer);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourcePass);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourcePass);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourceUID);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourceUID);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourceDSN);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourceDSN);
            this.panelDatasourceDetails.Controls.Add(this.cbDataSourceType);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourceType);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourceName);
            this.panelDatasourceDetails.Controls.Add(this.lblDataSourceName);
            this.panelDatasourceDetails.Controls.Add(this.textDataSourceID);
            this.panelDatasourceDetails.Location = new System.Drawing.Point(0, 0);
            this.panelDatasourceDetails.Name = "panelDatasourceDetails";
            this.panelDatasourceDetails.Size = new System.Drawing.Size(264, 176);
            this.panelDatasourceDetails.TabIndex = 5;
            // 
            // textDataSourcePropertyTable
            // 
            this.textDataSourcePropertyTable.Location = new System.Drawing.Point(72, 144);
            this.textDataSourcePropertyTable.Name = "textDataSourcePropertyTable";
            this.textDataSourcePropertyTable.Size = new System.Drawing.Size(184, 20);
            this.textDataSourcePropertyTable.TabIndex = 13;
            this.textDataSourcePropertyTable.Text = "";
            // 
            // lblDataSourcePropertyTable
            // 
            this.lblDataSourcePropertyTable.Location = new System.Drawing.Point(0, 136);
            this.lblDataSourcePropertyTable.Name = "lblDataSourcePropertyTable";
            this.lblDataSourcePropertyTable.Size = new System.Drawing.Size(64, 24);
            this.lblDataSourcePropertyTable.TabIndex = 12;
            this.lblDataSourcePropertyTable.Text = "Property Table";
            // 
            // textDataSourceContainer
            // 
            this.textDataSourceContainer.Location = new System.Drawing.Point(72, 120);
            this.textDataSourceContainer.Name = "textDataSourceContainer";
            this.textDataSourceContainer.Size = new System.Drawing.Size(184, 20);
            this.textDataSourceContainer.TabIndex = 11;
            this.textDataSourceContainer.Text = "";
            // 
            // lblDataSourceContainer
            // 
            this.lblDataSourceContainer.Location = new System.Drawing.Point(0, 120);
            this.lblDataSourceContainer.Name = "lblDataSourceContainer";
            this.lblDataSourceContainer.Size = new System.Drawing.Size(56, 16);
            this.lblDataSourceContainer.TabIndex = 10;
            this.lblDataSourceContainer.Text = "Container";
            // 
            // textDataSourcePass
            // 
            this.textDataSourcePass.Location = new System.Drawing.Point(72, 96);
            this.textDataSourcePass.Name = "textDataSourcePass";
            this.textDataSourcePass.PasswordChar = '*';
            this.textDataSourcePass.Size = new System.Drawing.Size(184, 20);
            this.textDataSourcePass.TabIndex = 9;
            this.textDataSourcePass.Text = "";
            // 
            // lblDataSourcePass
            // 
            this.lblDataSourcePass.Location = new System.Drawing.Point(0, 96);
            this.lblDataSourcePass.Name = "lblDataSourcePass";
            this.lblDataSourcePass.Size = new System.Drawing.Size(56, 16);
            this.lblDataSourcePass.TabIndex = 8;
            this.lblDataSourcePass.Text = "Password";
            // 
            // textDataSourceUID
            // 
            this.textDataSourceUID.Location = new System.Drawing.Point(72, 72);
            this.textDataSourceUID.Name = "textDataSourceUID";
            this.textDataSourceUID.Size = new System.Drawing.Size(184, 20);
            this.textDataSourceUID.TabIndex = 7;
            this.textDataSourceUID.Text = "";
            // 
            // lblDataSourceUID
            // 
            this.lblDataSourceUID.Location = new System.Drawing.Point(0, 72);
            this.lblDataSourceUID.Name = "lblDataSourceUID";
            this.lblDataSourceUID.Size = new System.Drawing.Size(32, 16);
            this.lblDataSourceUID.TabIndex = 6;
            this.lblDataSourceUID.Text = "User";
            // 
            // textDataSourceDSN
            // 
            this.textDataSourceDSN.Location = new System.Drawing.Point(72, 48);
            this.textDataSourceDSN.Name = "textDataSourceDSN";
            this.textDataSourceDSN.Size = new System.Drawing.Size(184, 20);
            this.textDataSourceDSN.TabIndex = 5;
            this.textDataSourceDSN.Text = "";
            // 
            // lblDataSourceDSN
            // 
            this.lblDataSourceDSN.Location = new System.Drawing.Point(0, 48);
            this.lblDataSourceDSN.Name = "lblDataSourceDSN";
            this.lblDataSourceDSN.Size = new System.Drawing.Size(40, 16);
            this.lblDataSourceDSN.TabIndex = 4;
            this.lblDataSourceDSN.Text = "DSN";
            // 
            // cbDataSourceType
            // 
            this.cbDataSourceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataSourceType.Location = new System.Drawing.Point(72, 24);
            this.cbDataSourceType.Name = "cbDataSourceType";
            this.cbDataSourceType.Size = new System.Drawing.Size(184, 21);
            this.cbDataSourceType.TabIndex = 3;
            this.cbDataSourceType.SelectedIndexChanged += new System.EventHandler(this.cbDataSourceType_SelectedIndexChanged);
            // 
            // lblDataSourceType
            // 
            this.lblDataSourceType.Location = new System.Drawing.Point(0, 24);
            this.lblDataSourceType.Name = "lblDataSourceType";
            this.lblDataSourceType.Size = new System.Drawing.Size(40, 16);
            this.lblDataSourceType.TabIndex = 2;
            this.lblDataSourceType.Text = "Type";
            // 
            // textDataSourceName
            // 
            this.textDataSourceName.Location = new System.Drawing.Point(72, 0);
            this.textDataSourceName.Name = "textDataSourceName";
            this.textDataSourceName.Size = new System.Drawing.Size(184, 20);
            this.textDataSourceName.TabIndex = 1;
            this.textDataSourceName.Text = "";
            // 
            // lblDataSourceName
            // 
            this.lblDataSourceName.Location = new System.Drawing.Point(0, 0);
            this.lblDataSourceName.Name = "lblDataSourceName";
            this.lblDataSourceName.Size = new System.Drawing.Size(40, 16);
            this.lblDataSourceName.TabIndex = 0;
            this.lblDataSourceName.Text = "Name";
            // 
            // textDataSourceID
            // 
            this.textDataSourceID.Location = new System.Drawing.Point(48, 152);
            this.textDataSourceID.Name = "textDataSourceID";
            this.textDataSourceID.Size = new System.Drawing.Size(16, 20);
            this.textDataSourceID.TabIndex = 5;
            this.textDataSourceID.Text = "";
            this.textDataSourceID.Visible = false;
            // 
            // ctlDataSourceDetails
            // 
            this.CausesValidation = false;
            this.Controls.Add(this.panelDatasourceDetails);
            this.Name = "ctlDataSourceDetails";
            this.Size = new System.Drawing.Size(272, 176);
            this.panelDatasourceDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Keeps the passed object as ds, so later validation writes straight into the caller's
		/// data source rather than a copy held by this control.
		/// </summary>
		public void FillFields(CDataSource ds)
		{
			this.ds = ds;
			textDataSourceID.Text = ds.ID.ToString();
			textDataSourceName.Text = ds.DataSourceName;
			// Type is used as a combo index; a value outside the list makes the combo throw.
			cbDataSourceType.SelectedIndex = ds.Type;
			textDataSourceDSN.Text = ds.DSN;
			textDataSourceUID.Text = ds.UID;
			textDataSourcePass.Text = ds.Pass;
			textDataSourceContainer.Text = ds.DataContainer;
			textDataSourcePropertyTable.Text = ds.DetailPropertyTable;
		}

		/// <summary>
		/// Type 0 is a text file; any other value gets the database layout.
		/// </summary>
		public void PrepareFields(int type)
		{
			if(type == 0)
			{
				PrepareForTextfile();
			}
			else
			{
				PrepareForDatabase();
			}
		}

		public void PrepareFields()
		{
			PrepareFields(ds.Type);
		}

		
		#region Validation methods
		/// <summary>
		/// Each validator copies the field into ds first, because the ds check reads the stored
		/// value, not the control.
		/// </summary>
		public bool ValidateDataSourceName(System.ComponentModel.CancelEventArgs e)
		{
			ds.DataSourceName = textDataSourceName.Text;

			return ValidateElement(ds.ValidateDataSourceName(), e);
		}
		public bool ValidateDataSourceType(System.ComponentModel.CancelEventArgs e)
		{
			ds.Type = cbDataSourceType.SelectedIndex;

			return ValidateElement(ds.ValidateType(), e);
		}

		public bool ValidateDataSourceDSN(System.ComponentModel.CancelEventArgs e)
		{
			ds.DSN = textDataSourceDSN.Text;

			return ValidateElement(ds.ValidateDSN(), e);
		}

		public bool ValidateDataSourceUID(System.ComponentModel.CancelEventArgs e)
		{
			ds.UID = textDataSourceUID.Text;

			return ValidateElement(ds.ValidateUID(), e);
		}

		public bool ValidateDataSourcePass(System.ComponentModel.CancelEventArgs e)
		{
			ds.Pass = textDataSourcePass.Text;

			return ValidateElement(ds.ValidatePass(), e);
		}

		public bool ValidateDataSourceContainer(System.ComponentModel.CancelEventArgs e)
		{
			ds.DataContainer = textDataSourceContainer.Text;
			bool result = true;
			int validateResult = ds.ValidateContainer();

			// For a text file, result 1 is a warning: Yes keeps the user on the step, and No
			// accepts the value. Result 2 is a hard error for every type, and any other result
			// passes.
			if(ds.Type == 0 && validateResult == 1)
			{
				DialogResult r;
				r = MessageBox.Show(ds.GetLastErrorMsg(), "Text file issue", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if(r == DialogResult.Yes)
				{
					e.Cancel = true;
					result = false;
				}
			}
			else if(validateResult == 2)
			{
				result = ValidateElement(false, e);
			}

			return result;
		}

		public bool ValidateDataSourcePropertyTable(CancelEventArgs e)
		{
			ds.DetailPropertyTable = textDataSourcePropertyTable.Text;
			return ValidateElement(ds.ValidatePropertyTable(), e);
		}
		

		/// <summary>
		/// Every check runs even after one fails, so all fields are copied into ds and each error
		/// is shown in turn. e.Cancel stays true once any check sets it.
		/// </summary>
		public bool ValidateAll(System.ComponentModel.CancelEventArgs e)
		{
			bool result = true;

			if( !ValidateDataSourceName(e))
				result = false;

			if( !ValidateDataSourceType(e) )
				result = false;

			if( !ValidateDataSourceDSN(e) )
				result = false;

			if( !ValidateDataSourceUID(e) )
				result = false;

			if( !ValidateDataSourcePass(e) )
				result = false;

			if( !ValidateDataSourceContainer(e) )
				result = false;

			if( !ValidateDataSourcePropertyTable(e) )
				result = false;

			return result;
		}
		#endregion
		
		#region Property

		/// <summary>
		/// Each visibility setter realigns at once, so a hidden row leaves no gap.
		/// </summary>
		public bool DataSourceNameVisible
		{
			get	{ return textDataSourceName.Visible; }
			set 
			{
				textDataSourceName.Visible = value;
				lblDataSourceName.Visible = value;
				RealignElements();
			}
		}

		public bool DataSourceTypeVisible
		{
			get { return cbDataSourceType.Visible; }
			set
			{
				cbDataSourceType.Visible	= value;
				lblDataSourceType.Visible	= value;
				RealignElements();
			}
		}

		public bool DataSourceDSNVisible
		{
			get { return textDataSourceDSN.Visible; }
			set
			{
				textDataSourceDSN.Visible	= value;
				lblDataSourceDSN.Visible	= value;
				RealignElements();
			}
		}
		
		public bool DataSourceUIDVisible
		{
			get { return textDataSourceUID.Visible; }
			set
			{
				textDataSourceUID.Visible	= value;
				lblDataSourceUID.Visible	= value;
				RealignElements();
			}
		}

		public bool DataSourcePassVisible
		{
			get { return textDataSourcePass.Visible; }
			set
			{
				textDataSourcePass.Visible	= value;
				lblDataSourcePass.Visible	= value;
				RealignElements();
			}
		}

		public bool DataSourceContainerVisible
		{
			get { return textDataSourceContainer.Visible; }
			set
			{
				textDataSourceContainer.Visible	= value;
				lblDataSourceContainer.Visible	= value;
				RealignElements();
			}
		}

		public bool DataSourcePropertyTableVisible
		{
			get { return textDataSourcePropertyTable.Visible; }
			set
			{
				textDataSourcePropertyTable.Visible	= value;
				lblDataSourcePropertyTable.Visible	= value;
				RealignElements();
			}
		}

		public bool enableDataSourceName
		{
			get { return textDataSourceName.Enabled; }
			set { textDataSourceName.Enabled = value; }
		}


		#endregion
		
		#region Private Methods
		private void PrepareForTextfile()
		{
			// Container is always visible so nothing has to be done her
			lblDataSourceContainer.Text = "File name";
			DataSourceDSNVisible = false;
			DataSourceUIDVisible = false;
			DataSourcePassVisible = false;
			DataSourcePropertyTableVisible = false;
		}

		private void PrepareForDatabase()
		{
			// Container is always visible so nothing has to be done here
			lblDataSourceContainer.Text = "Table name";
			lblDataSourcePropertyTable.Text = "Property table";
			// If it's a new DataSource we want to prepare the container and the 
			// propertyTable
			if(ds.ID == 0)
			{
				textDataSourceContainer.Text		= "SystemEvents";
				textDataSourcePropertyTable.Text	= "SystemEventsProperties";
			}

			DataSourceDSNVisible = true;
			DataSourceUIDVisible = true;
			DataSourcePassVisible = true;
			DataSourcePropertyTableVisible = true;
		}

		/// <summary>
		/// Rows are stacked 24 px apart in a fixed order, skipping hidden ones. With three rows
		/// visible, y ends at 72 and the height becomes 96, one spare row.
		/// </summary>
		private void RealignElements()
		{
			SetElementLocation(lblDataSourceName,textDataSourceName);
			SetElementLocation(lblDataSourceType,cbDataSourceType);
			SetElementLocation(lblDataSourceDSN,textDataSourceDSN);
			SetElementLocation(lblDataSourceUID,textDataSourceUID);
			SetElementLocation(lblDataSourcePass,textDataSourcePass);
			SetElementLocation(lblDataSourceContainer,textDataSourceContainer);
			SetElementLocation(lblDataSourcePropertyTable,textDataSourcePropertyTable);
			// Set the ParentControl Size so we can see all visible controls
		
			this.Size = new Size(this.Width, y + 24);

			y = 0;
		}

		private void SetElementLocation( Label l, TextBox t )
		{
			// Visibility is taken from the label, which the setters always keep in step with its
			// field.
			if(l.Visible)
			{
				l.Top = y;
				t.Top = y;
				IncrementLocation();
			}
		}

		private void SetElementLocation( Label l, ComboBox cb )
		{
			if(l.Visible)
			{
				l.Top = y;
				cb.Top = y;
				IncrementLocation();
			}
		}

		private void IncrementLocation()
		{
			y = y + 24;
		}


		/// <summary>
		/// A failure with an empty error message returns false but neither cancels nor shows a box,
		/// so the user is not held on the step.
		/// </summary>
		private bool ValidateElement(bool bValid, System.ComponentModel.CancelEventArgs e)
		{
			if( !bValid && ds.GetLastErrorMsg() != "")
			{
				e.Cancel = true;
				MessageBox.Show(ds.GetLastErrorMsg(), "Invalid input", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return bValid;
		}
		#endregion

		/// <summary>
		/// Keeps ds.Type current as soon as the selection changes, before any validation runs.
		/// </summary>
		private void cbDataSourceType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ds.Type = cbDataSourceType.SelectedIndex;
		}
	}
}
