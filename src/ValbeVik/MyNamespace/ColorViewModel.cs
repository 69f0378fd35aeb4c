/*
 * The data behind a colour picker. ColorString is the chosen entry ("ByLayer", "Color 1"); the
 * settings store it without the "Color " prefix. Id is the settings key the picker edits, and
 * delColorChanged is told of every change with that key and the new entry.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace MyNamespace
{
    public class ColorViewModel : INotifyPropertyChanged
    {
        private string colorString;

        public ColorViewModel()
        {
            MyAcadColors = AcadColors.CreateDefault();
            // A new picker starts on the first entry of its list, so it always holds a colour.
            colorString = MyAcadColors[0].Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Called with (Id, ColorString) when the chosen colour changes.</summary>
        public Action<string, string> delColorChanged { get; set; }

        public string Id { get; set; }

        public AcadColors MyAcadColors { get; set; }

        public string ColorString
        {
            get { return colorString; }
            set
            {
                if (colorString == value) return;
                colorString = value;
                OnPropertyChanged("ColorString");
                if (delColorChanged != null && value != null)
                {
                    delColorChanged(Id, value);
                }
            }
        }

        /// <summary>
        /// The picker entry for a stored colour value: a number n gives "Color n", a name such as
        /// "ByLayer" gives the list's own entry. An entry not in the list yet is added before the
        /// last one.
        /// </summary>
        public string GetAcadColor(string value)
        {
            string v = (value ?? string.Empty).Trim();
            int index;
            string name = int.TryParse(v, out index) ? "Color " + index : v;
            AcadColor found = MyAcadColors.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (found != null)
            {
                return found.Name;
            }
            MyAcadColors.Insert(Math.Max(0, MyAcadColors.Count - 1), new AcadColor(name));
            return name;
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
