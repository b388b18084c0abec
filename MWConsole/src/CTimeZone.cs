/*
 * Holds one time zone record: an ID, short and full names for standard and daylight-saving time,
 * two integer offsets, and daylight-saving start and end times. The properties only read and write
 * their fields, with nothing computed or checked.
 */
using System;

namespace Telvizo.DalteTro.Console
{
	/// <summary>
	/// Summary description for CTimeZone.
	/// </summary>
	public class CTimeZone
	{
		#region constants
			/// <summary>
			/// These strings match the Name and TimeZoneID property names, so a list can show Name
			/// and return TimeZoneID as its value.
			/// </summary>
			public const string DISPLAY_MEMBER = "Name";
			public const string VALUE_MEMBER = "TimeZoneID";
		#endregion
		#region fields
			private int myTimeZoneID;
			private string snStandardTime;
			private string snDaylightSaving;
			private string nameGeneral;
			private string nameDaylightSaving;
			private int offsetUTC;
			private int offsetDS;
			private DateTime DSStartDate;
			private DateTime DSEndDate;
		#endregion

		public CTimeZone()
		{
		}
	
		public int TimeZoneID
		{
			get 
			{
				return myTimeZoneID;
			}
			set 
			{
				myTimeZoneID = value;
			}
		}
		public string ShortNameStandardTime
		{
			get 
			{
				return snStandardTime;
			}
			set 
			{
				snStandardTime = value;
			}
		}
		public string ShortNameDSName
		{
			get	 
			{
				return snDaylightSaving;
			}
			set 
			{
				snDaylightSaving = value;
			}
		}
		public string Name
		{
			get 
			{
				return nameGeneral;
			}
			set 
			{
				nameGeneral = value;
			}
		}
		public string DSName
		{
			get 
			{
				return nameDaylightSaving;
			}
			set 
			{
				nameDaylightSaving = value;
			}
		}
		/// <summary>
		/// Offsets are stored exactly as given, with no unit or range enforced.
		/// </summary>
		public int UTCOffset
		{
			get 
			{
				return offsetUTC;
			}
			set 
			{
				offsetUTC = value;
			}
		}
		public int DSOffset
		{
			get 
			{
				return offsetDS;
			}
			set 
			{
				offsetDS = value;
			}
		}
		/// <summary>
		/// Start and end are never compared, so an end before the start is kept as is.
		/// </summary>
		public DateTime DSStartTime
		{
			get 
			{
				return DSStartDate;
			}
			set 
			{
				DSStartDate = value;
			}
		}
		public DateTime DSEndTime
		{
			get 
			{
				return DSEndDate;
			}
			set 
			{
				DSEndDate = value;
			}
		}
	}
}
