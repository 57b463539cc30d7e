/*
 * Exercises DocumentReport through its public calls: where added paragraphs land, whether the XML
 * written beside a generated report deserializes back to the same content, and whether a warning
 * report creates its own folder. The last two tests take a fresh folder and a sample report from
 * SampleReport.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace AstDocReport.Tests
{
    public class AssembleTests
    {
        /// <summary>
        /// Flattens each paragraph to its status, a colon and its text, so one Assert.Equal checks
        /// status, text and order together.
        /// </summary>
        static string[] Texts(DocumentParagraph[] paragraphs)
        {
            return paragraphs.Select(p => p.ParagraphStatus + ":" + p.Text).ToArray();
        }

        [Fact]
        public void ParagraphsLandInTheNewestOpenContainer()
        {
            DocumentReport report = new DocumentReport();
            // While no description or load case is open, every Add call returns false.
            Assert.False(report.AddChapter("C"));
            Assert.False(report.AddSection("S"));
            Assert.False(report.AddSubSection("SS"));
            Assert.False(report.AddParagraph("p"));
            Assert.False(report.AddParagraph("p", ParagraphStatus.kPicture));

            report.AddDescription("D");
            report.AddParagraph("in description");
            report.AddSubSection("DS");
            report.AddParagraph("in description subsection");
            report.AddLoadCase("LC");
            // A load case with no chapter refuses a section.
            Assert.False(report.AddSection("S"));
            // With no chapter or section open, this paragraph and the next still go into the
            // description's subsection DS, as the second assertion below checks.
            report.AddParagraph("no chapter yet");
            report.AddChapter("C");
            report.AddParagraph("no section yet");
            report.AddSection("S");
            report.AddParagraph("in section", (ParagraphStatus)6);
            report.AddSubSection("SS");
            report.AddParagraph("pic.png", ParagraphStatus.kPicture);

            Assert.Equal(new[] { "0:in description" }, Texts(report.Description[0].Paragraph));
            Assert.Equal(new[] { "0:in description subsection", "0:no chapter yet", "0:no section yet" }, Texts(report.Description[0].SubSection[0].Paragraph));
            DocumentSection section = report.LoadCase[0].Chapter[0].Section[0];
            Assert.Equal(new[] { "6:in section" }, Texts(section.Paragraph));
            Assert.Equal("SS", section.SubSection[0].Name);
            // A picture paragraph is stored with status 5 and its file name wrapped in MathMl img
            // markup, not as the bare name.
            Assert.Equal(new[] { "5:<MathMl><img src = \"pic.png\"></img></MathMl>" }, Texts(section.SubSection[0].Paragraph));
        }

        [Fact]
        public void TheXmlBesideAGeneratedReportReadsBackAsTheReport()
        {
            string sFolder = SampleReport.NewFolder();
            DocumentReport report = SampleReport.Build();
            // A non-default display option is set so that the round trip can show it is saved.
            report.DisplayOptions = eDisplayOptions.Simplified;
            Assert.True(report.GenerateShortReport(Path.Combine(sFolder, "joint.txt")));

            DocumentReport saved;
            using (FileStream fs = File.OpenRead(Path.Combine(sFolder, "joint.xml")))
            {
                // The XML is read with a plain XmlSerializer, so the file format itself is what is
                // checked.
                saved = (DocumentReport)new XmlSerializer(typeof(DocumentReport)).Deserialize(fs);
            }

            Assert.Equal("Joint calculation", saved.Name);
            Assert.Equal("Node 12", saved.SubTitle);
            Assert.Equal(eDisplayOptions.Simplified, saved.DisplayOptions);
            Assert.Equal("Work ratio:", saved.m_sWorkRatioMsg);
            Assert.Equal(Texts(report.Description[0].Paragraph), Texts(saved.Description[0].Paragraph));
            Assert.Equal(Texts(report.Description[0].SubSection[0].Paragraph), Texts(saved.Description[0].SubSection[0].Paragraph));
            DocumentTable table = saved.Description[0].DocumentTable[0];
            Assert.Equal("Parts", table.Name);
            Assert.Equal(new[] { "left:Part", "center:Material", "left:Column", "center:S355" },
                table.Row.SelectMany(r => r.Column).Select(c => c.Align + ":" + c.Text).ToArray());
            Assert.Equal(new[] { "LC1", "LC2" }, saved.LoadCase.Select(lc => lc.Name).ToArray());
            for (int i = 0; i < 2; i++)
            {
                // Both load cases are compared section by section: the section names, the first
                // section's paragraphs and the paragraphs of the second section's first
                // subsection.
                DocumentSection[] sections = report.LoadCase[i].Chapter[0].Section, savedSections = saved.LoadCase[i].Chapter[0].Section;
                Assert.Equal(sections.Select(s => s.Name), savedSections.Select(s => s.Name));
                Assert.Equal(Texts(sections[0].Paragraph), Texts(savedSections[0].Paragraph));
                Assert.Equal(Texts(sections[1].SubSection[0].Paragraph), Texts(savedSections[1].SubSection[0].Paragraph));
            }
        }

        [Fact]
        public void WarningReportIsWrittenIntoItsNewFolder()
        {
            string sPath = Path.Combine(SampleReport.NewFolder(), "warnings", "joint.txt");
            Assert.True(new DocumentReport().GenerateWarningReport(sPath, "Anchor spacing too small"));
            // The file holds exactly the message followed by one Environment.NewLine.
            Assert.Equal("Anchor spacing too small" + Environment.NewLine, File.ReadAllText(sPath));
        }
    }
}
