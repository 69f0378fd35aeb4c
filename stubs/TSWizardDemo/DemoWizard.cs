/*
 * Stands in for TSWizardDemo.DemoWizard, the product's import wizard tool (a separate library).
 * Page 1 names the new project database, page 2 lists the drawings to import; Slutför (Finish)
 * calls the four delegates the add-in hands over, in the order createNewDatabase,
 * connectToDatabase, createTable, ImportTeleregDrawings, and shows the import's answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TSWizardDemo
{
    public delegate void createNewDatabase(string dbfullfilename);
    public delegate void connectToDatabase(string dbfullfilename);
    public delegate void createTable();
    public delegate string ImportTeleregDrawings(List<string> drawinglist);

    public class DemoWizard : Form
    {
        public createNewDatabase PointercreateNewDatabase;
        public connectToDatabase PointerconnectToDatabase;
        public createTable PointercreateTable;
        public ImportTeleregDrawings PointerImportTeleregDrawings;

        public TextBox txtDatabase;
        public ListBox lstDrawings;
        public Label lblResult;
        public Button btnBack, btnNext, btnFinish;
        private readonly Panel page1 = new Panel(), page2 = new Panel();

        public DemoWizard()
        {
            Text = "Importera ritningar";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(480, 300);
            foreach (Panel page in new[] { page1, page2 })
            {
                page.Location = new Point(0, 0);
                page.Size = new Size(480, 250);
                Controls.Add(page);
            }

            page1.Controls.Add(new Label { Text = "Ny projektdatabas (.sqlite):", Location = new Point(12, 12), Size = new Size(456, 20) });
            txtDatabase = new TextBox { Location = new Point(12, 36), Size = new Size(370, 24) };
            Button browse = new Button { Text = "Bläddra...", Location = new Point(388, 35), Size = new Size(80, 26) };
            browse.Click += (s, e) =>
            {
                using (SaveFileDialog dlg = new SaveFileDialog { Filter = "Projektdatabas (*.sqlite)|*.sqlite" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) txtDatabase.Text = dlg.FileName;
                }
            };
            page1.Controls.AddRange(new Control[] { txtDatabase, browse });

            page2.Controls.Add(new Label { Text = "Ritningar att importera:", Location = new Point(12, 12), Size = new Size(456, 20) });
            lstDrawings = new ListBox { Location = new Point(12, 36), Size = new Size(370, 150), HorizontalScrollbar = true };
            Button add = new Button { Text = "Lägg till...", Location = new Point(388, 35), Size = new Size(80, 26) };
            add.Click += (s, e) =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Ritningar (*.dwg)|*.dwg", Multiselect = true })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) lstDrawings.Items.AddRange(dlg.FileNames);
                }
            };
            Button remove = new Button { Text = "Ta bort", Location = new Point(388, 67), Size = new Size(80, 26) };
            remove.Click += (s, e) => { if (lstDrawings.SelectedIndex >= 0) lstDrawings.Items.RemoveAt(lstDrawings.SelectedIndex); };
            lblResult = new Label { Location = new Point(12, 192), Size = new Size(456, 50) };
            page2.Controls.AddRange(new Control[] { lstDrawings, add, remove, lblResult });

            btnBack = new Button { Text = "< Tillbaka", Location = new Point(150, 262), Size = new Size(75, 26) };
            btnNext = new Button { Text = "Nästa >", Location = new Point(231, 262), Size = new Size(75, 26) };
            btnFinish = new Button { Text = "Slutför", Location = new Point(312, 262), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Avbryt", Location = new Point(393, 262), Size = new Size(75, 26) };
            btnBack.Click += (s, e) => ShowPage(1);
            btnNext.Click += (s, e) => ShowPage(2);
            btnFinish.Click += (s, e) => Finish();
            cancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { btnBack, btnNext, btnFinish, cancel });
            ShowPage(1);
        }

        private void ShowPage(int page)
        {
            page1.Visible = page == 1;
            page2.Visible = page == 2;
            btnBack.Enabled = page == 2;
            btnNext.Enabled = page == 1;
            btnFinish.Enabled = page == 2;
        }

        /// <summary>Creates the database, builds its tables and imports the listed drawings.</summary>
        public void Finish()
        {
            try
            {
                string database = txtDatabase.Text.Trim();
                if (database.Length == 0)
                {
                    lblResult.Text = "Ange ett namn på projektdatabasen.";
                    return;
                }
                PointercreateNewDatabase(database);
                PointerconnectToDatabase(database);
                PointercreateTable();
                string answer = PointerImportTeleregDrawings(lstDrawings.Items.Cast<string>().ToList());
                lblResult.Text = answer == "true" ? lstDrawings.Items.Count + " ritning(ar) importerade till " + database : answer;
            }
            catch (Exception ex)
            {
                lblResult.Text = ex.Message;
            }
        }
    }
}
