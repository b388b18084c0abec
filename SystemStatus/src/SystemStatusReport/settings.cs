/*
 * SystemStatusReport is a typed Crystal Reports document built from the embedded
 * "SystemStatusReport.rpt" resource. It exposes the report's sections and its single parameter
 * field by fixed position in the report definition. CachedSystemStatusReport implements
 * ICachedReport so a report source can cache it. Each CreateReport call builds a new
 * SystemStatusReport that shares the component's Site.
 */
using System; 
using System.ComponentModel ;
using System.Windows.Forms ;
using System.Drawing ;
namespace SystemStatusReport
{
	public class SystemStatusReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public SystemStatusReport()
		{
		}
		/// <summary>
		/// The engine reads this name to load the report layout. Assignments are ignored, so the
		/// layout cannot be switched through this property.
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "SystemStatusReport.rpt";
			}
			set
			{
				// do nothing
			}
		}

		/// <summary>
		/// Every section accessor indexes ReportDefinition.Sections by a hard-coded position. These
		/// positions must match the section order in the .rpt file: headers nest outward to inward,
		/// detail sits at 6, and footers close inner groups first. Adding or removing a section in
		/// the layout shifts every later index.
		/// </summary>
		[Browsable(false) ,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[0] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[1] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[2] ;
			}
		}
			
		[Browsable(false) , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
		{
			get
			{
				return this.ReportDefinition.Sections[3] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
		{
			get
			{
				return this.ReportDefinition.Sections[4] ;
			}
		}
			
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
		{
			get
			{
				return this.ReportDefinition.Sections[5] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
		{
			get
			{
				return this.ReportDefinition.Sections[6] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
		{
			get
			{
				return this.ReportDefinition.Sections[7] ;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
		{
			get
			{
				return this.ReportDefinition.Sections[8] ;
			}
		}
			
		[Browsable(false) , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
		{
			get
			{
				return this.ReportDefinition.Sections[9] ;
			}
		}
			
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[10] ;
			}
		}
			
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[11] ;
			}
		} 
			
		/// <summary>
		/// The page footer is at index 12, after the report footer at 11, so these two do not
		/// follow the order of the property names.
		/// </summary>
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[12] ;
			}
		}

		/// <summary>
		/// This is the only parameter read from DataDefinition.ParameterFields, at index 0. A
		/// report with no parameters would make this access fail.
		/// </summary>
		[Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_EventDetails_Pm_SystemStatusSumTableMaxID
		{
			get
			{
				return this.DataDefinition.ParameterFields[0] ;
			}
		}
	}


	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions),"report.bmp")]
	public class CachedSystemStatusReport : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public CachedSystemStatusReport()
		{
		}

		/// <summary>
		/// The getter always reports the report as cacheable, and the setter ignores any value
		/// assigned to it.
		/// </summary>
		[Browsable(false) ,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
				// do nothing here
			}
		}

		/// <summary>
		/// The getter always returns false, and assignments are discarded.
		/// </summary>
		[Browsable(false) ,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
				// do nothing here
			}
		}

		/// <summary>
		/// The timeout always comes from the library's default constant and cannot be changed by
		/// assignment.
		/// </summary>
		[Browsable(false) ,DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing here
			}
		}


		/// <summary>
		/// A new document is built on every call, and passing on the Site gives it the same design
		/// or hosting context as this component.
		/// </summary>
		public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
		{
			SystemStatusReport rptDoc = new SystemStatusReport();
			rptDoc.Site = this.Site;
			return rptDoc;
		}

		/// <summary>
		/// The request is never read, and null is returned for every request.
		/// </summary>
		public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request)
		{
			string key = null;

			return key;
		}
	}


}
