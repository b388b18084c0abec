/*
 * Supplies SummaryBySeverityLevelReport to the Crystal Reports engine as a cacheable report
 * source. The engine reads fixed cache settings here and calls CreateReport for a new report
 * document. Every setter discards the assigned value.
 */
using System;
using System.ComponentModel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using System.Drawing;

namespace summarybyseveritylevel
{
	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]

	public class CachedSummaryBySeverityLevelReport : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public CachedSummaryBySeverityLevelReport() : base()
		{
		}

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute
			(DesignerSerializationVisibility.Hidden)] 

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

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute
			(DesignerSerializationVisibility.Hidden)] 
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
				
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute
			(DesignerSerializationVisibility.Hidden)] 

		public virtual System.TimeSpan CacheTimeOut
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
			SummaryBySeverityLevelReport rpt = new SummaryBySeverityLevelReport();
			// The new report gets this component's container site.
			rpt.Site = this.Site;
			return rpt;
		}

		/// <summary>
		/// Returns null, so no request-specific cache key is offered.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			string key = null;
			return key;
		}
	}
}
