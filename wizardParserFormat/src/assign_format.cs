namespace Telvizo.DalteTro.Console.Wizard {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;

    /// <summary>
    /// Wizard step that moves semantic objects between the available list (dt) and the used list
    /// (dtUsedSemObjs).
    /// </summary>
    public class assign_format : BaseStep {
        private System.Windows.Forms.GroupBox gbSemObj;
        private System.Windows.Forms.ListBox lbUsedSemObjs;
        private System.Windows.Forms.ListBox lbAvailableSemObjs;
        private System.Windows.Forms.Label blbNotAssociated;
        private System.Windows.Forms.Label lblCurrentlyInUse;
        private System.Windows.Forms.Button cmdRemove;
        private System.Windows.Forms.Button cmdAdd;
        private System.ComponentModel.IContainer components = null;
		private string tmp_keylist_name = "";
		private System.Data.DataTable dt = null;
		private System.Data.DataTable dtUsedSemObjs = null;

        public assign_format()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            base.StepTitle = "Assign Format";
			base.StepDescription = "Each Key must be associated with at least one semantic object. Simply add the desire semantic object(s) to the \"Currently in use\" list.";
			base.NextStep = "confirm";
			base.PreviousStep = "parsing_map_template";
			
			//initialize the listboxes with data from the database
			GetAllSemObj();
        }
		
		/// <summary>
		/// Return the names of the selected objects
		/// </summary>
		public string[] GetSelectedObjectNames()
		{
			string[] returnValue = new string[dtUsedSemObjs.Rows.Count];
			for(int i = 0; i < dtUsedSemObjs.Rows.Count; i++)
			{
				returnValue[i] = dtUsedSemObjs.Rows[i]["name"].ToString();
			}
			return returnValue;
		}
		
		/// <summary>
		/// Return the IDs and not the names
		/// </summary>
		public string[] GetSelectedObjectsID()
		{
			string[] returnValue = new string[dtUsedSemObjs.Rows.Count];
			for(int i = 0; i < dtUsedSemObjs.Rows.Count; i++)
			{
				// We don't need LevelID anyway thus we can use name as ID.
				// That makes it much easier for foreign keys.
				returnValue[i] = dtUsedSemObjs.Rows[i]["name"].ToString();
			}
			return returnValue;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(assign_format));
			this.gbSemObj = new System.Windows.Forms.GroupBox();
			this.cmdRemove = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			this.lblCurrentlyInUse = new System.Windows.Forms.Label();
			this.blbNotAssociated = new System.Windows.Forms.Label();
			this.lbUsedSemObjs = new System.Windows.Forms.ListBox();
			this.lbAvailableSemObjs = new System.Windows.Forms.ListBox();
			this.gbSemObj.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSemObj
			// 
			this.gbSemObj.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cmdRemove,
																					this.cmdAdd,
																					this.lblCurrentlyInUse,
																					this.blbNotAssociated,
																					this.lbUsedSemObjs,
																					this.lbAvailableSemObjs});
			this.gbSemObj.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbSemObj.Location = new System.Drawing.Point(0, 0);
			this.gbSemObj.Name = "gbSemObj";
			this.gbSemObj.Size = new System.Drawing.Size(472, 236);
			this.gbSemObj.TabIndex = 1;
			this.gbSemObj.TabStop = false;
			this.gbSemObj.Text = "Semantic Objects";
			// 
			// cmdRemove
			// 
			this.cmdRemove.Image = ((System.Drawing.Image)(resources.GetObject("cmdRemove.Image")));
			this.cmdRemove.Location = new System.Drawing.Point(224, 61);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.Size = new System.Drawing.Size(26, 23);
			this.cmdRemove.TabIndex = 6;
			this.cmdRemove.UseVisualStyleBackColor = true;
			this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
			// 
			// cmdAdd
			// 
			this.cmdAdd.Image = ((System.Drawing.Image)(resources.GetObject("cmdAdd.Image")));
			this.cmdAdd.Location = new System.Drawing.Point(224, 32);
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.Size = new System.Drawing.Size(26, 23);
			this.cmdAdd.TabIndex = 5;
			this.cmdAdd.UseVisualStyleBackColor = true;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// lblCurrentlyInUse
			// 
			this.lblCurrentlyInUse.AutoSize = true;
			this.lblCurrentlyInUse.Location = new System.Drawing.Point(262, 16);
			this.lblCurrentlyInUse.Name = "lblCurrentlyInUse";
			this.lblCurrentlyInUse.Size = new System.Drawing.Size(82, 13);
			this.lblCurrentlyInUse.TabIndex = 4;
			this.lblCurrentlyInUse.Text = "Currently in use:";
			// 
			// blbNotAssociated
			// 
			this.blbNotAssociated.AutoSize = true;
			this.blbNotAssociated.Location = new System.Drawing.Point(6, 16);
			this.blbNotAssociated.Name = "blbNotAssociated";
			this.blbNotAssociated.Size = new System.Drawing.Size(141, 13);
			this.blbNotAssociated.TabIndex = 3;
			this.blbNotAssociated.Text = "List of unassociated objects:";
			// 
			// lbUsedSemObjs
			// 
			this.lbUsedSemObjs.FormattingEnabled = true;
			this.lbUsedSemObjs.Location = new System.Drawing.Point(265, 32);
			this.lbUsedSemObjs.Name = "lbUsedSemObjs";
			this.lbUsedSemObjs.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbUsedSemObjs.Size = new System.Drawing.Size(201, 186);
			this.lbUsedSemObjs.TabIndex = 2;
			this.lbUsedSemObjs.SelectedIndexChanged += new System.EventHandler(this.lbUsedSemObjs_SelectedIndexChanged);
			// 
			// lbAvailableSemObjs
			// 
			this.lbAvailableSemObjs.FormattingEnabled = true;
			this.lbAvailableSemObjs.Location = new System.Drawing.Point(6, 32);
			this.lbAvailableSemObjs.Name = "lbAvailableSemObjs";
			this.lbAvailableSemObjs.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbAvailableSemObjs.Size = new System.Drawing.Size(201, 186);
			this.lbAvailableSemObjs.TabIndex = 1;
			this.lbAvailableSemObjs.SelectedIndexChanged += new System.EventHandler(this.lbAvailableSemObjs_SelectedIndexChanged);
			// 
			// assign_format
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbSemObj});
			this.Name = "assign_format";
			this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.assign_format_ShowStep);
			this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.assign_format_ValidateStep);
			this.Controls.SetChildIndex(this.gbSemObj, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.gbSemObj.ResumeLayout(false);
			this.gbSemObj.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
		private void GetAllSemObj()
		{
			CDBLayer DBO=CDBHelperObject.CreateDBObject();
			//we have to use 2 datatable - one for the available objects and one
			//for the already used objecs
			if(dt == null)
			{
				dt = MakeTable();
			}
			else
			{
				// Cleared instead of recreated so the table bound to the list box stays the same
				// object.
				dt.Clear();
			}
			
			DBO.CommandText="SELECT name from semobjlib";
			try
			{
				while(DBO.Read())
				{
					DataRow myRow;
					myRow = dt.NewRow();
					myRow["name"] = DBO.GetString(0);
					dt.Rows.Add(myRow);
				}
			}
			catch(Exception ex)
			{
				// On error only the rows read so far stay in the list.
				CStaticHelpers.HandleException(ex, true, "Wizard|assign_format|FillListBox|");
				DBO.Close();
			}
		}
		private DataTable MakeTable()
		{
			DataTable table = new DataTable("Format_table");

			//Begin Column
			DataColumn column;
			column = new DataColumn();
			column.DataType = System.Type.GetType("System.String");
			column.ColumnName = "name";
			table.Columns.Add(column);
			
			//make field1 to a primary key
			DataColumn[] keys = new DataColumn[1];
			keys[0] = column;
			// The primary key on "name" lets Rows.Find look up an object by name in SelectSemObj.
			table.PrimaryKey = keys;
				
			return table;
		}
		private void SelectSemObj()
		{
			CDBLayer DBO = CDBHelperObject.CreateDBObject();
			string szKeyName = wizardParserFormat.KeyName == null ? "" : wizardParserFormat.KeyName.Replace("'", "''");
			DBO.CommandText = "SELECT semobjlib_name FROM semobjlib_has_keylist" +
				" WHERE keylist_name = '" + szKeyName + "'";
			
			//Begin: for the Listbox columns
			// copy the row from dt to dtUsedSemObjs
			if(dtUsedSemObjs == null)
			{
				dtUsedSemObjs = MakeTable();
			}
			else
			{
				dtUsedSemObjs.Clear();
			}
			
			while(DBO.Read())
			{
				// Moves each object already linked to the key from available to used. If the name
				// is missing from dt, _found_row is null.
				DataRow _found_row = dt.Rows.Find(DBO.GetString(0));
				if(_found_row == null)
				{
					continue;
				}
				dtUsedSemObjs.ImportRow(_found_row);
				dt.Rows.Remove(_found_row);
			}
			
			//make the assigmen for the listboxes
			lbAvailableSemObjs.DisplayMember = "name";
			lbAvailableSemObjs.DataSource = dt;
			
			lbUsedSemObjs.DisplayMember = "name";
			lbUsedSemObjs.DataSource = dtUsedSemObjs;
			//End: for the Listbox columns
		}

		private void assign_format_ShowStep(object sender, ShowStepEventArgs e)
		{
			// Only refresh if the key name really changed.
			if((tmp_keylist_name == "" || tmp_keylist_name != wizardParserFormat.KeyName) )
			{
				tmp_keylist_name = wizardParserFormat.KeyName;
				GetAllSemObj();
				SelectSemObj();
			}
		}

		private void assign_format_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The step cannot be left without at least one linked object; the save step relies on
			// this list.
			if(dtUsedSemObjs.Rows.Count == 0)
			{
				CStaticHelpers.ShowInfoMessage("Please select at least one object.", "No object selected");
				e.Cancel = true;
			}
		}

		private void lbUsedSemObjs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbUsedSemObjs.SelectedItems.Count > 0)
			{
				cmdAdd.Enabled = false;
				cmdRemove.Enabled = true;
				lbAvailableSemObjs.ClearSelected();
			}
		}

		private void lbAvailableSemObjs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbAvailableSemObjs.SelectedItems.Count > 0)
			{
				cmdAdd.Enabled = true;
				cmdRemove.Enabled = false;
				lbUsedSemObjs.ClearSelected();
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//handle the listboxes behind
			lbAvailableSemObjs.BeginUpdate();
			lbUsedSemObjs.BeginUpdate();
			//we have to make a copy of the selected items array
			ListBox.SelectedIndexCollection _items = lbAvailableSemObjs.SelectedIndices;
			// The indices are copied first because removing rows changes the SelectedIndices
			// collection.
			int[] _tmp_select_array = new int[_items.Count];
			for(int iTmpSelect = _items.Count-1; iTmpSelect >= 0; iTmpSelect--)
			{
				_tmp_select_array[iTmpSelect] = _items[iTmpSelect];
			}
			// Goes from the highest index down so that removing one row does not shift the indices
			// still waiting.
			for(int iTmpSelect = _tmp_select_array.Length-1; iTmpSelect >= 0; iTmpSelect--)
			{
				dtUsedSemObjs.ImportRow(dt.Rows[_tmp_select_array[iTmpSelect]]);
				// Remove Row with same Index as above new one
				dt.Rows.Remove(dt.Rows[_tmp_select_array[iTmpSelect]]);
			}
			
			// release the listboxes
			lbAvailableSemObjs.EndUpdate();
			lbUsedSemObjs.EndUpdate();
		}

		private void cmdRemove_Click(object sender, System.EventArgs e)
		{
			//handle the listboxes behind
			lbAvailableSemObjs.BeginUpdate();
			lbUsedSemObjs.BeginUpdate();
			//we have to make a copy of the selected items array
			ListBox.SelectedIndexCollection _items = lbUsedSemObjs.SelectedIndices;
			int[] _tmp_select_array = new int[_items.Count];
			for(int iTmpSelect = _items.Count-1; iTmpSelect >= 0; iTmpSelect--)
			{
				_tmp_select_array[iTmpSelect] = _items[iTmpSelect];
			}
			// Highest index first, for the same reason as in cmdAdd_Click.
			for(int iTmpSelect = _tmp_select_array.Length-1; iTmpSelect >= 0; iTmpSelect--)
			{
				dt.ImportRow(dtUsedSemObjs.Rows[_tmp_select_array[iTmpSelect]]);
				// Remove Row with same Index as above new one
				dtUsedSemObjs.Rows.Remove(dtUsedSemObjs.Rows[_tmp_select_array[iTmpSelect]]);
			}
			
			// release the listboxes
			lbAvailableSemObjs.EndUpdate();
			lbUsedSemObjs.EndUpdate();		
		}
    }
}
