using System;
using System.Collections;

using Telvizo.DalteTro.Console.Parser;
namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// this is the a class, that parses the property list to a sql string 
    /// which tables will be read 
    /// this one inits the results channel and starts the input
    /// </summary>
    public class CUpperIO
    {

        private CReportProperties oReportProperties;
        
        private CParser oParser;


        public CUpperIO(ref CReportProperties oReportProperties)
        {

            CDebugLogger.WriteDebugLog("Parser|CUpperIO|Constructor| start parsing process for report property id: " + oReportProperties.ReportPropertiesID, DebugLevel.Debug_Info);
            this.oReportProperties = oReportProperties;
            // Sets the report start time before the parser and database query are created.
            this.oReportProperties.ReportStartTime = DateTime.Now;
            
            this.oParser = new CParser(ref oReportProperties);
        }

        /// <summary>
        /// Returns the next parsed, filtered record, or null when no more records remain.
        /// </summary>
        public Hashtable GetRecord()
        {

            return ReadRecordFromParser();
        }

        private Hashtable ReadRecordFromParser()
        {
            return oParser.GetRecord();
        }




    }
}
