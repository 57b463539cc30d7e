// Stand-in for the COM RTF document engine RTFENGINECOMLib, which these machines can't have: a
// small working replacement, with only the members that RTFDocumentReport calls, that writes a real
// RTF file. The body is gathered while the report is written and the file is written, behind its
// font, colour and style tables, when the document is closed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace RTFENGINECOMLib
{
    public enum AdvRtfEngineAccessModeConstants
    {
        advFileNew,
    }

    public enum AdvRtfEngineLanguageIDTypeConstants
    {
        advLangUSA = 1033,
    }

    public enum AdvRtfEngineTableOfContentsConstants
    {
        advTOCLevelD2_3H3,
    }

    public enum AdvRtfEngineTabLeaderConstants
    {
        advTabLeaderSpaces,
    }

    public enum AdvRtfEngineAlignTypeConstants
    {
        advAlignLeft,
        advAlignCenter,
        advAlignRight,
    }

    public enum AdvRtfEngineFontAttributesConstants
    {
        advBold = 1,
        advItalic = 2,
    }

    public enum AdvRtfEngineWidthConstants
    {
        advCentimeter,
    }

    public enum AdvRtfEngineBorderStyleConstants
    {
        advBorderStyle_Single,
    }

    public enum AdvRtfEngineBorderTypeConstants
    {
        BORDER_ALL,
    }

    public struct AdvRTFEngineCharProperties
    {
        public string FontName;
        public uint FontColor;
        public short FontSize;
        public int FontFlags;
    }

    public struct AdvRTFEngineParProperties
    {
        public short SpacesBefore;
        public short SpacesAfter;
        public short SpacesBetweenLines;
        public AdvRtfEngineAlignTypeConstants Justify;
    }

    public struct AdvRTFEngineStyleSheet
    {
        public int AutoUpdate;
        public string BaseStyleName;
        public string StyleName;
        public string NextStyleName;
        public int CharacterStyle;
        public string StyleRTFSpecs;
        public AdvRTFEngineCharProperties CharProp;
        public AdvRTFEngineParProperties ParProp;
    }

    public class AdvRtfDocumentEngine
    {
        private const double TWIPS_PER_CM = 1440 / 2.54;

        private string m_sPath;
        private int m_iLanguage;
        private readonly StringBuilder m_Body = new StringBuilder();
        private readonly List<string> m_Fonts = new List<string>();
        private readonly List<uint> m_Colors = new List<uint>();
        private readonly List<AdvRTFEngineStyleSheet> m_Styles = new List<AdvRTFEngineStyleSheet>();
        private bool m_bParagraphOpen;

        // Table of contents: where it goes in the body, its levels and the headings written.
        private int m_iTOCPosition = -1;
        private int m_iTOCLevels;
        private readonly List<KeyValuePair<int, string>> m_Headings = new List<KeyValuePair<int, string>>();

        // Formatting of what follows.
        private AdvRTFEngineCharProperties m_Char;
        private AdvRTFEngineParProperties m_Par;

        // The open table.
        private double[] m_TableWidths;
        private short m_iTableColumns;
        private int m_iTableRow;
        private AdvRtfEngineAlignTypeConstants[] m_ColumnAligns;
        private bool[] m_ColumnBorders;

        /// <summary>
        /// Makes a new file at fileName and starts the document in the given language.
        /// </summary>
        public void OpenDocumentA(string fileName, AdvRtfEngineAccessModeConstants accessMode, ushort codePage, int eastAsianLanguage, int complexScriptLanguage,
            AdvRtfEngineLanguageIDTypeConstants language, bool unused1, int unused2, string unused3, int unused4, string unused5)
        {
            m_sPath = fileName;
            m_iLanguage = (int)language;
            File.WriteAllText(m_sPath, "");
            m_Char.FontName = "Arial";
            m_Char.FontSize = 11;
        }

        public void StartDocumentFontTable(bool unused) { }
        public void EndDocumentFontTable() { }
        public void StartDocumentColorTable(bool unused) { }
        public void EndDocumentColorTable() { }
        public void StartDocumentListTable(bool unused) { }
        public void EndDocumentListTable() { }
        public void StartDocumentStylesTable(bool unused1, bool unused2, AdvRtfEngineTableOfContentsConstants unused3, bool unused4, AdvRtfEngineTabLeaderConstants unused5) { }
        public void EndDocumentStylesTable() { }

        /// <summary>
        /// Adds a paragraph style; a style named "Heading N" is of outline level N for the table of
        /// contents.
        /// </summary>
        public void WriteStyleToStylesTableS(ref AdvRTFEngineStyleSheet style, ref AdvRTFEngineCharProperties charProp, ref AdvRTFEngineParProperties parProp)
        {
            AdvRTFEngineStyleSheet added = style;
            added.CharProp = charProp;
            added.ParProp = parProp;
            m_Styles.Add(added);
            FontIndex(charProp.FontName);
            ColorIndex(charProp.FontColor);
        }

        /// <summary>
        /// Sets the font of what follows: its name, bold and italic flags, size in points and colour.
        /// </summary>
        public void SetFontFormatD(string fontName, int fontFlags, int fontSize, uint fontColor)
        {
            m_Char.FontName = fontName;
            m_Char.FontFlags = fontFlags;
            SetFontSize(fontSize);
            SetFontColor(fontColor);
        }

        public void SetBold(bool bBold)
        {
            SetFlag(AdvRtfEngineFontAttributesConstants.advBold, bBold);
        }

        public void SetItalic(bool bItalic)
        {
            SetFlag(AdvRtfEngineFontAttributesConstants.advItalic, bItalic);
        }

        public void SetFontColor(uint fontColor)
        {
            m_Char.FontColor = fontColor;
        }

        public void SetFontSize(int fontSize)
        {
            m_Char.FontSize = (short)fontSize;
        }

        public void SetParagraphAlignment(AdvRtfEngineAlignTypeConstants align)
        {
            m_Par.Justify = align;
        }

        /// <summary>
        /// Spacing in twips before and after the paragraph, and its least line height.
        /// </summary>
        public void SetParagraphSpacing(int spaceBefore, int spaceAfter, int spaceBetweenLines)
        {
            m_Par.SpacesBefore = (short)spaceBefore;
            m_Par.SpacesAfter = (short)spaceAfter;
            m_Par.SpacesBetweenLines = (short)spaceBetweenLines;
        }

        /// <summary>
        /// Writes a run of text into the open paragraph, opening one where none is.
        /// </summary>
        public void WriteText(string text, string styleName, bool unused)
        {
            int iStyle = StyleIndex(styleName);
            OpenParagraph(iStyle);
            WriteRun(text, iStyle >= 0 ? m_Styles[iStyle].CharProp : m_Char, "");
        }

        /// <summary>
        /// Writes text and ends the paragraph, in the named style or, without one, in the formatting
        /// set last.
        /// </summary>
        public void WriteParagraph(string text, string styleName, bool unused)
        {
            WriteText(text, styleName, unused);
            m_Body.Append("\\par\r\n");
            m_bParagraphOpen = false;

            int iLevel = HeadingLevel(styleName);
            if (iLevel > 0)
                m_Headings.Add(new KeyValuePair<int, string>(iLevel, text));
        }

        /// <summary>
        /// Writes text, then the subscript and the superscript, into the open paragraph.
        /// </summary>
        public void WriteSymbolText(string text, string unused, string subscript, string superscript)
        {
            OpenParagraph(-1);
            WriteRun(text, m_Char, "");
            WriteRun(subscript, m_Char, "\\sub");
            WriteRun(superscript, m_Char, "\\super");
        }

        /// <summary>
        /// A table of contents field over the headings of the first levels.
        /// </summary>
        public void WriteTOCLD(short levels, bool unused1, string unused2)
        {
            m_iTOCPosition = m_Body.Length;
            m_iTOCLevels = levels;
        }

        public void WritePageJump()
        {
            m_Body.Append("\\page\r\n");
        }

        /// <summary>
        /// Embeds a PNG or JPEG file in the open paragraph at its own size.
        /// </summary>
        public void WriteImage(string path)
        {
            byte[] aBytes = File.ReadAllBytes(path);
            using (Image image = Image.FromStream(new MemoryStream(aBytes)))
            {
                OpenParagraph(-1);
                m_Body.Append("{\\pict" + (aBytes[0] == 0x89 ? "\\pngblip" : "\\jpegblip")
                    + "\\picw" + image.Width + "\\pich" + image.Height
                    + "\\picwgoal" + (int)(image.Width * 1440 / image.HorizontalResolution)
                    + "\\pichgoal" + (int)(image.Height * 1440 / image.VerticalResolution) + "\r\n");
                m_Body.Append(BitConverter.ToString(aBytes).Replace("-", ""));
                m_Body.Append("}\r\n");
            }
        }

        /// <summary>
        /// Starts a table; widths holds one width for each cell of every row, row by row.
        /// </summary>
        public void StartTable(short columns, AdvRtfEngineWidthConstants unit, double[] widths, bool unused)
        {
            m_iTableColumns = columns;
            m_TableWidths = widths;
            m_iTableRow = 0;
            m_ColumnAligns = new AdvRtfEngineAlignTypeConstants[columns];
            m_ColumnBorders = new bool[columns];
        }

        public void SetTableDataFormatD(short column, AdvRtfEngineBorderStyleConstants borderStyle, AdvRtfEngineBorderTypeConstants borderType,
            AdvRtfEngineAlignTypeConstants align, int unused1, bool unused2)
        {
            m_ColumnBorders[column] = borderStyle == AdvRtfEngineBorderStyleConstants.advBorderStyle_Single && borderType == AdvRtfEngineBorderTypeConstants.BORDER_ALL;
            m_ColumnAligns[column] = align;
        }

        public void WriteTableTitle(short columns, string[] titles, string styleName, object unused1, object unused2, bool unused3)
        {
            WriteTableRow(titles, m_ColumnAligns, StyleIndex(styleName));
        }

        public void WriteTableLine(string[] cells, object unused1, object unused2, AdvRtfEngineAlignTypeConstants[] aligns, object unused3, object unused4)
        {
            WriteTableRow(cells, aligns, -1);
        }

        public void EndTable()
        {
            m_TableWidths = null;
        }

        /// <summary>
        /// Writes the file: the header with the fonts, colours and styles used, then the body.
        /// </summary>
        public void CloseDocument(bool unused)
        {
            if (m_bParagraphOpen)
                m_Body.Append("\\par\r\n");
            if (m_iTOCPosition >= 0)
            {
                StringBuilder toc = new StringBuilder("\\pard\\plain{\\field{\\*\\fldinst TOC \\\\o \"1-" + m_iTOCLevels + "\" \\\\h}{\\fldrslt ");
                foreach (KeyValuePair<int, string> heading in m_Headings)
                {
                    if (heading.Key <= m_iTOCLevels)
                        toc.Append("\\pard\\plain\\li" + 360 * (heading.Key - 1) + " " + Escape(heading.Value) + "\\par\r\n");
                }
                m_Body.Insert(m_iTOCPosition, toc.Append("}}\r\n").ToString());
            }

            StringBuilder styles = new StringBuilder("{\\stylesheet{\\s0 Normal;}\r\n");
            for (int i = 0; i < m_Styles.Count; i++)
            {
                int iLevel = HeadingLevel(m_Styles[i].StyleName);
                int iNext = StyleIndex(m_Styles[i].NextStyleName);
                styles.Append("{\\s" + (i + 1) + ParFormat(m_Styles[i].ParProp) + (iLevel > 0 ? "\\outlinelevel" + (iLevel - 1) : "")
                    + CharFormat(m_Styles[i].CharProp) + (iNext >= 0 ? "\\snext" + (iNext + 1) : "") + " " + m_Styles[i].StyleName + ";}\r\n");
            }
            styles.Append("}\r\n");

            StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0\\deflang" + m_iLanguage + "\\uc1\r\n{\\fonttbl");
            for (int i = 0; i < m_Fonts.Count; i++)
                rtf.Append("{\\f" + i + "\\fnil " + m_Fonts[i] + ";}");
            rtf.Append("}\r\n{\\colortbl;");
            foreach (uint color in m_Colors)
                rtf.Append("\\red" + (color & 0xFF) + "\\green" + ((color >> 8) & 0xFF) + "\\blue" + ((color >> 16) & 0xFF) + ";");
            rtf.Append("}\r\n").Append(styles).Append(m_Body).Append("}\r\n");

            File.WriteAllText(m_sPath, rtf.ToString(), Encoding.ASCII);
        }

        private void SetFlag(AdvRtfEngineFontAttributesConstants flag, bool bSet)
        {
            m_Char.FontFlags = bSet ? (m_Char.FontFlags | (int)flag) : (m_Char.FontFlags & ~(int)flag);
        }

        private static int HeadingLevel(string styleName)
        {
            int iLevel;
            if (styleName != null && styleName.StartsWith("Heading ") && int.TryParse(styleName.Substring("Heading ".Length), out iLevel))
                return iLevel;
            return 0;
        }

        private int StyleIndex(string styleName)
        {
            return m_Styles.FindIndex(s => s.StyleName == styleName);
        }

        private void OpenParagraph(int iStyle)
        {
            if (m_bParagraphOpen)
                return;
            m_Body.Append("\\pard\\plain" + (iStyle >= 0 ? "\\s" + (iStyle + 1) + ParFormat(m_Styles[iStyle].ParProp) : ParFormat(m_Par)));
            m_bParagraphOpen = true;
        }

        private void WriteRun(string text, AdvRTFEngineCharProperties charProp, string sControls)
        {
            if (!string.IsNullOrEmpty(text))
                m_Body.Append("{" + CharFormat(charProp) + sControls + " " + Escape(text) + "}");
        }

        private void WriteTableRow(string[] cells, AdvRtfEngineAlignTypeConstants[] aligns, int iStyle)
        {
            StringBuilder row = new StringBuilder("\\trowd\\trgaph70");
            double dRight = 0;
            for (int i = 0; i < cells.Length; i++)
            {
                if (m_ColumnBorders[i])
                    row.Append("\\clbrdrt\\brdrs\\brdrw10\\clbrdrl\\brdrs\\brdrw10\\clbrdrb\\brdrs\\brdrw10\\clbrdrr\\brdrs\\brdrw10");
                dRight += m_TableWidths[m_iTableRow * m_iTableColumns + i];
                row.Append("\\cellx" + (int)(dRight * TWIPS_PER_CM));
            }
            row.Append("\r\n");
            AdvRTFEngineCharProperties charProp = iStyle >= 0 ? m_Styles[iStyle].CharProp : m_Char;
            for (int i = 0; i < cells.Length; i++)
            {
                row.Append("\\pard\\plain\\intbl" + (iStyle >= 0 ? "\\s" + (iStyle + 1) : "") + AlignFormat(aligns[i])
                    + "{" + CharFormat(charProp) + " " + Escape(cells[i]) + "}\\cell\r\n");
            }
            m_Body.Append(row).Append("\\row\r\n");
            m_iTableRow++;
        }

        private static string AlignFormat(AdvRtfEngineAlignTypeConstants align)
        {
            switch (align)
            {
                case AdvRtfEngineAlignTypeConstants.advAlignCenter:
                    return "\\qc";
                case AdvRtfEngineAlignTypeConstants.advAlignRight:
                    return "\\qr";
                default:
                    return "\\ql";
            }
        }

        private static string ParFormat(AdvRTFEngineParProperties parProp)
        {
            return AlignFormat(parProp.Justify) + "\\sb" + parProp.SpacesBefore + "\\sa" + parProp.SpacesAfter
                + (parProp.SpacesBetweenLines > 0 ? "\\sl" + parProp.SpacesBetweenLines + "\\slmult0" : "");
        }

        private string CharFormat(AdvRTFEngineCharProperties charProp)
        {
            return "\\f" + FontIndex(charProp.FontName) + "\\fs" + 2 * charProp.FontSize + "\\cf" + ColorIndex(charProp.FontColor)
                + ((charProp.FontFlags & (int)AdvRtfEngineFontAttributesConstants.advBold) != 0 ? "\\b" : "")
                + ((charProp.FontFlags & (int)AdvRtfEngineFontAttributesConstants.advItalic) != 0 ? "\\i" : "");
        }

        private int FontIndex(string fontName)
        {
            if (!m_Fonts.Contains(fontName))
                m_Fonts.Add(fontName);
            return m_Fonts.IndexOf(fontName);
        }

        // Index 0 of the colour table is the reader's automatic colour.
        private int ColorIndex(uint color)
        {
            color &= 0xFFFFFF;
            if (!m_Colors.Contains(color))
                m_Colors.Add(color);
            return m_Colors.IndexOf(color) + 1;
        }

        // Text goes in as it is given, with RTF control words already in it; only characters above
        // 127 become \uN with '?' for readers that don't know them.
        private static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c > 127)
                    escaped.Append("\\u" + (short)c + "?");
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }
    }
}
