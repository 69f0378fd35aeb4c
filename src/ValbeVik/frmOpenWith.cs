/*
 * Lets the user pick the program that opens the manual when no program is set for .pdf: the
 * programs are offered in programlist, and OK returns the one chosen in programlist.Text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxdeRoBRANDManual
{
    public class frmOpenWith : Form
    {
        public string[] programs = new string[0];
        public ComboBox programlist;

        public frmOpenWith()
        {
            Text = "Öppna med";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 110);
            Controls.Add(new Label { Text = "Välj program som öppnar filen:", Location = new Point(12, 12), Size = new Size(336, 20) });
            programlist = new ComboBox { Location = new Point(12, 36), Size = new Size(336, 24) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 72), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel, Location = new Point(273, 72), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { programlist, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            programlist.Items.AddRange(programs);
            if (programlist.Items.Count > 0)
            {
                programlist.SelectedIndex = 0;
            }
        }
    }
}
