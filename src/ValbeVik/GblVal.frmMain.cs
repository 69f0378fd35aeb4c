/*
 * The GblVal members the main window uses: the colour lists of the settings panels' colour
 * pickers, by picker key.
 */
using System.Collections.Generic;

namespace ValbeVik
{
    public static partial class GblVal
    {
        public static Dictionary<string, MyNamespace.AcadColors> ViewModels;
    }
}
