/*
 * Turns an XML report, deserialized into a DocumentReport, into an RTF file written through the
 * AdvRtfDocumentEngine COM wrapper. The constructor deserializes the stream and splits the target
 * path into a folder and a file name; ParseXML then writes the whole file in one pass: empty
 * tables, styles, a title page, a table of contents, the descriptions, and the load-case chapters.
 * Chapters flow down through ReportChapters, ReportSections, ReportSubSections and
 * ReportParagraph, and tables go through ReportTables. For every display option except
 * ForAllLoadcases, CompareLoadCases first folds all load cases into LoadCase[0] through the
 * Compare* methods, then filters its paragraphs with GetParagraph, so only that merged case is
 * written.
 */
using RTFENGINECOMLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;

namespace AstDocReport
{
    /// <summary>
    /// Holds one deserialized report plus the output location; ParseXML reads and rewrites
    /// m_Report.LoadCase[0] during the merge, so a second call sees the merged and filtered
    /// chapters rather than the deserialized ones.
    /// </summary>
    public class RTFDocumentReport
    {

        /// <summary>
        /// Stays null when deserialization throws InvalidOperationException or when the constructor
        /// skips its body; ParseXML dereferences it without a check.
        /// </summary>
        private DocumentReport m_Report;
        /// <summary>
        /// Output folder from Path.GetDirectoryName; image file names found in picture paragraphs
        /// are resolved against it as well.
        /// </summary>
        private string m_sFilePath;
        private string m_sRTFName;
        /// <summary>
        /// Set to true only when the constructor gets a stream and a non-empty path; otherwise it
        /// keeps the bool default of false until the property sets it.
        /// </summary>
        private bool m_bSupportMathMlAndGreekLetters;


        /// <summary>
        /// All fields are set only when stream and path are both usable; a null stream or an empty
        /// path leaves m_Report, the folder and the name null.
        /// </summary>
        public RTFDocumentReport(Stream stream, String path)
        {

            if (stream != null && path != null && path != string.Empty)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DocumentReport));
                try
                {
                    stream.Position = 0;           //Avoid 'There is an error in XML document' exception.                    
                    m_Report = (DocumentReport)serializer.Deserialize(stream);
                    // Rewinding again after reading leaves the stream at its start, so the caller
                    // can read the same XML once more.
                    stream.Position = 0;
                }
                catch (System.InvalidOperationException)
                {
                }

