/*
 * Declares what COM clients can reach on AstDocReportCOM: four settable options, including the XML
 * path, two read-only messages, and one call that writes a report file of the kind chosen by
 * OutputReportType.
 */
using System.Runtime.InteropServices;

namespace AstDocReport
{
    /// <summary>
    /// The output that AstDocReportCOM.GenerateReportFromXML writes.
    /// </summary>
    public enum OutputReportType
    {
        kOutputSmallTXT,
        kOutputFullTXT,
        kOutputHTML,
        kOutputRTF,
    }

    /// <summary>
    /// COM interface of AstDocReportCOM.
    /// </summary>
    [Guid("421EBE9B-74D2-45AC-B640-B31C53F1801B"), ComVisible(true)]
    public interface AstDocReportCOMInterface
    {
        string XmlPath { get; set; }
        bool SupportMathMl { get; set; }
        bool MakeGreekSubstitutions { get; set; }
        eDisplayOptions DisplayOptions { get; set; }
        string StatusMsg { get; }
        string WorkRatioMsg { get; }
        void GenerateReportFromXML(string outputFileName, OutputReportType reportType);
    }
}
