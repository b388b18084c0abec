namespace trafficbyport
{
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;
	using CrystalDecisions.ReportSource;
	using System.ComponentModel;
	using System;
	
    [System.Drawing.ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedTrafficByPortReport : Component, ICachedReport
	{
		public CachedTrafficByPortReport() 
		{
		}		
        
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
                // do nothing
			}
		}
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
                // do nothing
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
                // do nothing
			}
		}
		
		/// <summary>
		/// Each call returns a new report that shares this component's Site.
		/// </summary>
		public virtual ReportDocument CreateReport()
		{
			TrafficByPortReport rpt = new TrafficByPortReport();
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			string key = null;
			// The default is to return null which means the ASP.NET Session ID will be used as the caching key.
			// If you want to return a customized string based on "user id" or "table login" information stored in the Request paramater,
			// you can retrieve these information from the "request" object
			// and customize the return string accordingly. 
			return key;
		}
	}
}
