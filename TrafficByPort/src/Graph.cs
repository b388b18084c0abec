/*
 * Builds an HTML bar chart as a table of image tags from a SortedList whose values are ArrayLists
 * of Data pairs, one list per series. Callers set the data and the string size settings, then call
 * generateGraphHTMLString. That method wraps the rows from the vertical or horizontal generator,
 * chosen by the last SetVertBars or SetHoriBars call; vertical is the default.
 */
using System;
using System.Collections;
using BaseClassForReports;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public class Graph
{
	//INPUT
	public SortedList Data
	{
		get
		{
			return slData;
		}
		set
		{
			slData = value;
		}
	}

	//INPUTS
	public string TableWidth
	{
		get
		{
			return szTableWidth;
		}
		set
		{
			szTableWidth = value;
		}
	}
	//INPUTS
	public string TableHeight
	{
		get
		{
			return szTableHeight;
		}
		set
		{
			szTableHeight = value;
		}
	}
	//INPUTS
	public string BarWidth
	{
		get
		{
			return szBarWidth;
		}
		set
		{
			szBarWidth = value;
		}
	}
	//INPUTS
	public string BarHeight
	{
		get
		{
			return szBarHeight;
		}
		set
		{
			szBarHeight = value;
		}
	}
	//INPUTS
	public string ImagePath
	{
		get
		{
			return szBasePath;
		}
		set
		{
			szBasePath = value;
		}
	}
	//TYPES OF GRAPHS
	public void SetVertBars(bool bVal)
	{
		if (bVal == true)
		{
			bVertBars = true;
		}
		else
		{
			bVertBars = false;
		}
	}
	/// <summary>
	/// Takes the opposite flag of SetVertBars, so passing true selects horizontal bars.
	/// </summary>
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

	public string generateGraphHTMLString()
	{
		string strRetVal = "";
		strRetVal += "<table Class=\"" + "\" width=\"" + szTableWidth + "\" height=\"" + szTableHeight + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
		if (bVertBars == true)
			strRetVal += generateVertBars();
		else
			strRetVal += generateHoriBars();
		strRetVal += "</table>";
		return strRetVal;
	}

	private string generateVertBars()
	{
		// The first series fixes the column count and the labels; every other series needs at
		// least this many items.
		int numOfColumns = ((ArrayList) slData.GetByIndex(0)).Count;
		
		int j = 0;
		string str = "";
		string label="";
		ArrayList oData = null;

		Int64 nMaxValue = 0;
		double nDiv = 0;
		double nBarHeight = 0;

		// TableHeight must be an integer string here, because it is parsed as the pixel height of
		// the tallest bar.
		int nMaxHeight = Int32.Parse(szTableHeight);
		Data d=null;
		str += "<TR>";
		// Cells are written column by column, with one cell per series inside each column, so the
		// series sit side by side.
		for(j = 0; j < numOfColumns; j++)
		{
			foreach(object val in slData.GetValueList())
			{
				oData = (ArrayList) val;
				// Each bar scales against the maximum of its own series, not of the whole chart.
				nMaxValue = CalcMaxBarValue(oData);
				str += "<TD nospan valign=\"bottom\">";
				d = (Data) oData[j];
				nDiv = Int64.Parse(d.Value.ToString());
				// For a value of 50, a series maximum of 200 and a height of 200, this gives
				// 50/200*200 = 50 pixels.
				nBarHeight = (int) (nDiv / nMaxValue * nMaxHeight);					
				str += "<img src=\"" + szBasePath + "/barrevk.png\" width=\"" + szBarWidth + "\" height=\"" + nBarHeight.ToString() + "\" alt=\"" + nDiv.ToString() + "\">";
				str += "</TD>";				
			}
		}
		str += "</TR>";
		oData = (ArrayList) slData.GetByIndex(0);
		str += "<TR>";
		foreach(object val in oData)
		{
			d = (Data) val;
			str += "<TD nospan align=\"center\">";
			label = d.Key.ToString();
			str += "<B>" + label + "</B>";
			str += "</TD>";
		}
		str += "</TR>";
		return str;
	}

	private string generateHoriBars()
	{
		
		string str = "";
		return str;
	}

	private Int64 CalcMaxBarValue(ArrayList myList)
	{
		Int64 tempVal=0;
		Int64 retVal=0;
		Data d = null;
		foreach (object o in myList)
		{
			d = (Data) o;
			tempVal = Int64.Parse(d.Value.ToString());
			if (tempVal > retVal)
			{
				retVal = tempVal;
			}
		}
		return retVal;
	}

	SortedList slData = new SortedList();
	string szBasePath = "images";
	string szTableWidth = "100%";
	string szTableHeight = "200";
	string szBarWidth = "10";
	string szBarHeight = "10";
	bool bVertBars = true;
}
