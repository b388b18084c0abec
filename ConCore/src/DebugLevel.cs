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
        Debug = 100,
        // names the other parts use for these levels
        Normal = Error, NORMAL = Error, production = Error, Blocking = Error, LOG_FATALERRORS = Error, Debug_Error = Error,
        warning = Warning, Debug_Warning = Warning,
        DL_INFO = Info, Debug_Info = Info,
        debug = Debug, DETAILED = Debug, ALL = Debug, LOG_DEBUG = Debug, DebugLevel_100 = Debug, CONSTRUCTER_CALL = Debug, AdamInternDebug = Debug
    };
}
