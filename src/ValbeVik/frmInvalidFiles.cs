using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SecureApp
{
    /// <summary>Lists the files that stopped an action, under the reason given.</summary>
    public class frmInvalidFiles : Form
    {
        private Label lblMessage;
        private ListBox lstFiles;
        private Button btnOK;

        public frmInvalidFiles(string message, FileInfo[] files)
        {
            lblMessage = new Label();
            lblMessage.Name = "lblMessage";
            lblMessage.Text = message;
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(460, 36);
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            lstFiles = new ListBox();
            lstFiles.Name = "lstFiles";
            lstFiles.HorizontalScrollbar = true;
            lstFiles.Location = new Point(12, 52);
            lstFiles.Size = new Size(460, 160);
            lstFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            foreach (FileInfo file in files)
            {
                lstFiles.Items.Add(file.FullName);
            }

            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(397, 222);
            btnOK.Size = new Size(75, 23);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(lblMessage);
            Controls.Add(lstFiles);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(484, 257);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = ValbeVik.GblVal.productcaption;
        }
    }
}
