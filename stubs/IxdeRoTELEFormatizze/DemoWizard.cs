/*
 * Stands in for IxdeRoTELEFormatizze.DemoWizard, the product's file rename wizard (a separate
 * library). Page 1: the folder and the file pattern; page 2: the text to replace and its
 * replacement, with a preview of the new names; Slutför (Finish) renames the files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace IxdeRoTELEFormatizze
{
    public class DemoWizard : Form
    {
        public TextBox txtFolder, txtPattern, txtFind, txtReplace;
        public ListView lstPreview;
        public Label lblResult;
        public Button btnBack, btnNext, btnFinish;
        private readonly Wizard.wizardPage page1 = new Wizard.wizardPage();
        private readonly Wizard.wizardPage page2 = new Wizard.wizardPage();

        public DemoWizard()
        {
            Text = "Byt namn på filer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(520, 330);
            foreach (Wizard.wizardPage page in new[] { page1, page2 })
            {
                page.Location = new Point(0, 0);
                page.Size = new Size(520, 280);
                Controls.Add(page);
            }

            page1.Controls.Add(new Label { Text = "Mapp:", Location = new Point(12, 15), Size = new Size(90, 20) });
            txtFolder = new TextBox { Location = new Point(108, 12), Size = new Size(310, 24) };
            Button browse = new Button { Text = "Bläddra...", Location = new Point(424, 11), Size = new Size(84, 26) };
            browse.Click += (s, e) =>
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) txtFolder.Text = dlg.SelectedPath;
                }
            };
            page1.Controls.Add(new Label { Text = "Filer:", Location = new Point(12, 47), Size = new Size(90, 20) });
            txtPattern = new TextBox { Text = "*.dwg", Location = new Point(108, 44), Size = new Size(120, 24) };
            page1.Controls.AddRange(new Control[] { txtFolder, browse, txtPattern });

            page2.Controls.Add(new Label { Text = "Ersätt:", Location = new Point(12, 15), Size = new Size(60, 20) });
            txtFind = new TextBox { Location = new Point(78, 12), Size = new Size(150, 24) };
            page2.Controls.Add(new Label { Text = "med:", Location = new Point(240, 15), Size = new Size(40, 20) });
            txtReplace = new TextBox { Location = new Point(286, 12), Size = new Size(150, 24) };
            Button preview = new Button { Text = "Visa", Location = new Point(442, 11), Size = new Size(66, 26) };
            preview.Click += (s, e) => Preview();
            lstPreview = new ListView { Location = new Point(12, 44), Size = new Size(496, 190), View = View.Details };
            lstPreview.Columns.Add("Nuvarande namn", 240);
            lstPreview.Columns.Add("Nytt namn", 240);
            lblResult = new Label { Location = new Point(12, 240), Size = new Size(496, 36) };
            page2.Controls.AddRange(new Control[] { txtFind, txtReplace, preview, lstPreview, lblResult });

            btnBack = new Button { Text = "< Tillbaka", Location = new Point(190, 292), Size = new Size(75, 26) };
            btnNext = new Button { Text = "Nästa >", Location = new Point(271, 292), Size = new Size(75, 26) };
            btnFinish = new Button { Text = "Slutför", Location = new Point(352, 292), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Avbryt", Location = new Point(433, 292), Size = new Size(75, 26) };
            btnBack.Click += (s, e) => ShowPage(page1);
            btnNext.Click += (s, e) => { ShowPage(page2); Preview(); };
            btnFinish.Click += (s, e) => Finish();
            cancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { btnBack, btnNext, btnFinish, cancel });
            ShowPage(page1);
        }

        private void ShowPage(Wizard.wizardPage page)
        {
            page1.Visible = page == page1;
            page2.Visible = page == page2;
            btnBack.Enabled = page == page2;
            btnNext.Enabled = page == page1;
            btnFinish.Enabled = page == page2;
        }

        /// <summary>Lists each file of the folder that the replacement renames, with its new name.</summary>
        public void Preview()
        {
            lstPreview.Items.Clear();
            if (!Directory.Exists(txtFolder.Text) || txtFind.Text.Length == 0)
            {
                return;
            }
            foreach (string file in Directory.GetFiles(txtFolder.Text, txtPattern.Text))
            {
                string name = Path.GetFileName(file);
                string renamed = name.Replace(txtFind.Text, txtReplace.Text);
                if (renamed != name)
                {
                    lstPreview.Items.Add(new ListViewItem(new[] { name, renamed }));
                }
            }
        }

        public void Finish()
        {
            Preview();
            int renamed = 0;
            foreach (ListViewItem item in lstPreview.Items)
            {
                string target = Path.Combine(txtFolder.Text, item.SubItems[1].Text);
                try
                {
                    File.Move(Path.Combine(txtFolder.Text, item.SubItems[0].Text), target);
                    renamed++;
                }
                catch (Exception ex)
                {
                    lblResult.Text = ex.Message;
                }
            }
            lblResult.Text = renamed + " fil(er) har bytt namn. " + (renamed < lstPreview.Items.Count ? lblResult.Text : string.Empty);
        }
    }
}
