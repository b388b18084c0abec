#if DEBUG
#undef DEBUG
#endif
namespace LogOnLogOffReport
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class CachedLogOnLogOffReportReport : System.ComponentModel.Component , ICachedReport
    {
        #region Constructors, Destructors, and Finalizers
        public CachedLogOnLogOffReportReport()
        {
        }
        #endregion

        #region ICachedReport Members


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
                
            }
            set
            {
            }
        }
        
        
        
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
                
            }
            set
            {
            }
        }
        
        
        
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
                
            }
            set
            {
            }
        }
        
        
        
        public virtual ReportDocument CreateReport()
        {
            LogOnLogOffReportReport rpt = new LogOnLogOffReportReport();
            rpt.Site = this.Site;
            return rpt;
        }
        
        
        
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            
            // The default cache key is produced internally by CachedReportSource
            // Do not use this method to modify or supplement the default cache key.
            // Use this method solely if you have special requirements for determining
            // the uniqueness of reports

            
            // DO NOT DELETE THE FOLLOWING LINE
            return key;
        }
        #endregion
    }
}
