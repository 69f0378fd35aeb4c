/*
 * Stands in for SecureApp.Form1, the licence library's password dialog shown after the clock was
 * set back. The password is checked by Secure.Algorithm, which refuses every password here, so
 * the dialog never closes with OK: it ends only through Avbryt (Cancel).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class Form1 : Form
    {
        private readonly string reg;
        public TextBox txtPassword;
        public Label lblResult;
        public Button btnOK;

        public Form1(string appPassword, string reg)
        {
            this.reg = reg;
            Text = "Lösenord";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 130);
            Controls.Add(new Label { Text = "Ange lösenord:", Location = new Point(12, 12), Size = new Size(336, 20) });
            txtPassword = new TextBox { Location = new Point(12, 36), Size = new Size(336, 24), UseSystemPasswordChar = true };
            lblResult = new Label { Location = new Point(12, 64), Size = new Size(336, 20), ForeColor = Color.DarkRed };
            btnOK = new Button { Text = "OK", Location = new Point(192, 92), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel, Location = new Point(273, 92), Size = new Size(75, 26) };
            btnOK.Click += BtnOK_Click;
            Controls.AddRange(new Control[] { txtPassword, lblResult, btnOK, cancel });
            AcceptButton = btnOK;
            CancelButton = cancel;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            if (new IxdeRoTELE.Secure { globalPath = reg }.Algorithm(txtPassword.Text, reg))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                lblResult.Text = "Fel lösenord.";
            }
        }
    }
}
