// Stand-in for the Crystal Reports runtime (CrystalDecisions.Shared), a renderer that can't be
// had here: the export formats the project's code names.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        HTML = 6,
        Text = 7
    }
}
