/*
 * Exposes a DocumentReport through COM: the object wraps either an empty report or one
 * deserialized from an XML file, and its properties write flags straight into that report.
 * GenerateReportFromXML picks a generate method by output type. The report XML is built on the
 * first generate call and cached inside the wrapped report, so XmlPath must be set before then.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.IO;

namespace AstDocReport
{    
    [Guid("C735D709-F490-4B4B-9945-AF773B4E5123"),ComVisible(true)]
    public class AstDocReportCOM : AstDocReportCOMInterface
    {
        DocumentReport m_DocReport;
        string m_strXMLPath;
        public AstDocReportCOM()
        {
            m_DocReport = new DocumentReport();
            m_strXMLPath = "";
        }
        /// <summary>
        /// Loads a report saved as XML. If the file is not valid XML for DocumentReport, the error
        /// is swallowed and an empty report takes its place, as in a new object.
        /// </summary>
        public AstDocReportCOM(string xmlPath)
        {
            m_strXMLPath = xmlPath;
            try
            {
                // Only InvalidOperationException is caught, which is what Deserialize throws for
                // malformed content; a missing or locked file throws from File.Open and leaves the
                // constructor.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DocumentReport));
                // A FileStream is needed to read the XML document.

                using (FileStream fs = File.Open(m_strXMLPath, FileMode.Open))
                {
                    m_DocReport = (DocumentReport)serializer.Deserialize(fs);
                }
            }
            catch (InvalidOperationException)
            {
                m_DocReport = new DocumentReport();
            }
            // Reports are then re-serialized from the loaded object tree, with the properties set
            // on this object, and no .xml copy is written beside them.
            m_DocReport.m_bUseExistingXML = true;
        }
        public string XmlPath
        {
            get
            {
                return m_strXMLPath;
            }
            set
            {
                m_strXMLPath = value;
                // Makes generation read this file's bytes as the report XML when the file exists,
                // else the report object is serialized; no effect once a report has been
                // generated, since the built XML is cached.
                m_DocReport.m_bUseExistingXML = true;
                m_DocReport.m_strExistingXML = value;
            }
        }
        public bool SupportMathMl
        {
            get
            {
                return m_DocReport.m_bSupportMathMl;
            }
            set
            {
                // When true, escaped angle brackets in the XML are turned back into markup before
                // transforming, and Greek substitutions can apply.
                m_DocReport.m_bSupportMathMl = value;
            }
        }

        public bool MakeGreekSubstitutions
        {
            get
            {
                return m_DocReport.m_bMakeGreekSubstitutions;
            }
            set
            {
                // Takes effect only together with SupportMathMl; the small and full text reports
                // switch it off for their own run.
                m_DocReport.m_bMakeGreekSubstitutions = value;
            }
        }

        public eDisplayOptions DisplayOptions
        {
            get
            {
                return m_DocReport.DisplayOptions;
            }
            set
            {
                m_DocReport.DisplayOptions = value;
            }
        }

        public string StatusMsg
        {
            get
            {
                // Text fixed when the wrapped report was created; read-only here.
                return m_DocReport.m_sStatusMsg;
            }
        }
        public string WorkRatioMsg
        {
            get
            {
                return m_DocReport.m_sWorkRatioMsg;
            }
        }
        public void GenerateReportFromXML(string outputFileName, OutputReportType reportType)
        {
            // The bool each generate method returns is discarded; an unlisted type writes nothing.
            switch (reportType)
            {
                case OutputReportType.kOutputSmallTXT:
                    m_DocReport.GenerateConclusionReport(outputFileName);
                    break;
                case OutputReportType.kOutputFullTXT:
                    m_DocReport.GenerateShortReport(outputFileName);
                    break;
                case OutputReportType.kOutputHTML:
                    m_DocReport.GenerateDetailedReport(outputFileName);
                    break;
                case OutputReportType.kOutputRTF:
                    m_DocReport.GenerateDetailedRTFReport(outputFileName);
                    break;
                default:
                    break;
            }
        }
    }
}
