using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// This helper class is used to sort the DalteTro
	/// web login users in its list.
	/// </summary>
	public class CMiscSortHelper : IComparable
	{
		public CMiscSortHelper()
		{
		}

		public CMiscSortHelper(string name, ListViewItem lvi)
		{
			// Only this constructor creates the report list; the empty constructor leaves
			// SavedReports and ListViewItem null.
			this.savedReports= new ArrayList();
			this.name=name;
			this.lvi=lvi;
		}

		private ListViewItem lvi;
		private ArrayList savedReports;
		private string name="";

		/// <summary>
		/// The IDs of saved Reports that shall be displayed.
		/// </summary>
		public ArrayList SavedReports
		{
			get
			{
				return savedReports;
			}
		}

		public ListViewItem ListViewItem
		{
			get
			{
				return lvi;
			}
		}

		/// <summary>
		/// Gets the name of the user object.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Ordered by name with the culture-aware string compare; the cast throws if the argument
		/// is not a CMiscSortHelper, and a helper from the empty constructor has an empty name.
		/// </summary>
		public int CompareTo(Object key)
		{
			CMiscSortHelper j = (CMiscSortHelper)key;
			return name.CompareTo(j.name);
		}
	}
}
