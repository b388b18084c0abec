using System;
using System.Windows.Forms;

using Telvizo.DalteTro.Console;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Crystalvalues = CrystalDecisions.Shared;
namespace ReportViewer
{
    public partial class frmDummy : Form
    {
        /// <summary>
        /// szReportFile is set by Program before the form runs. The other two fields are filled
        /// only while extracting a .zpt archive, so for a plain report they stay null.
        /// </summary>
        public string szReportFile;
        public string szZipReportFile;
        public string szXmlFile;

        public frmDummy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This handler drives the whole run: it makes the splash transparent, loads the report,
        /// shows the viewer modally, deletes the extracted files and exits, in that order.
        /// </summary>
        private void frmDummy_Load(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            // The image is copied to a Bitmap so the colour at pixel (1,1) can be made
            // transparent. The back colour and TransparencyKey are then both set to lime, so those
            // areas are see-through.
            System.Drawing.Bitmap bmpx = new System.Drawing.Bitmap(this.BackgroundImage);
            bmpx.MakeTransparent(bmpx.GetPixel(1, 1));
            this.BackgroundImage = bmpx;
            this.BackColor = System.Drawing.Color.Lime;
            TransparencyKey = BackColor;

             
            try
            {
                CStaticHelpers.CurrentRunMode = RunMode.Console;
                
                CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                // Loading happens before the viewer opens, so a failure here skips both the viewer
                // and the cleanup and goes to the catch block.
                LoadReportByFileExtension(rpt);
                Application.DoEvents();
                frmReport frmReport = new frmReport();
                frmReport.myRep = rpt;
                frmReport.myParent = this;
                // ShowDialog blocks until the viewer closes. The viewer hides this splash through
                // myParent when it loads.
                frmReport.ShowDialog();
                CleanUpReportTmpFiles();
            }
            catch (Exception ex)
            {
                // An inner exception that is a COMException is examined. Two specific codes get a
                // message naming the report file, and any other code gets a generic message.
                if (ex.InnerException is System.Runtime.InteropServices.COMException)
                {
                    System.Runtime.InteropServices.COMException exInner = (System.Runtime.InteropServices.COMException)ex.InnerException;
                    if (exInner.ErrorCode == -2147483123)
                        CStaticHelpers.HandleException(exInner, true, true, false, "", "Possible reason could be that the reportfile '" + szReportFile + "' was invalid or corrupted!");
                    else if (exInner.ErrorCode == -2147467259)
                        CStaticHelpers.HandleException(exInner, true, true, false, "", "The reportfile '" + szReportFile + "' was invalid or could not be found!");
                    else
                        CStaticHelpers.HandleException(exInner, true, "Crystal COMException occured");
                }
                else
                    CStaticHelpers.HandleException(ex, true, "System Exception occured");
            }
            finally
            {
                // Exit runs in finally, so the process ends after success and after failure alike.
                Application.Exit();
            }
        }
        
        /// <summary>
        /// For a plain report both paths are null and File.Delete throws. That exception is caught
        /// here. If deleting the XML file throws, the report file is not deleted.
        /// </summary>
        private void CleanUpReportTmpFiles()
        {
            try 
            {
                File.Delete(szXmlFile);
                File.Delete(szZipReportFile);
            }
            catch (Exception excep)
            {
                CStaticHelpers.HandleException(excep, false);
            }
        }

        private void LoadReportByFileExtension(CrystalDecisions.CrystalReports.Engine.ReportDocument myRep)
        {
            // This matches ".zpt" anywhere after the first character, not only as the extension.
            if (szReportFile.IndexOf(".zpt") > 0)
            {
                // Entries are written flat into the temp folder, because GetFileName below drops
                // their directories. A same-named file there is overwritten by File.Create.
                string destinationPath = System.IO.Path.GetTempPath();

                ZipInputStream zis = new ZipInputStream(File.OpenRead(szReportFile));
                ZipEntry theEntry;
                string fileName = null;

                while ((theEntry = zis.GetNextEntry()) != null)
                {
                        fileName = System.IO.Path.GetFileName(theEntry.Name);
                    // Directory entries have an empty file name and are skipped.
                    if (fileName != String.Empty)
                    {
                        // The index must be above 1, so the name needs at least two characters
                        // before the extension. If several entries match, the last one wins. If
                        // none matches, the path stays null and the loading below fails.
                        if (fileName.IndexOf(".xml") > 1)
                            szXmlFile = destinationPath + fileName;
                        if (fileName.IndexOf(".rpt") > 1)
                            szZipReportFile = destinationPath + fileName;

                        FileStream streamWriter = File.Create(destinationPath + fileName);

                        // Read returns 0 at the end of the current entry, so each file receives
                        // exactly that entry's bytes.
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = zis.Read(data, 0, data.Length);
                            if (size > 0)
                                streamWriter.Write(data, 0, size);
                            else
                                break;
                        }
                        streamWriter.Close();
                    }
                }
                zis.Close();

                // The report is loaded before its data sources are attached.
                myRep.Load(szZipReportFile);

                System.Data.DataSet ds = new System.Data.DataSet();
                System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings();
                // A DTD in the XML makes reading fail, and with no resolver no outside resources
                // are fetched.
                xmlSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                xmlSettings.XmlResolver = null;
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(szXmlFile, xmlSettings))
                {
                    ds.ReadXml(xmlReader);
                }
                
                myRep.SetDataSource(ds);

                // Tables are bound by name, so the DataTable names in the XML must match the table
                // names in the report.
                foreach (System.Data.DataTable dt in ds.Tables)
                {
                    myRep.Database.Tables[dt.TableName].SetDataSource(dt);
                }

                // Every subreport gets the same dataset and table bindings as the main report.
                for (int i = 0; i < myRep.Subreports.Count; i++)
                {
                    myRep.Subreports[i].SetDataSource(ds);
                    foreach (System.Data.DataTable dt in ds.Tables)
                    {
                        myRep.Subreports[i].Database.Tables[dt.TableName].SetDataSource(dt);
                    }
                }

            }
            else
            {
                myRep.Load(szReportFile);
            }
        }


    }
}
