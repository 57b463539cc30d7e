/*
 * Takes an output folder from the first argument, draws a small joint picture into it, fills one
 * report with a description, a parts table and two load cases, and writes five outputs from it.
 * The HTML call is expected to leave joint.xml beside joint.html, and the second half reloads that
 * file, so the reload must come after it. Written prints a path only when its call returned true
 * and the file exists.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AstDocReport;

namespace Example
{
    /// <summary>
    /// Does the host's part: builds a joint calculation report, writes its conclusion, full text,
    /// HTML, RTF and warning reports into the folder given, then reloads the saved XML through
    /// AstDocReportCOM and writes the four outputs again. Prints each file it wrote.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Without an argument, args[0] throws IndexOutOfRangeException; a relative folder is
            // resolved against the current directory.
            string sFolder = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(sFolder);
            // The picture is drawn before any report is written, so joint.png is already in the
            // folder when the picture paragraphs that name it are turned into output.
            DrawJoint(Path.Combine(sFolder, "joint.png"));

            DocumentReport report = BuildReport();
            // These flags are set on this report object only; the AstDocReportCOM object below
            // gets them set again separately.
            report.m_bSupportMathMl = true;
            report.m_bMakeGreekSubstitutions = true;

            // Each file name after the folder is printed only if that file exists, so the .xml
            // names listed here show whether the call left its XML beside the output.
            Written(report.GenerateConclusionReport(Path.Combine(sFolder, "joint-conclusion.txt")), sFolder, "joint-conclusion.txt", "joint-conclusion.xml");
            Written(report.GenerateShortReport(Path.Combine(sFolder, "joint-full.txt")), sFolder, "joint-full.txt", "joint-full.xml");
            Written(report.GenerateDetailedReport(Path.Combine(sFolder, "joint.html")), sFolder, "joint.html", "joint.xml");
            Written(report.GenerateDetailedRTFReport(Path.Combine(sFolder, "joint.rtf")), sFolder, "joint.rtf");
            // The warnings subfolder is not created here. The name given to Written is relative,
            // so it is joined onto sFolder like the others.
            Written(report.GenerateWarningReport(Path.Combine(sFolder, "warnings", "joint-warning.txt"), "Bolt M20 spacing is close to its minimum."),
                sFolder, Path.Combine("warnings", "joint-warning.txt"));

            // This reads the joint.xml left by the HTML call above; moving it before that call
            // would reload a missing or older file.
            AstDocReportCOM com = new AstDocReportCOM(Path.Combine(sFolder, "joint.xml"));
            com.SupportMathMl = true;
            com.MakeGreekSubstitutions = true;
            // GenerateReportFromXML returns nothing, so success is judged afterwards only by which
            // files exist.
            com.GenerateReportFromXML(Path.Combine(sFolder, "reloaded-conclusion.txt"), OutputReportType.kOutputSmallTXT);
            com.GenerateReportFromXML(Path.Combine(sFolder, "reloaded-full.txt"), OutputReportType.kOutputFullTXT);
            com.GenerateReportFromXML(Path.Combine(sFolder, "reloaded.html"), OutputReportType.kOutputHTML);
            com.GenerateReportFromXML(Path.Combine(sFolder, "reloaded.rtf"), OutputReportType.kOutputRTF);
            Written(true, sFolder, "reloaded-conclusion.txt", "reloaded-full.txt", "reloaded.html", "reloaded.rtf");
        }

        /// <summary>
        /// The order of calls matters because each paragraph goes into the newest open container.
        /// After AddSubSection("Materials"), the steel paragraph lands in that subsection, not in
        /// the description's own list.
        /// </summary>
        static DocumentReport BuildReport()
        {
            DocumentReport report = new DocumentReport();
            report.Name = "Joint calculation";
            report.SubTitle = "Base plate joint, node 12";

            report.AddDescription("Joint description");
            report.AddParagraph("Column HEA 300 welded to a base plate 400 x 600 x 30 mm, four anchors M20.");
            report.AddParagraph("joint.png", ParagraphStatus.kPicture);
            report.AddSubSection("Materials");
            report.AddParagraph("Steel S355: f<sub>y</sub> = 355 N/mm²; partial factor gamma<sub>M0</sub> = 1.00");
            // Attaches the table to the description object itself.
            report.CurrentDescription.AddTable(BuildTable());

            AddLoadCase(report, "LC1 Dead load", "45.2", "72.4%", "Verification OK", (ParagraphStatus)1);
            AddLoadCase(report, "LC2 Wind", "68.9", "110.3%", "Verification failed", (ParagraphStatus)2);
            return report;
        }

        /// <summary>
        /// Opens a load case, then a chapter, then a section; the tests show that a section added
        /// straight after AddLoadCase, with no chapter, is refused.
        /// </summary>
        static void AddLoadCase(DocumentReport report, string sName, string sForce, string sRatio, string sResult, ParagraphStatus result)
        {
            report.AddLoadCase(sName);
            report.AddChapter("Verifications");
            report.AddSection("Anchors in tension");
            report.AddParagraph("Tension force per anchor F<sub>t,Ed</sub> = " + sForce + " kN", (ParagraphStatus)4);
            report.AddParagraph("F<sub>t,Rd</sub> = 0.9 f<sub>ub</sub> A<sub>s</sub> / gamma<sub>M2</sub> = 62.5 kN");
            report.AddParagraph(sRatio, (ParagraphStatus)6);
            report.AddParagraph(sResult, result);
            report.AddSection("Weld of the column");
            report.AddParagraph("joint.png", ParagraphStatus.kPicture);
            report.AddParagraph("sigma<sub>w</sub> = 168 N/mm² ≤ 355 N/mm²");
            report.AddSubSection("Weld stresses");
            report.AddParagraph("tau<sub>||</sub> = 96 N/mm², 10<sup>3</sup> mm³ section modulus", (ParagraphStatus)7);
            report.AddParagraph("47.3%", (ParagraphStatus)6);
            report.AddParagraph("Verification OK", (ParagraphStatus)1);
        }

        static DocumentTable BuildTable()
        {
            DocumentTable table = new DocumentTable();
            table.Name = "Parts";
            string[][] aRows =
            {
                new[] { "Part", "Section", "Material" },
                new[] { "Column", "HEA 300", "S355" },
                new[] { "Base plate", "PL 30", "S355" },
                new[] { "Anchors", "4 x M20", "8.8" },
            };
            // Each cell is left-aligned when its text equals the first cell of its row. In the
            // anchors row, "Anchors" is left and "4 x M20" and "8.8" are centred; a later cell
            // repeating the first cell's text would also go left.
            table.Row = Array.ConvertAll(aRows, cells => new TableRow()
            {
                Column = Array.ConvertAll(cells, text => new TableColumn() { Text = text, Align = text == cells[0] ? TableAlignment.left : TableAlignment.center })
            });
            return table;
        }

        // The host draws a picture of the joint beside the report.
        static void DrawJoint(string sPath)
        {
            using (Bitmap bmp = new Bitmap(200, 120))
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                // A new Bitmap starts transparent, so the background is filled white first.
                graphics.Clear(Color.White);
                // The column spans x 85 to 115 and the plate x 40 to 160, both centred on x 100.
                // The column runs from y 10 to 90, where the 12-pixel plate begins.
                graphics.FillRectangle(Brushes.SteelBlue, 85, 10, 30, 80);
                graphics.FillRectangle(Brushes.DimGray, 40, 90, 120, 12);
                bmp.Save(sPath, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Prints the full path of each listed file that exists, and only when bWritten is true; a
        /// missing file is skipped without a message.
        /// </summary>
        static void Written(bool bWritten, string sFolder, params string[] aFiles)
        {
            foreach (string sFile in aFiles)
            {
                if (bWritten && File.Exists(Path.Combine(sFolder, sFile)))
                    Console.WriteLine(Path.Combine(sFolder, sFile));
            }
        }
    }
}
