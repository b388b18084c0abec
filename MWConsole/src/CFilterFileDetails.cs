using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Security;
using System.Windows.Forms;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Contains the location of the log and the filter type.
	/// </summary>
	/// <remarks>
	/// added for 3.1
	/// </remarks>
	public class CFilterFileDetails
	{
		/// <summary>
		/// The prefix of the file name.
		/// </summary>
		string prefix = "";
		/// <summary>
		/// The Location (only the folder name) where to find the archives.
		/// </summary>
		string location = "";
		/// <summary>
		/// The type of filter to use.
		/// </summary>
		string filterType = "";
		/// <summary>
		/// How the files are named.
		/// </summary>
		string fileNaming = "";
		/// <summary>
		/// The number of days for the LastXDays filter.
		/// </summary>
		int lastXDays=1;

		public CFilterFileDetails()
		{
		}
			/// <summary>
		/// Gets or sets the number of days for the LastXDays filter.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public int LastXDays
		{
			get
			{
				return lastXDays;
			}
			set
			{
				lastXDays=value;
			}
		}

		/// <summary>
		/// Gets or sets how the files are named.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string FileNaming
		{
			get
			{
				return fileNaming;
			}
			set
			{
				fileNaming=value;
				// Names starting with those words are shortened to a lowercase key; any other
				// value is stored unchanged.
				if(fileNaming.StartsWith("Telvizo"))
				{
					fileNaming = "telvizo";
				}
				else if(fileNaming.StartsWith("Single"))
				{
					fileNaming = "single";
				}
			}
		}

		/// <summary>
		/// Gets or sets the file prefix.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string Prefix
		{
			get
			{
				return prefix;
			}
			set
			{
				prefix=value;
			}
		}

		/// <summary>
		/// Gets or sets the location of the archives.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string Location
		{
			get
			{
				return location;
			}
			set
			{
				location=value;
			}
		}

		/// <summary>
		/// Gets or sets the log filetype for the report generator.
		/// </summary>
		/// <remarks>
		/// added for 3.1
		/// </remarks>
		public string FilterType
		{
			get
			{
				return filterType;
			}
			set
			{
				filterType=value;
			}
		}

		/// <summary>
		/// Returns the full path of the current file.
		/// </summary>
		/// <returns></returns>
		public string getFullPath()
		{
			DirectoryInfo dir = new DirectoryInfo(location);
			// Matches any file whose name begins with the prefix; with several matches, the first
			// one the directory returns is used.
			FileInfo[] fi = dir.GetFiles(prefix + "*");
			if(fi!=null && fi.Length>0)
			{
				return fi[0].FullName;
			}
			else
			{
				// An empty string, not null, means no matching file; a missing folder throws
				// instead.
				return "";
			}
		}

		/// <summary>
		/// Returns the date of the earliest log database record to be viewed, based
		/// on the current filter type.
		/// </summary>
		/// <returns></returns>
		public DateTime getFilterDate()
		{
			DateTime now = DateTime.Now;

			if(filterType=="all")
			{
				// Year 1 acts as no lower bound, so every record is included.
				return new DateTime(1,1,1);
			}
			else if(filterType=="day")
			{
				DateTime result = now.Subtract(TimeSpan.FromDays(1));
				return result;
			}
			else if(filterType=="week")
			{
				DateTime result = now.Subtract(TimeSpan.FromDays(7));
				return result;
			}
			else if(filterType=="month")
			{
				// Month and year are fixed spans of 30 and 365 days, not calendar months or years.
				DateTime result = now.Subtract(TimeSpan.FromDays(30));
				return result;
			}
			else if(filterType=="year")
			{
				DateTime result = now.Subtract(TimeSpan.FromDays(365));
				return result;
			}
			else if(filterType=="lastXDays")
			{
				// Counted back from the current time, so LastXDays 1 at 14:00 starts at 14:00 the
				// previous day; zero or negative values give a start at or after now.
				DateTime result = now.Subtract(TimeSpan.FromDays(lastXDays));
				return result;
			}
			else
			{
				// An unknown filter type includes all records, like "all".
				return new DateTime(1,1,1);
			}
		}
	}
}
