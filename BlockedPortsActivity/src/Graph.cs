using System;
using System.Collections;

public class Graph
{
	private SortedList slData = new SortedList();
	private string szBasePath ="images";
    private string szTableWidth = "100%";
    private string szTableHeight = "200";
    private string szBarWidth = "10";
    private string szBarHeight = "10";
	private bool bVertBars = true;

	public SortedList Data
	{
		get{ return slData;}
		set{ slData=value;}
	}
	public string TableWidth
	{
		get{ return szTableWidth;}
		set{ szTableWidth=value;}
	}
	public string TableHeight
	{
		get{ return szTableHeight;}
		set{ szTableHeight=value;}
	}
	public string BarWidth
	{
		get{ return szBarWidth;}
		set{ szBarWidth=value;}
	}
	public string BarHeight
	{
		get{ return szBarHeight;}
		set{ szBarHeight=value;}
	}
	public string ImagePath
	{
		get{ return szBasePath;}
		set{ szBasePath = value;}
	}
	public void SetVertBars(bool bVal)
	{
		if(bVal==true)
		{
			bVertBars=true;
		}
		else
		{
			bVertBars=false;
		}
	}
	public void SetHoriBars(bool bVal)
	{
		if(bVal==true)
		{
			bVertBars=false;
		}
		else
		{
			bVertBars=true;
		}
	}
	public string generateGraphHTMLString()
	{
		string szHTML="";
		szHTML = "<table Class=\"\" width=\""+szTableWidth+"\" height=\""+szTableHeight+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
		if(bVertBars)
			szHTML += generateVertBars();
		else
			szHTML += generateHoriBars();
		szHTML += "</table>";
		return szHTML;
	}
	private string generateVertBars()
	{
		// Every series must be an ArrayList of Data at least as long as the first series; an empty
		// Data list throws here, and a shorter series throws at temp[iSub].
		int iSize = ((ArrayList)slData.GetByIndex(0)).Count;
		int iSub=0;
		string szHTML="";
		string szData="";
		ArrayList temp=null;
		long lMaxBarValue =0;
		double fVal = 0;
		double fHeight = 0;
		// TableHeight must be a plain integer; a value such as "100%" throws here.
		int imaxHight = int.Parse(szTableHeight);
		Data hData=null;
		szHTML +="<TR>";
		for(iSub=0 ; iSub<iSize ; iSub++)
		{
			// Inner loop over series, outer over positions, so bars for the same position sit side
			// by side, series in key order.
			foreach(DictionaryEntry d in slData)
			{
				temp = (ArrayList)d.Value;
				// The maximum is recomputed for each cell, so each bar is scaled against its own
				// series, not the whole chart.
				lMaxBarValue = CalcMaxBarValue(temp);
                			szHTML+="<TD nospan valign=\"bottom\">";
                			hData = (Data)temp[iSub];
                			fVal = long.Parse(hData.Value.ToString());
                			// Example: value 30, series max 60, table height 200 gives a bar 100
                			// pixels high. Values are parsed as long, so text that is not an
                			// integer throws.
                			fHeight = (lMaxBarValue == 0) ? 0 : (int)((fVal/lMaxBarValue)*imaxHight);
                			szHTML+="<img src=\""+szBasePath+"/barrevk.png\" width=\""+szBarWidth+"\" height=\""+fHeight.ToString()+"\" alt=\""+fVal.ToString()+"\">";
                			szHTML+="</TD>";
			}
		}
		szHTML +="</TR>";
		temp = (ArrayList)slData.GetByIndex(0);
		szHTML +="<TR>";
		// Labels come only from the first series, one cell per position.
		foreach(Data d in temp)
		{
			szHTML+="<TD nospan align=\"center\" colspan=\""+slData.Count+"\">";
			szData = d.Key.ToString();
			szHTML+="<B>"+szData+"</B>";
			szHTML+="</TD>";
		}
		szHTML +="</TR>";
		return szHTML;
	}
	private string generateHoriBars()
	{
		string szHTML="";
		return szHTML;
	}
	private long CalcMaxBarValue(ArrayList myList)
	{
		long lcur =0;
		long lMax = 0;
		Data hData=null;
		foreach(Object obj in myList)
		{
			hData = (Data)obj;
			lcur = long.Parse(hData.Value.ToString());
			if(lcur > lMax)
				lMax = lcur;
		}
		return lMax;
	}
}
