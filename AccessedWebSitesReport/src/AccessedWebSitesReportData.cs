using System.Data;

namespace AccessedWebSitesReport {
    /// <summary>
    /// The report's data set: one row per web site and source address with its number of accesses
    /// (the columns prepareDataForHTMLReport and generateHTML read).
    /// </summary>
    public class AccessedWebSitesReportData : DataSet {
        public AccessedWebSitesReportData() {
            this.DataSetName = "AccessedWebSitesReportData";
            DataTable table = this.Tables.Add("AccessedWebSitesTable");
            table.Columns.Add("webserver", typeof(string));
            table.Columns.Add("websiteaddress", typeof(string));
            table.Columns.Add("source_address", typeof(string));
            table.Columns.Add("accesscount", typeof(int));
        }
    }
}
