/*
 * Builds a settings control whose constructor creates and lays out every child control through the
 * designer's InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace ValbeVik
{
    public partial class kraft : UserControl
    {
        public kraft()
        {
            // Must run first, because the designer fields stay null until this call creates them.
            InitializeComponent();
        }

        private void Lbllinecolor15_Click(object sender, EventArgs e)
        {
        }

        private void Lbllayerdetail2_Click(object sender, EventArgs e)
        {
        }
    }
}
