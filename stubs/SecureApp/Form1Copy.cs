/*
 * Stands in for SecureApp.Form1Copy, the licence library's registration dialog. A key is checked
 * by Secure.Algorithm, which refuses every key here: the dialog says so and writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class Form1Copy : Form
    {
        private readonly string reg;
        public TextBox txtSerialKey;
        public TextBox txtPassword;
        public Label lblResult;
        public Button btnRegister;

        public Form1Copy(string appPassword, string reg)
        {
            this.reg = reg;
            Text = "Registrera produkten";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 170);
            Controls.Add(new Label { Text = "Serienummer:", Location = new Point(12, 15), Size = new Size(110, 20) });
            txtSerialKey = new TextBox { Location = new Point(128, 12), Size = new Size(260, 24) };
            Controls.Add(new Label { Text = "Lösenord:", Location = new Point(12, 47), Size = new Size(110, 20) });
            txtPassword = new TextBox { Location = new Point(128, 44), Size = new Size(260, 24) };
            lblResult = new Label { Location = new Point(12, 80), Size = new Size(376, 40), ForeColor = Color.DarkRed };
            btnRegister = new Button { Text = "Registrera", Location = new Point(232, 132), Size = new Size(75, 26) };
            Button close = new Button { Text = "Stäng", DialogResult = DialogResult.Cancel, Location = new Point(313, 132), Size = new Size(75, 26) };
            btnRegister.Click += BtnRegister_Click;
            Controls.AddRange(new Control[] { txtSerialKey, txtPassword, lblResult, btnRegister, close });
            CancelButton = close;
        }

        private void BtnRegister_Click(object sender, EventArgs e)
        {
            if (new IxdeRoTELE.Secure { globalPath = reg }.Algorithm(txtPassword.Text, reg))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                lblResult.Text = "Registreringen misslyckades: nyckeln kunde inte verifieras.";
            }
        }
    }
}
