// Stand-in for the host CAD program's property database. A plain stand-in: it looks an id up in a
// plain text table of "id=text" lines in UPS_PRP.txt in the program's folder, read at each call, and
// returns null where there is no such file or id. The project ships no such table.
using System;
using System.Globalization;
using System.IO;

namespace Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess
{
    public class AstCrtlDb
    {
        private static readonly AstCrtlDb m_Instance = new AstCrtlDb();

        public static AstCrtlDb Instance
        {
            get { return m_Instance; }
        }

        public string readUPS_PRP(int id)
        {
            string sTable = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UPS_PRP.txt");
            if (!File.Exists(sTable))
                return null;

            string sKey = id.ToString(CultureInfo.InvariantCulture) + "=";
            foreach (string line in File.ReadAllLines(sTable))
            {
                if (line.StartsWith(sKey))
                    return line.Substring(sKey.Length);
            }
            return null;
        }
    }
}
