using System;
using System.Collections;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Holds one web-search link template whose placeholders are filled from a row of values.
	/// </summary>
	public class CWebSearchUrl
	{
		int id;
		string url;
		string title;
		string desc;

		public CWebSearchUrl()
		{
		}

		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string Url
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		public string Description
		{
			get
			{
				return desc;
			}
			set
			{
				desc = value;
			}
		}

		public override string ToString()
		{
			return url;
		}

		/// <summary>
		/// Creates a URL from the stored URL with parameters and a sorted list
		/// containing the parameters as keys and the replacements as data items.
		/// </summary>
		/// <param name="row">The parameters and their replacements.</param>
		/// <returns>The URL with all parameters replaced.</returns>
		public string generateUrl(SortedList row)
		{
			// Each key is replaced in the sorted order of the keys, so a replacement that itself
			// contains a later key is replaced again by that later entry.
			string result = url;
			for(int i=0; i<row.Count; i++)
			{
				// Replace swaps every occurrence of the key; a null key or value throws here.
				result = result.Replace(row.GetKey(i).ToString(), row.GetByIndex(i).ToString());
			}
			return result;
		}
	}
}
