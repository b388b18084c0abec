/*
 * Lets the user pick one or more formats for the data source from a checked list that is loaded
 * from the format table at construction. Checking or unchecking an item mirrors it into a sorted
 * list box of selections, and selecting an item shows its description from a hashtable filled
 * alongside the list. In edit mode, showing the step checks the formats already linked to the data
 * source, which fills the selection list through the ItemCheck handler. Validation refuses to
 * continue with nothing selected and otherwise hands the selection list box itself to
 * wizardDataSource.SelectedFormats for the save step.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class selectFormat : Console.Wizard.BaseStep
	{
		private System.Windows.Forms.Label lblRecommendation;
		private System.Windows.Forms.GroupBox gbHint;
		private System.Windows.Forms.ListBox lbSelectedFormats;
		private System.Windows.Forms.Label lblSelectedFormats;
		private System.Windows.Forms.CheckedListBox clbAllFormats;
		private System.Windows.Forms.GroupBox gbDescription;
		private System.Windows.Forms.Label lblDescription;

		/// <summary>
		/// Keyed by format name and filled in the same loop that lists the names, so the lookup on
		/// selection can find each listed format's description.
		/// </summary>
		private Hashtable htFormatDescription;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public selectFormat()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			StepTitle = "Select data source format";
			StepDescription = "Each data source can have entries in different formats. Select the formats which will be used.";

			NextStep = "step5";
			PreviousStep = "step3";

			htFormatDescription = new Hashtable();

			FillAllFormatsList();

			ToolTip ttHint = new ToolTip();
			ttHint.SetToolTip(clbAllFormats, "Click an item to see the description of the format in the description box.\r\nDouble click an item to add it to the format to use.");
			ttHint.SetToolTip(lbSelectedFormats, "Here all selected formats will be displayed. Not editable, just for reviewing purposes.\r\nIn order to add/remove items, select/deselct itmes in the list box above.");
			ttHint.ShowAlways = true;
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
			this.gbHint = new System.Windows.Forms.GroupBox();
			this.lblRecommendation = new System.Windows.Forms.Label();
			this.lbSelectedFormats = new System.Windows.Forms.ListBox();
			this.clbAllFormats = new System.Windows.Forms.CheckedListBox();
			this.lblSelectedFormats = new System.Windows.Forms.Label();
			this.gbDescription = new System.Windows.Forms.GroupBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.gbHint.SuspendLayout();
			this.gbDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbHint
			// 
			this.gbHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbHint.BackColor = System.Drawing.SystemColors.Control;
			this.gbHint.Controls.Add(this.lblRecommendation);
			this.gbHint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbHint.ForeColor = System.Drawing.SystemColors.Desktop;
			this.gbHint.Location = new System.Drawing.Point(0, 0);
			this.gbHint.Name = "gbHint";
			this.gbHint.Size = new System.Drawing.Size(472, 40);
			this.gbHint.TabIndex = 1;
			this.gbHint.TabStop = false;
			this.gbHint.Text = "Hint";
			// 
			// lblRecommendation
			// 
			this.lblRecommendation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRecommendation.ForeColor = System.Drawing.SystemColors.InfoText;
			this.lblRecommendation.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblRecommendation.Location = new System.Drawing.Point(8, 16);
			this.lblRecommendation.Name = "lblRecommendation";
			this.lblRecommendation.Size = new System.Drawing.Size(432, 16);
			this.lblRecommendation.TabIndex = 0;
			this.lblRecommendation.Text = "Due to performance reasons we recommend to only use one format per data source.";
			// 
			// lbSelectedFormats
			// 
			this.lbSelectedFormats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.lbSelectedFormats.Location = new System.Drawing.Point(0, 152);
			this.lbSelectedFormats.Name = "lbSelectedFormats";
			this.lbSelectedFormats.Size = new System.Drawing.Size(312, 69);
			this.lbSelectedFormats.Sorted = true;
			this.lbSelectedFormats.TabIndex = 3;
			// 
			// clbAllFormats
			// 
			this.clbAllFormats.FormattingEnabled = true;
			this.clbAllFormats.Location = new System.Drawing.Point(0, 48);
			this.clbAllFormats.Name = "clbAllFormats";
			this.clbAllFormats.Size = new System.Drawing.Size(312, 79);
			this.clbAllFormats.TabIndex = 1;
			this.clbAllFormats.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbAllFormats_ItemCheck);
			this.clbAllFormats.SelectedValueChanged += new System.EventHandler(this.clbAllFormats_SelectedValueChanged);
			// 
			// lblSelectedFormats
			// 
			this.lblSelectedFormats.Location = new System.Drawing.Point(0, 136);
			this.lblSelectedFormats.Name = "lblSelectedFormats";
			this.lblSelectedFormats.Size = new System.Drawing.Size(96, 16);
			this.lblSelectedFormats.TabIndex = 5;
			this.lblSelectedFormats.Text = "Selected formats";
			// 
			// gbDescription
			// 
			this.gbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbDescription.Controls.Add(this.lblDescription);
			this.gbDescription.Enabled = false;
			this.gbDescription.Location = new System.Drawing.Point(320, 48);
			this.gbDescription.Name = "gbDescription";
			this.gbDescription.Size = new System.Drawing.Size(152, 184);
			this.gbDescription.TabIndex = 6;
			this.gbDescription.TabStop = false;
			this.gbDescription.Text = "Format description";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Enabled = false;
			this.lblDescription.Location = new System.Drawing.Point(8, 16);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(136, 160);
			this.lblDescription.TabIndex = 0;
			// 
			// selectFormat
			// 
			this.Controls.Add(this.gbDescription);
			this.Controls.Add(this.lblSelectedFormats);
			this.Controls.Add(this.clbAllFormats);
			this.Controls.Add(this.lbSelectedFormats);
			this.Controls.Add(this.gbHint);
			this.Name = "selectFormat";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.selectFormat_ShowStep);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.selectFormat_ValidateStep);
			this.Controls.SetChildIndex(this.gbHint, 0);
			this.Controls.SetChildIndex(this.lbSelectedFormats, 0);
			this.Controls.SetChildIndex(this.clbAllFormats, 0);
			this.Controls.SetChildIndex(this.lblSelectedFormats, 0);
			this.Controls.SetChildIndex(this.gbDescription, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.gbHint.ResumeLayout(false);
			this.gbDescription.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void selectFormat_ShowStep(object sender, Console.Wizard.ShowStepEventArgs e)
		{
			clbAllFormats.Focus();
			if(wizardDataSource.editMode == "edit")
			{
				SetAssociatedFormats();
			}
		}

		private void SetAssociatedFormats()
		{
			CDBLayer DBObject = CDBHelperObject.CreateDBObject();

			DBObject.CommandText = "SELECT format.formatname FROM format INNER JOIN "
											+ "datasources_has_format ON format.formatname = datasources_has_format.format_formatname "
											+ "WHERE datasources_has_format.datasources_id=" + wizardDataSource.ds.ID;

			try
			{
				while(DBObject.Read())
				{
					for(int pos = 0; pos < clbAllFormats.Items.Count; pos++)
					{
						// Each returned name is compared with every list item by its text; only
						// exact, case-sensitive matches get checked.
						if(clbAllFormats.Items[pos].ToString() == DBObject.GetString(0))
						{
							// SetItemChecked raises ItemCheck, so each match checked here is also
							// added to lbSelectedFormats.
							clbAllFormats.SetItemChecked(pos, true);
						}
					}
				}
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true, "Wizard|selectFormat|SetAssociatedFormats|");
				DBObject.Close();
			}
		}

		private void FillAllFormatsList()
		{
			CDBLayer DBObject = CDBHelperObject.CreateDBObject();
			DataTable dt = new DataTable();
			DBObject.CommandText = "SELECT formatname, description FROM format ORDER BY formatname";
			try
			{
				while(DBObject.Read())
				{
					clbAllFormats.Items.Add(DBObject.rdr.GetString(0));
					htFormatDescription.Add(DBObject.rdr.GetString(0), DBObject.rdr.GetValue(1).ToString());
				}
			}
			catch(Exception ex)
			{
				CStaticHelpers.HandleException(ex, true, "Wizard|selectFormat|FillAllFormatList|");
				DBObject.Close();
			}
		}

		private void clbAllFormats_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the check state changes, so NewValue, not the item's current
			// state, decides whether the name is added or removed.
			if(e.NewValue == CheckState.Checked)
			{
				lbSelectedFormats.Items.Add(clbAllFormats.Items[e.Index].ToString());
			}
			else
			{
				lbSelectedFormats.Items.Remove(clbAllFormats.Items[e.Index].ToString());
			}
		}

		private void clbAllFormats_SelectedValueChanged(object sender, System.EventArgs e)
		{
			lblDescription.Text = htFormatDescription[clbAllFormats.SelectedItem.ToString()].ToString();
		}

		private void selectFormat_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(lbSelectedFormats.Items.Count == 0)
			{
				e.Cancel = true;
				MessageBox.Show("Please select at least one format to use", "No format selected!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// The list box control itself is stored, not a copy of its items, so the save step
				// reads its Items directly.
				wizardDataSource.SelectedFormats = lbSelectedFormats;
			}
		}
	}
}
