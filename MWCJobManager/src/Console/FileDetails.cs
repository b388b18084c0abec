/*
 * Holds the settings for finding a log file and working out a date cutoff. Callers set the
 * location, prefix, filter type and naming values through the properties, then call getFullPath
 * and getFilterDate. getFullPath searches the directory for the first file whose name starts with
 * the prefix. getFilterDate turns the filter type into a start time counted back from the current
 * local time.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using CrystalDecisions.Shared;
using System.IO;

namespace Telvizo.DalteTro.Console
{
    public class FileDetails
    {
        private string prefix = "";
        private string location = "";
        private string filterType = "";
        private string fileNaming = "";
        private string singleLogFilePath = "";
        public FileDetails()
        {
        }

        public string FileNaming
        {
            set
            {
                fileNaming = value;
                // Matching is case-sensitive and only checks the start of the value: "TelvizoLogs"
                // becomes "telvizo" and "Single file" becomes "single", while any other value is
                // stored unchanged.
                if (fileNaming.StartsWith("Telvizo"))
                    fileNaming = "telvizo";
                else if (fileNaming.StartsWith("Single"))
                    fileNaming = "single";
            }
            get { return fileNaming; }
        }

        public string SingleLogFilePath
        {
            set { singleLogFilePath = value; }
            get { return singleLogFilePath; }
        }
        public string Prefix
        {
            set { prefix = value; }
            get { return prefix; }
        }

        public string Location
        {
            set { location = value; }
            get { return location; }
        }

        public string FilterType
        {
            set { filterType = value; }
            get { return filterType; }
        }

        /// <summary>
        /// Returns the full path of the first file in location whose name starts with prefix, or an
        /// empty string if none match. The order of GetFiles results is not guaranteed, so with
        /// several matches the choice is not fixed.
        /// </summary>
        public string getFullPath()
        {
            DirectoryInfo logDir = new DirectoryInfo(location);
            FileInfo[] files = logDir.GetFiles(prefix + "*");
            if (files != null && files.Length != 0)
                return files[0].FullName;

            return "";
        }

        /// <summary>
        /// "month" and "year" use fixed spans of 30 and 365 days, so "week" on 10 March at noon
        /// gives 3 March at noon.
        /// </summary>
        public DateTime getFilterDate()
        {
            DateTime rightNow = DateTime.Now;
            DateTime start;

            if (filterType == "all")
            {
                return new DateTime(1, 1, 1);
            }
            else if (filterType == "day" || filterType == "last24")
            {
                start = rightNow.Subtract(TimeSpan.FromDays(1));
                return start;
            }
            else if (filterType == "week")
            {
                start = rightNow.Subtract(TimeSpan.FromDays(7));
                return start;
            }
            else if (filterType == "month")
            {
                start = rightNow.Subtract(TimeSpan.FromDays(30));
                return start;
            }
            else if (filterType == "year")
            {
                start = rightNow.Subtract(TimeSpan.FromDays(365));
                return start;
            }

            // Any unrecognised filter type falls back to the same earliest date as "all", so
            // nothing is filtered out.
            return new DateTime(1, 1, 1);
        }
    }
}
