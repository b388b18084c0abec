using System;
using System.Collections;
using System.IO;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// Reads a text-file data source (type 0). Its DataContainer is a file path whose file name may
    /// hold the wildcards * and ?, and which may hold the date fields %Y %y %m %d: these are filled
    /// for every day from the oldest time the record filter asks for up to the report's start.
    /// Each line is one record, under the property "message".
    /// </summary>
    class CIODriverFile : CIODriver
    {
        private Queue qFiles = new Queue();
        private StreamReader oReader = null;

        public CIODriverFile(ref CReportProperties oReportProperties, CDataSource oDataSource)
        {
            DateTime dtStart = oReportProperties.ReportStartTime;
            DateTime dtEnd = dtStart;
            oReportProperties.RecordFilter.FindAndSetDateForTextFile(ref dtStart, ref dtEnd);

            for (DateTime dt = dtStart.Date; dt <= dtEnd.Date; dt = dt.AddDays(1))
            {
                string szPath = oDataSource.DataContainer.Replace("%Y", dt.ToString("yyyy")).Replace("%y", dt.ToString("yy"))
                    .Replace("%m", dt.ToString("MM")).Replace("%d", dt.ToString("dd"));
                int iSep = szPath.LastIndexOfAny(new char[] { '\\', '/' });
                string szDir = iSep < 0 ? "." : szPath.Substring(0, iSep + 1);
                if (!Directory.Exists(szDir))
                    continue;
                string[] arrFiles = Directory.GetFiles(szDir, szPath.Substring(iSep + 1));
                Array.Sort(arrFiles);
                foreach (string szFile in arrFiles)
                    if (!qFiles.Contains(szFile))
                        qFiles.Enqueue(szFile);
            }
            CDebugLogger.WriteDebugLog("Parser|CIODriverFile|Constructor| files: " + qFiles.Count + " for " + oDataSource.DataContainer, DebugLevel.Debug_Info);
        }

        public override Hashtable GetRecord()
        {
            while (oReader != null || qFiles.Count > 0)
            {
                if (oReader == null)
                    oReader = new StreamReader((string)qFiles.Dequeue());
                string szLine = oReader.ReadLine();
                if (szLine != null)
                {
                    Hashtable ht = new Hashtable();
                    ht.Add("message", szLine);
                    return ht;
                }
                oReader.Close();
                oReader = null;
            }
            return null;
        }

        public override void Exit()
        {
            if (oReader != null)
                oReader.Close();
            oReader = null;
            qFiles.Clear();
        }
    }
}
