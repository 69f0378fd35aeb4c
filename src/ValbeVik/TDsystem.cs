/*
 * Default layer and line settings of the four TD systems (Tele 641, Data 643, Säkerhet 644,
 * Brand 646), ten slots each, keyed as tenvproperties stores them: family + system + slot, with
 * the line type's R form, TSysLT<system><slot>R, in a map of its own; then those of the Montering
 * (TM) and Förbindningsschema (TF) panels and the layer-colour link TKOPPLA.
 */
using iutility;

namespace ValbeVik
{
    public static class TDsystem
    {
        private static readonly string[] Systems = { "641", "643", "644", "646" };

        /// <summary>The slots' settings, or else only their R line types, such as TSysLT6411R.</summary>
        private static DataMap Slots(int first, int last, bool lineTypesR)
        {
            DataMap map = new DataMap();
            foreach (string system in Systems)
            {
                for (int slot = first; slot <= last; slot++)
                {
                    if (lineTypesR)
                    {
                        map["TSysLT" + system + slot + "R"] = "Continuous";
                    }
                    else
                    {
                        Line(map, system + slot, "System " + slot);
                    }
                }
            }
            return map;
        }

        /// <summary>The layer and line settings of one slot or panel, such as 6411 or 620, bar its R line type.</summary>
        private static void Line(DataMap map, string id, string name)
        {
            map["TSysName" + id] = name;
            map["TLayCol" + id] = "7";
            map["TSysCol" + id] = "ByLayer";
            map["TLayLT" + id] = "Continuous";
            map["TSysLT" + id] = "Continuous";
            map["TSysLTW" + id] = "0.25";
            map["TLayDetD" + id] = "ByLayer";
            map["TLayColD" + id] = "7";
        }

        /// <summary>
        /// The Kraft panel, under the names that saveCurrentSettings writes: T- for T_ and the R
        /// line type as TSysLT620R. Only a new settings database gets them, since the merge of
        /// getTDsystem into an imported one compares with the names getCurrentSettings gives.
        /// </summary>
        public static DataMap getKraft()
        {
            DataMap map = new DataMap();
            foreach (string layer in new[] { "62020", "62043", "62051", "62052", "62081", "62082", "62088", "62000V" })
            {
                map["T-" + layer] = layer;
            }
            Line(map, "620", "Kraft");
            map["TSysLT620R"] = "Continuous";
            return map;
        }

        /// <summary>
        /// Every slot's R line type, under the name a settings database stores, TSysLT6411R. Like
        /// getKraft, only a new database gets them: getCurrentSettings names them TSysLTR6411, so
        /// the merge of getTDsystem would add them a second time and save their defaults last.
        /// </summary>
        public static DataMap getLineTypesR()
        {
            return Slots(1, 10, true);
        }

        /// <summary>
        /// Every slot but its R line type, then the Montering and Förbindningsschema panels and TKOPPLA: the defaults
        /// of a new settings database, and what an imported one lacks. A layer's colour is a
        /// colour number, since the pickers of layer colours offer no ByLayer or ByBlock.
        /// </summary>
        public static DataMap getTDsystem()
        {
            DataMap map = Slots(1, 10, false);
            foreach (string panel in new[] { "TM", "TF" })
            {
                map[panel + "LSysName"] = panel + "-Ledningar";
                map[panel + "SysName"] = panel + "-Symboler";
                map[panel + "LayCol"] = "7";
                map[panel + "SysCol"] = "ByLayer";
                map[panel + "LayLT"] = "Continuous";
                map[panel + "SysLT"] = "Continuous";
                map[panel + "SysLT1"] = "Continuous";
                map[panel + "LayDetD"] = "ByLayer";
                map[panel + "LayColD"] = "7";
                map[panel + "TEXTHOJD"] = "Texthöjd 2,5 mm";
                map[panel + "TEXTSTYLE"] = "Standard";
            }
            map["TKOPPLA"] = "false";
            return map;
        }

        /// <summary>Slots 6 to 10, which settings databases made before them lack.</summary>
        public static DataMap getSystem6To10()
        {
            DataMap map = Slots(6, 10, false);
            map.Append(Slots(6, 10, true));
            return map;
        }
    }

    /// <summary>The text and scale values last pushed into the CAD program.</summary>
    public static class Properties
    {
        public static string THDTEXTVALUE = string.Empty;
        public static string TTEXTHOJDVALUE = string.Empty;
        public static string TTEXTSTYLEVALUE = string.Empty;
        public static string TLTSCALEFACTORVALUE = string.Empty;
    }
}
