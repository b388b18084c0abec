using System;

using System.Windows.Forms;



namespace Telvizo.DalteTro.Console
{
    #region enumeration for Filter
    /// <summary>
    /// enum FILTER_OPERATIONS
    /// lists all possible operations of filter configuration
    /// </summary>
    public enum FILTER_OPERATIONS
    {
        AND = 0,
        OR = 1,
        NOT = 2,
        /// <summary>
        /// Value 3 is skipped; EVAL is 4, so stored numbers must be kept as they are.
        /// </summary>
        EVAL = 4
    };

    public enum FILTER_COMPARE_TYPE 
    {
        CONTAINS = 0,
        NOT_CONTAINS = 1,
        IS_GREATER_THAN = 2,
        IS_LESS_THAN = 3,
        /// <summary>
        /// Values are not consecutive (4 and 7 to 100 unused); stored data depends on these exact
        /// numbers.
        /// </summary>
        IS_EQUAL_TO = 5,
        IS_NOT_EQUAL_TO = 6,
        IS_LESS_THAN_OR_EQUAL_TO = 101,
        IS_GREATER_THAN_OR_EQUAL_TO = 102
    };

    public enum EVALSUM 
    {
        CANNOT_HAPPEN = -1,
        FALSE = 0,
        TRUE = 1,
        PROP_NOT_FOUND = 2,
        NO_FILTER_FOUND = 3
    };

    public enum PROPERTY_TYPES 
    {
        NOTNEEDED = -1,
        INT = 0,
        STRING = 1,
        TIME = 3
    };
    #endregion
    #region enumeration for editing mode
    public enum EditMode
    {
        New = 1,
        Edit = 2,
        /// <summary>
        /// Edit and Delete share the value 2, so they compare equal and cannot be told apart at run
        /// time.
        /// </summary>
        Delete = 2
    }
    #endregion
}
