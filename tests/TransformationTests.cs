/*
 * Checks the text and HTML outputs of DocumentReport built by SampleReport. The conclusion report
 * is compared for a failing and a passing build, and the full text report is checked for the order
 * of every part. The HTML page is checked for headings, table alignment and status colours. It
 * also covers whether tags inside texts are escaped or passed through, depending on the MathMl and
 * Greek flags.
 */
using System.IO;
using Xunit;

namespace AstDocReport.Tests
{
    public class TransformationTests
    {
        [Fact]
        public void ConclusionGivesEachCheckAndTheFailedOnes()
        {
            string sFolder = SampleReport.NewFolder();
            // Build() fails the LC2 anchors while Build(false) gives them the passing status, so
            // only the second file may end with the no-failure message.
            Assert.True(SampleReport.Build().GenerateConclusionReport(Path.Combine(sFolder, "failed.txt")));
            Assert.True(SampleReport.Build(false).GenerateConclusionReport(Path.Combine(sFolder, "passed.txt")));

            string sFailed = File.ReadAllText(Path.Combine(sFolder, "failed.txt"));
            // Each check lists its section name, work ratio and status under its load case. The
            // names of failed sections are collected at the end under the failed label.
            SampleReport.AssertInOrder(sFailed, "Joint calculation\n",
                "LC1\n", "Anchors\nWork ratio: 72.4%\nStatus: Anchors OK\n", "Weld\nWork ratio: 47.3%\nStatus: Weld OK\n",
                "LC2\n", "Anchors\nWork ratio: 110.3%\nStatus: Anchors failed\n", "Weld\n",
                "Failed verifications:\nAnchors\n");
            Assert.DoesNotContain("column detail", sFailed);
            Assert.DoesNotContain("No failed verifications.", sFailed);

            string sPassed = File.ReadAllText(Path.Combine(sFolder, "passed.txt"));
            Assert.EndsWith("No failed verifications.\n", sPassed);
            Assert.DoesNotContain("Failed verifications:", sPassed);
        }

        [Fact]
        public void FullTextHoldsTheWholeReportInOrder()
        {
            string sPath = Path.Combine(SampleReport.NewFolder(), "full.txt");
            // GenerateShortReport writes the whole report as text, one paragraph per line, with
            // table cells separated by a tab.
            Assert.True(SampleReport.Build().GenerateShortReport(sPath));

            SampleReport.AssertInOrder(File.ReadAllText(sPath), "Joint calculation\n", "Node 12\n", "Joint description\n",
                "Base plate 400 x 600\n", "Materials\n", "Steel S355\n", "Parts\n", "Part\tMaterial\n", "Column\tS355\n",
                "LC1\n", "Verifications\n", "Anchors\n", "Tension F<sub>t</sub> alpha\n", "anchor note\n", "72.4%\n", "Anchors OK\n",
                "Column\n", "column detail\n", "Weld\n", "weld detail\n", "Weld OK\n", "LC2\n", "110.3%\n", "Anchors failed\n");
        }

        [Fact]
        public void HtmlPageTurnsTheMarkupOfTextsIntoMarkupOnlyWhenAsked()
        {
            string sFolder = SampleReport.NewFolder();
            DocumentReport report = SampleReport.Build();
            Assert.True(report.GenerateDetailedReport(Path.Combine(sFolder, "plain.html")));
            string sPlain = File.ReadAllText(Path.Combine(sFolder, "plain.html"));
            // Without MathMl, tags inside texts are escaped, including the picture paragraph. The
            // table's second column, which sets no alignment, comes out centred.
            SampleReport.AssertInOrder(sPlain, "<h1>Joint calculation</h1>", "<h2>Joint description</h2>", "&lt;img src = \"joint.png\"&gt;",
                "<h5>Materials</h5>", "<td align=\"left\">Part</td>", "<td align=\"center\">Material</td>",
                "<h2>LC1</h2>", "<h3>Verifications</h3>", "<h4>Anchors</h4>", "<p style=\"font-weight: bold\">Tension F&lt;sub&gt;t&lt;/sub&gt; alpha</p>",
                "<p style=\"color: green; font-weight: bold; font-style: italic\">Anchors OK</p>", "<h5>Weld</h5>",
                "<h2>LC2</h2>", "<p style=\"color: red; font-weight: bold; font-style: italic\">Anchors failed</p>");

            report = SampleReport.Build();
            report.m_bSupportMathMl = true;
            Assert.True(report.GenerateDetailedReport(Path.Combine(sFolder, "markup.html")));
            // MathMl alone passes the sub tags through unescaped.
            Assert.Contains("<p style=\"font-weight: bold\">Tension F<sub>t</sub> alpha</p>", File.ReadAllText(Path.Combine(sFolder, "markup.html")));

            // Greek substitution is switched on for the same report, turning "alpha" into the
            // Greek letter, and the picture is expected as a real img tag.
            report.m_bMakeGreekSubstitutions = true;
            Assert.True(report.GenerateDetailedReport(Path.Combine(sFolder, "greek.html")));
            string sGreek = File.ReadAllText(Path.Combine(sFolder, "greek.html"));
            Assert.Contains("<img src=\"joint.png\">", sGreek);
            Assert.Contains("Tension F<sub>t</sub> \u03b1</p>", sGreek);

            report = SampleReport.Build();
            report.m_bSupportMathMl = true;
            // With MathMl on, a text holding a lone '<' that is not markup makes generation return
            // false.
            report.AddParagraph("Nsd<Nrd");
            Assert.False(report.GenerateDetailedReport(Path.Combine(sFolder, "broken.html")));
        }
    }
}
