using System;
using System.IO;
using System.Linq;
using System.Xml;
using iutility;

namespace ValbeVik
{
    /// <summary>
    /// Puts the layer and line settings of each TD system's chosen slot into the CAD program
    /// under the system's own keys (TSysName641, TLayCol641, TSysLT641R ...), which the drawing
    /// commands read. The slot of system 64x is the host's telesystem|64x, or else the last one
    /// recorded in cproperties.config, or else slot 1.
    /// </summary>
    public class SetEnvBL
    {
        private static readonly string[] Systems = { "641", "643", "644", "646" };
        private static readonly string[] Families = { "TSysName", "TLayDetD", "TLayColD", "TLayCol", "TLayLT", "TSysLT", "TSysCol", "TSysLTW" };

        public void setSystem()
        {
            foreach (string system in Systems)
            {
                string slot = CurrentSlot(system);
                foreach (string family in Families)
                {
                    SetEnv(family + system, GblVal.CurrentProperties.GetStrParam(family + system + slot));
                }
                // CurrentProperties holds the R line type as TSysLTR<system><slot>.
                SetEnv("TSysLT" + system + "R", GblVal.CurrentProperties.GetStrParam("TSysLTR" + system + slot));
            }
        }

        private static string CurrentSlot(string system)
        {
            string slot = DLLWraper.GetEnvironment("telesystem|" + system);
            if (string.IsNullOrEmpty(slot))
            {
                slot = SavedSlot(system);
            }
            int number;
            return int.TryParse(slot, out number) && number >= 1 && number <= 10 ? number.ToString() : "1";
        }

        /// <summary>The VALUE of the TELESYSTEM_64x entry in cproperties.config, or null.</summary>
        private static string SavedSlot(string system)
        {
            string file = Path.Combine(GblVal.AppPath ?? string.Empty, "cproperties.config");
            if (!File.Exists(file))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNode configuration = doc.GetElementsByTagName("configuration")[0];
            XmlElement entry = configuration == null ? null : configuration.ChildNodes.OfType<XmlElement>()
                .FirstOrDefault(e => string.Equals(e.GetAttribute("ENV"), "telesystem_" + system, StringComparison.OrdinalIgnoreCase));
            return entry == null ? null : entry.GetAttribute("VALUE");
        }

        private static void SetEnv(string name, string value)
        {
            string host = (GblVal.ParentModuleName ?? string.Empty).ToLower();
            if (host == "acad")
            {
                DLLWraper.InvokeacedSetEnv(name, value);
            }
            else if (host == "icad" || host == "zwcad" || host == "bcad")
            {
                DLLWraper.Invokesds_setenv(name, value);
            }
        }
    }
}
