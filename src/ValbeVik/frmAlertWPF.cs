/*
 * The add-in's alert box: frmAlert puts the message in it, ShowDialog shows it until OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    public class frmAlertWPF : Form
    {
        public Label lblMessage;
        public Button btnOK;

        public frmAlertWPF()
        {
            Text = GblVal.productcaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 130);
            lblMessage = new Label { Location = new Point(12, 12), Size = new Size(396, 70) };
            btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 92), Size = new Size(75, 26) };
            Controls.Add(lblMessage);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        public void frmAlert(string message)
        {
            lblMessage.Text = message;
        }
    }
}
