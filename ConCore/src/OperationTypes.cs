using System;

namespace Telvizo.DalteTro.Console
{
    /// <summary>
    /// Summary description for EnumOperationTypes.
    /// </summary>
    public enum OperationTypes 
    {
        /// <summary>
        /// The hundreds digit groups the type: 1 int, 2 string, 3 time, 4 xml/db/csv, 10 property
        /// replacer.
        /// </summary>
        Invalid = 0,		// set to 0 so that "new" objects always return an error
        
        // int values
        Integer = 101,
        IP_V4_Address = 102,
        
        // string values
        Character_Match = 201,
        Rest_of_Message = 202,
        Word = 203,
        UpTo = 204,
        
        // time values
        Timestamp_ISO_Format = 301,
        Timestamp_Unix_Format = 302,
        /// <summary>
        /// 399 sits at the end of the time range, leaving room for more time formats before it.
        /// </summary>
        Timestamp_Custom_Format = 399,

        // xml, db and csv values
        XMLElement = 401,
        CVSField = 402,

        // property replacer types
        Copy_Property = 1001
    };
}
