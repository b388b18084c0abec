namespace Telvizo.DalteTro.Console.Wizard {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Final save step of the wizard: writes format, key, key rules, template rules and object
    /// links to the database, then advances on its own to "finished".
    /// </summary>
    public class preparing : BaseStep {
        private System.Windows.Forms.Label lblPreparing;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.IContainer components = null;
		private string szPrepareReport = "";

        public preparing()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            base.StepTitle = "Preparing format ...";
			base.StepDescription = "Preparing format";
			base.NextStep = "finished";
			base.PreviousStep = "assign_format";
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblPreparing = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Description
            // 
            this.Description.Name = "Description";
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 213);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(472, 23);
            this.progressBar.TabIndex = 1;
            // 
            // lblPreparing
            // 
            this.lblPreparing.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblPreparing.Location = new System.Drawing.Point(0, 197);
            this.lblPreparing.Name = "lblPreparing";
            this.lblPreparing.Size = new System.Drawing.Size(472, 16);
            this.lblPreparing.TabIndex = 2;
            this.lblPreparing.Text = "preparing ...";
            // 
            // preparing
            // 
            this.Controls.Add(this.lblPreparing);
            this.Controls.Add(this.progressBar);
            this.Name = "prepareing";
            this.ShowStep += new Telvizo.DalteTro.Console.Wizard.ShowStepEventHandler(this.prepareing_ShowStep);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.lblPreparing, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            this.ResumeLayout(false);

        }
        #endregion
		/// <summary>
		/// Holds one line per save step, "OK" or "FAILED", plus the text of any exception caught
		/// while inserting rules or links.
		/// </summary>
		public string GetPrepareReport()
		{
			return szPrepareReport;
		}

		private void prepareing_ShowStep(object sender, ShowStepEventArgs e)
		{
			Prepareing();
		}
		
		/// <summary>
		/// Escape a value for use inside a quoted SQL string literal
		/// </summary>
		private static string EscapeSql(string value)
		{
			// A null value becomes an empty literal rather than throwing.
			if (value == null)
				return "";
			// Doubling each quote keeps the value inside its literal, e.g. O'Neil becomes
			// 'O''Neil'.
			return value.Replace("'", "''");
		}
		
		/// <summary>
		/// Save all changes
		/// </summary>
		private void Prepareing()
		{
			progressBar.Visible = true;
			// Range 1..10 starting at 1; the eight PerformStep calls below take it from 1 to 9, so
			// the bar never shows full.
			progressBar.Minimum = 1;
			progressBar.Maximum = 10;
			progressBar.Value = 1;
			progressBar.Step = 1;
			
			// Cleared so that showing this step again does not append to an earlier report.
			szPrepareReport = "";
			progressBar.PerformStep();
			
			lblPreparing.Text = "preparing Format name information ...";
			/* Prepare format name changes */
			if (wizardParserFormat.TmpFormatName == "" )
			{
				szPrepareReport += "Save format name - ";
				
				lblPreparing.Text = "save new format ...";
				// InsertNewFormat returns the name on success and "" on failure, so a failed
				// insert is retried the next time this runs.
				wizardParserFormat.TmpFormatName = InsertNewFormat(wizardParserFormat.FormatName, "");
				if( wizardParserFormat.TmpFormatName == "" ) 
				{
					szPrepareReport += "FAILED";
				}
				else
				{
					szPrepareReport += "OK";
				}
				szPrepareReport += "\r\n";
			}

			progressBar.PerformStep();
			
			lblPreparing.Text = "process key information ...";
			/* Prepare key name changes */
			if (wizardParserFormat.TmpKeyName == "" )
			{
				szPrepareReport += "Save key name - ";
				
				lblPreparing.Text = "save new key";
				wizardParserFormat.TmpKeyName = InsertNewKey(wizardParserFormat.KeyName);
				if( wizardParserFormat.TmpKeyName == "" ) 
				{
					szPrepareReport += "FAILED";
				}
				else
				{
					szPrepareReport += "OK";
				}
				szPrepareReport += "\r\n";
			}				
				
			progressBar.PerformStep();
			lblPreparing.Text = "preparing key options ...";
			//delete all actually key options (if any)
			bool bKeyDeleted = DeleteKeyOpertionsFromConfig(wizardParserFormat.KeyName);
			progressBar.PerformStep();
			
			lblPreparing.Text = "save key options ...";
			szPrepareReport += "Save key information - ";		
			//insert all new options
			if(bKeyDeleted && SaveKeyOperations())
				szPrepareReport += "OK\r\n";
			else szPrepareReport += "FAILED\r\n";
			
			//now for the templates part
			//delete all actual templates (if any)
			lblPreparing.Text = "preparing template options ...";
			// Templates are deleted and rewritten the same way as the key operations.
			bool bTemplatesDeleted = DeleteTemplateFromConfig(wizardParserFormat.KeyName);
			progressBar.PerformStep();
			
			lblPreparing.Text = "save template options ...";
			szPrepareReport += "Save template information - ";		
			//insert all new options
			if(bTemplatesDeleted && SaveTemplates())
				szPrepareReport += "OK\r\n";
			else szPrepareReport += "FAILED\r\n";
			
			//now for the association object part
			//delete all actual association with object (if any)
			progressBar.PerformStep();
			lblPreparing.Text = "prepare object associations ...";
			// The object links are also replaced: delete all for the key, then insert the current
			// selection.
			bool bAssociationsDeleted = DeleteSemObjLibHasKey(wizardParserFormat.KeyName);
			progressBar.PerformStep();
			
			lblPreparing.Text = "save object associations ...";
			szPrepareReport += "Save semantic object association - ";
			//insert all new options
			if(bAssociationsDeleted && SaveSemObjAssociation(wizardParserFormat.KeyName))
				szPrepareReport += "OK\r\n";
			else szPrepareReport += "FAILED\r\n";
			
			progressBar.PerformStep();
			
			lblPreparing.Text = "ready";
			progressBar.PerformStep();
			
			// Moves on whatever the outcome; failures show only in the report.
			base.Wizard.MoveNext();
		}
		/// <summary>
		/// Insert a new Format name (only use for rollback)
		/// </summary>
		/// <param name="name"></param>
		/// <param name="desc"></param>
		/// <returns></returns>
		private string InsertNewFormat(string name, string desc)
		{
			// The name parameter is not used in the SQL; the value inserted comes from
			// wizardParserFormat.FormatName.
			string szQuery = "INSERT INTO format (formatname, description) VALUES ('" +
				EscapeSql(wizardParserFormat.FormatName) + "','" + EscapeSql(desc) + "')";
			try
			{
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				DBO.CommandText = szQuery;
				DBO.executeNonSelectQuery();
			}
			catch
			{
				// "" tells the caller that the insert failed.
				name = "";
			}
			return name;
		}
		/// <summary>
		/// Insert a new Key name (only use for rollback)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private string InsertNewKey(string name)
		{
			string szQuery = "INSERT INTO keylist (format_formatname, name) VALUES ('" +
				EscapeSql(wizardParserFormat.FormatName) + "', '" + EscapeSql(name) + "')";
			try
			{
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				DBO.CommandText = szQuery;
				DBO.executeNonSelectQuery();
			}
			catch
			{
				// Returning "" marks the failure for the caller's report.
				name = "";
			}
			return name;
		}
		
		
		/// <summary>
		/// Delete all key options by key_name
		/// </summary>
		/// <param name="keylist_name"></param>
		/// <returns></returns>
		private bool DeleteKeyOpertionsFromConfig(string keylist_name)
		{
			bool bRet = true;
			string szQuery = "DELETE FROM keyoperations WHERE keylist_name = '" + EscapeSql(keylist_name) + "'";
			try
			{
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				DBO.CommandText = szQuery;
				DBO.executeNonSelectQuery();
			}
			catch (Exception ex)
			{
				// The error goes to the report and false tells the caller that the delete failed.
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
		}
		/// <summary>
		/// Save all key options in the database
		/// </summary>
		/// <returns></returns>
		private bool SaveKeyOperations()
		{
			bool bRet = true;
			try
			{
				// Rules are read from the "parsing_map_key" step, which must be registered under
				// that name.
				parsing_map_key _pmw = (parsing_map_key) base.Wizard.GetStep("parsing_map_key");
				ListView lv = _pmw.GetRules();
				string szQuery = "";
				
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				
				for(int i = 0; i < lv.Items.Count; i++)
				{
					szQuery = "INSERT INTO keyoperations (keylist_name, property, operationtype, stringval, pos)"
						+"VALUES ('" + 
						EscapeSql(wizardParserFormat.KeyName) + "', '" + 
						EscapeSql(lv.Items[i].SubItems[0].Text) + "', " +
						CStaticHelpers.GetParserOperationTypeValueByName(lv.Items[i].SubItems[1].Text) + ", '" +
						EscapeSql(lv.Items[i].SubItems[2].Text) + "', " + 
						(i+1)  + ")";
				
					DBO.CommandText = szQuery;
					DBO.executeNonSelectQuery();
				}
			}
			catch (Exception ex)
			{
				// Rows inserted before the failure stay in the database; the loop stops at the
				// first error.
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
		}
		
		/// <summary>
		/// Delete all template by key_name
		/// </summary>
		/// <param name="keylist_name"></param>
		/// <returns></returns>
		private bool DeleteTemplateFromConfig(string keylist_name)
		{
			bool bRet = true;
			string szQuery = "DELETE FROM templates WHERE keylist_name = '" + EscapeSql(keylist_name) + "'";
			try
			{
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				DBO.CommandText = szQuery;
				DBO.executeNonSelectQuery();
			}
			catch (Exception ex)
			{
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
		}
		/// <summary>
		/// Save all template in the database
		/// </summary>
		/// <returns></returns>
		private bool SaveTemplates()
		{
			bool bRet = true;
			try
			{
				parsing_map_template _pmw = (parsing_map_template) base.Wizard.GetStep("parsing_map_template");
				ListView lv = _pmw.GetRules();
				string szQuery = "";
				
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				
				for(int i = 0; i < lv.Items.Count; i++)
				{
					// Order of values to be written are:
					// var keylist_name, string property, int operationtype, string stringval, int pos, string propertyout, int intval, int optional
					int iIsOptional = 0;
					// Any text in column 4 marks the template as optional (1), an empty cell as 0.
					if( lv.Items[i].SubItems[4].Text !="" ) iIsOptional = 1;
					szQuery = "INSERT INTO templates (keylist_name, property, operationtype, stringval, pos, propertyout, intval, optional)"
						+"VALUES ('" + 
						EscapeSql(wizardParserFormat.KeyName) + "', '" + 
						EscapeSql(lv.Items[i].SubItems[0].Text) + "', " +
						CStaticHelpers.GetParserOperationTypeValueByName(lv.Items[i].SubItems[1].Text) + ", '" +
						EscapeSql(lv.Items[i].SubItems[2].Text) + "', " + 
						(i+1) + ", '" +
						EscapeSql(lv.Items[i].SubItems[3].Text) + "', " +
						"0, " +
						iIsOptional.ToString() +")";
					DBO.CommandText = szQuery;
					DBO.executeNonSelectQuery();
				}
			}
			catch (Exception ex)
			{
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
		}
		/// <summary>
		/// Delete Association of semantic object with keyname
		/// </summary>
		/// <param name="keylist_name"></param>
		/// <returns></returns>
		private bool DeleteSemObjLibHasKey(string keylist_name)
		{
			bool bRet = true;
			string szQuery = "DELETE FROM semobjlib_has_keylist" +
				"  WHERE keylist_name = '" + EscapeSql(keylist_name) + "'";
			try
			{
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				DBO.CommandText = szQuery;
				DBO.executeNonSelectQuery();
			}
			catch (Exception ex)
			{
				// Reported and returned as false, as in the other delete methods.
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
			
		}
		/// <summary>
		/// Save Association of semantic object with keyname
		/// </summary>
		/// <returns></returns>
		private bool SaveSemObjAssociation(string keylist_name)
		{
			bool bRet = true;
			try
			{
				assign_format _pmw = (assign_format) base.Wizard.GetStep("assign_format");
				// These are object names, used as the ID for semobjlib_name.
				string[] szAssObj = _pmw.GetSelectedObjectsID();
				string szQuery = "";
				
				CDBLayer DBO = CDBHelperObject.CreateDBObject();
				
				// If nothing is selected, nothing is inserted and the step still reports OK.
				for(int i = 0; i < szAssObj.Length; i++)
				{
					szQuery = "INSERT INTO semobjlib_has_keylist " +
						" (semobjlib_name, keylist_name)" +
						"VALUES ('" + 
						EscapeSql(szAssObj[i].ToString()) + "', '" + 
						EscapeSql(keylist_name) + "')";
				
					DBO.CommandText = szQuery;
					DBO.executeNonSelectQuery();
				}
			}
			catch (Exception ex)
			{
				szPrepareReport += ex.ToString() + "\r\n";
				bRet = false;
			}
			return bRet;
			
		}
    }
}
