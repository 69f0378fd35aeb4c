using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ValbeVik
{
    /// <summary>
    /// Lists the drawing-list files that are missing where the project says they are. "Sök i
    /// mapp..." links them to the same names in a folder the user picks (frmMain.changeSearchPath
    /// for drawings, which also updates their title blocks, and changeSearchPathNodwg for other
    /// files) and notes each file found in GblVal.ChangeSearchPathLog. "Spara lista" writes the
    /// files still missing to GblVal.MissingFilesLog and opens it.
    /// </summary>
    public class frmSearchPathPage : Form
    {
        private Label lblInfo;
        private ListBox lstMissing;
        private Button btnSearch;
        private Button btnSave;
        private Button btnClose;

        public frmMain frmMain { get; set; }
        /// <summary>The files to look for.</summary>
        public List<FileInfo> page2MissingFiles { get; set; }
        /// <summary>The files still missing, as "Spara lista" writes them.</summary>
        public List<FileInfo> page3MissingFiles { get; set; }

        public frmSearchPathPage()
        {
            lblInfo = new Label();
            lblInfo.Name = "lblInfo";
            lblInfo.Location = new Point(12, 12);
            lblInfo.Size = new Size(560, 20);
            lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            lstMissing = new ListBox();
            lstMissing.Name = "lstMissing";
            lstMissing.HorizontalScrollbar = true;
            lstMissing.Location = new Point(12, 36);
            lstMissing.Size = new Size(560, 220);
            lstMissing.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            btnSearch = new Button();
            btnSearch.Name = "btnSearch";
            btnSearch.Text = "Sök i mapp...";
            btnSearch.Location = new Point(12, 266);
            btnSearch.Size = new Size(100, 23);
            btnSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSearch.Click += btnSearch_Click;

            btnSave = new Button();
            btnSave.Name = "btnSave";
            btnSave.Text = "Spara lista";
            btnSave.Location = new Point(118, 266);
            btnSave.Size = new Size(100, 23);
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSave.Click += btnSave_Click;

            btnClose = new Button();
            btnClose.Name = "btnClose";
            btnClose.Text = "Stäng";
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(497, 266);
            btnClose.Size = new Size(75, 23);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(lblInfo);
            Controls.Add(lstMissing);
            Controls.Add(btnSearch);
            Controls.Add(btnSave);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ClientSize = new Size(584, 301);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = GblVal.productcaption + " - Filer saknas";
            Load += (s, e) => ShowMissing();
        }

        private void ShowMissing()
        {
            lstMissing.Items.Clear();
            foreach (FileInfo file in page2MissingFiles)
            {
                lstMissing.Items.Add(file.FullName);
            }
            lblInfo.Text = page2MissingFiles.Count == 0 ? "Alla filer är hittade." : page2MissingFiles.Count + " fil(er) i ritningslistan saknas:";
            btnSearch.Enabled = page2MissingFiles.Count != 0;
        }

        /// <summary>Selects the grid rows of the given files, which the relink methods work on.</summary>
        private void SelectRows(List<FileInfo> files)
        {
            frmMain.DrawingList.ClearSelection();
            foreach (DataGridViewRow row in frmMain.DrawingList.Rows)
            {
                string path = Convert.ToString(row.Cells["dwg_sfilename"].Value);
                row.Selected = files.Any(f => string.Equals(f.FullName, new FileInfo(path).FullName, StringComparison.OrdinalIgnoreCase));
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            List<FileInfo> drawings = page2MissingFiles.Where(f => f.Extension.ToLower() == ".dwg").ToList();
            List<FileInfo> others = page2MissingFiles.Where(f => f.Extension.ToLower() != ".dwg").ToList();
            if (drawings.Count != 0)
            {
                SelectRows(drawings);
                frmMain.changeSearchPath(drawings.ToArray());
            }
            if (others.Count != 0)
            {
                SelectRows(others);
                frmMain.changeSearchPathNodwg(others.ToArray());
            }
            frmMain.DrawingList.ClearSelection();

            List<FileInfo> stillMissing = frmMain.DrawingList.Rows.Cast<DataGridViewRow>()
                .Select(r => new FileInfo(Convert.ToString(r.Cells["dwg_sfilename"].Value)))
                .Where(f => !f.Exists)
                .ToList();
            foreach (FileInfo found in page2MissingFiles.Where(f => !stillMissing.Any(m => string.Equals(m.FullName, f.FullName, StringComparison.OrdinalIgnoreCase))))
            {
                File.AppendAllText(GblVal.ChangeSearchPathLog, found.FullName + "\t\tHittad" + Environment.NewLine);
            }
            page2MissingFiles = stillMissing;
            page3MissingFiles = stillMissing;
            ShowMissing();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            File.WriteAllLines(GblVal.MissingFilesLog, page3MissingFiles.Select(f => f.FullName + "\t\tError: Fil saknas"));
            Process.Start("notepad.exe", GblVal.MissingFilesLog);
        }
    }
}
