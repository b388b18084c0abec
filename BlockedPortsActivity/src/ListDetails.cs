/*
 * Holds a port with a running total and a list, and orders these records by total, largest first,
 * when sorted.
 */
using System;
using System.Collections;
using CrystalDecisions.Shared;
using System.Net.NetworkInformation;

public class ListDetails : IComparable
{
    public long total = 0;
    public ArrayList list = null;
    public string port = null;

    public ListDetails(long total, ArrayList list, string port)
    {
        this.total = total;
        this.list = list;
        this.port = port;
    }
    /// <summary>
    /// Reverses the usual order: comparing totals 5 and 9 returns 1, so the record with 9 sorts
    /// first; a key that isn't a ListDetails makes the cast throw.
    /// </summary>
    public int CompareTo(object key)
    {
        ListDetails other = (ListDetails)key;

        long thisTotal = Int64.Parse(total.ToString());
        long otherTotal = Int64.Parse(other.total.ToString());

        if (thisTotal < otherTotal)
            return 1;
        else if (thisTotal > otherTotal)
            return -1;
        else
            return 0;
    }
}
