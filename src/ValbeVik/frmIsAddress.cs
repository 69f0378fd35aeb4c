/*
 * Shown when the network is up but the licence service does not answer: the stored licence term
 * is kept until the next check.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    public class frmIsAddress : Form
    {
        public frmIsAddress()
        {
            Text = GblVal.productcaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 120);
            Controls.Add(new Label
            {
                Text = "Licensservern kan inte nås just nu.\nLicensens giltighetstid kontrolleras vid nästa start.",
                Location = new Point(12, 12),
                Size = new Size(396, 60)
            });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 84), Size = new Size(75, 26) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
