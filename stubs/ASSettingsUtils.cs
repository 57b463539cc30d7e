// Stand-in for the host CAD program's settings: only the folder of the XSLT transformations,
// which is the Transformations folder that the build copies beside the assemblies.
using System;
using System.IO;

namespace Autodesk.AdvanceSteel.ASSettings
{
    public static class ASSettingsUtils
    {
        public static string XSLTTransformationsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transformations"); }
        }
    }
}