                m_bSupportMathMlAndGreekLetters = true;
                m_sRTFName = Path.GetFileName(path);
                m_sFilePath = Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Returns false only when the output folder does not exist; File.Delete does not throw for
        /// a missing file, so a fresh run and a rerun behave the same. Every other failure, such as
        /// a null m_Report, propagates as an exception. The steps must run in this order: the style
        /// table has to exist before any paragraph names a style.
        /// </summary>
        public bool ParseXML()
        {
            try
            {
                File.Delete(Path.Combine(m_sFilePath, m_sRTFName));

            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }

            

            AdvRtfDocumentEngine rtfDoc = new AdvRtfDocumentEngine();
            // 1033 is the fallback used when the setting comes back null, because ushort.Parse
            // throws ArgumentNullException on null. A non-numeric or out-of-range value throws
            // FormatException or OverflowException, which are not caught here.
            ushort AstCodePage = 1033;
            try
            {
                AstCodePage = ushort.Parse(AstCrtlDb.Instance.readUPS_PRP(22912), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (ArgumentNullException)
            {
                AstCodePage = 1033;
            }
            

            // Opens the file in new-file mode with the code page chosen above; the remaining
            // numeric arguments are passed through unchanged.
            rtfDoc.OpenDocumentA(Path.Combine(m_sFilePath, m_sRTFName), AdvRtfEngineAccessModeConstants.advFileNew, AstCodePage, 2052, 1081,
                AdvRtfEngineLanguageIDTypeConstants.advLangUSA, false, 0, null, 0, null);

            //Array to store the paths of the images to delete
            ArrayList arrImagesToDelete = new ArrayList();

            // The font, color and list tables are opened and closed with nothing in them, so that
            // the engine emits them before the style table.
            rtfDoc.StartDocumentFontTable(true);
            rtfDoc.EndDocumentFontTable();

            rtfDoc.StartDocumentColorTable(true);
            rtfDoc.EndDocumentColorTable();

            rtfDoc.StartDocumentListTable(true);
            rtfDoc.EndDocumentListTable();

            // The three styles below are written between StartDocumentStylesTable and
            // EndDocumentStylesTable, and the body refers to them by name later on.
            rtfDoc.StartDocumentStylesTable(false, true, AdvRtfEngineTableOfContentsConstants.advTOCLevelD2_3H3,
                true, AdvRtfEngineTabLeaderConstants.advTabLeaderSpaces);

            // Each style names a next style, so "Table Title" is followed by "Heading 1" and
            // "Heading 1" by "Heading 2"; GetStyle makes all of them bold italic Arial.
            AdvRTFEngineStyleSheet style3 = GetStyle("Table Title", "Heading 1", ColorToUInt(Color.Black), 9, 200, AdvRtfEngineAlignTypeConstants.advAlignCenter);
            AdvRTFEngineStyleSheet style = GetStyle("Heading 1", "Heading 2", ColorToUInt(Color.Black), 16, 200, AdvRtfEngineAlignTypeConstants.advAlignCenter);
            AdvRTFEngineStyleSheet style2 = GetStyle("Heading 2", "Heading 3", ColorToUInt(Color.Blue), 11, 100, AdvRtfEngineAlignTypeConstants.advAlignLeft);

            // The style, its character properties and its paragraph properties are passed by ref
            // as three separate arguments, so each struct member is handed over along with the
            // style itself.
            rtfDoc.WriteStyleToStylesTableS(ref style3, ref style3.CharProp, ref style3.ParProp);
            rtfDoc.WriteStyleToStylesTableS(ref style, ref style.CharProp, ref style.ParProp);
            rtfDoc.WriteStyleToStylesTableS(ref style2, ref style2.CharProp, ref style2.ParProp);

            rtfDoc.EndDocumentStylesTable();

            // This direct formatting applies to the title paragraphs only; ReportParagraph and the
            // table code reset bold, italic, color, size, alignment and spacing before they write.
            rtfDoc.SetFontFormatD("Arial", 0, 20, ColorToUInt(Color.Black));
            rtfDoc.SetBold(true);
            rtfDoc.SetItalic(false);
            rtfDoc.SetFontColor(ColorToUInt(Color.Black));
            rtfDoc.SetFontSize(24);
            rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignCenter);
            rtfDoc.SetParagraphSpacing(300, 300, 300);
            // The report name is the first centered bold line at size 24, and the subtitle below
            // it is at size 20.
            rtfDoc.WriteParagraph(m_Report.Name, null, false);

            rtfDoc.SetBold(true);
            rtfDoc.SetItalic(false);
            rtfDoc.SetFontColor(ColorToUInt(Color.Black));
            rtfDoc.SetFontSize(20);
            rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignCenter);
            rtfDoc.SetParagraphSpacing(300, 300, 300);
            rtfDoc.WriteParagraph(m_Report.SubTitle, null, false);

            // The table of contents comes after the title and is followed by a page break, so it
            // ends the title page and the descriptions begin on a new page.
            rtfDoc.WriteTOCLD(2, true, null);

            rtfDoc.WritePageJump();


            //Write the description
            if (m_Report.Description != null)
            {
                // Each description writes its name in "Heading 1", then its paragraphs, its
                // subsections and its tables, in that order; any of the three may be null and is
                // then skipped.
                foreach (DocumentDescription description in m_Report.Description)
                {
                    rtfDoc.WriteParagraph(description.Name, style.StyleName, false);
                    if (description.Paragraph != null)
                    {
                        foreach (DocumentParagraph paragraph in description.Paragraph)
                        {
                            ReportParagraph(rtfDoc, arrImagesToDelete, paragraph);
                        }
                    }
                    if (description.SubSection != null)
                    {
                        ReportSubSections(rtfDoc, arrImagesToDelete, description.SubSection);
                    }
                    if (description.DocumentTable != null)
                    {
                        // Tables get the "Table Title" style for their header rows; only
                        // descriptions carry tables in this writer.
                        ReportTables(rtfDoc, description.DocumentTable, style3.StyleName);
                    }
                }
            }

            rtfDoc.WritePageJump();



            // An option not listed in this switch writes no chapters, and only the description
            // pages appear after the table of contents.
            switch (m_Report.DisplayOptions)
            {
                case eDisplayOptions.Detailed:
                case eDisplayOptions.DetailedForFailedChecksOnly:
                case eDisplayOptions.None:
                case eDisplayOptions.Simplified:
                    // Everything after CompareLoadCases reads only LoadCase[0], which by then
                    // holds every case merged in and filtered for the display option.
                    // CompareLoadCases indexes LoadCase[0], so an empty LoadCase array throws.
                    if (m_Report.LoadCase != null)
                    {
                        CompareLoadCases();

                        // When CompareLoadCases keeps no chapters it leaves an empty array, which
                        // passes this check and writes nothing.
                        if (m_Report.LoadCase[0].Chapter != null)
                        {
                            //Write the chapters
                            ReportChapters(rtfDoc, m_Report.LoadCase[0].Chapter, arrImagesToDelete, style, style2);
                        }
                    }
                    break;

                // Here the cases are not merged or filtered: each case writes its own name in
                // "Heading 1" and then its chapters exactly as deserialized.
                case eDisplayOptions.ForAllLoadcases:
                    {
                        if (m_Report.LoadCase != null)
                        {
                            foreach (LoadCase lc in m_Report.LoadCase)
                            {
                                rtfDoc.WriteParagraph(lc.Name, style.StyleName, false);
                                if (lc.Chapter != null)
                                {
                                    //Write the chapters
                                    ReportChapters(rtfDoc, lc.Chapter, arrImagesToDelete, style, style2);
                                }
                            }
                        }
                    }
                    break;
            }

            // The file is complete only after CloseDocument; the image paths gathered in
            // arrImagesToDelete are not touched before returning.
            rtfDoc.CloseDocument(true);

            return true;
        }

        /// <summary>
        /// Turn a Color into the UInt representing it. (we need to swap byte3 and byte1)
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static uint ColorToUInt(Color color)
        {
            // Red goes to the low byte and blue to bits 16 to 23; for example Color.Blue (A 255, R
            // 0, G 0, B 255) gives 0xFFFF0000 and Color.Red gives 0xFF0000FF.
            return (uint)((color.A << 24) | (color.R) | (color.G << 8) | (color.B << 16));
        }

        /// <summary>
        /// Make some substitutions in the xml.
        /// </summary>
        /// <param name="str"></param>
        private void MakeSubstitutions(ref String str)
        {
            str = str.Replace("≤", "\\u8804\\ ");    // This symbol must follow a space (end of word) if not it will be swallowed.
            str = str.Replace("²", "\\u178\\ ");     //  "    "  "  
            str = str.Replace("³", "\\u179\\ ");      // "    "  "  
            str = str.Replace("°", "\\u176\\ ");      // "    "  "  
            // The MathMl wrapper tags are always removed, in both spellings, whatever
            // SupportMathMlAndGreekLetters says.
            str = str.Replace("<MathMl>", "");
            str = str.Replace("</MathMl>", "");
            str = str.Replace("<MathMI>", "");
            str = str.Replace("</MathMI>", "");
            if (m_bSupportMathMlAndGreekLetters)
            {
                str = str.Replace("alpha", "\\u945\\ ");
                str = str.Replace("beta", "\\u946\\ ");
                str = str.Replace("gamma", "\\u947\\ ");
                str = str.Replace("delta", "\\u948\\ ");
                str = str.Replace("epsilon", "\\u949\\ ");
                str = str.Replace("Phi", "\\u966\\ ");
                str = str.Replace("PHI", "\\u934\\ ");
                str = str.Replace("omega", "\\u969\\ ");
                str = str.Replace("rho", "\\u961\\ ");
                str = str.Replace("tau", "\\u964\\ ");
                str = str.Replace("PI", "\\u960\\ ");
                str = str.Replace("SUM", "\\u931\\ ");
                str = str.Replace("sigma", "\\u963\\ ");
                str = str.Replace("miu", "\\u956\\ ");
                str = str.Replace("Zxi", "\\u967\\ ");
            }
        }


