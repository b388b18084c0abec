using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;

using Parser;
using BaseClassForReports;
using Telvizo.DalteTro.Console;

namespace vpnlogonfailures
{
	public class VPNLogonFailuresReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public VPNLogonFailuresReport()
		{
		}
 
		/// <summary>
		/// Must match the embedded report file name. Any assigned value is ignored.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "VPNLogonFailuresReport.rpt";
			}
			set
			{				
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
		{
			get
			{
				// Sections are read by position. Adding or moving a section in the report layout
				// shifts every index after it.
				return ReportDefinition.Sections[0];
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}

	
	}

	[ToolboxBitmap(typeof(ExportOptions),"report.bmp")]
	public class CachedVPNLogonFailuresReport : System.ComponentModel.Component, ICachedReport
	{
		public CachedVPNLogonFailuresReport()
		{
		}

		/// <summary>
		/// These three properties return fixed values: always cacheable, never shares database
		/// logon info, and uses the default timeout. The setters discard whatever is assigned.
		/// </summary>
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
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
			VPNLogonFailuresReport rpt = new VPNLogonFailuresReport();
			// Passes this component's site on, so the new report sits in the same container.
			rpt.Site = this.Site;		
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			//Default key generation logic is used
			string key = null; 
			return key; 
		}
	}

}
