using System;
using System.Collections;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// A record source of one data source: GetRecord returns the next raw record, or null at the end.
    /// </summary>
    abstract class CIODriver
    {
        public abstract Hashtable GetRecord();

        public abstract void Exit();
    }
}
