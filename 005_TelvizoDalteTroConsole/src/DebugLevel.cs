namespace Telvizo.DalteTro.Console
{
    using System;

	
    /// <summary>
    /// possible debug levels, must match entries in the configmask class
    /// </summary>
    public enum DebugLevel 
    {
        /// <summary>
        /// Higher numbers mean more verbose output; Debug at 100 leaves space for levels between.
        /// </summary>
        Invalid = 0,
        Exception = 10,
        Error = 20,
        Warning = 30,
        Info = 40,
        Debug = 100
    };
}
