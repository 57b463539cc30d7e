/*
 * Checks the wrapper used from COM against a saved report. A detailed HTML report is generated
 * first, and its joint.xml is then loaded by two wrappers: one through the constructor path and
 * one through XmlPath, each with different display and markup settings. Each wrapper writes
 * conclusion text, full text, HTML and RTF, and the test compares their outputs. A second test
 * loads a file that is not a report, then sets XmlPath to a real one, and expects the real report
 * to come out.
 */
using System.IO;
using Xunit;

namespace AstDocReport.Tests
{
    public class ComTests
    {
        /// <summary>
        /// Writes the four outputs of one wrapper into the folder and returns their texts in aTypes
        /// order: conclusion, full text, HTML, RTF. For example, sName "path" gives
        /// path-conclusion.txt, path-full.txt, path.html and path.rtf, so callers index the result
        /// 0 to 3 by that order.
        /// </summary>
        static string[] WriteAll(AstDocReportCOM com, string sFolder, string sName)
        {
            string[] aPaths = { sName + "-conclusion.txt", sName + "-full.txt", sName + ".html", sName + ".rtf" };
            OutputReportType[] aTypes = { OutputReportType.kOutputSmallTXT, OutputReportType.kOutputFullTXT, OutputReportType.kOutputHTML, OutputReportType.kOutputRTF };
            for (int i = 0; i < aPaths.Length; i++)
            {
                aPaths[i] = Path.Combine(sFolder, aPaths[i]);
                com.GenerateReportFromXML(aPaths[i], aTypes[i]);
            }
            return System.Array.ConvertAll(aPaths, File.ReadAllText);
        }

        [Fact]
        public void SavedReportIsWrittenAgainAsTheFourOutputs()
        {
            string sFolder = SampleReport.NewFolder();
            string sXml = Path.Combine(sFolder, "joint.xml");
            // Both wrappers below load joint.xml, so the detailed HTML report is expected to leave
            // that file beside joint.html.
            Assert.True(SampleReport.Build().GenerateDetailedReport(Path.Combine(sFolder, "joint.html")));

            AstDocReportCOM fromPath = new AstDocReportCOM(sXml);
            // None drops detail paragraphs, which is why this wrapper's RTF must not contain
            // "anchor detail" further down.
            fromPath.DisplayOptions = eDisplayOptions.None;
            // The labels set in Build must survive the round trip through the saved XML.
            Assert.Equal("Status:", fromPath.StatusMsg);
            Assert.Equal("Work ratio:", fromPath.WorkRatioMsg);
            string[] aFromPath = WriteAll(fromPath, sFolder, "path");

            AstDocReportCOM fromXmlPath = new AstDocReportCOM();
            fromXmlPath.XmlPath = sXml;
            // With MathMl on, tags inside texts are written as markup rather than escaped, as the
            // picture and italic checks below show.
            fromXmlPath.SupportMathMl = true;
            string[] aFromXmlPath = WriteAll(fromXmlPath, sFolder, "xmlpath");

            foreach (string[] aOutputs in new[] { aFromPath, aFromXmlPath })
            {
                // Index 0 is the conclusion, and LC2 must show the failing anchors check with its
                // ratio and status.
                Assert.Contains("LC2\nAnchors\nWork ratio: 110.3%\nStatus: Anchors failed\n", aOutputs[0]);
                SampleReport.AssertInOrder(aOutputs[1], "Joint calculation\n", "Part\tMaterial\n", "LC1\n", "LC2\n", "Anchors failed\n");
                SampleReport.AssertInOrder(aOutputs[2], "<h1>Joint calculation</h1>", "<h2>LC1</h2>", "<h2>LC2</h2>");
                Assert.StartsWith("{\\rtf1", aOutputs[3]);
                Assert.Contains(" Anchors failed}", aOutputs[3]);
            }
            // Under None, checks are merged under the governing load case's name, and detail
            // paragraphs are left out.
            Assert.Contains(" Anchors - LC2}", aFromPath[3]);
            Assert.DoesNotContain("anchor detail", aFromPath[3]);
            Assert.Contains("&lt;img src", aFromPath[2]);
            Assert.Contains("\\i LC1}", aFromXmlPath[3]);
            Assert.Contains("<img src=\"joint.png\">", aFromXmlPath[2]);
            // Loading from a path must not write a new XML named after the outputs.
            Assert.False(File.Exists(Path.Combine(sFolder, "path.xml")));
        }

        [Fact]
        public void AFileThatIsNotAReportLeavesANewReport()
        {
            string sFolder = SampleReport.NewFolder();
            Assert.True(SampleReport.Build().GenerateDetailedReport(Path.Combine(sFolder, "joint.html")));
            File.WriteAllText(Path.Combine(sFolder, "other.xml"), "<Drawing><Name>not a report</Name></Drawing>");

            AstDocReportCOM com = new AstDocReportCOM(Path.Combine(sFolder, "other.xml"));
            com.SupportMathMl = true;
            // Setting XmlPath after the failed load must replace what the constructor left, so the
            // HTML carries the real report's title.
            com.XmlPath = Path.Combine(sFolder, "joint.xml");
            com.GenerateReportFromXML(Path.Combine(sFolder, "reloaded.html"), OutputReportType.kOutputHTML);
            Assert.Contains("<h1>Joint calculation</h1>", File.ReadAllText(Path.Combine(sFolder, "reloaded.html")));
        }
    }
}
