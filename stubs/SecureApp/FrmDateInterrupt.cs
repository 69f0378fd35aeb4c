/*
 * Stands in for SecureApp.FrmDateInterrupt, the licence library's notice that the computer's date
 * was set back: Ja (Yes) goes on to the password dialog, Nej (No) stops.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SecureApp
{
    public class FrmDateInterrupt : Form
    {
        public FrmDateInterrupt()
        {
            Text = "Datumfel";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 120);
            Controls.Add(new Label
            {
                Text = "Datorns datum har ställts tillbaka.\nVill du ange lösenord för att fortsätta?",
                Location = new Point(12, 12),
                Size = new Size(376, 60)
            });
            Button yes = new Button { Text = "Ja", DialogResult = DialogResult.Yes, Location = new Point(232, 84), Size = new Size(75, 26) };
            Button no = new Button { Text = "Nej", DialogResult = DialogResult.No, Location = new Point(313, 84), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { yes, no });
            CancelButton = no;
        }
    }
}
