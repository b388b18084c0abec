/*
 * Strongly typed report class bound to the embedded layout that ResourceName names. Its five
 * read-only section properties each index the report definition's section list by position. All of
 * them are hidden from the designer's property grid and from designer serialization.
 */
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;

namespace summarybyseveritylevel
{
	public class SummaryBySeverityLevelReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public SummaryBySeverityLevelReport() : base()
		{
		}

		public override string ResourceName
		{
			get
			{				
				// The engine loads the layout through this name; the setter ignores assignments,
				// so the name never changes.
				return "SummaryBySeverityLevelReport.rpt";
			}
			set
			{
				// do nothing
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1
		{
			get
			{
				// Sections are fetched by position, so these properties depend on the layout
				// keeping this order: 0 report header, 1 page header, 2 detail, 3 report footer, 4
				// page footer.
				return this.ReportDefinition.Sections[0];

			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)] 
		public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1
		{
			get
			{
				return this.ReportDefinition.Sections[1];

			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)] 
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection1
		{
			get
			{
				return this.ReportDefinition.Sections[2];

			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)] 
		public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1
		{
			get
			{
				// The report footer is at index 3, ahead of the page footer at 4.
				return this.ReportDefinition.Sections[3];

			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1
		{
			get
			{
				return this.ReportDefinition.Sections[4];

			}
		}
	}
}
