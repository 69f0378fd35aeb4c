/*
 * The entries of one colour picker, in the order shown. ByLayer and ByBlock come first, then the
 * seven standard AutoCAD colours; colours met in settings are added as they come.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace MyNamespace
{
    public class AcadColors : ObservableCollection<AcadColor>
    {
        /// <summary>The standard list of a new picker.</summary>
        public static AcadColors CreateDefault()
        {
            AcadColors colors = new AcadColors();
            colors.Add(new AcadColor("ByLayer"));
            colors.Add(new AcadColor("ByBlock"));
            for (int i = 1; i <= 7; i++)
            {
                colors.Add(new AcadColor("Color " + i));
            }
            return colors;
        }

        /// <summary>Whether an entry of this name is in the list (case is ignored).</summary>
        public bool Contains(string name)
        {
            return this.Any(c => c.Name != null && string.Equals(c.Name, name, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
