/*
 * Stands in for SecureApp.frmYesNoRepair, the licence library's error box that names what is wrong
 * with the installation and tells how to repair it; Ja (Yes) or Nej (No) close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class frmYesNoRepair : Form
    {
        public Label lblMessage;

        public frmYesNoRepair(string message)
        {
            Text = "Reparation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(460, 260);
            lblMessage = new Label { Text = message, Location = new Point(12, 12), Size = new Size(436, 200) };
            Button yes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Location = new Point(292, 224), Size = new Size(75, 26) };
            Button no = new Button { Text = "Nej", DialogResult = DialogResult.No, Location = new Point(373, 224), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { lblMessage, yes, no });
            CancelButton = no;
        }
    }
}
