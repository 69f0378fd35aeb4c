/*
 * Default layer and line settings of the four TD systems (Tele 641, Data 643, Säkerhet 644,
 * Brand 646), ten slots each, keyed as tenvproperties stores them: family + system + slot, with
 * the line type's R form as TSysLT<system><slot>R.
 */
using iutility;

namespace ValbeVik
{
    public static class TDsystem
    {
        private static readonly string[] Systems = { "641", "643", "644", "646" };

        private static DataMap Slots(int first, int last)
        {
            DataMap map = new DataMap();
            foreach (string system in Systems)
            {
                for (int slot = first; slot <= last; slot++)
                {
                    string id = system + slot;
                    map["TSysName" + id] = "System " + slot;
                    map["TLayCol" + id] = "ByLayer";
                    map["TSysCol" + id] = "ByLayer";
                    map["TLayLT" + id] = "Continuous";
                    map["TSysLT" + id] = "Continuous";
                    map["TSysLT" + id + "R"] = "Continuous";
                    map["TSysLTW" + id] = "0.25";
                    map["TLayDetD" + id] = "ByLayer";
                    map["TLayColD" + id] = "ByLayer";
                }
            }
            return map;
        }

        /// <summary>Slots 1 to 5, seeded into a new settings database.</summary>
        public static DataMap getTDsystem()
        {
            return Slots(1, 5);
        }

        /// <summary>Slots 6 to 10, which settings databases made before them lack.</summary>
        public static DataMap getSystem6To10()
        {
            return Slots(6, 10);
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
