/*
 * Moves the values of a form's named input controls into a DataMap and back. A control's key is
 * its Name; inside a group box of a SystemSettings panel the discipline (the last word of
 * GblVal.pklass when reading, GblVal.cklass when filling) and the tab page's caption are added, so
 * the ten settings slots keep apart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iutility
{
    /// <summary>
    /// Reads (CtlsToDataMap) or fills (DataMapToCtls) only the controls directly in the collection
    /// given, not those nested in child containers. Both methods build the same key through Key, so
    /// values written by one are found by the other, provided pklass and cklass name the same
    /// discipline. Each control that is read or filled is recorded under its key in
    /// GblVal.ControlsCollection.
    /// </summary>
    public static class DataConverter
    {
        private static string Key(Control c, string klass)
        {
            string key = c.Name;
            if (c.Parent is GroupBox && c.Parent.Parent != null && c.Parent.Parent.Name.ToLower().StartsWith("systemsettings"))
            {
                // For example, klass "VVS Mark" and tab caption "Slot 3" turn a control named
                // "txtScale" into "txtScaleMarkSlot 3".
                key += klass.Split(' ').Last() + c.Parent.Parent.Parent.Text;
            }
            return key;
        }

        private static void Remember(string key, Control c)
        {
            // The dictionary is created on first use and never cleared here, so entries from
            // earlier calls remain and an equal key replaces its control.
            if (GblVal.ControlsCollection == null)
            {
                GblVal.ControlsCollection = new Dictionary<string, Control>();
            }
            GblVal.ControlsCollection[key] = c;
        }

        public static DataMap CtlsToDataMap(Control.ControlCollection cc)
        {
            DataMap dm = new DataMap();
            foreach (Control c in cc)
            {
                if (string.IsNullOrEmpty(c.Name))
                {
                    continue;
                }
                string key = Key(c, GblVal.pklass);
                if (c is CheckBox)
                {
                    // Checked gives "True" or "False", which GetBoolParam reads back with
                    // bool.TryParse.
                    dm[key] = ((CheckBox)c).Checked.ToString();
                }
                else if (c is RadioButton)
                {
                    dm[key] = ((RadioButton)c).Checked.ToString();
                }
                else if (c is NumericUpDown)
                {
                    dm[key] = ((NumericUpDown)c).Value.ToString();
                }
                else if (c is TextBoxBase || c is ComboBox)
                {
                    dm[key] = c.Text;
                }
                else
                {
                    // Labels, buttons and other controls are neither read nor recorded.
                    continue;
                }
                Remember(key, c);
            }
            return dm;
        }

        public static void DataMapToCtls(DataMap dm, Control.ControlCollection cc)
        {
            foreach (Control c in cc)
            {
                if (string.IsNullOrEmpty(c.Name))
                {
                    continue;
                }
                string key = Key(c, GblVal.cklass);
                // A control whose key the map lacks keeps its current value.
                if (!dm.Keys.Contains(key))
                {
                    continue;
                }
                string value = dm.GetStrParam(key);
                if (c is CheckBox)
                {
                    ((CheckBox)c).Checked = dm.GetBoolParam(key);
                }
                else if (c is RadioButton)
                {
                    ((RadioButton)c).Checked = dm.GetBoolParam(key);
                }
                else if (c is NumericUpDown)
                {
                    decimal number;
                    // Text that doesn't parse as a decimal leaves the control's value unchanged.
                    if (decimal.TryParse(value, out number))
                    {
                        ((NumericUpDown)c).Value = number;
                    }
                }
                else if (c is TextBoxBase || c is ComboBox)
                {
                    c.Text = value;
                }
                else
                {
                    continue;
                }
                Remember(key, c);
            }
        }
    }
}
