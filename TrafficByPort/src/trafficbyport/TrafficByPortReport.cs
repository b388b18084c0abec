/*
 * Ties a Crystal Reports class to the embedded TrafficByPortReport.rpt layout and exposes its
 * sections as named properties, each read by fixed position from the report definition.
 */
namespace trafficbyport
{
	
	
	public class TrafficByPortReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		
		public TrafficByPortReport()
		{
		}
		
		public override string ResourceName
		{
			get
			{
				// The layout is loaded from this embedded resource; the setter ignores
				// assignments, so the name stays fixed.
				return "TrafficByPortReport.rpt";
			}
			set
			{
                // do nothing
			}
		}
		
		/// <summary>
		/// These attributes keep the section properties out of the designer's property grid and out
		/// of generated designer code.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
		{
			get
			{
				// The indices are fixed, so adding or reordering sections in the .rpt changes
				// which section each property returns.
				return this.ReportDefinition.Sections[0];
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
		{
			get
			{
				// The report footer sits at index 3, before the page footer at 4.
				return this.ReportDefinition.Sections[3];
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
	}
}
