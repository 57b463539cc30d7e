/*
 * Reads three XSLT file names as application-scoped settings, and each one falls back to its
 * DefaultSettingValue attribute when the configuration sets none. Every caller shares the single
 * instance that Default returns.
 */
namespace AstDocReport.Settings
{
    /// <summary>
    /// Application settings of the library: the file names of the XSLT transformations, found in
    /// the host's XSLTTransformationsPath folder.
    /// </summary>
    internal sealed class AstDocReport : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance for thread-safe access; it is built once, when the type
        /// is first used.
        /// </summary>
        private static AstDocReport defaultInstance = ((AstDocReport)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AstDocReport())));

        public static AstDocReport Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Application scope makes the value read-only at run time, which is why there is only a
        /// getter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JointCalculationDetailedReport.xslt")]
        public string JointCalculationDetailedReportTransformation
        {
            get
            {
                // The indexer key must match the property name exactly; renaming one without the
                // other makes the lookup fail.
                return ((string)(this["JointCalculationDetailedReportTransformation"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JointCalculationShortReport.xslt")]
        public string JointCalculationShortReportTransformation
        {
            get
            {
                return ((string)(this["JointCalculationShortReportTransformation"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JointCalculationConclusion.xslt")]
        public string JointCalculationConclusionTransformation
        {
            get
            {
                return ((string)(this["JointCalculationConclusionTransformation"]));
            }
        }
    }
}