        /// <summary>
        /// Changing this before ParseXML switches both the Greek substitutions and the sub/sup
        /// handling in ReportParagraph; with false, paragraph text is written as a single paragraph
        /// with any sub and sup tags still in it.
        /// </summary>
        public bool SupportMathMlAndGreekLetters
        {
            get { return m_bSupportMathMlAndGreekLetters; }
            set { m_bSupportMathMlAndGreekLetters = value; }
        }

        #region Write Chapter

        /// <summary>
        /// Write chapters to the RTF
        /// </summary>
        /// <param name="rtfDoc"></param>
        /// <param name="chapters"></param>
        private void ReportChapters(AdvRtfDocumentEngine rtfDoc, DocumentChapter[] chapters, ArrayList arrImagesToDelete,
            AdvRTFEngineStyleSheet headingStyle1, AdvRTFEngineStyleSheet headingStyle2)
        {
            // Chapter names take the first heading style; sections below each chapter take the
            // second one.
            foreach (DocumentChapter chapter in chapters)
            {
                rtfDoc.WriteParagraph(chapter.Name, headingStyle1.StyleName, false);
                ReportSections(rtfDoc, arrImagesToDelete, chapter, headingStyle2);
            }
        }

        /// <summary>
        /// Write sections to the RTF
        /// </summary>
        /// <param name="rtfDoc"></param>
        /// <param name="chapter"></param>
        private void ReportSections(AdvRtfDocumentEngine rtfDoc, ArrayList arrImagesToDelete, DocumentChapter chapter, AdvRTFEngineStyleSheet headingStyle)
        {
            // A chapter with no sections writes only its heading.
            if (chapter.Section != null)
            {
                foreach (DocumentSection section in chapter.Section)
                {
                    rtfDoc.WriteParagraph(section.Name, headingStyle.StyleName, false);
                    if (section.Paragraph != null)
                    {
                        foreach (DocumentParagraph paragraph in section.Paragraph)
                        {
                            ReportParagraph(rtfDoc, arrImagesToDelete, paragraph);
                        }
                    }
                    if (section.SubSection != null)
                    {
                        ReportSubSections(rtfDoc, arrImagesToDelete, section.SubSection);
                    }
                }
            }
        }

