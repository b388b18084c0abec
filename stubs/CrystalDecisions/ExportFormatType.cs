// Stand-in for the Crystal Reports runtime (CrystalDecisions.Shared), a renderer that can't be
// had here: the export formats and the few shared types the project's code names.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        HTML40 = 7,
        Text = 8
    }

    /// <summary>Named only in the report wrappers' ToolboxBitmap attribute.</summary>
    public class ExportOptions
    {
    }

    /// <summary>Parameter type of the report wrappers' GetCustomizedCacheKey.</summary>
    public class RequestContext
    {
    }

    /// <summary>What DataDefinition.ParameterFields[i] gives.</summary>
    public interface IParameterField
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    /// <summary>Implemented by the Cached*Report wrappers; the code calls none of its members.</summary>
    public interface ICachedReport
    {
    }

    public class CachedReportConstants
    {
        public static readonly System.TimeSpan DEFAULT_TIMEOUT = System.TimeSpan.FromHours(6);
    }
}
