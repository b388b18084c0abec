using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// Opens the report's data sources (reportproperties_has_datasources) one after another, each
    /// with the driver of its type, and hands out their raw records in turn.
    /// </summary>
    class CIOLayer
    {
        private CReportProperties oReportProperties;
        private ArrayList arrDataSources = new ArrayList(); // of CDataSource
        private int iCurrent = -1;
        private CIODriver oDriver = null;

        public CIOLayer(ref CReportProperties oReportProperties)
        {
            this.oReportProperties = oReportProperties;
            foreach (DataRow dr in ReadConfig("SELECT datasources.datasourcename FROM datasources INNER JOIN reportproperties_has_datasources ON reportproperties_has_datasources.datasources_id = datasources.id WHERE reportproperties_has_datasources.reportproperties_id = ? ORDER BY datasources.id", oReportProperties.ReportPropertiesID).Rows)
            {
                CDataSource oDataSource = new CDataSource();
                if (oDataSource.LoadDataSourceByName(dr[0].ToString()))
                    arrDataSources.Add(oDataSource);
            }
            CDebugLogger.WriteDebugLog("Parser|CIOLayer|Constructor| data sources: " + arrDataSources.Count, DebugLevel.Debug_Info);
        }

        /// <summary>the next raw record of the current data source, moving on to the next source at its end; null after the last</summary>
        public Hashtable GetRecord()
        {
            while (oDriver != null || OpenNextDriver())
            {
                Hashtable ht = oDriver.GetRecord();
                if (ht != null)
                    return ht;
                oDriver.Exit();
                oDriver = null;
            }
            return null;
        }

        public int GetCurrentDataSourceID()
        {
            if (iCurrent < 0 || iCurrent >= arrDataSources.Count)
                return 0;
            return ((CDataSource)arrDataSources[iCurrent]).ID;
        }

        /// <summary>a data source whose driver can't be opened is logged and skipped</summary>
        private bool OpenNextDriver()
        {
            while (++iCurrent < arrDataSources.Count)
            {
                CDataSource oDataSource = (CDataSource)arrDataSources[iCurrent];
                try
                {
                    if (oDataSource.Type == (int)DataSourceTypes.Textfile)
                    {
                        // a text file can't take the filter as SQL: the parser applies it to each record
                        oReportProperties.RecordFilter.FilterApplied = false;
                        oDriver = new CIODriverFile(ref oReportProperties, oDataSource);
                    }
                    else
                        oDriver = new CIODriverDB(ref oReportProperties, oDataSource);
                    return true;
                }
                catch (Exception e)
                {
                    CStaticHelpers.HandleException(e, false, "CIOLayer|OpenNextDriver| " + oDataSource.DataSourceName + " ");
                }
            }
            return false;
        }

        /// <summary>runs a query with one ? parameter against the configuration database</summary>
        internal static DataTable ReadConfig(string szSQL, object oValue)
        {
            DataTable dt = new DataTable();
            using (OdbcConnection cn = new OdbcConnection(CGlobalSettings.ConnectionString))
            {
                OdbcCommand cmd = new OdbcCommand(szSQL, cn);
                cmd.Parameters.AddWithValue("@p", oValue);
                new OdbcDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }
    }
}