        /// <summary>
        /// Write Subsections to the RTF
        /// </summary>
        /// <param name="rtfDoc"></param>
        /// <param name="subSections"></param>
        private void ReportSubSections(AdvRtfDocumentEngine rtfDoc, ArrayList arrImagesToDelete, DocumentSubSection[] subSections)
        {
            if (subSections != null)
            {
                foreach (DocumentSubSection subSection in subSections)
                {
                    // Subsection names use direct formatting with no style name: blue, size 11 and
                    // left-aligned like "Heading 2", but not bold or italic.
                    rtfDoc.SetBold(false);
                    rtfDoc.SetItalic(false);
                    rtfDoc.SetFontColor(ColorToUInt(Color.Blue));
                    rtfDoc.SetFontSize(11);
                    rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignLeft);
                    rtfDoc.SetParagraphSpacing(0, 0, 0);
                    // Each paragraph in a subsection is passed to ReportParagraph, which sets its
                    // own formatting first, so the blue color here does not carry over.
                    rtfDoc.WriteParagraph(subSection.Name, null, false);

                    if (subSection.Paragraph != null)
                    {
                        foreach (DocumentParagraph paragraph in subSection.Paragraph)
                        {
                            ReportParagraph(rtfDoc, arrImagesToDelete, paragraph);
                        }
                    }
                }
            }
        }

        #endregion

        #region Paragraphs

        /// <summary>
        /// Write paragraph to the RTF.
        /// </summary>
        /// <param name="rtfDoc"></param>
        /// <param name="arrImagesToDelete"></param>
        /// <param name="paragraph"></param>
        private void ReportParagraph(AdvRtfDocumentEngine rtfDoc, ArrayList arrImagesToDelete, DocumentParagraph paragraph)
        {
            // The substitutions run before the status is checked, so picture paragraphs also get
            // them before their file name is read.
            string paragraphText = paragraph.Text;
            MakeSubstitutions(ref paragraphText);

            bool bImage = false;
            // Formatting is reset to plain black size 11 and then adjusted by status: 1, 2 and 3
            // become bold italic green, red and orange with spacing 100 as the middle spacing
            // argument; 4 is bold only; kNone, 6 and 7 keep the plain reset.
            int status = paragraph.ParagraphStatus;

            rtfDoc.SetBold(false);
            rtfDoc.SetItalic(false);
            rtfDoc.SetFontColor(ColorToUInt(Color.Black));
            rtfDoc.SetFontSize(11);
            rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignLeft);
            rtfDoc.SetParagraphSpacing(0, 0, 0);

            switch (status)
            {
                case 1:
                    rtfDoc.SetBold(true);
                    rtfDoc.SetItalic(true);
                    rtfDoc.SetFontColor(ColorToUInt(Color.Green));
                    rtfDoc.SetParagraphSpacing(0, 100, 0);
                    break;
                case 2:
                    rtfDoc.SetBold(true);
                    rtfDoc.SetItalic(true);
                    rtfDoc.SetFontColor(ColorToUInt(Color.Red));
                    rtfDoc.SetParagraphSpacing(0, 100, 0);
                    break;
                case 3:
                    rtfDoc.SetBold(true);
                    rtfDoc.SetItalic(true);
                    rtfDoc.SetFontColor(ColorToUInt(Color.Orange));
                    rtfDoc.SetParagraphSpacing(0, 100, 0);
                    break;
                case 4:
                    rtfDoc.SetBold(true);
                    rtfDoc.SetItalic(false);
                    break;
                // A picture paragraph takes its file name from between the first two double
                // quotes; for example, a text of img src="plot.png" gives plot.png. The text must
                // contain two quotes for Substring to get a valid length.
                case (int)ParagraphStatus.kPicture:
                    {
                        //Image
                        string sImage = "";
                        int posQuote = paragraphText.IndexOf('\"');
                        int secondQuote = paragraphText.IndexOf('\"', posQuote + 1);
                        sImage = paragraphText.Substring(posQuote + 1, secondQuote - posQuote - 1);

                        if (!string.IsNullOrEmpty(sImage))
                        {

                            bImage = true;
                            // The image is read from the output folder, so the file must already
                            // exist there when the RTF is written.
                            string path = Path.Combine(m_sFilePath, sImage);

                            rtfDoc.WriteImage(path);
                            rtfDoc.WriteParagraph("", null, true);
                            // Each image path is recorded once, even when several paragraphs show
                            // the same picture.
                            if (!arrImagesToDelete.Contains(Path.Combine(m_sFilePath, sImage)))
                            {
                                arrImagesToDelete.Add(Path.Combine(m_sFilePath, sImage));
                            }
                        }
                    }
                    break;
                // The kNone, 6 and 7 statuses need no extra formatting and are written as plain
                // text below.
                case (int)ParagraphStatus.kNone:

                    break;
                case 6:

                    break;
                case 7: 

                break;

            }   // switch (status)

            // A picture paragraph with an empty name between its quotes leaves bImage false, so
            // the raw quoted text is written as normal text.
            if (!bImage)
            {
                if (m_bSupportMathMlAndGreekLetters)
                {
                    // Matches one sub or sup element whose content has no '<' in it; nested tags
                    // do not match and stay in the text as they are.
                    Regex regex = new Regex("<sub>\\s*(?<sub>[^<]+)\\s*</sub>|<sup>\\s*(?<sup>[^<]+)\\s*</sup>");
                    MatchCollection mcSub = regex.Matches(paragraphText);

                    if (mcSub.Count == 0)
                    {
                        rtfDoc.WriteText(paragraphText, null, false);
                    }
                    else
                    {
                        // Tracks the end of the last match so that the plain text between matches
                        // is written in order; for example, in x<sub>2</sub>y the loop writes "x",
                        // then 2 as a subscript, and the tail "y" is written after the loop.
                        int lastIndex = 0;
                        foreach (Match match in mcSub)
                        {
                            rtfDoc.WriteText(paragraphText.Substring(lastIndex, match.Index - lastIndex), null, false);
                            lastIndex = match.Index + match.Length;


                            // Exactly one of the two named groups succeeds for each match, so each
                            // tag becomes one WriteSymbolText call, with the content placed in the
                            // subscript or superscript argument.
                            if (match.Groups["sub"].Success)
                                rtfDoc.WriteSymbolText("", "", match.Groups["sub"].Value, "");
                            else if (match.Groups["sup"].Success)
                                rtfDoc.WriteSymbolText("", "", "", match.Groups["sup"].Value);
                        }

                        // Text after the last tag is written only when some remains, so a
                        // paragraph that ends with a tag adds no empty run.
                        if (lastIndex < paragraphText.Length)
                            rtfDoc.WriteText(paragraphText.Substring(lastIndex, paragraphText.Length - lastIndex), null, false);
                    }
                    rtfDoc.WriteParagraph("", null, true);  // newLine after last paragraphText.
                }
                else  //greek not possible
                {
                    // Without sub/sup handling the whole text, tags included, goes out as one
                    // paragraph that ends its line.
                    rtfDoc.WriteParagraph(paragraphText, null, true);
                }
            }
        }

        #endregion

        #region Tables


        /// <summary>
        /// Write tables to the Rtf.
        /// </summary>
        /// <param name="rtfDoc"></param>
        /// <param name="tables"></param>
        private static void ReportTables(AdvRtfDocumentEngine rtfDoc, DocumentTable[] tables, string sTableTitleStyle)
        {
            // Row 0 of each table is the header and sets the column count; every table needs at
            // least one row, and each later row needs at least COLS columns for GetCellWidths.
            foreach (DocumentTable table in tables)
            {
                // A blank paragraph before the blue table name and another after EndTable keep
                // tables apart from the text around them.
                rtfDoc.WriteParagraph(" ", null, true);
                rtfDoc.SetBold(false);
                rtfDoc.SetItalic(false);
                rtfDoc.SetFontColor(ColorToUInt(Color.Blue));
                rtfDoc.SetFontSize(11);
                rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignLeft);
                rtfDoc.SetParagraphSpacing(0, 0, 0);
                rtfDoc.WriteParagraph(table.Name, null, false);
                rtfDoc.SetBold(false);
                rtfDoc.SetItalic(false);
                rtfDoc.SetFontColor(ColorToUInt(Color.Black));
                rtfDoc.SetFontSize(11);
                rtfDoc.SetParagraphAlignment(AdvRtfEngineAlignTypeConstants.advAlignLeft);
                rtfDoc.SetParagraphSpacing(0, 0, 0);

                // The count is cast to short for the engine's API; the formatting loop below and
                // WriteTableTitle both use it.
                short COLS = (short)table.Row[0].Column.Length;
                ArrayList Titles = new ArrayList();

                Array.ForEach(table.Row[0].Column, col => Titles.Add(col.Text));
                // Widths are in centimeters; GetCellWidths returns one width per cell for every
                // row, not just one per column.
                rtfDoc.StartTable(COLS, AdvRtfEngineWidthConstants.advCentimeter, GetCellWidths(table), false);
                for (short i = 0; i < COLS; i++)
                {
                    // Each column gets single borders on all sides and the alignment of its header
                    // cell.
                    rtfDoc.SetTableDataFormatD(i, AdvRtfEngineBorderStyleConstants.advBorderStyle_Single, AdvRtfEngineBorderTypeConstants.BORDER_ALL, GetAlignType(table.Row[0].Column[i].Align), 0, true);
                }
                rtfDoc.WriteTableTitle(COLS, (string[])Titles.ToArray(typeof(string)), sTableTitleStyle, null, null, false);
                // Data rows start at index 1, because row 0 was already written as the title row.
                for (int i = 1; i < table.Row.Length; i++)
                {
                    ArrayList TableLine = new ArrayList(), AlignStyles = new ArrayList();
                    // Each data cell carries its own alignment, so a body cell can differ from its
                    // header.
                    Array.ForEach(table.Row[i].Column, col => { TableLine.Add(col.Text); AlignStyles.Add(GetAlignType(col.Align)); });

                    rtfDoc.WriteTableLine((string[])TableLine.ToArray(typeof(string))
                        , null, null,
                        (AdvRtfEngineAlignTypeConstants[])AlignStyles.ToArray(typeof(AdvRtfEngineAlignTypeConstants))
                        , null, null);
                }
                rtfDoc.EndTable();
                rtfDoc.WriteParagraph(" ", null, true);
            }
        }

        #endregion 
        #region Styles


        /// <summary>
        /// Returns a style whose font is always bold italic Arial at the given color and size. The
        /// one spacing value is used for the space before, the space after and the space between
        /// lines, and BaseStyleName is the style's own name.
        /// </summary>
        private static AdvRTFEngineStyleSheet GetStyle(string sStyleName, string sNextStyleName, uint nColor, short fontSize, short paragraphSpacing, AdvRtfEngineAlignTypeConstants paragraphAlignment)
        {
            AdvRTFEngineStyleSheet myStyle = new AdvRTFEngineStyleSheet();
            myStyle.AutoUpdate = 1;
            myStyle.BaseStyleName = sStyleName;
            myStyle.StyleName = sStyleName;
            myStyle.NextStyleName = sNextStyleName;
            myStyle.CharacterStyle = 0;

            myStyle.StyleRTFSpecs = "None";
            myStyle.CharProp.FontName = "Arial";
            myStyle.CharProp.FontColor = nColor;
            myStyle.CharProp.FontSize = fontSize;
            myStyle.CharProp.FontFlags = (int)AdvRtfEngineFontAttributesConstants.advBold | (int)AdvRtfEngineFontAttributesConstants.advItalic;
            myStyle.ParProp.SpacesAfter = paragraphSpacing;
            myStyle.ParProp.SpacesBefore = paragraphSpacing;
            myStyle.ParProp.SpacesBetweenLines = paragraphSpacing;
            myStyle.ParProp.Justify = paragraphAlignment;
            return myStyle;
        }

        private static AdvRtfEngineAlignTypeConstants GetAlignType(TableAlignment align)
        {
            // Any alignment other than left, right or center, such as a value added to
            // TableAlignment later, falls back to centered.
            switch (align)
            {
                case TableAlignment.center:
                    return AdvRtfEngineAlignTypeConstants.advAlignCenter;
                case TableAlignment.left:
                    return AdvRtfEngineAlignTypeConstants.advAlignLeft;
                case TableAlignment.right:
                    return AdvRtfEngineAlignTypeConstants.advAlignRight;
                default:
                    return AdvRtfEngineAlignTypeConstants.advAlignCenter;
            }
        }

        /// <summary>
        /// Estimates column widths by measuring every cell's text in Arial 11 on a scratch 1x1
        /// bitmap and taking the widest cell in each column, divided by 25.4. If the columns add up
        /// to less than 17.6 they keep their widths; otherwise all are made equal so that the table
        /// spans 17.6. The result repeats the column widths once for every row, header included.
        /// </summary>
        private static double[] GetCellWidths(DocumentTable table)
        {
            double MAX_COL = 17.6;

            // The bitmap, graphics and font exist only to supply a measuring surface, and are
            // disposed when the method returns.
            using var bmp = new Bitmap(1, 1);
            using var graphics = Graphics.FromImage(bmp);
            using var font = new Font("Arial", 11, FontStyle.Regular, GraphicsUnit.Point);

            ArrayList arrList = new ArrayList();
            int COLS = table.Row[0].Column.Length;

            for (int col = 0; col < COLS; col++)
            {
                double W = 0;
                for (int row = 0; row < table.Row.Length; row++)
                {
                    // A null cell text is allowed by MeasureString and measures as empty; a row
                    // with fewer columns than row 0 throws here.
                    var infoText = graphics.MeasureString(table.Row[row].Column[col].Text, font);

                    if (W < infoText.Width / 25.4)
                        W = infoText.Width / 25.4;
                }

                arrList.Add(W);
            }

            //cm

            double totalCellsWidths = 0;
            double maxTableWidth = MAX_COL;

            for (int col = 0; col < arrList.Count; col++)
            {
                totalCellsWidths += (double)arrList[col];
            }

            // For example, three columns measuring 2, 3 and 4 total 9, which is below 17.6, so a
            // table of 4 rows gets 2,3,4 repeated four times. If they totaled 20 instead, all 12
            // entries would be 17.6 / 3, about 5.87.
            if (totalCellsWidths < maxTableWidth)
            {
                maxTableWidth = totalCellsWidths;

                ArrayList newList = new ArrayList();
                for (int row = 0; row < table.Row.Length; row++)
                {
                    newList.AddRange(arrList);
                }

                arrList = newList;
            }
            else
               arrList = ArrayList.Repeat(maxTableWidth / COLS, COLS * table.Row.Length);

            // The ArrayList holds boxed doubles, so ToArray with typeof(double) turns them back
            // into a typed array.
            return (double[])arrList.ToArray(typeof(double));
        }
        #endregion
        #region Compare LoadCases

        /// <summary>
        /// Changes m_Report in place: chapters, sections and subsections from later cases are
        /// merged or inserted into LoadCase[0], and the result is then filtered with GetParagraph.
        /// Array.Copy copies references, so renaming or replacing members also changes the objects
        /// still held by the other load cases.
        /// </summary>
        public void CompareLoadCases()
        {
            int firstCaseIndex = 0;

            // Only LoadCase[0] is merged into; every later load case is compared against it. The
            // outer loop runs once per chapter of case 0, so the merge of cases 1..n repeats that
            // many times. With no chapters in case 0 nothing is merged, and a later case with no
            // chapters is passed over.
            if (m_Report.LoadCase[firstCaseIndex].Chapter == null)
                return;
            for (int i = 0; i < m_Report.LoadCase[firstCaseIndex].Chapter.Length; i++)
            {
                for (int n = firstCaseIndex + 1; n < m_Report.LoadCase.Length; n++)
                {
                    if (m_Report.LoadCase[n].Chapter == null)
                        continue;
                    // The chapter array is copied because CompareChapters may resize it through
                    // ref, and the resized array is stored back on the case afterwards.
                    DocumentChapter[] chapter = new DocumentChapter[m_Report.LoadCase[firstCaseIndex].Chapter.Length];
                    Array.Copy(m_Report.LoadCase[firstCaseIndex].Chapter, chapter, chapter.Length);
                    //Compare Chapters
                    CompareChapters(ref chapter, m_Report.LoadCase[n].Chapter, m_Report.LoadCase[n].Name, m_Report.LoadCase[firstCaseIndex].Name);
                    m_Report.LoadCase[firstCaseIndex].Chapter = chapter;
                }
            }

            // The second pass rebuilds LoadCase[0] from new chapter, section and subsection
            // objects that carry only their names and filtered paragraphs; anything else on the
            // originals is not copied.
            List<DocumentChapter> arrFilteredChapters = new List<DocumentChapter>();
            foreach (DocumentChapter chapterToCompare in m_Report.LoadCase[firstCaseIndex].Chapter)
            {
                List<DocumentSection> arrFilteredSections = new List<DocumentSection>();
                // A chapter whose sections are null ends up with no filtered sections and is
                // dropped below.
                if (chapterToCompare.Section != null)
                {
                    //Filter each section.
                    foreach (DocumentSection sectionToCompare in chapterToCompare.Section)
                    {
                        DocumentParagraph[] arrSectionParagraphsToInsert = new DocumentParagraph[0];
                        if (sectionToCompare.Paragraph != null)
                        {
                            arrSectionParagraphsToInsert = new DocumentParagraph[sectionToCompare.Paragraph.Length];
                            Array.Copy(sectionToCompare.Paragraph, arrSectionParagraphsToInsert, arrSectionParagraphsToInsert.Length);
                            // With Detailed, the filter only decides whether anything is kept. If
                            // at least one paragraph passes, the full unfiltered list is restored;
                            // for example, statuses 4, 1 and 7 keep all three, while 4 and 7 alone
                            // keep none.
                            GetParagraph(ref arrSectionParagraphsToInsert);
                            if (m_Report.DisplayOptions == eDisplayOptions.Detailed && arrSectionParagraphsToInsert.Length != 0)
                            {
                                arrSectionParagraphsToInsert = sectionToCompare.Paragraph;
                            }
                        }
                        List<DocumentSubSection> arrFilteredSubSections = new List<DocumentSubSection>();
                        if (sectionToCompare.SubSection != null)
                        {
                            foreach (DocumentSubSection subSectionToCompare in sectionToCompare.SubSection)
                            {
                                // A subsection with null paragraphs is dropped, even if it has a
                                // name.
                                if (subSectionToCompare.Paragraph != null)
                                {
                                    DocumentParagraph[] arrSubSectionParagraphsToInsert = new DocumentParagraph[subSectionToCompare.Paragraph.Length];
                                    Array.Copy(subSectionToCompare.Paragraph, arrSubSectionParagraphsToInsert, arrSubSectionParagraphsToInsert.Length);
                                    GetParagraph(ref arrSubSectionParagraphsToInsert);
                                    if (m_Report.DisplayOptions == eDisplayOptions.Detailed && arrSubSectionParagraphsToInsert.Length != 0)
                                    {
                                        arrSubSectionParagraphsToInsert = subSectionToCompare.Paragraph;
                                    }
                                    if (arrSubSectionParagraphsToInsert.Length != 0)
                                    {
                                        arrFilteredSubSections.Add(
                                           new DocumentSubSection()
                                           {
                                               Name = subSectionToCompare.Name,
                                               Paragraph = arrSubSectionParagraphsToInsert
                                           });
                                    }
                                }
                            }
                        }
                        // A section is kept if it has any paragraphs or any subsections left; its
                        // SubSection array may be empty but is never null.
                        if (arrSectionParagraphsToInsert.Length != 0 || arrFilteredSubSections.Count != 0)
                        {
                            arrFilteredSections.Add(
                                new DocumentSection()
                                {
                                    Name = sectionToCompare.Name,
                                    Paragraph = arrSectionParagraphsToInsert,
                                    SubSection = arrFilteredSubSections.ToArray()
                                });
                        }
                    }
                }
                // Chapters left with no sections are removed, so for the non-merged options the
                // output can lose whole headings.
                if (arrFilteredSections.Count != 0)
                {
                    arrFilteredChapters.Add(
                        new DocumentChapter()
                        {
                            Name = chapterToCompare.Name,
                            Section = arrFilteredSections.ToArray()
                        });
                }
            }
            // The case may end up with an empty chapter array here, but never a null one.
            m_Report.LoadCase[firstCaseIndex].Chapter = arrFilteredChapters.ToArray();
        }

        #region Compare chapters
        /// <summary>
        /// Merges one later case's chapters into the first case's list. Names are matched with
        /// Contains, so a chapter already renamed with a " - case" suffix still matches the plain
        /// name. A chapter that is not found is inserted at index i, or appended when i equals the
        /// current length, and its name gets the case name as a suffix.
        /// </summary>
        private void CompareChapters(ref DocumentChapter[] inputChapters, DocumentChapter[] otherChapters, string caseName, string firstCaseName)
        {
            for (int i = 0; i < otherChapters.Length; i++)
            {
                // The first input chapter whose name contains the other name wins, so a short name
                // can match a longer one; a null Name on an input chapter throws.
                int index = Array.FindIndex(inputChapters, s => s.Name.Contains(otherChapters[i].Name));
                if (index != -1)
                {
                    // Sections are merged only when both chapters have some; otherwise the input
                    // chapter stays as it is.
                    if (inputChapters[index].Section != null && otherChapters[i].Section != null)
                    {
                        DocumentSection[] compareSections = new DocumentSection[inputChapters[index].Section.Length];
                        Array.Copy(inputChapters[index].Section, compareSections, compareSections.Length);
                        CompareSections(ref compareSections, otherChapters[i].Section, caseName, firstCaseName);
                        inputChapters[index].Section = compareSections;
                    }
                }
                else if (i == inputChapters.Length)
                {
                    // The other case's chapter object itself is placed in the list and renamed,
                    // not a copy of it.
                    Array.Resize(ref inputChapters, inputChapters.Length + 1);
                    inputChapters[inputChapters.Length - 1] = otherChapters[i];
                    inputChapters[inputChapters.Length - 1].Name = otherChapters[i].Name + " - " + caseName;
                }
                else
                {
                    // Inserts at i by saving the tail, overwriting slot i, growing the array and
                    // copying the tail back one place right. For example, [A,B] merged with
                    // [A,C,D] gives [A, C - case, D - case, B].
                    DocumentChapter[] chapterRight = new DocumentChapter[inputChapters.Length - i];
                    Array.Copy(inputChapters, i, chapterRight, 0, chapterRight.Length);
                    inputChapters[i] = otherChapters[i];// with casename
                    inputChapters[i].Name = otherChapters[i].Name + " - " + caseName;
                    Array.Resize(ref inputChapters, inputChapters.Length + 1);
                    Array.Copy(chapterRight, 0, inputChapters, i + 1, chapterRight.Length);

                }
            }
        }
        #endregion

        #region Compare sections
        /// <summary>
        /// Merges sections the same way chapters are merged, but also compares the first status-6
        /// value of the matching sections: a larger value in the other case replaces the input's
        /// paragraphs and names the section after that case.
        /// </summary>
        private void CompareSections(ref DocumentSection[] inputSections, DocumentSection[] otherSections, string caseName, string firstCaseName)
        {
            for (int i = 0; i < otherSections.Length; i++)
            {
                int indexSection = Array.FindIndex(inputSections, s => s.Name.Contains(otherSections[i].Name));
                if (indexSection != -1)
                {
                    // The paragraph comparison runs only when both matching sections have
                    // paragraphs; subsections are merged afterwards on their own.
                    if (inputSections[indexSection].Paragraph != null && otherSections[i].Paragraph != null)
                    {
                        DocumentParagraph[] compareParagraph = new DocumentParagraph[inputSections[indexSection].Paragraph.Length];
                        Array.Copy(inputSections[indexSection].Paragraph, compareParagraph, compareParagraph.Length);
                        bool bDoubleValueFound, bInsert;
                        CompareParagraphs(ref compareParagraph, otherSections[i].Paragraph, out bDoubleValueFound, out bInsert);
                        // The replacement happens only when the input section has no subsections;
                        // with subsections, the paragraphs of the first case stay even when the
                        // other value is larger, and because a value was parsed the first case's
                        // name may still be appended.
                        if (bInsert && inputSections[indexSection].SubSection == null)
                        {
                            inputSections[indexSection].Paragraph = compareParagraph;
                            inputSections[indexSection].Name = otherSections[i].Name + " - " + caseName;
                        }
                        else if (bDoubleValueFound && InsertCaseName(inputSections[indexSection].Name))
                        {
                            // The first case's name is added only if the section name does not
                            // already contain any load-case name, so repeated merges do not add it
                            // again.
                            inputSections[indexSection].Name += " - " + firstCaseName;
                        }
                    }
                    // The subsection arrays are copied and written back for the same reason as
                    // chapters: CompareSubSections may resize them through ref.
                    if (inputSections[indexSection].SubSection != null && otherSections[i].SubSection != null)
                    {
                        DocumentSubSection[] compareSubSections = new DocumentSubSection[inputSections[indexSection].SubSection.Length];
                        Array.Copy(inputSections[indexSection].SubSection, compareSubSections, compareSubSections.Length);
                        CompareSubSections(ref compareSubSections, otherSections[i].SubSection, caseName, firstCaseName);
                        inputSections[indexSection].SubSection = compareSubSections;
                    }

                }
                else if (i == inputSections.Length)
                {
                    // As with chapters, an unmatched section taken from the other case is placed
                    // as is and renamed with the case's suffix.
                    Array.Resize(ref inputSections, inputSections.Length + 1);
                    inputSections[inputSections.Length - 1] = otherSections[i];
                    inputSections[inputSections.Length - 1].Name = otherSections[i].Name + " - " + caseName;
                }
                else
                {
                    // Insertion at index i shifts the existing sections one place to the right,
                    // exactly as in CompareChapters.
                    DocumentSection[] sectionsRight = new DocumentSection[inputSections.Length - i];
                    Array.Copy(inputSections, i, sectionsRight, 0, sectionsRight.Length);
                    inputSections[i] = otherSections[i];
                    inputSections[i].Name = otherSections[i].Name + " - " + caseName;
                    Array.Resize(ref inputSections, inputSections.Length + 1);
                    Array.Copy(sectionsRight, 0, inputSections, i + 1, sectionsRight.Length);

                }
            }
        }
        #endregion

        #region Compare subsections
        /// <summary>
        /// Same merge as for sections, except that a larger value in the other case always replaces
        /// the paragraphs, since subsections have no nested level to protect.
        /// </summary>
        private void CompareSubSections(ref DocumentSubSection[] inputSubSections, DocumentSubSection[] otherSubSections, string caseName, string firstCaseName)
        {
            for (int i = 0; i < otherSubSections.Length; i++)
            {
                // Matching by Contains lets a subsection renamed in an earlier pass still be found
                // by its plain name.
                int indexSubSection = Array.FindIndex(inputSubSections, s => s.Name.Contains(otherSubSections[i].Name));
                if (indexSubSection != -1)
                {
                    if (inputSubSections[indexSubSection].Paragraph != null && otherSubSections[i].Paragraph != null)
                    {
                        DocumentParagraph[] compareParagraph = new DocumentParagraph[inputSubSections[indexSubSection].Paragraph.Length];
                        Array.Copy(inputSubSections[indexSubSection].Paragraph, compareParagraph, compareParagraph.Length);
                        bool bDoubleValueFound, bInsert;
                        CompareParagraphs(ref compareParagraph, otherSubSections[i].Paragraph, out bDoubleValueFound, out bInsert);

                        if (bInsert)
                        {
                            inputSubSections[indexSubSection].Paragraph = compareParagraph;
                            inputSubSections[indexSubSection].Name = otherSubSections[i].Name + " - " + caseName;
                        }
                        else if (bDoubleValueFound && InsertCaseName(inputSubSections[indexSubSection].Name))
                        {
                            inputSubSections[indexSubSection].Name += " - " + firstCaseName;
                        }

                    }
                }
                else if (i == inputSubSections.Length)
                {
                    // An unmatched subsection from the other case is appended, when i equals the
                    // length, with the case name as its suffix.
                    Array.Resize(ref inputSubSections, inputSubSections.Length + 1);
                    inputSubSections[inputSubSections.Length - 1] = otherSubSections[i];
                    inputSubSections[inputSubSections.Length - 1].Name = otherSubSections[i].Name + " - " + caseName;
                }
                else
                {
                    // Otherwise it is inserted at index i and the rest of the list moves one place
                    // to the right.
                    DocumentSubSection[] sectionsRight = new DocumentSubSection[inputSubSections.Length - i];
                    Array.Copy(inputSubSections, i, sectionsRight, 0, sectionsRight.Length);
                    inputSubSections[i] = otherSubSections[i];
                    inputSubSections[i].Name = otherSubSections[i].Name + " - " + caseName;
                    Array.Resize(ref inputSubSections, inputSubSections.Length + 1);
                    Array.Copy(sectionsRight, 0, inputSubSections, i + 1, sectionsRight.Length);

                }
            }
        }
        #endregion

        #region Compare paragraphs
        /// <summary>
        /// Compares only the first status-6 paragraph on each side, with '%' stripped and parsed by
        /// double.TryParse using the current culture. bDoubleValueFound is true only when both
        /// values parse; bReplaceParagraph is true only when the input value is strictly lower.
        /// </summary>
        private static void CompareParagraphs(ref DocumentParagraph[] inputParagraphs, DocumentParagraph[] otherParagraphs,
            out bool bDoubleValueFound, out bool bReplaceParagraph)
        {
            bDoubleValueFound = bReplaceParagraph = false;
            // If either side has no status-6 paragraph, both flags stay false and nothing changes.
            DocumentParagraph paragraphInput = Array.Find(inputParagraphs, p => p.ParagraphStatus == 6);
            DocumentParagraph paragraphOther = Array.Find(otherParagraphs, p => p.ParagraphStatus == 6);

            if ((paragraphInput != null) && (paragraphOther != null))
            {
                string inputValueParagraph = paragraphInput.Text.Replace("%", "");
                string otherValueParagraph = paragraphOther.Text.Replace("%", "");
                double dblInputValue = 0.0;
                double dblOtherValue = 0.0;
                if (double.TryParse(inputValueParagraph, out dblInputValue) &&
                   double.TryParse(otherValueParagraph, out dblOtherValue))
                {
                    bDoubleValueFound = true;
                    // For example, "85%" against "92%" parses to 85 and 92, so the other side's
                    // paragraphs win; equal values keep the input.
                    if (dblInputValue < dblOtherValue)
                    {
                        // The ref parameter now points at the other case's own array, not a copy,
                        // so later changes to it affect both cases.
                        inputParagraphs = otherParagraphs;
                        bReplaceParagraph = true;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns false when the name already contains the name of any load case, so a case name
        /// is added at most once. The check is a substring match; for example, with cases LC1 and
        /// LC10, a name ending in "LC10" also counts as containing "LC1".
        /// </summary>
        private bool InsertCaseName(string verificationName)
        {
            bool bInsert = true;
            for (int i = 0; i < m_Report.LoadCase.Length; i++)
            {
                if (verificationName.Contains(m_Report.LoadCase[i].Name))
                {
                    bInsert = false;
                }
            }

            return bInsert;
        }

        /// <summary>
        /// Check if there are formulae inside paragraphs
        /// </summary>
        /// <param name="paragraphs">Array to verify</param>
        /// <returns>True if at least a formula was found</returns>
        private static bool ParagraphHasFormula(DocumentParagraph[] paragraphs)
        {
            // True when any paragraph has status 1 or 2; an empty array gives false.
            return (Array.FindIndex(paragraphs, p => p.ParagraphStatus == 1 || p.ParagraphStatus == 2) != -1);
        }


        /// <summary>
        /// Get paragraph depending on the display option.
        /// </summary>
        /// <param name="paragraph">Array from input to select in company with the display option.</param>
        private void GetParagraph(ref DocumentParagraph[] paragraph)
        {
            // Picks which statuses are kept for each display option. Detailed keeps 1, 2, 3, 6 and
            // pictures; Simplified drops only 4 and 7; None keeps 1, 2, 6 and pictures.
            if (m_Report.DisplayOptions == eDisplayOptions.Detailed)
            {
                paragraph = Array.FindAll(paragraph, p => p.ParagraphStatus == 1 || p.ParagraphStatus == 2
                     || p.ParagraphStatus == 3 || p.ParagraphStatus == (int)ParagraphStatus.kPicture || p.ParagraphStatus == 6);
            }
            else
            {
                if (eDisplayOptions.Simplified == m_Report.DisplayOptions)
                {
                    paragraph = Array.FindAll(paragraph, p => p.ParagraphStatus != 7 &&
                        p.ParagraphStatus != 4);
                }
                else
                {
                    if (eDisplayOptions.None == m_Report.DisplayOptions)
                    {
                        paragraph = Array.FindAll(paragraph, p => p.ParagraphStatus == 6 || p.ParagraphStatus == 1 || p.ParagraphStatus == 2 || p.ParagraphStatus == (int)ParagraphStatus.kPicture);
                    }
                    else
                    {
                        if (eDisplayOptions.DetailedForFailedChecksOnly == m_Report.DisplayOptions)
                        {
                            // DetailedForFailedChecksOnly keeps every paragraph when any has
                            // status 2, and otherwise only 1, 6 and pictures. For example,
                            // statuses 6, 1, 3 and 2 are all kept, while 6, 1, 3 and 4 become just
                            // 6 and 1. Any option not named here leaves the array unchanged.
                            if (Array.Find(paragraph, p => p.ParagraphStatus == 2) == null)
                            {
                                paragraph = Array.FindAll(paragraph, p => p.ParagraphStatus == 6 || p.ParagraphStatus == 1 || p.ParagraphStatus == (int)ParagraphStatus.kPicture);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
