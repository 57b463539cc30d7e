using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace AstDocReport {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DocumentReport {
		
        private string nameField;
		
        private string subTitleField;
		
        private DocumentDescription[] descriptionField;
		
        private LoadCase[] loadCaseField;

        public bool m_bSupportMathMl;
        public bool m_bMakeGreekSubstitutions;
        public bool m_bUseExistingXML;
        private MemoryStream m_SerializedStream;
        public string m_sFailedVerifications = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstCrtlDb.Instance.readUPS_PRP(89199);
        public string m_sNoFailedVerifications = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstCrtlDb.Instance.readUPS_PRP(96823);
        public string m_sStatusMsg = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstCrtlDb.Instance.readUPS_PRP(31111);
        public string m_sWorkRatioMsg = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstCrtlDb.Instance.readUPS_PRP(96833);
        public string m_strExistingXML = "";
        public eDisplayOptions DisplayOptions = eDisplayOptions.ForAllLoadcases;

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        public string SubTitle {
            get {
                return this.subTitleField;
            }
            set {
                this.subTitleField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public DocumentDescription[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("LoadCase")]
        public LoadCase[] LoadCase {
            get {
                return this.loadCaseField;
            }
            set {
                this.loadCaseField = value;
            }
        }

        public bool AddDescription(string DescriptionName)
        {
            bool ret = true;
            DocumentDescription temp = new DocumentDescription();
            temp.Name = DescriptionName;
            if (descriptionField == null)
                descriptionField = new DocumentDescription[0];
            Array.Resize(ref descriptionField, Description.Length + 1);
            Description[Description.Length - 1] = temp;
            return ret;
        }

        public bool AddLoadCase(string CaseName)
        {
            bool ret = true;

            LoadCase temp = new LoadCase();
            temp.Name = CaseName;
            if (loadCaseField == null)
                loadCaseField = new LoadCase[0];

            Array.Resize(ref loadCaseField,LoadCase.Length + 1);
            LoadCase[LoadCase.Length - 1] = temp;

            return ret;
        }

        public bool AddChapter(string ChapterName)
        {
            bool ret = false;
            if (CurrentLoadCase != null)
                ret = CurrentLoadCase.AddChapter(ChapterName); 

            return ret;
        }

        public bool AddSection(string SectionName)
        {
            bool ret = false;
            if (CurrentChapter != null)
                ret = CurrentChapter.AddSection(SectionName);

            return ret;
        }

        public bool AddSubSection(string SectionName)
        {
            bool ret = false;
            if (CurrentSection != null)
                ret = CurrentSection.AddSubSection(SectionName);
            else if (CurrentDescription != null)
                ret = CurrentDescription.AddSubSection(SectionName);

            return ret;
        }

        public bool AddParagraph(string txt)
        {
            bool ret = false;
            if (CurrentSubSection != null)
                ret = CurrentSubSection.AddParagraph(txt, ParagraphStatus.kNone);
            else if (CurrentSection != null)
                ret = CurrentSection.AddParagraph(txt, ParagraphStatus.kNone);
            else if (CurrentSubSectionFromDescription != null)
                ret = CurrentSubSectionFromDescription.AddParagraph(txt, ParagraphStatus.kNone);
            else if (CurrentDescription != null)
                ret = CurrentDescription.AddParagraph(txt, ParagraphStatus.kNone);

            return ret;
        }

        public bool AddParagraph(string txt, ParagraphStatus status)
        {
            bool ret = false;
            if (CurrentSubSection != null)
                ret = CurrentSubSection.AddParagraph(txt, status);
            else if (CurrentSection != null)
                ret = CurrentSection.AddParagraph(txt, status);
            else if (CurrentSubSectionFromDescription != null)
                ret = CurrentSubSectionFromDescription.AddParagraph(txt, status);
            else if (CurrentDescription != null)
                ret = CurrentDescription.AddParagraph(txt, status);

            return ret;
        }

        public bool GenerateConclusionReport(string ReportPath)
        {
            bool ret = false;
            bool bTemp = m_bMakeGreekSubstitutions;
            try
            {
                m_bMakeGreekSubstitutions = false;

                ret = GenerateReport(GetConclusionTransformation(), ReportPath);
            }
            catch (Exception)
            {
            }
            m_bMakeGreekSubstitutions = bTemp;
            return ret;
        }

        public bool GenerateWarningReport(string ReportPath, string warningContent)
        {
            bool ret = true;
            try
            {
                Directory.CreateDirectory(ReportPath.Substring(0, ReportPath.Length - Path.GetFileName(ReportPath).Length));
            }
            catch (Exception)
            {
            }

            StreamWriter writer = new StreamWriter(ReportPath, false, System.Text.Encoding.UTF8);
            try
            {
                writer.WriteLine(warningContent);
            }
            catch (Exception)
            {
                ret = false;
            }

            writer.Dispose();
            writer.Close();
            return ret;
        }

        public bool GenerateDetailedReport(string ReportPath)
        {
            bool ret = false;
            try
            {
                ret = GenerateReport(GetDetailedTransformation(), ReportPath);
            }
            catch (Exception)
            {
            }
            return ret;
        }

        public bool GenerateDetailedRTFReport(string ReportPath)
        {
            bool ret = false;
            try
            {
                int iExt = ReportPath.LastIndexOf(".");
                string strReport = ReportPath.Substring(0, iExt);

                GetReport(strReport); // sets m_SerializedStream

                RTFDocumentReport rtf = new RTFDocumentReport(m_SerializedStream, ReportPath);

                rtf.SupportMathMlAndGreekLetters = (m_bMakeGreekSubstitutions && m_bSupportMathMl);
                ret = rtf.ParseXML();
            }
            catch (Exception)
            {
            }
            return ret;
        }

        public bool GenerateShortReport(string ReportPath)
        {
            bool ret = false;
            bool bTemp = m_bMakeGreekSubstitutions;
            try
            {
                m_bMakeGreekSubstitutions = false;

                ret = GenerateReport(GetShortTransformation(), ReportPath);
            }
            catch (Exception)
            {
            }
            m_bMakeGreekSubstitutions = bTemp;
            return ret;
        }

        public XmlReader GetDetailedTransformation()
        {
            return XmlReader.Create(Path.Combine(GetTransformationsPath(), Settings.AstDocReport.Default.JointCalculationDetailedReportTransformation));
        }

        public XmlReader GetShortTransformation()
        {
            return XmlReader.Create(Path.Combine(GetTransformationsPath(), Settings.AstDocReport.Default.JointCalculationShortReportTransformation));
        }

        public XmlReader GetConclusionTransformation()
        {
            return XmlReader.Create(Path.Combine(GetTransformationsPath(), Settings.AstDocReport.Default.JointCalculationConclusionTransformation));
        }

        public DocumentDescription CurrentDescription
        {
            get
            {
                DocumentDescription ret = null;
                if (Description != null)
                {
                    int index = Description.Length - 1;
                    if (index >= 0) ret = Description[index];
                }
                return ret;
            }
        }

        public LoadCase CurrentLoadCase
        {
            get
            {
                LoadCase ret = null;
                if (loadCaseField != null)
                {
                    int index = LoadCase.Length - 1;
                    if (index >= 0) ret = LoadCase[index];
                }
                return ret;
            }
        }

        public DocumentChapter CurrentChapter
        {
            get
            {
                DocumentChapter ret = null;
                if (CurrentLoadCase != null && CurrentLoadCase.Chapter != null)
                {
                    int index = CurrentLoadCase.Chapter.Length - 1;
                    if (index >= 0) ret = CurrentLoadCase.Chapter[index];
                }

                return ret;
            }
        }

        public DocumentSection CurrentSection
        {
            get
            {
                DocumentSection ret = null;
                if (CurrentChapter != null && CurrentChapter.Section != null)
                {
                    int index = CurrentChapter.Section.Length - 1;
                    if (index >= 0) ret = CurrentChapter.Section[index];
                }

                return ret;
            }
        }

        public DocumentSubSection CurrentSubSection
        {
            get
            {
                DocumentSubSection ret = null;
                if (CurrentSection != null && CurrentSection.SubSection != null)
                {
                    int index = CurrentSection.SubSection.Length - 1;
                    if (index >= 0) ret = CurrentSection.SubSection[index];
                }
                return ret;
            }
        }

        public DocumentSubSection CurrentSubSectionFromDescription
        {
            get
            {
                DocumentSubSection ret = null;
                if (CurrentDescription != null && CurrentDescription.SubSection != null)
                {
                    int index = CurrentDescription.SubSection.Length - 1;
                    if (index >= 0) ret = CurrentDescription.SubSection[index];
                }
                return ret;
            }
        }

        XmlReader GetReport(string strXMLFileName)
        {
            if (m_SerializedStream == null)
            {
                if (m_bUseExistingXML && File.Exists(m_strExistingXML))
                {
                    StreamReader reader = new StreamReader(m_strExistingXML, System.Text.Encoding.UTF8);
                    byte[] aBuffer = new byte[reader.BaseStream.Length];

                    reader.BaseStream.Read(aBuffer, 0, aBuffer.Length);
                    reader.Close();
                    reader.Dispose();
                    m_SerializedStream = new MemoryStream();
                    m_SerializedStream.Write(aBuffer, 0, aBuffer.Length);
                }
                else
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DocumentReport));
                    m_SerializedStream = new MemoryStream();
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    using (XmlWriter xwriter = XmlWriter.Create(m_SerializedStream, settings))
                    {
                        serializer.Serialize(xwriter, this, ns);
                    }
                    m_SerializedStream.Capacity = (int)m_SerializedStream.Length;
                }
            }
            m_SerializedStream.Position = 0;

            if (!m_bUseExistingXML)
            {
                StreamWriter writer = new StreamWriter(strXMLFileName + ".xml", false, new UTF8Encoding(false));
                writer.Write(System.Text.Encoding.UTF8.GetString(m_SerializedStream.GetBuffer()));
                writer.Flush();
                writer.Close();
                writer.Dispose();
            }

            if (m_bSupportMathMl)
            {
                MemoryStream streamOut;
                MakeSubstitutions(m_SerializedStream, out streamOut);
                streamOut.Capacity = (int)streamOut.Length;
                streamOut.Position = 0;
                return System.Xml.XmlReader.Create(streamOut);
            }
            else
            {
                m_SerializedStream.Position = 0;
                return XmlReader.Create(m_SerializedStream);
            }
        }
        void MakeSubstitutions(MemoryStream streamIn, out MemoryStream streamOut)
        {
            string str = System.Text.Encoding.UTF8.GetString(streamIn.GetBuffer());
            
            str = str.Replace("&lt;", "<");
            str = str.Replace("&gt;", ">");
            str = str.Replace("\\<", "&lt;");
            str = str.Replace("\\>", "&gt;");
            str = str.Replace(" < ", " &lt; ");

            if (m_bMakeGreekSubstitutions)
            {
                str = str.Replace("alpha", "&#945;");
                str = str.Replace("beta", "&#946;");
                str = str.Replace("gamma", "&#947;");
                str = str.Replace("delta", "&#948;");
                str = str.Replace("epsilon", "&#949;");
                str = str.Replace("Phi", "&#966;");
                str = str.Replace("PHI", "&#934;");
                str = str.Replace("omega", "&#969;");
                str = str.Replace("rho", "&#961;");
                str = str.Replace("tau", "&#964;");
                str = str.Replace("PI", "&#960;");
                str = str.Replace("SUM", "&#931;");
                str = str.Replace("sigma", "&#963;");
                str = str.Replace("miu", "&#956;");
                str = str.Replace("Zxi", "&#967;");
            }

            byte[] aBytes = System.Text.Encoding.UTF8.GetBytes(str);
            streamOut = new MemoryStream();
            streamOut.Write(aBytes, 0, aBytes.Length);
        }

        string GetTransformationsPath()
        {
            return Autodesk.AdvanceSteel.ASSettings.ASSettingsUtils.XSLTTransformationsPath;
        }
        bool GenerateReport(XmlReader transformationXml, string ReportPath)
        {
            bool ret = true;

            try
            {
                Directory.CreateDirectory(ReportPath.Substring(0, ReportPath.Length - Path.GetFileName(ReportPath).Length));
            }
            catch (Exception)
            {
            }

            int iExt = ReportPath.LastIndexOf(".");
            string strReport = ReportPath.Substring(0, iExt);
            XmlReader reportXml = GetReport(strReport);

            System.Xml.Xsl.XslCompiledTransform t = new System.Xml.Xsl.XslCompiledTransform();
            t.Load(transformationXml);
            StreamWriter writer = new StreamWriter(ReportPath, false, System.Text.Encoding.UTF8);
            try
            {                           
                t.Transform(reportXml, new System.Xml.Xsl.XsltArgumentList(), writer);
            }
            catch (Exception)
            {
                ret = false;
            }

            transformationXml.Close();
            writer.Dispose();
            writer.Close();
            return ret;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentDescription {
		
        private string nameField;
		
        private DocumentParagraph[] paragraphField;
		
        private DocumentSubSection[] subSectionField;
		
        private DocumentTable[] documentTableField;
		
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Paragraph")]
        public DocumentParagraph[] Paragraph {
            get {
                return this.paragraphField;
            }
            set {
                this.paragraphField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("SubSection")]
        public DocumentSubSection[] SubSection {
            get {
                return this.subSectionField;
            }
            set {
                this.subSectionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DocumentTable")]
        public DocumentTable[] DocumentTable
        {
            get
            {
                return this.documentTableField;
            }
            set
            {
                this.documentTableField = value;
            }
        }
        public bool AddParagraph(string txt, ParagraphStatus status)
        {
            bool ret = true;
            DocumentParagraph temp = new DocumentParagraph();
            temp.Text = txt;
            if (status == ParagraphStatus.kPicture)
                temp.Text = "<MathMl><img src = \"" + txt + "\"></img></MathMl>";
            temp.ParagraphStatusSpecified = true;
            temp.ParagraphStatus = (int)status;
            if (paragraphField == null)
                paragraphField = new DocumentParagraph[0];
            Array.Resize(ref paragraphField, Paragraph.Length + 1);
            Paragraph[Paragraph.Length - 1] = temp;

            return ret;
        }

        public bool AddSubSection(string SubSectionName)
        {
            bool ret = true;
            DocumentSubSection temp = new DocumentSubSection();
            temp.Name = SubSectionName;

            if (subSectionField == null)
                subSectionField = new DocumentSubSection[0];
            Array.Resize(ref subSectionField, SubSection.Length + 1);
            SubSection[SubSection.Length - 1] = temp;

            return ret;
        }

        public bool AddTable(DocumentTable table)
        {
            bool ret = true;
            if (documentTableField == null)
                documentTableField = new DocumentTable[0];
            Array.Resize(ref documentTableField, DocumentTable.Length + 1);
            DocumentTable[DocumentTable.Length - 1] = table;

            return ret;
        }
    }
		
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentParagraph {
		
        private string textField;
		
        private int paragraphStatusField;
		
        private bool paragraphStatusFieldSpecified;
		
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
		
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ParagraphStatus {
            get {
                return this.paragraphStatusField;
            }
            set {
                this.paragraphStatusField = value;
            }
        }
		
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParagraphStatusSpecified {
            get {
                return this.paragraphStatusFieldSpecified;
            }
            set {
                this.paragraphStatusFieldSpecified = value;
            }
        }
    }
		
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentSection {
		
        private string nameField;
		
        private DocumentParagraph[] paragraphField;
		
        private DocumentSubSection[] subSectionField;
		
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Paragraph")]
        public DocumentParagraph[] Paragraph {
            get {
                return this.paragraphField;
            }
            set {
                this.paragraphField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("SubSection")]
        public DocumentSubSection[] SubSection {
            get {
                return this.subSectionField;
            }
            set {
                this.subSectionField = value;
            }
        }
		
        public bool AddParagraph(string txt, ParagraphStatus status)
        {
            bool ret = true;
            DocumentParagraph temp = new DocumentParagraph();
            temp.Text = txt;
            if (status == ParagraphStatus.kPicture)
                temp.Text = "<MathMl><img src = \"" + txt + "\"></img></MathMl>";
            temp.ParagraphStatusSpecified = true;
            temp.ParagraphStatus = (int)status;
            if (paragraphField == null)
                paragraphField = new DocumentParagraph[0];
            Array.Resize(ref paragraphField, Paragraph.Length + 1);
            Paragraph[Paragraph.Length - 1] = temp;

            return ret;
        }
        public bool AddSubSection(string SubSectionName)
        {
            bool ret = true;
            DocumentSubSection temp = new DocumentSubSection();
            temp.Name = SubSectionName;

            if (subSectionField == null)
                subSectionField = new DocumentSubSection[0];
            Array.Resize(ref subSectionField, SubSection.Length + 1);
            SubSection[SubSection.Length - 1] = temp;

            return ret;
        }

    }
		
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentSubSection {
		
        private string nameField;
		
        private DocumentParagraph[] paragraphField;
		
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Paragraph")]
        public DocumentParagraph[] Paragraph {
            get {
                return this.paragraphField;
            }
            set {
                this.paragraphField = value;
            }
        }

        public bool AddParagraph(string txt, ParagraphStatus status)
        {
            bool ret = true;
            DocumentParagraph temp = new DocumentParagraph();
            temp.Text = txt;
            if(status == ParagraphStatus.kPicture)
                temp.Text = "<MathMl><img src = \"" + txt + "\"></img></MathMl>";
            temp.ParagraphStatusSpecified = true;
            temp.ParagraphStatus = (int)status;
            if (paragraphField == null)
                paragraphField = new DocumentParagraph[0];
            Array.Resize(ref paragraphField, Paragraph.Length + 1);
            Paragraph[Paragraph.Length - 1] = temp;

            return ret;
        }
    }
		
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentChapter {
		
        private string nameField;
		
        private DocumentSection[] sectionField;
		
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Section")]
        public DocumentSection[] Section {
            get {
                return this.sectionField;
            }
            set {
                this.sectionField = value;
            }
        }
		
        public bool AddSection(string SectionName)
        {
            bool ret = true;
            DocumentSection temp = new DocumentSection();
            temp.Name = SectionName;
            if (sectionField == null)
                sectionField = new DocumentSection[0];
            Array.Resize(ref sectionField, Section.Length + 1);
            Section[Section.Length - 1] = temp;

            return ret;
        }
    }
		
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoadCase {
		
        private string nameField;
		
        private DocumentChapter[] chapterField;
		
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
		
        [System.Xml.Serialization.XmlElementAttribute("Chapter")]
        public DocumentChapter[] Chapter {
            get {
                return this.chapterField;
            }
            set {
                this.chapterField = value;
            }
        }

        public bool AddChapter(string ChapterName)
        {
            bool ret = true;

            DocumentChapter temp = new DocumentChapter();
            temp.Name = ChapterName;
            if (chapterField == null)
                chapterField = new DocumentChapter[0];

            Array.Resize(ref chapterField, Chapter.Length + 1);
            Chapter[Chapter.Length - 1] = temp;

            return ret;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableColumn
    {
        private TableAlignment alignField;

        private string textField;

        public TableColumn()
        {
            alignField = TableAlignment.center;
        }

        public TableAlignment Align
        {
            get
            {
                return this.alignField;
            }
            set
            {
                this.alignField = value;
            }
        }

        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TableRow
    {
        private TableColumn[] columnField;

        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public TableColumn[] Column
        {
            get
            {
                return this.columnField;
            }
            set
            {
                this.columnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentTable
    {

        private string nameField;

        private int widthField;

        private TableAlignment alignField;

        private TableRow[] rowField;

        public DocumentTable()
        {
            widthField = 800;
            alignField = TableAlignment.center;
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public int Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        public TableAlignment Align
        {
            get
            {
                return this.alignField;
            }
            set
            {
                this.alignField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Row")]
        public TableRow[] Row
        {
            get
            {
                return this.rowField;
            }
            set
            {
                this.rowField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum TableAlignment
    {
        center,
        left,
        right,
    }

    public enum ParagraphStatus
    {
        kNone = 0,
        kPicture = 5,
    }

    public enum eDisplayOptions
    {
        ForAllLoadcases,
        Detailed,
        DetailedForFailedChecksOnly,
        None,
        Simplified,
    }
}
