/*
 * Checks the RTF output of DocumentReport, built by SampleReport, under each display option. It
 * covers the order of title, table of contents, description, picture, table and load cases. It
 * also covers merging the load cases into one chapter named after the governing case, and which
 * paragraphs each option keeps. Finally, it checks how sub, super and Greek texts are written
 * depending on the MathMl and Greek flags.
 */
using System.IO;
using Xunit;

namespace AstDocReport.Tests
{
    public class RtfTests
    {
        /// <summary>
        /// Writes the report into a fresh folder, which also holds the joint.png needed by the
        /// picture paragraph. Returns the RTF text, and fails the test if generation returns false.
        /// </summary>
        static string Rtf(DocumentReport report)
        {
            string sPath = Path.Combine(SampleReport.NewFolder(), "joint.rtf");
            Assert.True(report.GenerateDetailedRTFReport(sPath));
            return File.ReadAllText(sPath);
        }

        [Fact]
        public void RtfForAllLoadCasesWritesEveryPart()
        {
            string sRtf = Rtf(SampleReport.Build());
            Assert.StartsWith("{\\rtf1", sRtf);
            // The document must close its outer group and end with CRLF.
            Assert.EndsWith("}\r\n", sRtf);
            // The picture must carry the 8 by 4 size of the PNG saved by NewFolder, and each table
            // row must sit between \trowd and \row.
            SampleReport.AssertInOrder(sRtf, " Joint calculation}\\par", " Node 12}\\par", "{\\field{\\*\\fldinst TOC ", "\\page",
                " Joint description}\\par", " Base plate 400 x 600}\\par", "{\\pict\\pngblip\\picw8\\pich4", "Materials", "Steel S355",
                "Parts", "\\trowd", " Part}\\cell", " Material}\\cell", "\\row", "\\trowd", " Column}\\cell", " S355}\\cell", "\\row",
                "\\page", " LC1}\\par", " Verifications}\\par", " Anchors}\\par", " anchor note}", " 72.4%}", " Anchors OK}",
                " LC2}\\par", " Verifications}\\par", " Anchors}\\par", " 110.3%}", " Anchors failed}");
        }

        [Fact]
        public void MergedLoadCasesKeepTheGoverningOneUnderItsName()
        {
            DocumentReport report = SampleReport.Build();
            report.DisplayOptions = eDisplayOptions.Simplified;
            string sRtf = Rtf(report);

            // Simplified merges LC1 and LC2 into one Verifications chapter, and each section keeps
            // the case with the higher ratio. Anchors shows LC2 at 110.3%. Weld has 47.3% in both
            // cases and is named after LC1.
            SampleReport.AssertInOrder(sRtf, " Verifications}\\par", " Anchors - LC2}\\par", " 110.3%}", " Anchors failed}",
                " Column}\\par", " Weld - LC1}", " 47.3%}");
            // Merged output drops the italic load-case headings and the lower anchor ratio of LC1.
            Assert.DoesNotContain("\\i LC1}", sRtf);
            Assert.DoesNotContain("\\i LC2}", sRtf);
            Assert.DoesNotContain("72.4%", sRtf);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(sRtf, " Verifications}"));
        }

        [Fact]
        public void MergingPassesOverLoadCasesAndChaptersWithoutContent()
        {
            DocumentReport report = SampleReport.Build();
            report.DisplayOptions = eDisplayOptions.Detailed;
            // Empty Notes chapters, one in a load case and one at report level, must not stop the
            // merge.
            report.LoadCase[0].AddChapter("Notes");
            report.AddChapter("Notes");
            Assert.Contains(" Anchors - LC2}\\par", Rtf(report));

            // Clears the chapters of LC2 first and then of LC1. Each time, the report must still
            // be written with its remaining content.
            for (int iEmpty = 1; iEmpty >= 0; iEmpty--)
            {
                report = SampleReport.Build();
                report.DisplayOptions = eDisplayOptions.Detailed;
                report.LoadCase[iEmpty].Chapter = null;
                Assert.Contains(iEmpty == 1 ? " 72.4%}" : " Base plate 400 x 600}", Rtf(report));
            }
        }

        /// <summary>
        /// Each row gives, separated by '|', the texts the option must keep and the texts it must
        /// drop. The ratio and status lines are kept under every option.
        /// </summary>
        [Theory]
        [InlineData(eDisplayOptions.Detailed, "anchor detail|Tension|anchor note|weld detail", "column detail")]
        [InlineData(eDisplayOptions.DetailedForFailedChecksOnly, "anchor detail|Tension|anchor note", "column detail|weld detail")]
        [InlineData(eDisplayOptions.None, "", "anchor detail|Tension|anchor note|column detail|weld detail")]
        [InlineData(eDisplayOptions.Simplified, "anchor detail|column detail|weld detail", "Tension|anchor note")]
        public void EachDisplayOptionKeepsItsParagraphs(eDisplayOptions option, string sKept, string sDropped)
        {
            DocumentReport report = SampleReport.Build();
            report.DisplayOptions = option;
            string sRtf = Rtf(report);

            Assert.Contains(" 110.3%}", sRtf);
            Assert.Contains(" Anchors failed}", sRtf);
            Assert.Contains(" Weld OK}", sRtf);
            // RemoveEmptyEntries makes the empty kept list for None check nothing, instead of
            // checking an empty string.
            foreach (string sText in sKept.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
                Assert.Contains(sText, sRtf);
            foreach (string sText in sDropped.Split('|'))
                Assert.DoesNotContain(sText, sRtf);
        }

        [Fact]
        public void GreekLettersAndScriptsOnlyWithMathMlAndGreekSubstitutions()
        {
            DocumentReport report = SampleReport.Build();
            report.AddParagraph("M<sup>2</sup> \u2264 sigma");
            string sPlain = Rtf(report);
            // Without either flag, sub tags and Greek names stay as literal text.
            Assert.Contains(" Tension F<sub>t</sub> alpha}", sPlain);
            Assert.Contains(" M<sup>2</sup> \\u8804\\  sigma}", sPlain);
            Assert.DoesNotContain("MathMl", sPlain);

            report = SampleReport.Build();
            report.AddParagraph("M<sup>2</sup> \u2264 sigma");
            report.m_bSupportMathMl = true;
            report.m_bMakeGreekSubstitutions = true;
            string sGreek = Rtf(report);
            SampleReport.AssertInOrder(sGreek, " Tension F}", "\\sub t}", " \\u945\\ }");
            SampleReport.AssertInOrder(sGreek, " M}", "\\super 2}", " \\u8804\\  \\u963\\ }");
        }
    }
}
