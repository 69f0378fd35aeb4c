/*
 * One entry of a colour picker: the name the picker shows and stores, such as "ByLayer" or
 * "Color 1" (AutoCAD colour index 1).
 */
namespace MyNamespace
{
    public class AcadColor
    {
        public AcadColor()
        {
        }

        public AcadColor(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
