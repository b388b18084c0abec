using System;

/// <summary>
/// This is a manual way of storing Key Value pairs of any data type
/// that can be later on sorted, it implements the IComparable interface
/// which is neccessary for a class to sort using the Sort method
/// </summary>
public class Data:IComparable
{
    #region "Private variables"
    private object key = null;
    private object val = null;
    private bool deleted = false;
    #endregion

    #region "Constructor"
    public Data(object key, object val)
    {
        this.key = key;
        this.val = val;
    }
    #endregion

    #region "Properties"
    public bool Deleted
    {
        get { return this.deleted; }
        set { this.deleted = value; }
    }

    public object Key
    {
        get { return this.key; }
        set { this.key = value; }
    }

    public object Value
    {
        get { return this.val; }
        set { this.val = value; }
    }
    #endregion

    #region "Public Methods"
    // Implementing the IComparable interface
    // gives the capability to the arayList to sort this data according to 
    // the value and not on the key, key was not the right choice to sort because
    // they were distributed randomly (on sosurce ip)
    public int CompareTo(object key)
    {
        // Throws InvalidCastException if the argument is not a Data.
        Data d = (Data)key;
        // Both values must print as whole numbers in the long range, or long.Parse throws.
        long v1 = long.Parse(val.ToString());
        long v2 = long.Parse(d.Value.ToString());
        
        // for Descending order
        if (v1 < v2)
            return 1;
        else if (v1 > v2)
            return -1;
        else
            return 0;
    }
    #endregion
}
