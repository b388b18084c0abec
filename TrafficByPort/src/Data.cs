/*
 * Pairs a key with a value and lets such pairs sort by value, largest first, by reading each
 * value's text as a 64-bit integer.
 */
using System;
using BaseClassForReports;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

public class Data:System.IComparable
{
	public object Key
	{
		set
		{
			key = value;
		}
		get
		{
			return key;
		}
	}
	public object Value
	{
		set
		{
			val = value;
		}
		get
		{
			return val;
		}
	}
	private object key=null;
	private object val=null;
	public Data(object key, object val)
	{
		this.key = key;
		this.val = val;
	}
	/// <summary>
	/// For values 5 and 9 this returns 1, so 9 sorts first.
	/// </summary>
	public int CompareTo(object key)
	{
		Data other = (Data) key;
		Int64 thisval = Int64.Parse(val.ToString());
		Int64 othval = Int64.Parse(other.Value.ToString());
		if (thisval < othval) return 1;
		else if (thisval > othval) return -1;
		return 0;
	}
}
