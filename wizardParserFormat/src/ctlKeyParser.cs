/*
 * Edits a key map as an ordered list of property, type and value rules shown in a three-column
 * list view. Rows come from the keyoperations table via LoadKeyMap or from the user's selections
 * via the insert button, and each change regenerates the preview message. KeyName reads and writes
 * the base class's rules text.
 */
namespace Telvizo.DalteTro.Console.Wizard {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	public class ctlKeyParser : parsing_maps
	{
		private System.ComponentModel.IContainer components = null;
		
		public ctlKeyParser()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitSyntaxBox(CStaticHelpers.GetKeyParserOperationTypeNames());
		}
		public string KeyName
		{
			get
			{
				return RulesText;
			}
			set
			{
				RulesText = value;
			}
		}
		//load the ListBox with all precalculated entries from database
		public bool LoadKeyMap(string name)
		{
			// Old rows are cleared first so loading a second key never mixes its rules with the
			// previous ones.
			ClearRules();
			CDBLayer dbo=CDBHelperObject.CreateDBObject();
            // Single quotes in the name are doubled and a null name is matched as an empty string;
            // rows come back in their stored position order.
            dbo.CommandText = "SELECT property, operationtype, stringval FROM keyoperations WHERE keylist_name = '" + (name == null ? "" : name.Replace("'", "''")) + "'" +
                                "ORDER BY pos";
			while(dbo.Read())
			{
                string[] szParaFields = new string[3];
                szParaFields[0] = dbo.GetString(0);
                szParaFields[1] = CStaticHelpers.GetParserOperationTypeName(dbo.GetInt32(1));
                szParaFields[2] = dbo.GetString(2);
				
				AddListViewItem(szParaFields);			
			}
			
			GenPreviewMessage();
			
			// True only when the key has at least one rule; an unknown key yields an empty list
			// and false.
			if(GetRulesCount()>0)
				return true;
			return false;
		}
		
		internal override bool InitListView(object content)
		{
			bool bRet = true;
			try
			{
				AddHeaderColumn("Property", 130);
				AddHeaderColumn("Type", 130);
				AddHeaderColumn("Value", 250);
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("InitListView: " + ex.ToString(),DebugLevel.Warning);
				bRet = false;
			}
			return bRet;
		}
		internal override void cmdInsert_Click(object sender, System.EventArgs e)
		{
			try
			{	//check if the SubString has a special parser selected
				// A false result from the special-case check stops the insert without adding a
				// row.
				if (!HandleSpecialCasesOfTypes(GetSelectedSyntax()))
				{
					return;
				}
				
				string[] szParaFields = new string[3];
				szParaFields[0] = GetSelectedProperty();
				szParaFields[1] = GetSelectedSyntax();
				szParaFields[2] = GetOptionalValue();
				
				AddListViewItem(szParaFields);
				
				GenPreviewMessage();
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("cmdInsert_Click: " + ex.ToString(),DebugLevel.Warning);
			}
		}
		
		
		#region Designer Generated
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
		
        private void InitializeComponent()
        {
		this.components = new System.ComponentModel.Container();
        }
		#endregion

	}
}
