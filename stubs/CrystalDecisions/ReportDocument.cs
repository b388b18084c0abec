// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), a renderer that
// can't be had here. A ReportDocument keeps the data it is given and writes it out as it is: an
// .rpt is an XML file (<Report> with SummaryInfo, one <Subreport/> per subreport and the data set
// with its schema under <Data>); a blank .rpt is a report without layout. Every other export
// format is written as plain text (HTML40 wraps that text in <pre>); no PDF/Word/Excel writer.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : System.ComponentModel.Component
    {
        // Crystal's codes for an unreadable report file and for one that can't be opened; the
        // Report Viewer tells its messages apart by them.
        const int InvalidReportFile = -2147483123, LoadFailed = -2147467259;

        readonly SummaryInfo summaryInfo = new SummaryInfo();
        readonly Database database = new Database();
        readonly Subreports subreports = new Subreports();

        public SummaryInfo SummaryInfo { get { return summaryInfo; } }
        public Database Database { get { return database; } }
        public Subreports Subreports { get { return subreports; } }
        /// <summary>The report file given to Load.</summary>
        public string FileName { get; private set; }

        public void Load(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception("Load report failed.", new COMException("The report file " + fileName + " could not be opened.", LoadFailed));
            FileName = fileName;
            subreports.Clear();
            database.Tables.Clear();
            if (File.ReadAllText(fileName).Trim().Length == 0)
                return;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                if (doc.DocumentElement.Name != "Report")
                    throw new XmlException("no <Report> element");
                XmlElement info = doc.DocumentElement["SummaryInfo"];
                if (info != null)
                {
                    summaryInfo.ReportTitle = info.GetAttribute("ReportTitle");
                    summaryInfo.ReportAuthor = info.GetAttribute("ReportAuthor");
                    summaryInfo.ReportComments = info.GetAttribute("ReportComments");
                }
                foreach (XmlNode n in doc.DocumentElement.SelectNodes("Subreport"))
                    subreports.Add(new ReportDocument());
                XmlElement data = doc.DocumentElement["Data"];
                if (data != null && data.FirstChild != null)
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(new XmlNodeReader(data.FirstChild), XmlReadMode.ReadSchema);
                    SetDataSource(ds);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Load report failed.", new COMException("The report file " + fileName + " is invalid: " + e.Message, InvalidReportFile));
            }
        }

        /// <summary>Binds every table of the set (by name) to the report.</summary>
        public void SetDataSource(DataSet dataSet)
        {
            foreach (DataTable t in dataSet.Tables)
                database.Tables[t.TableName].SetDataSource(t);
        }

        /// <summary>The bound tables as one data set (copies, so the caller's set is untouched).</summary>
        internal DataSet GetData()
        {
            DataSet ds = new DataSet("Report");
            foreach (Table t in database.Tables)
                if (t.Data != null)
                {
                    DataTable copy = t.Data.Copy();
                    copy.TableName = t.Name;
                    ds.Tables.Add(copy);
                }
            return ds;
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            DataSet ds = GetData();
            if (formatType == ExportFormatType.CrystalReport)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter x = XmlWriter.Create(fileName, settings))
                {
                    x.WriteStartElement("Report");
                    x.WriteStartElement("SummaryInfo");
                    x.WriteAttributeString("ReportTitle", summaryInfo.ReportTitle);
                    x.WriteAttributeString("ReportAuthor", summaryInfo.ReportAuthor);
                    x.WriteAttributeString("ReportComments", summaryInfo.ReportComments);
                    x.WriteEndElement();
                    for (int i = 0; i < subreports.Count; i++)
                        x.WriteElementString("Subreport", "");
                    x.WriteStartElement("Data");
                    ds.WriteXml(x, XmlWriteMode.WriteSchema);
                    x.WriteEndElement();
                    x.WriteEndElement();
                }
                return;
            }
            string text = ToText(ds);
            if (formatType == ExportFormatType.HTML40)
                text = "<html><head><title>" + System.Net.WebUtility.HtmlEncode(summaryInfo.ReportTitle) + "</title></head><body><pre>"
                    + System.Net.WebUtility.HtmlEncode(text) + "</pre></body></html>";
            File.WriteAllText(fileName, text);
        }

        /// <summary>Title, author and comments, then each table: its name, a header line and one
        /// tab-separated line per row.</summary>
        string ToText(DataSet ds)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(summaryInfo.ReportTitle).AppendLine(summaryInfo.ReportAuthor).AppendLine(summaryInfo.ReportComments);
            foreach (DataTable t in ds.Tables)
            {
                sb.AppendLine().AppendLine(t.TableName);
                List<string> cells = new List<string>();
                foreach (DataColumn c in t.Columns)
                    cells.Add(c.ColumnName);
                sb.AppendLine(string.Join("\t", cells));
                foreach (DataRow r in t.Rows)
                    sb.AppendLine(string.Join("\t", Array.ConvertAll(r.ItemArray, Convert.ToString)));
            }
            return sb.ToString();
        }

        public void Close()
        {
            database.Tables.Clear();
            subreports.Clear();
        }
    }

    public class SummaryInfo
    {
        public string ReportTitle { get; set; } = "";
        public string ReportAuthor { get; set; } = "";
        public string ReportComments { get; set; } = "";
    }

    public class Database
    {
        readonly Tables tables = new Tables();
        public Tables Tables { get { return tables; } }
    }

    /// <summary>The report's tables. Without a layout any name is a table of the report: asking
    /// for a new name adds it.</summary>
    public class Tables : List<Table>
    {
        public Table this[string name]
        {
            get
            {
                Table t = Find(x => x.Name == name);
                if (t == null)
                    Add(t = new Table(name));
                return t;
            }
        }
    }

    public class Table
    {
        public Table(string name) { Name = name; }
        public string Name { get; private set; }
        public DataTable Data { get; private set; }

        public void SetDataSource(DataTable table)
        {
            Data = table;
        }
    }

    public class Subreports : List<ReportDocument>
    {
    }

    /// <summary>Base of the designer's typed report wrappers.</summary>
    public class ReportClass : ReportDocument
    {
        readonly ReportDefinition reportDefinition = new ReportDefinition();
        readonly DataDefinition dataDefinition = new DataDefinition();

        public virtual string ResourceName { get; set; }
        public ReportDefinition ReportDefinition { get { return reportDefinition; } }
        public DataDefinition DataDefinition { get { return dataDefinition; } }
    }

    public class ReportDefinition
    {
        readonly Sections sections = new Sections();
        public Sections Sections { get { return sections; } }
    }

    public class Sections : List<Section>
    {
    }

    public class Section
    {
    }

    public class DataDefinition
    {
        readonly ParameterFields parameterFields = new ParameterFields();
        public ParameterFields ParameterFields { get { return parameterFields; } }
    }

    public class ParameterFields : List<IParameterField>
    {
    }
}
