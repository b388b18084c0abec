using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console.Wizard
{
	/// <summary>
	/// Summary description for ctlTemplateParser.
	/// </summary>
	public class ctlTemplateParser : parsing_maps
	{
		private System.ComponentModel.IContainer components = null;

		public ctlTemplateParser()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The syntax box is filled with the template operation types before the optional and
			// property-out boxes are shown.
			InitSyntaxBox(CStaticHelpers.GetTemplateParserOperationTypeNames());
			SetPropertyOutBoxVisibleState(true);
			this.SetOptonalBoxVisibleState( true );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Loads the template rules of the given key list into the parser settings box.
		/// </summary>
		/// <param name="keylist_name">Name of the key list whose rules should be loaded.</param>
		/// <returns>True if at least one rule was loaded, otherwise false.</returns>
		public bool LoadTemplateMap(string keylist_name)
		{
			// Old rules are cleared first so loading a second key list never mixes its rules with
			// the previous one.
			ClearRules();
			CDBLayer module_db = CDBHelperObject.CreateDBObject();
			// consruct sql query
			string safe_name = keylist_name == null ? null : keylist_name.Replace("'", "''");
			// Rows come back in pos order, so the list shows the rules in their stored sequence.
			module_db.CommandText = "SELECT property, operationtype, stringval, propertyout, optional FROM templates WHERE keylist_name = '"+safe_name+"' ORDER BY pos";
			while(module_db.Read())
			{
				string[] items;
				items = new string[] 
					{
						module_db.GetString(0),  // property
						CStaticHelpers.GetParserOperationTypeName(module_db.GetInt32(1)), // operationtype 
						module_db.GetString(2), // stringval
						module_db.GetString(3), // propertyout
						GetOptionalAsString(module_db.GetInt32(4)) // optional
				};
				// Each row must supply five values in the same order as the five header columns.
				AddListViewItem(items);
			}
			// The preview is rebuilt after every row is added so it reflects the full loaded set.
			GenPreviewMessage();
			// An empty or unknown key list leaves the list empty and returns false.
			if(GetRulesCount() > 0)
				return true;
			return false;
		}

		internal override bool InitListView(object content)
		{
			bool success = true;
			try
			{
				AddHeaderColumn("Property", 110);
				AddHeaderColumn("Type", 110);
				AddHeaderColumn("Value", 110);
				AddHeaderColumn("Property Out", 110);
				AddHeaderColumn("Optional", 80);
			}
			catch(Exception ex)
			{
				// A failure while adding columns is logged and reported as false instead of
				// thrown.
				CDebugLogger.WriteDebugLog("InitListView: " + ex.ToString(),DebugLevel.AdamInternDebug);
				success = false;
			}
			return success;
		}

		internal override void cmdInsert_Click(object sender, EventArgs e)
		{
			try
			{
				// When the selected type needs special handling and that returns false, nothing is
				// added.
				if(!HandleSpecialCasesOfTypes(base.GetSelectedSyntax())) return; // nothing to insert
				string[] items;
				items = new string[5]
					{ 
						GetSelectedProperty(), // property
						GetSelectedSyntax(),   // operation type
						GetOptionalValue(),    // stringval
						GetSelectedPropertyOut(), // propertyout
						GetOptionalAsString(GetOptional()) // optional
					};
				AddListViewItem(items);
				this.GenPreviewMessage();
			}
			catch(Exception ex)
			{
				CDebugLogger.WriteDebugLog("cmdInsert_Click: " + ex.ToString(),DebugLevel.AdamInternDebug);
			}
		}
	}
}
