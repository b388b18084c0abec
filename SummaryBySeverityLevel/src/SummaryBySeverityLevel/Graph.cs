using System;
using System.Collections;

namespace SummaryBySeverityLevel
{
	/// <summary>
	/// Summary description for GraphBuilder.
	/// </summary>
	public class Graph
	{
		// Private members
		private string szBasePath = "http://images.example/imagelib/mwcon/1.0";
		private string szTableWidth = "100%";
		private string szTableHeight = "200";
		private string szBarWidth = "10";
		private string szBarHeight = "10";
		/// <summary>
		/// Each value is an ArrayList of Data, and each list forms one bar series. Every list must
		/// be at least as long as the first list, which sets the cell count and the axis labels.
		/// </summary>
		private SortedList slData = new SortedList();

		private bool bVertBars = true;
		private bool bResolveHostNames = false;

		// ResolveHostNames property: the bar labels show the host name of the address a key starts with
		public bool ResolveHostNames
		{
			get { return bResolveHostNames; }
			set { bResolveHostNames = value; }
		}

		// Data property
		public SortedList Data
		{
			get { return slData; }
			set { slData = value; }
		}

		// TableWidth property
		public string TableWidth
		{
			get { return szTableWidth; }
			set { szTableWidth = value; }
		}

		// TableHeight property 
		public string TableHeight
		{
			get { return szTableHeight; }
			set { szTableHeight = value; }
		}

		// BarWidth property
		public string BarWidth
		{
			get { return szBarWidth; }
			set { szBarWidth = value; }
		}

		// BarHeight property
		public string BarHeight
		{
			get { return szBarHeight; }
			set { szBarHeight = value; }
		}

		// ImagePath property
		public string ImagePath
		{
			get { return szBasePath; }
			set { szBasePath = value; }
		}

		// Vertical Bars
		public void SetVertBars(bool bVal)
		{
			if (bVal)
			{
				bVertBars = true;
			}
			else
			{
				bVertBars = false;
			}
		}

		// Horizontal Bars
		public void SetHoriBars(bool bVal)
		{
			if (bVal)
			{
				bVertBars = false;
			}
			else
			{
				bVertBars = true;
			}
		}

		// Generate Graph HTML string
		public string generateGraphHTMLString()
		{
			// The output is an HTML fragment: one table holding either vertical or horizontal
			// bars, as chosen by bVertBars.
			string szRet = "";

			// Build our table
			szRet = @"<table Class=""""" + " width=\"" + szTableWidth
				+ "\" height=\"" + szTableHeight + @""" border=""0"" cellspacing=""0"" cellpadding=""0"">";

			// Which ones to generate Vert/Hori
			if (bVertBars)
				szRet = szRet + generateVertBars();
			else
				szRet = szRet + generateHoriBars();

			szRet = szRet + "</table>";

			return szRet;
		}

		// Vert bars for graph
		private string generateVertBars()
		{
			// Calculate how many cells we need
			int iNumCells = ((ArrayList) slData.GetByIndex(0)).Count;
			// An empty slData makes GetByIndex(0) throw before this point.
			int iX = 0;
			string szRet = "";
			string szKey = "";
			ArrayList al = null;
			long lMax = 0;
			double dValue = 0;
			double dPix = 0;
			// TableHeight must parse as a plain integer such as "200", not a percentage.
			int iHeight = int.Parse(szTableHeight);
			Data data = null;

			// For each row in the data	
			szRet = szRet + "<TR>";


			// Cells are emitted index by index, each with one bar per series, so bars for the same
			// key from different lists sit next to each other.
			for (iX = 0; iX < iNumCells; iX++)
			{
				// Foreach value list
				foreach(ArrayList o in slData.GetValueList())
				{
					al = o;

					// Calculate maxval
					lMax = CalcMaxBarValue(al);
	
					szRet = szRet + "<TD nospan valign=\"bottom\">";
		
					// Get item from index
					data = (Data) al[iX];
	
					dValue = long.Parse(data.Value.ToString());

					// Each series is scaled against its own maximum. For example, value 25 with
					// max 100 and height 200 gives 50 px. A maximum of 0 gives zero-height bars
					// and avoids dividing by zero.
					if (lMax > 0)
						dPix = (int) ((dValue / lMax) * iHeight);
					else
						dPix = 0;

					// Insert graph
					szRet = szRet + "<img src=\"" + szBasePath + "/barrevk.png"
						+ "\" width=\"" + szBarWidth 
						+ "\" height=\"" + dPix
						+ "\" alt=\"" + dValue + "\">";

					szRet = szRet + "</TD>";
				}
			}

			szRet = szRet + "</TR>";

			// The labels under the bars come only from the first list's keys.
			al = (ArrayList) slData.GetByIndex(0);

			szRet = szRet + "<TR>";

			// For each key in the first list
			foreach(Data key in al)
			{
				szRet = szRet + "<TD nospan align=\"center\" colspan=\"" + slData.Count + "\">";
				szKey = getLabel(key.Key);
				szRet = szRet + "<B>" + szKey + "</B>";
				szRet = szRet + "</TD>";
			}

			szRet = szRet + "</TR>";

			return szRet;
		}

