/*
 * LogFile pairs a log file name with a date taken from the tail of that name, and its CompareTo
 * orders instances newest first. DetailedData pairs a count with an index, and its CompareTo
 * orders instances by descending count.
 */
using System ;

public class LogFile: IComparable
{
	private string name ;
	private DateTime date ;

	public string Name
	{
		// The setter walks back from the last dot through three dashes, so "name-YYYY-MM-DD.ext"
		// yields "YYYY-MM-DD", parsed exactly as yyyy-MM-dd. ParseExact throws if that text is not
		// a valid date.
		set
		{
			bool error = false ;
			name = value;
			string d = "";
			int l1 = name.LastIndexOf(".")  ;
			int l2 = l1 == -1 ? name.LastIndexOf("-") : name.LastIndexOf("-",l1) ;
			if( l2 != -1 )
			{
				l2 = name.LastIndexOf("-",l2-1) ;
				if( l2 != -1 )
				{
					l2 = name.LastIndexOf("-",l2-1) ;
					if( l2 != -1 )
					{
						if( l1 == -1 )
							d = name.Substring( l2 + 1 ) ;
						else
						{
							int len = l1 - l2 - 1 ;
							d = name.Substring( l2 + 1, len ) ;
							date = DateTime.ParseExact( d, "yyyy-MM-dd",null );
						}
					}
					else
					{
						error = true ;
					}
				}
				else
				{
					error = true ;
				}
			}
			else
			{
				error = true ;
			}
			// If the name has fewer than three dashes, the date is set to year 1, which sorts
			// after every real date.
			if( error )
			{
				date = new DateTime( 1,1,1 );
			}
		}
		get
		{
			return name ;
		}
	}
	public LogFile()
	{
	}
	public LogFile( string name, DateTime date )
	{
		this.name = name ;
		this.date = date ;
	}

	/// <summary>
	/// The arguments are reversed, so Sort puts later dates first. A non-LogFile argument fails the
	/// cast.
	/// </summary>
	public int CompareTo( object key )
	{
		LogFile x = (LogFile)key ;

		return x.date.CompareTo( date ) ;
	}


}
	public class DetailedData: IComparable
	{
		private int index ;
		private int count ;

		public int Index
		{
			set
			{
				index = value ;
			}
			get
			{
				return index ;
			}
		}
		public int Count
		{
			set
			{
				count = value ;
			}
			get
			{
				return count ;
			}
		}
		public DetailedData()
		{
		}

		public DetailedData( int count, int index )
		{
			this.index = index ;
			this.count = count ;
		}
		/// <summary>
		/// A larger count compares as smaller, so sorting yields the highest counts first. Equal
		/// counts return 0.
		/// </summary>
		public int CompareTo( object data )
		{
			DetailedData x = (DetailedData)data ;

			if( count < x.Count )
				return 1 ;
			if( count > x.Count )
				return -1 ;

			return 0 ;

		}
	

	}
