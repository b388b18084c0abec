/*
 * A wizard step where the user either types a name for a new key or picks an existing key of the
 * current format. On each ShowStep it loads the key names stored for wizardParserFormat.FormatName
 * into the combo box, and it disables the existing-key option when there are none. On ValidateStep
 * it rejects an empty new name or one already in the list; otherwise it writes KeyName and
 * TmpKeyName into wizardParserFormat. It reads the FormatName that the define_name step sets
 * earlier.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class define_key : BaseStep
	{
		private System.Windows.Forms.GroupBox gbKeyName;
		private System.Windows.Forms.RadioButton rbNew;
		private System.Windows.Forms.RadioButton rbSelectKey;
		private System.Windows.Forms.TextBox txtKeyName;
		private System.Windows.Forms.ComboBox cbSelectedKey;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public define_key()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			base.StepTitle = "Key name";
			base.StepDescription = "Choose a name for the Key. This is just for identifing the key if you want to alter it.";
			base.NextStep = "parsing_map_key";
			base.PreviousStep = "define_name";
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
			this.gbKeyName = new System.Windows.Forms.GroupBox();
			this.cbSelectedKey = new System.Windows.Forms.ComboBox();
			this.txtKeyName = new System.Windows.Forms.TextBox();
			this.rbSelectKey = new System.Windows.Forms.RadioButton();
			this.rbNew = new System.Windows.Forms.RadioButton();
			this.gbKeyName.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbKeyName
			// 
			this.gbKeyName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gbKeyName.Controls.Add(this.cbSelectedKey);
			this.gbKeyName.Controls.Add(this.txtKeyName);
			this.gbKeyName.Controls.Add(this.rbSelectKey);
			this.gbKeyName.Controls.Add(this.rbNew);
			this.gbKeyName.Location = new System.Drawing.Point(60, 20);
			this.gbKeyName.Name = "gbKeyName";
			this.gbKeyName.Size = new System.Drawing.Size(352, 152);
			this.gbKeyName.TabIndex = 1;
			this.gbKeyName.TabStop = false;
			this.gbKeyName.Text = "Name of the key";
			// 
			// cbSelectedKey
			// 
			this.cbSelectedKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSelectedKey.Enabled = false;
			this.cbSelectedKey.Location = new System.Drawing.Point(16, 112);
			this.cbSelectedKey.Name = "cbSelectedKey";
			this.cbSelectedKey.Size = new System.Drawing.Size(328, 21);
			this.cbSelectedKey.TabIndex = 3;
			// 
			// txtKeyName
			// 
			this.txtKeyName.Location = new System.Drawing.Point(16, 48);
			this.txtKeyName.MaxLength = 50;
			this.txtKeyName.Name = "txtKeyName";
			this.txtKeyName.Size = new System.Drawing.Size(328, 20);
			this.txtKeyName.TabIndex = 2;
			// 
			// rbSelectKey
			// 
			this.rbSelectKey.Location = new System.Drawing.Point(8, 80);
			this.rbSelectKey.Name = "rbSelectKey";
			this.rbSelectKey.Size = new System.Drawing.Size(168, 32);
			this.rbSelectKey.TabIndex = 1;
			this.rbSelectKey.Text = "or edit an existing key";
			this.rbSelectKey.CheckedChanged += new System.EventHandler(this.rbSelectKey_CheckedChanged);
			// 
			// rbNew
			// 
			this.rbNew.Checked = true;
			this.rbNew.Location = new System.Drawing.Point(8, 24);
			this.rbNew.Name = "rbNew";
			this.rbNew.Size = new System.Drawing.Size(168, 24);
			this.rbNew.TabIndex = 0;
			this.rbNew.TabStop = true;
			this.rbNew.Text = "New Key";
			this.rbNew.CheckedChanged += new System.EventHandler(this.rbNew_CheckedChanged);
			// 
			// define_key
			// 
			this.Controls.Add(this.gbKeyName);
			this.Name = "define_key";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.define_key_ShowStep);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.define_key_ValidateStep);
			this.Controls.SetChildIndex(this.gbKeyName, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.gbKeyName.ResumeLayout(false);
			this.gbKeyName.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		private void rbNew_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching between the two radio buttons raises CheckedChanged on both of them, so
			// the typed name is cleared both when leaving the new-key option and when returning to
			// it.
			txtKeyName.Text = "";
			txtKeyName.Enabled = rbNew.Checked;
		}

		private void rbSelectKey_CheckedChanged(object sender, System.EventArgs e)
		{
			cbSelectedKey.Enabled = rbSelectKey.Checked;
		}

		private void FillKeyList()
		{
			// With no format name the query is skipped, and the combo box keeps whatever data
			// source it already had.
			if (wizardParserFormat.FormatName == "")
			{
				return;
			}
			CDBLayer db_obj = CDBHelperObject.CreateDBObject();
			DataTable dtKeys = new DataTable();
				
			// Single quotes in the format name are doubled so they stay inside the SQL literal,
			// e.g. a'b becomes a''b.
			db_obj.FillDataTable(ref dtKeys, "SELECT name FROM keylist WHERE format_formatname = '" + wizardParserFormat.FormatName.Replace("'", "''") + "'ORDER BY name");

			// CheckIfNameExist and the Text read in ValidateStep both rely on the "name" column
			// being the display member.
			cbSelectedKey.DisplayMember = "name";
			cbSelectedKey.DataSource = dtKeys;
		}

		private void define_key_ShowStep(object sender, Telvizo.DalteTro.Console.Wizard.ShowStepEventArgs e)
		{
			FillKeyList();
			// With no stored keys the existing-key option is disabled and the new-key button
			// selected, so validation can only take the new-name path.
			if (cbSelectedKey.Items.Count == 0)
			{
				rbSelectKey.Enabled = false;
				rbNew.Select();
			}
			else
			{
				rbSelectKey.Enabled = true;
			}
			txtKeyName.Focus();
		}

		private void define_key_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (rbNew.Checked == true)
			{
				if (this.CheckIfNameExist(txtKeyName.Text) == true)
				{
					// The Key name does exist
					CStaticHelpers.ShowInfoMessage("Key already exist, please choose another name.", "Key already exist");
					e.Cancel = true;
				}
				else
				{
					// The duplicate check runs first, so an empty name only reaches this check if
					// no listed key is named "".
					if (txtKeyName.Text.Length == 0)
					{
						CStaticHelpers.ShowInfoMessage("Please type in a key name.", "No key name provided");
						e.Cancel = true;
					}
					else
					{
						// TmpKeyName is left empty for a new key and holds the chosen name when an
						// existing key is edited. KeyName carries the name in both cases.
						wizardParserFormat.TmpKeyName = "";
						wizardParserFormat.KeyName = txtKeyName.Text;
					}
				}
			}
			else
			{
				wizardParserFormat.KeyName = cbSelectedKey.Text;
				wizardParserFormat.TmpKeyName = wizardParserFormat.KeyName;
			}
		}

		private bool CheckIfNameExist(string name)
		{
			bool name_exist = false;

			// The scan compares whole names with case-sensitive string equality, so "Key" and
			// "key" count as different names.
			for( int i = 0; i < cbSelectedKey.Items.Count; i++ )
			{
				if (name == cbSelectedKey.GetItemText(cbSelectedKey.Items[i]))
				{
					name_exist = true;
					break;
				}
			}

			return name_exist;
		}
	}
}