		// Hori bars for graph
		private string generateHoriBars()
		{
			// Calculate how many cells we need
			int iNumCells = ((ArrayList) slData.GetByIndex(0)).Count;
			int iX = 0;
			string szRet = "";
			string szKey = "";
			ArrayList al = null;
			long lMax = 0;
			double dValue = 0;
			double dPix = 0;
			// The longest bar is TableWidth pixels long; a percentage such as the default "100%"
			// counts as that many pixels.
			int iWidth = int.Parse(szTableWidth.TrimEnd('%'));
			Data data = null;


			// For each row in the data	
			for (iX = 0; iX < iNumCells; iX++)
			{
				al = (ArrayList) slData.GetByIndex(0);

				data = (Data) al[iX];
				szKey = getLabel(data.Key);
				szRet = szRet + "<TR><TD width=\"50\" nowrap align=\"right\"><B>" + szKey + "</B></TD>";

				szRet = szRet + "<TD nospan align=\"left\">";

				// Foreach value list
				foreach(ArrayList o in slData.GetValueList())
				{
					al = o;

					// Calculate maxval
					lMax = CalcMaxBarValue(al);
	
					// Get item from index
					data = (Data) al[iX];
	
					dValue = long.Parse(data.Value.ToString());

					// Here the bar width is scaled: value 30 with max 60 and width 400 gives 200
					// px.
					if (lMax > 0)
						dPix = (int) ((dValue / lMax) * iWidth);
					else
						dPix = 0;

					// Insert graph
					szRet = szRet + "<img src=\"" + szBasePath + "/barrehk.png"
						+ "\" width=\"" + dPix 
						+ "\" height=\"" + szBarHeight
						+ "\" alt=\"" + dValue + "\">" + "<BR>";
				}

				szRet = szRet + "</TD></TR>";
			}

			return szRet;
		}

		// The label of a key; with ResolveHostNames the address before the first colon is looked up
		// (one blocking DNS query; a failed lookup throws, as in the report's own tables).
		private string getLabel(object key)
		{
			string szKey = key.ToString();
			if (!bResolveHostNames)
				return szKey;
			int iColon = szKey.IndexOf(":");
			string szHost = (iColon == -1) ? szKey : szKey.Substring(0, iColon);
			return System.Net.Dns.GetHostEntry(szHost).HostName + szKey.Substring(szHost.Length);
		}

		// Calculates the max value from all rows in arraylist
		private long CalcMaxBarValue(ArrayList myList)
		{
			long lRet = 0;
			long lTmp = 0;
			Data myData = null;

			// Calc max bar in array list 
			foreach(Object o in myList)
			{
				myData = (Data) o;
				// Value must print as a whole number, or long.Parse throws FormatException.
				lTmp = long.Parse(myData.Value.ToString());

				if (lTmp > lRet)
					lRet = lTmp;
			}

			return lRet;
		}
	}
}
