/*
 * Stands in for LTCForm.frmLTC, the window of the product's LTC tool (LTCForm.dll, a separate
 * library): it shows the add-in's PrimaUI and fills it on opening.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LTCForm
{
    public class frmLTC : Form
    {
        public ValbeVik.PrimaUI prima;

        public frmLTC()
        {
            Text = "LTC";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(600, 400);
            prima = new ValbeVik.PrimaUI { Dock = DockStyle.Fill };
            Controls.Add(prima);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            prima.updateUI();
        }
    }
}
