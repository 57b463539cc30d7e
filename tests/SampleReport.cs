using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AstDocReport;

// The tests run one at a time: libgdiplus, behind System.Drawing under Mono, can crash the test
// host when several threads draw at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AstDocReport.Tests
{
    /// <summary>
    /// A report built as the host builds one: a description with a picture, a subsection and a
    /// table, and two load cases of which LC2 governs the anchors (and fails them when asked).
    /// </summary>
    static class SampleReport
    {
        public static string NewFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "AstDocReportTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            using (Bitmap bmp = new Bitmap(8, 4))
            {
                bmp.Save(Path.Combine(sFolder, "joint.png"), ImageFormat.Png);
            }
            return sFolder;
        }

        public static DocumentReport Build(bool bFailed = true)
        {
            DocumentReport report = new DocumentReport();
            report.Name = "Joint calculation";
            report.SubTitle = "Node 12";
            report.m_sWorkRatioMsg = "Work ratio:";
            report.m_sStatusMsg = "Status:";
            report.m_sFailedVerifications = "Failed verifications:";
            report.m_sNoFailedVerifications = "No failed verifications.";

            report.AddDescription("Joint description");
            report.AddParagraph("Base plate 400 x 600");
            report.AddParagraph("joint.png", ParagraphStatus.kPicture);
            report.AddSubSection("Materials");
            report.AddParagraph("Steel S355");
            DocumentTable table = new DocumentTable();
            table.Name = "Parts";
            table.Row = new[] { Row("Part", "Material"), Row("Column", "S355") };
            report.CurrentDescription.AddTable(table);

            AddLoadCase(report, "LC1", "72.4%", 1);
            AddLoadCase(report, "LC2", "110.3%", bFailed ? 2 : 1);
            return report;
        }

        static void AddLoadCase(DocumentReport report, string sName, string sRatio, int iResult)
        {
            report.AddLoadCase(sName);
            report.AddChapter("Verifications");
            report.AddSection("Anchors");
            report.AddParagraph("Tension F<sub>t</sub> alpha", (ParagraphStatus)4);
            report.AddParagraph("anchor detail");
            report.AddParagraph("anchor note", (ParagraphStatus)7);
            report.AddParagraph(sRatio, (ParagraphStatus)6);
            report.AddParagraph(iResult == 1 ? "Anchors OK" : "Anchors failed", (ParagraphStatus)iResult);
            report.AddSection("Column");
            report.AddParagraph("column detail");
            report.AddSubSection("Weld");
            report.AddParagraph("weld detail");
            report.AddParagraph("47.3%", (ParagraphStatus)6);
            report.AddParagraph("Weld OK", (ParagraphStatus)1);
        }

        static TableRow Row(string sFirst, string sSecond)
        {
            return new TableRow() { Column = new[] { new TableColumn() { Text = sFirst, Align = TableAlignment.left }, new TableColumn() { Text = sSecond } } };
        }

        /// <summary>
        /// Fails unless each part stands in the text after the one before it.
        /// </summary>
        public static void AssertInOrder(string sText, params string[] aParts)
        {
            int iFrom = 0;
            foreach (string sPart in aParts)
            {
                int iAt = sText.IndexOf(sPart, iFrom, StringComparison.Ordinal);
                Xunit.Assert.True(iAt >= 0, "'" + sPart + "' not found in order in:\n" + sText);
                iFrom = iAt + sPart.Length;
            }
        }
    }
}
