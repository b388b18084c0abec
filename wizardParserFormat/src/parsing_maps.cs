using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	public class parsing_maps : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cmdInsert;
		private System.Windows.Forms.Button cmdDelete;
		private System.Windows.Forms.Button cmdUp;
		private System.Windows.Forms.Button cmdDown;
		private System.Windows.Forms.ComboBox cbSyntax;
		private System.Windows.Forms.Label lblOptionalValue;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ListView lvRules;
		private System.Windows.Forms.ComboBox cbProperty;
		private System.Windows.Forms.ComboBox cbPropertyOut;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblMessagePreview;
		private System.Windows.Forms.RichTextBox txtPreview;
		private System.Windows.Forms.CheckBox chkOptional;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public parsing_maps()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// initialize all property boxes
			FillPropertyBox(ref cbProperty);
			// Both boxes get the same entries. Users may also type a property name that is not in
			// the list.
			FillPropertyBox(ref cbPropertyOut);

			// always reset the list view
			lvRules.Items.Clear();
			// The list is cleared before InitListView, so a subclass builds its columns and rows
			// on an empty list.
			InitListView(null);

			//
			// Register tooltips
			//
			toolTip = new ToolTip();
			toolTip.SetToolTip(this.cbSyntax, 
				"Parse mode:\r\nDescribe which parse mode should be use.");
			toolTip.SetToolTip(this.cbProperty, 
				"Property:\r\nDefine which property should be parsed.\r\nCustom property input is possible, simply\r\ntype in the property name.");
			toolTip.SetToolTip(this.cbPropertyOut, 
				"Output Property:\r\nDefine the property in which the \r\nparsed output should be stored.\r\nCustom property input is possible, simply\r\ntype in the property name.");
			toolTip.SetToolTip(this.txtValue, 
				"Value:\r\nIf a parse mode requires some additional \r\ninformation, here is the right place.");
			toolTip.SetToolTip(this.cmdUp, 
				"Move up:\r\nMove up selected items.");
			toolTip.SetToolTip(this.cmdDown, 
				"Move down:\r\nMove down selected items.");
			toolTip.SetToolTip(this.cmdDelete, 
				"Delete:\r\nRemove selected items from the list.");
			toolTip.SetToolTip(this.cmdInsert, 
				"Insert:\r\nInsert an item based on the current selection.");
			toolTip.SetToolTip(this.chkOptional,
				"Optional:\r\nIf checked this property is optional. Means if it is not found it will continue with the next one without an error."); 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(parsing_maps));
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkOptional = new System.Windows.Forms.CheckBox();
			this.cbPropertyOut = new System.Windows.Forms.ComboBox();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.lblOptionalValue = new System.Windows.Forms.Label();
			this.cbSyntax = new System.Windows.Forms.ComboBox();
			this.cbProperty = new System.Windows.Forms.ComboBox();
			this.cmdDown = new System.Windows.Forms.Button();
			this.cmdUp = new System.Windows.Forms.Button();
			this.cmdDelete = new System.Windows.Forms.Button();
			this.cmdInsert = new System.Windows.Forms.Button();
			this.lvRules = new System.Windows.Forms.ListView();
			this.lblMessagePreview = new System.Windows.Forms.Label();
			this.txtPreview = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.chkOptional);
			this.panel1.Controls.Add(this.cbPropertyOut);
			this.panel1.Controls.Add(this.txtValue);
			this.panel1.Controls.Add(this.lblOptionalValue);
			this.panel1.Controls.Add(this.cbSyntax);
			this.panel1.Controls.Add(this.cbProperty);
			this.panel1.Controls.Add(this.cmdDown);
			this.panel1.Controls.Add(this.cmdUp);
			this.panel1.Controls.Add(this.cmdDelete);
			this.panel1.Controls.Add(this.cmdInsert);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(519, 72);
			this.panel1.TabIndex = 0;
			// 
			// chkOptional
			// 
			this.chkOptional.AutoSize = true;
			this.chkOptional.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkOptional.Location = new System.Drawing.Point(445, 40);
			this.chkOptional.Name = "chkOptional";
			this.chkOptional.Size = new System.Drawing.Size(65, 17);
			this.chkOptional.TabIndex = 9;
			this.chkOptional.Text = "Optional";
			this.chkOptional.UseVisualStyleBackColor = true;
			this.chkOptional.Visible = false;
			this.chkOptional.CheckedChanged += new System.EventHandler(this.chkOptional_CheckedChanged);
			// 
			// cbPropertyOut
			// 
			this.cbPropertyOut.Location = new System.Drawing.Point(351, 8);
			this.cbPropertyOut.Name = "cbPropertyOut";
			this.cbPropertyOut.Size = new System.Drawing.Size(159, 21);
			this.cbPropertyOut.TabIndex = 8;
			this.cbPropertyOut.Visible = false;
			this.cbPropertyOut.SelectedIndexChanged += new System.EventHandler(this.cbPropertyOut_SelectedIndexChanged);
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(223, 40);
			this.txtValue.MaxLength = 255;
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(216, 20);
			this.txtValue.TabIndex = 7;
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// lblOptionalValue
			// 
			this.lblOptionalValue.Location = new System.Drawing.Point(184, 44);
			this.lblOptionalValue.Name = "lblOptionalValue";
			this.lblOptionalValue.Size = new System.Drawing.Size(35, 24);
			this.lblOptionalValue.TabIndex = 6;
			this.lblOptionalValue.Text = "Value";
			// 
			// cbSyntax
			// 
			this.cbSyntax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSyntax.Location = new System.Drawing.Point(8, 40);
			this.cbSyntax.Name = "cbSyntax";
			this.cbSyntax.Size = new System.Drawing.Size(160, 21);
			this.cbSyntax.TabIndex = 5;
			this.cbSyntax.SelectedIndexChanged += new System.EventHandler(this.cbSyntax_SelectedIndexChanged);
			// 
			// cbProperty
			// 
			this.cbProperty.Location = new System.Drawing.Point(184, 8);
			this.cbProperty.Name = "cbProperty";
			this.cbProperty.Size = new System.Drawing.Size(159, 21);
			this.cbProperty.TabIndex = 4;
			this.cbProperty.SelectedIndexChanged += new System.EventHandler(this.cbProperty_SelectedIndexChanged);
			// 
			// cmdDown
			// 
			this.cmdDown.Image = ((System.Drawing.Image)(resources.GetObject("cmdDown.Image")));
			this.cmdDown.Location = new System.Drawing.Point(144, 8);
			this.cmdDown.Name = "cmdDown";
			this.cmdDown.Size = new System.Drawing.Size(24, 24);
			this.cmdDown.TabIndex = 3;
			this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
			// 
			// cmdUp
			// 
			this.cmdUp.Image = ((System.Drawing.Image)(resources.GetObject("cmdUp.Image")));
			this.cmdUp.Location = new System.Drawing.Point(120, 8);
			this.cmdUp.Name = "cmdUp";
			this.cmdUp.Size = new System.Drawing.Size(24, 24);
			this.cmdUp.TabIndex = 2;
			this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
			// 
			// cmdDelete
			// 
			this.cmdDelete.Location = new System.Drawing.Point(64, 8);
			this.cmdDelete.Name = "cmdDelete";
			this.cmdDelete.Size = new System.Drawing.Size(56, 24);
			this.cmdDelete.TabIndex = 1;
			this.cmdDelete.Text = "Delete";
			this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
			// 
			// cmdInsert
			// 
			this.cmdInsert.Location = new System.Drawing.Point(8, 8);
			this.cmdInsert.Name = "cmdInsert";
			this.cmdInsert.Size = new System.Drawing.Size(56, 24);
			this.cmdInsert.TabIndex = 0;
			this.cmdInsert.Text = "Insert";
			this.cmdInsert.Click += new System.EventHandler(this.cmdInsert_Click);
			// 
			// lvRules
			// 
			this.lvRules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvRules.HideSelection = false;
			this.lvRules.Location = new System.Drawing.Point(0, 72);
			this.lvRules.Name = "lvRules";
			this.lvRules.Size = new System.Drawing.Size(519, 136);
			this.lvRules.TabIndex = 1;
			this.lvRules.UseCompatibleStateImageBehavior = false;
			this.lvRules.View = System.Windows.Forms.View.Details;
			this.lvRules.SelectedIndexChanged += new System.EventHandler(this.lvRules_SelectedIndexChanged);
			// 
			// lblMessagePreview
			// 
			this.lblMessagePreview.Location = new System.Drawing.Point(0, 216);
			this.lblMessagePreview.Name = "lblMessagePreview";
			this.lblMessagePreview.Size = new System.Drawing.Size(112, 16);
			this.lblMessagePreview.TabIndex = 3;
			this.lblMessagePreview.Text = "Preview of rules";
			// 
			// txtPreview
			// 
			this.txtPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPreview.Location = new System.Drawing.Point(0, 232);
			this.txtPreview.Name = "txtPreview";
			this.txtPreview.Size = new System.Drawing.Size(519, 56);
			this.txtPreview.TabIndex = 4;
			this.txtPreview.Text = "";
			// 
			// parsing_maps
			// 
			this.Controls.Add(this.txtPreview);
			this.Controls.Add(this.lblMessagePreview);
			this.Controls.Add(this.lvRules);
			this.Controls.Add(this.panel1);
			this.Name = "parsing_maps";
			this.Size = new System.Drawing.Size(527, 304);
			this.Load += new System.EventHandler(this.parsing_maps_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		internal virtual bool InitListView(object content)
		{
			return false;
		}

		internal virtual void cmdInsert_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the user is told so and the list and preview stay unchanged.
			if (this.lvRules.SelectedItems.Count == 0)
			{
				CStaticHelpers.ShowInfoMessage("Select at least one item from the list in order to delete it.", "No item selected");
				return;
			}

			/* Auswahl löschen */
			try
			{
				foreach (ListViewItem li in this.lvRules.SelectedItems)
				{
					this.lvRules.Items.Remove(li);
				} 
			}
			catch (Exception ex)
			{
				CStaticHelpers.ShowErrorMessage(ex.ToString(), "Error deleting item");
			}

			// The preview is rebuilt even if removal stopped partway through with an error.
			GenPreviewMessage();
		}


		private void parsing_maps_Load(object sender, System.EventArgs e)
		{
		}


		private void cmdUp_Click(object sender, System.EventArgs e)
		{
			MoveListViewItem(ref this.lvRules, true);
		}

		private bool MoveListViewItem(ref System.Windows.Forms.ListView lv, bool moveUp)
		{ 
			// moveUp, direction for item movement
			int currentIndex;

			if (lv.SelectedItems.Count < 1)
				return false;

			if (moveUp)
			{
				// move single or multiple items up
				foreach (ListViewItem li in lv.SelectedItems)
				{
					currentIndex = li.Index;
					if(currentIndex == 0)
						return false;
				
					lv.Items.Remove(li);
					lv.Items.Insert(currentIndex-1, li);
				}
			}
			else
			{
				// move items from last to first
				for (int i = lv.SelectedItems.Count - 1; i >= 0; i--)
				{
					ListViewItem li = lv.SelectedItems[i];

					currentIndex = li.Index;
					if(currentIndex == lv.Items.Count-1)
						return false;
				
					lv.Items.Remove(li);
					lv.Items.Insert(currentIndex+1, li);
				}
			}
		
			lv.Refresh();
			lv.Focus();
			GenPreviewMessage();
			// It returns true only when every selected item moved one step. MoveSelectedItemsToEnd
			// relies on this and repeats the move until it gets false.
			return true;
		}


		private void cmdDown_Click(object sender, System.EventArgs e)
		{
			MoveListViewItem(ref this.lvRules, false);
		}


		/// <summary>
		/// The match is on the exact header text. Without a match it returns null, and callers then
		/// pass that null to IndexOf.
		/// </summary>
		private System.Windows.Forms.ColumnHeader GetColumnHeaderByText(string text, System.Windows.Forms.ListView lv)
		{
			foreach(System.Windows.Forms.ColumnHeader lHead in lv.Columns)
			{
				if(lHead.Text==text) 
				{
					return lHead;
				}
			}

			return null;
		}

		/// <summary>
		/// Types that take no Value clear and disable txtValue. RegEx, Value,
		/// ExtractEverythingAfter and CustomTime enable it, and CustomTime also resets it to a
		/// default date pattern. Any other type leaves the box unchanged.
		/// </summary>
		private void PrepareControlFields()
		{
			// reset the visuals
			OperationTypes iType = CStaticHelpers.GetParserOperationTypeByName(this.cbSyntax.Text);

			// now prepare the specific fields
			switch(iType)
			{
				case OperationTypes.Integer:
				case OperationTypes.IP_V4_Address:
					// no value needed
					this.txtValue.Text="";
					this.txtValue.Enabled=false;
					break;
				case OperationTypes.XMLElement:
					this.txtValue.Enabled=true;
					break;
				case OperationTypes.Rest_of_Message:
				case OperationTypes.Word:
					// no value needed
					this.txtValue.Text="";
					this.txtValue.Enabled=false;
					break;
				case OperationTypes.Character_Match:
					this.txtValue.Enabled=true;
					break;
				case OperationTypes.Timestamp_ISO_Format:
				case OperationTypes.Timestamp_Unix_Format:
					// no value needed
					this.txtValue.Text="";
					this.txtValue.Enabled=false;
					break;
				case OperationTypes.UpTo:
					this.txtValue.Enabled=true;
					break;
				case OperationTypes.Timestamp_Custom_Format:
					this.txtValue.Enabled=true;
					this.txtValue.Text="yyyy-MM-dd";
					break;
				case OperationTypes.Copy_Property:
					// no value needed
					this.txtValue.Text="";
					this.txtValue.Enabled=false;
					break;
				default:
					break;
			}
		}

		// helper function to move all selected items to the last position
		private void MoveSelectedItemsToEnd()
		{
			// Each pass moves the selection down by one. The loop ends when the last selected item
			// reaches the final row, so the selection ends up as the tail of the list.
			while (MoveListViewItem(ref this.lvRules, false))
			{}
		}

		// helper function which returns true, if we have a rest of message selected
		private bool CheckIfRestOfMessage(string type)
		{
			bool foundRestOfMessage = false;
			OperationTypes iType = CStaticHelpers.GetParserOperationTypeByName(type);

			if ((int) iType ==  (int) OperationTypes.Rest_of_Message)
			{
				foundRestOfMessage = true;
			}

			return foundRestOfMessage;
		}

		// helper function which returns true, if we have a rest of message at the
		// last position in the list
		private bool RestOfMessageExist()
		{
			bool foundRestOfMessage = false;
			int typeColumnPosition = this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Type", this.lvRules));
			OperationTypes iType = CStaticHelpers.GetParserOperationTypeByName(this.lvRules.Items[(this.lvRules.Items.Count-1)].SubItems[typeColumnPosition].Text);

			if ((int) iType ==  (int) OperationTypes.Rest_of_Message)
			{
				foundRestOfMessage = true;
			}

			return foundRestOfMessage;
		}

		/// <summary>
		/// This keeps a Rest of Message rule in the last row. Only the first such rule found away
		/// from the end is moved.
		/// </summary>
		private void ArrangeListView()
		{
			int typeColumnPosition = this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Type", this.lvRules));
			OperationTypes iType = 0;


			foreach (ListViewItem li in this.lvRules.Items)
			{
				iType = CStaticHelpers.GetParserOperationTypeByName(li.SubItems[typeColumnPosition].Text);
				
				// if we detected a rest of message, move it to the last position
				// of the list
				if ((int) iType == (int) OperationTypes.Rest_of_Message)
				{
					if(li.Index != this.lvRules.Items.Count-1)
					{
						li.Remove();
						this.lvRules.Items.Add(li);
						// Returning here is required because the item was removed from and
						// re-added to the collection being enumerated. Continuing the foreach
						// would fail.
						return;
					}
				}

			}

		}

		#region Events

		private void cbSyntax_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Call this before writing Type, because clearing txtValue fires TextChanged and
			// already updates Value for the selected rows.
			PrepareControlFields ();
			ChangeSelectedFields("Type", this.cbSyntax.SelectedValue.ToString());
		}

		private void cbProperty_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeSelectedFields("Property", this.cbProperty.Text);
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			ChangeSelectedFields("Value", this.txtValue.Text);
		}

		private void lvRules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if we have more than one item selected, just keep everything unchanged
			if (this.lvRules.SelectedItems.Count != 1)
				return;

			// Setting these controls fires their change handlers, which write the same texts back
			// into the selected row and rebuild the preview. The value is read first: a new type
			// resets txtValue, which writes the reset text into the row.
			string value = this.lvRules.SelectedItems[0].SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Value", this.lvRules))].Text;
			this.cbSyntax.Text = this.lvRules.SelectedItems[0].SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Type", this.lvRules))].Text;
			this.cbProperty.Text = this.lvRules.SelectedItems[0].SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Property", this.lvRules))].Text;
			this.txtValue.Text = value;
			
			if (this.cbPropertyOut.Visible) {
				this.cbPropertyOut.Text = this.lvRules.SelectedItems[0].SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Property Out", this.lvRules))].Text;
			}

			if(this.chkOptional.Visible)
			{
				// An empty Optional cell means unchecked, and any other text means checked. This
				// matches GetOptionalAsString and chkOptional_CheckedChanged.
				if(this.lvRules.SelectedItems[0].SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Optional", this.lvRules))].Text.Equals(""))
					this.chkOptional.Checked = false;
				else
					this.chkOptional.Checked = true;
			}
		}

		private void cbPropertyOut_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeSelectedFields("Property Out", this.cbPropertyOut.Text);
		}

		private void  chkOptional_CheckedChanged(object sender, System.EventArgs e)
		{
			string buffer = "";
			if(this.chkOptional.Checked)
				buffer="Optional";
			ChangeSelectedFields("Optional", buffer);
		}


		#endregion

		#region Functions accessed from outside

		/// <summary>
		/// Helper function which generates a clean text for displaying the optional flag or parameter
		/// </summary>
		/// <param name="optional">parameter to be displayed.</param>
		/// <returns>Clean text representation.</returns>
		public static string GetOptionalAsString(int optional)
		{
			if (optional == 0)
				return "";
			else
				return "Optional";
		}

		/// <summary>
		/// Helper function which returns the selected Property, so the user can save the parse map
		/// </summary>
		/// <returns></returns>
		public string GetSelectedProperty()
		{
			// this is needed for a bug in .net framework, the selected
			// string is not properly returned if we change the ListView
			return  this.cbProperty.Text;
		}

		/// <summary>
		/// This returns 1 for checked and 0 for unchecked, the inverse of GetOptionalAsString.
		/// </summary>
		public int GetOptional()
		{
			// this is needed for a bug in .net framework, the selected
			// string is not properly returned if we change the ListView
			if(this.chkOptional.Checked)
				return 1;
			else 
				return 0;
		}

		public string GetSelectedPropertyOut()
		{
			// this is needed for a bug in .net framework, the selected
			// string is not properly returned if we change the ListView
			return  this.cbPropertyOut.Text;
		}

		/// <summary>
		/// Helper function which returns the selected syntax, so the user can save the parse map
		/// The DataSource of the combobox points to CParserOperation, so we can avoid the int/string problem
		/// this way.
		/// </summary>
		/// <returns></returns>
		public string GetSelectedSyntax()
		{
			// this is needed for a bug in .net framework, the selected
			// string is not properly returned if we change the ListView
			return  this.cbSyntax.SelectedItem.ToString();
		}

		/// <summary>
		/// Helper function which returns the content of the current
		/// Optional value box.
		/// </summary>
		/// <returns></returns>
		public string GetOptionalValue()
		{
			return this.txtValue.Text;
		}

		/// <summary>
		/// Helper function which returns a reference to this ListView.
		/// </summary>
		/// <returns></returns>
		public ListView GetRules()
		{
			return this.lvRules;
		}

		/// <summary>
		/// Helper function which returns the number of Rules in the list.
		/// </summary>
		/// <returns></returns>
		public int GetRulesCount ()
		{
			return this.lvRules.Items.Count;
		}

		/// <summary>
		/// Helper function which returns the status of the optional checkbox.
		/// </summary>
		/// <returns>True if checked, else false.</returns>
		public bool GetOptionalStatus()
		{
			return this.chkOptional.Checked;
		}

		/// <summary>
		/// Add a new ColumnHeader to this ListView.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		internal bool AddHeaderColumn (string name, int width)
		{ 
			bool success = true;
			try
			{
				ColumnHeader lHeader = new ColumnHeader();
				lHeader.Text=name;
				lHeader.Width=width;
				this.lvRules.Columns.Add(lHeader);
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("AddHeaderColumn error, could not add Header: " + name, DebugLevel.Error);
				CDebugLogger.WriteDebugLog(ex.ToString(), DebugLevel.Error);
				success = false;
			}

			return success;
		}

		internal bool AddHeaderColumn (string name)
		{            
			// just call this function with default values
			return AddHeaderColumn(name, 100);
		}

		/// <summary>
		/// Add a new Item to this ListView.
		/// </summary>
		/// <param name="values">string[] of values.</param>
		/// <returns></returns>
		internal bool AddListViewItem (string[] values)
		{
			bool success = true;

			// A row must supply exactly one value per column, otherwise nothing is added. After a
			// row is added, ArrangeListView moves any Rest of Message row back to the end.
			if (this.lvRules.Columns.Count != values.Length)
			{
				CDebugLogger.WriteDebugLog("AddListViewItem error, count does not match.", DebugLevel.Warning);
				return false;
			}

			try
			{
				ListViewItem lLItem = new ListViewItem(values);
				this.lvRules.Items.Add(lLItem);
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("AddListViewItem error, could not add ListViewItems.", DebugLevel.Error);
				CDebugLogger.WriteDebugLog(ex.ToString(), DebugLevel.Error);
				success = false;
			}

			// arrange the ListView to be sure if we have a rest of message
			// we can find it at the last position.
			ArrangeListView();

			return success;
		}

		/// <summary>
		/// Items are appended, so calling this twice on one box duplicates the list. Selecting
		/// index 0 assumes the box was empty before.
		/// </summary>
		internal void FillPropertyBox (ref ComboBox box)
		{ 
			box.Items.Add("Filler");
			box.Items.Add("Source");
			box.Items.Add("message");
			box.Items.Add("syslogfacility");
			box.Items.Add("syslogpriority");
			box.Items.Add("syslogtag");
			box.Items.Add("id");
			box.Items.Add("sourceproc");
			box.Items.Add("severity");
			box.Items.Add("user");
			box.Items.Add("NTServiceName");
			box.Items.Add("NTEventLogType");
			box.Items.Add("category");
			box.Items.Add("DiskSpaceleft");
			box.Items.Add("snmp_community");
			box.Items.Add("snmp_enterprise");
			box.Items.Add("snmp_generic_name");
			box.Items.Add("snmp_version");
			box.Items.Add("snmp_uptime");
			box.Items.Add("CustomerID");
			box.Items.Add("systemId");

			// default to first entry
			box.SelectedIndex=0;
		}

		internal bool InitSyntaxBox(object content)
		{
			bool success = true;

			try
			{
				this.cbSyntax.DataSource = content;
			}
			catch (Exception ex)
			{
				CDebugLogger.WriteDebugLog("InitSyntaxBox: " + ex.ToString(), DebugLevel.Error);
				success = false;
			}

			return success;
		}

		/// <summary>
		/// Each row's sample text is appended at the end of the box in its own colour. A type with
		/// no case appends an empty string and keeps the colour of the previous row.
		/// </summary>
		internal void GenPreviewMessage()
		{
			int typeColSelector = this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Type", this.lvRules));
			// we need this value for the CSV, the dot value and the separator in between
			int valueColSelector = this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Value", this.lvRules));

			string buffer="";
			Color color = Color.Black;

			this.txtPreview.Text="";

			foreach (ListViewItem li in this.lvRules.Items)
			{
				buffer="";

				switch (CStaticHelpers.GetParserOperationTypeByName(li.SubItems[typeColSelector].Text))
				{
					case OperationTypes.XMLElement:
						buffer = li.SubItems[valueColSelector].Text;
						color = Color.Magenta;
						break;

					case OperationTypes.Integer:
						buffer = "12345";
						color = Color.Green;
						break;

					case OperationTypes.IP_V4_Address:
						buffer = "192.168.0.1";
						color = Color.Blue;
						break;

					case OperationTypes.Rest_of_Message:
						buffer = "$$$Rest of Message$$$";
						color = Color.Violet;
						break;

					case OperationTypes.Word:
						buffer = "aWord";
						color = Color.Gray;
						break;

					case OperationTypes.Character_Match:
						buffer = li.SubItems[valueColSelector].Text;
						color = Color.Goldenrod;
						break;

					case OperationTypes.CVSField:
						// take into account the CSV value
						// we need to add the right number (the value) and the next dot
						// based on the value we analyse the number of dots to write wether zero nor 1

						// first check if there's a prop out attached to the csv element
						// this way we can make sure to assign the correct variable in the test message
						int propSelector = this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Property Out", this.lvRules));
						// A negative index means there is no Property Out column. In that case a
						// placeholder name is shown instead.
						if(propSelector > -1)
						{
							buffer = li.SubItems[propSelector].Text;
						}
						else
						{
							buffer = "CVSValue";
						}

						// test if we have more items, it it is not the last, we have to add the separator character as well.
						if(li.Index+1 < this.lvRules.Items.Count)
						{
							switch (li.SubItems[valueColSelector].Text.Length)
							{
								case 0:
									buffer+=",";
									break;
								case 1:
									buffer+=li.SubItems[valueColSelector].Text;
									break;
								default:
									buffer+="ERROR-WRONG-SEPARATOR";
									break;
							}
						}

						color = Color.CadetBlue;
						break;

					case OperationTypes.Timestamp_ISO_Format:
						// here we put yyyy-MM-dd HH:ii:ss
						buffer = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						color = Color.LightSkyBlue;
						break;

					case OperationTypes.Timestamp_Unix_Format:
						buffer = System.DateTime.Now.ToString("MMM dd HH:mm:ss");
						color = Color.PowderBlue;
						break;

					case OperationTypes.Timestamp_Custom_Format:
						try
						{
							// A format that DateTime rejects shows a message box and a red marker.
							// This happens on every preview rebuild while the format stays
							// invalid.
							buffer = System.DateTime.Now.ToString(li.SubItems[valueColSelector].Text);
							color = Color.RoyalBlue;
						}
						catch
						{
							CStaticHelpers.ShowErrorMessage("Custom timestamp format is not valid.", "Invalid format");
							buffer = "$$$Invalid timestamp format$$$";
							color = Color.Red;
						}
						break;

					default:
						break;
				}

				// Moving the caret to the end and setting SelectionColor before SelectedText is
				// what colours only the newly appended text.
				this.txtPreview.SelectionStart = this.txtPreview.Text.Length;
				this.txtPreview.SelectionColor = color;
				this.txtPreview.SelectedText = buffer;
			}
		}

		/// <summary>
		/// This returns false and resets cbSyntax to its first entry when a Rest of Message type
		/// would create a second one or apply to several rows. When selected rows are changed to
		/// Rest of Message, they are first moved to the end of the list.
		/// </summary>
		internal bool HandleSpecialCasesOfTypes(string type)
		{
			if (this.lvRules.Items.Count > 0)
			{
				// test if the current type is specified to be a rest of message, if not, we don't have to check anything
				if (CheckIfRestOfMessage(type))
				{
					if (this.lvRules.SelectedItems.Count > 1)
					{
						CStaticHelpers.ShowInfoMessage("It is not possible to specify more than one item. \r\nwith a Rest of Message type.", "Rest of Message rule");
						this.cbSyntax.SelectedIndex = 0;
						return false;
					}

					if (this.lvRules.SelectedItems.Count == 0)
					{
						if (RestOfMessageExist())
						{
							CStaticHelpers.ShowInfoMessage("A Rest of Message rule is already present. \r\nIt makes no sense to use more than one instance of this type.", "Rest of Message rule");
							this.cbSyntax.SelectedIndex = 0;
							return false;
						}
					}
					else
					{
						// The last row may become Rest of Message without a duplicate check,
						// because any existing one is that same row.
						if (this.lvRules.SelectedItems[0].Index == this.lvRules.Items.Count-1)
						{

						}
						else
						{
							if (RestOfMessageExist())
							{
								CStaticHelpers.ShowInfoMessage("A Rest of Message rule is already present. \r\nIt makes no sense to use more than one instance of this type.", "Rest of Message rule");
								this.cbSyntax.SelectedIndex = 0;
								return false;
							}
						}
					}

					// move all currently selected items to the last position
					MoveSelectedItemsToEnd();
				}
			}

			return true;
		}

		internal void SetPropertyOutBoxVisibleState(bool bVisible)
		{
			this.cbPropertyOut.Visible = bVisible;
		}
		internal void SetOptonalBoxVisibleState(bool bVisible)
		{
			this.chkOptional.Visible = bVisible;
		}

		internal string RulesText
		{
			set
			{
				this.lvRules.Text = value;
			}
			get
			{
				return this.lvRules.Text;
			}
		}

		internal void ClearRules()
		{
			this.lvRules.Items.Clear();
		}

		/// <summary>
		/// Save the parse map, but make no difference if we're dealing with fields or mapping tables.
		/// This is done by the specific wizard which uses the parse_maps element.
		/// </summary>
		/// <returns>True if success, false if error.</returns>
		internal virtual bool SaveParseMap()
		{
			return false;
		}

		internal virtual void UpdateFields()
		{}

		#endregion

		/// <summary>
		/// The change applies to every selected row. A Type change is first passed through the Rest
		/// of Message checks and is dropped if they refuse it.
		/// </summary>
		private void ChangeSelectedFields(string col_name, string field_text)
		{ 
			// if we have a rest of message selected and the user changes the property to something else
			// we have to ignore these changes
			if(col_name == "Type")
			{
				if(!HandleSpecialCasesOfTypes(this.cbSyntax.Text))
				{
					return;
				}
			}
 

			try
			{
				int colSel = this.lvRules.Columns.IndexOf(GetColumnHeaderByText(col_name, this.lvRules));

				foreach (ListViewItem li in this.lvRules.SelectedItems)
				{
					// change the value (text) of the selected column in this ListView item
					li.SubItems[colSel].Text=field_text;

					// hack:
					if(col_name=="Type")
					{
						if(CStaticHelpers.GetParserOperationTypeByName(field_text) == OperationTypes.Timestamp_Custom_Format)
						{
							if(this.txtValue.Text=="")
							{
								// Setting txtValue raises txtValue_TextChanged, which writes Value
								// to all selected rows. The explicit write on the next line keeps
								// the current row in step as well.
								this.txtValue.Text = "yyyy-MM-dd";
								li.SubItems[this.lvRules.Columns.IndexOf(GetColumnHeaderByText("Value", this.lvRules))].Text = this.txtValue.Text;
							}
						}
					}

				}

				// refresh the preview
				GenPreviewMessage();

			}
			catch (Exception ex)
			{
				CDebugLogger.WriteDebugLog("parsing_map.cs, ChangeSelectedFields exception: " + ex.ToString(), DebugLevel.Error);
				CStaticHelpers.ShowErrorMessage(ex.ToString(), "Error while changing fields");
			}
		}

	}
}
