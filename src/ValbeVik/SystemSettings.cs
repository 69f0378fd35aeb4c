/*
 * Builds the settings panel; while GblVal.TKOPPLAChecked is set, a layer colour choice is mirrored
 * onto the control named with LayCol changed to LayColD.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using MyNamespace;

namespace ValbeVik
{
    public partial class SystemSettings : UserControl
    {
        public SystemSettings()
        {
            InitializeComponent();
        }

        private void TLayCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GblVal.TKOPPLAChecked)
            {
                ComboBox ct = (ComboBox)sender;
                // The search includes nested containers; with no match nothing is copied.
                Control[] cd = this.Controls.Find(ct.Name.Replace("LayCol", "LayColD"), true);
                if (cd.Length > 0)
                {
                    ComboBox c = (ComboBox)cd[0];
                    // This copies the position, not the item, so both lists need the same entries
                    // in the same order.
                    c.SelectedIndex = ct.SelectedIndex;
                }

            }
        }

        private void groupBoxbrand_Enter(object sender, EventArgs e)
        {

        }
    }
}
