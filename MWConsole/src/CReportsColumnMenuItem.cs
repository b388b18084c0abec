using System;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// This class is needed in the context menu for columns. It
	/// stores the table name and the column name in one object.
	/// </summary>
	/// <remarks>
	/// added for 3.1
	/// </remarks>
	public class CReportsColumnMenuItem : MenuItem
	{
		/// <summary>
		/// Table and column name stay null until set; only ColumnName changes the visible text.
		/// </summary>
		public CReportsColumnMenuItem()
		{}

		string tableName;
		string columnName;

		/// <summary>
		/// Gets or sets the table name of the menu item.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string TableName
		{
			get
			{
				return tableName;
			}
			set
			{
				tableName = value;
			}
		}

		/// <summary>
		/// Gets or sets the column name of the menu item.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				// Setting the column name also sets the menu text, so the entry always shows the
				// column it stands for.
				columnName=value;
				this.Text = value;
			}
		}
	}
}
