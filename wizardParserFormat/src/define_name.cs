/*
 * A wizard step where the user either types a name for a new format or picks an existing one from
 * the format table. On Load it fills the combo box with the stored format names and disables the
 * existing-format option if none are stored. On ValidateStep it rejects an empty new name or one
 * already listed. Otherwise it passes the chosen name to TakeActionIfNameIsChanged, which updates
 * wizardParserFormat.FormatName and clears KeyName when the format changes. It also sets
 * TmpFormatName, which the define_key step and later steps read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class define_name : BaseStep
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox gbFormatName;
		private System.Windows.Forms.ComboBox cbSelectedFormat;
		private System.Windows.Forms.TextBox txtFormatName;
		private System.Windows.Forms.RadioButton rbSelectFormat;
		private System.Windows.Forms.RadioButton rbNew;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The table is created once in the constructor. FillFormatList fills it by ref, and it
		/// then serves as the combo box's data source.
		/// </summary>
		DataTable dtFormat = null; 

		public define_name()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			base.StepTitle = "Format name";
			base.StepDescription = "Choose a name for the Format. The name is important to identify the Format for later use.";
			base.NextStep = "define_key";
			base.PreviousStep = "start";
			dtFormat = new DataTable();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbFormatName = new System.Windows.Forms.GroupBox();
			this.cbSelectedFormat = new System.Windows.Forms.ComboBox();
			this.txtFormatName = new System.Windows.Forms.TextBox();
			this.rbSelectFormat = new System.Windows.Forms.RadioButton();
			this.rbNew = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.gbFormatName.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbFormatName);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 236);
			this.panel1.TabIndex = 3;
			// 
			// gbFormatName
			// 
			this.gbFormatName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gbFormatName.Controls.Add(this.cbSelectedFormat);
			this.gbFormatName.Controls.Add(this.txtFormatName);
			this.gbFormatName.Controls.Add(this.rbSelectFormat);
			this.gbFormatName.Controls.Add(this.rbNew);
			this.gbFormatName.Location = new System.Drawing.Point(60, 20);
			this.gbFormatName.Name = "gbFormatName";
			this.gbFormatName.Size = new System.Drawing.Size(352, 152);
			this.gbFormatName.TabIndex = 3;
			this.gbFormatName.TabStop = false;
			this.gbFormatName.Text = "Format name";
			// 
			// cbSelectedFormat
			// 
			this.cbSelectedFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSelectedFormat.Enabled = false;
			this.cbSelectedFormat.Location = new System.Drawing.Point(16, 112);
			this.cbSelectedFormat.Name = "cbSelectedFormat";
			this.cbSelectedFormat.Size = new System.Drawing.Size(328, 21);
			this.cbSelectedFormat.TabIndex = 3;
			// 
			// txtFormatName
			// 
			this.txtFormatName.Location = new System.Drawing.Point(16, 48);
			this.txtFormatName.MaxLength = 50;
			this.txtFormatName.Name = "txtFormatName";
			this.txtFormatName.Size = new System.Drawing.Size(328, 20);
			this.txtFormatName.TabIndex = 2;
			// 
			// rbSelectFormat
			// 
			this.rbSelectFormat.Location = new System.Drawing.Point(8, 80);
			this.rbSelectFormat.Name = "rbSelectFormat";
			this.rbSelectFormat.Size = new System.Drawing.Size(168, 32);
			this.rbSelectFormat.TabIndex = 1;
			this.rbSelectFormat.Text = "or edit an existing format";
			this.rbSelectFormat.CheckedChanged += new System.EventHandler(this.rbSelectFormat_CheckedChanged);
			// 
			// rbNew
			// 
			this.rbNew.Checked = true;
			this.rbNew.Location = new System.Drawing.Point(8, 24);
			this.rbNew.Name = "rbNew";
			this.rbNew.Size = new System.Drawing.Size(168, 24);
			this.rbNew.TabIndex = 0;
			this.rbNew.TabStop = true;
			this.rbNew.Text = "New format";
			this.rbNew.CheckedChanged += new System.EventHandler(this.rbNew_CheckedChanged);
			// 
			// define_name
			// 
			this.Controls.Add(this.panel1);
			this.Name = "define_name";
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.define_name_ValidateStep);
			this.Load += new System.EventHandler(this.define_name_Load);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.panel1.ResumeLayout(false);
			this.gbFormatName.ResumeLayout(false);
			this.gbFormatName.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The format list is filled in this Load handler only. It is not refreshed on each
		/// ShowStep, as define_key does for its keys.
		/// </summary>
		private void define_name_Load(object sender, System.EventArgs e)
		{
			txtFormatName.Focus();
			FillFormatList();
			if (cbSelectedFormat.Items.Count == 0)
			{
				// No reselection is needed here because the designer starts with rbNew checked.
				rbSelectFormat.Enabled = false;
			}
			else
			{
				rbSelectFormat.Enabled = true;
			}
		}

		private void FillFormatList()
		{
			CDBLayer db_obj = CDBHelperObject.CreateDBObject();

			db_obj.FillDataTable(ref dtFormat, "SELECT formatname, description FROM format ORDER BY formatname");
				
			cbSelectedFormat.DisplayMember = "formatname";
			cbSelectedFormat.DataSource = dtFormat;
			
		}

		private void rbNew_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both selecting and deselecting this button, so the typed
			// name is cleared in either direction.
			txtFormatName.Text = "";
			if (rbNew.Checked)
			{
				txtFormatName.Enabled = true;
			}
			else
			{
				txtFormatName.Enabled = false;
			}
		}

		private void rbSelectFormat_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbSelectFormat.Checked)
			{
				cbSelectedFormat.Enabled = true;
			}
			else
			{
				cbSelectedFormat.Enabled = false;
			}
		}

		private void define_name_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (rbNew.Checked == true)
			{
				if (this.CheckIfNameExist(txtFormatName.Text) == true)
				{
					// The format name does exist
					CStaticHelpers.ShowInfoMessage("Format already exist, please choose another name.", "Format already exist");
					e.Cancel = true;
					txtFormatName.Focus();
				}
				else
				{
					if (txtFormatName.Text.Length == 0)
					{
						CStaticHelpers.ShowInfoMessage("Please type in a format name.", "No format name provided");
						e.Cancel = true;
						txtFormatName.Focus();
					}
					else
					{
						// The name is applied before TmpFormatName is cleared, so a new format
						// leaves TmpFormatName empty while FormatName holds the typed name.
						TakeActionIfNameIsChanged(txtFormatName.Text);
						wizardParserFormat.TmpFormatName = "";
					}
				}
			}
			else
			{
				TakeActionIfNameIsChanged(cbSelectedFormat.Text);
				// TmpFormatName holds the edited format's name only in the existing-format case.
				wizardParserFormat.TmpFormatName = cbSelectedFormat.Text;
			}
		}

		private void TakeActionIfNameIsChanged(string new_name)
		{
			// If FormatName is "A" and "B" is chosen, KeyName is cleared and FormatName becomes
			// "B". Choosing "A" again leaves both untouched, so a key picked earlier for the same
			// format is kept.
			if (wizardParserFormat.FormatName != new_name)
			{
				wizardParserFormat.KeyName = "";
				wizardParserFormat.FormatName = new_name;
			}
		}

		private bool CheckIfNameExist(string name)
		{
			bool name_exist = false;

			// The scan uses exact, case-sensitive string equality against each displayed format
			// name.
			for( int i = 0; i < cbSelectedFormat.Items.Count; i++ )
			{
				if (name == cbSelectedFormat.GetItemText(cbSelectedFormat.Items[i]))
				{
					name_exist = true;
					break;
				}
			}

			return name_exist;
		}
	}
}
