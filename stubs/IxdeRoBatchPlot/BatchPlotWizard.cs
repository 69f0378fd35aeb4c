/*
 * Stands in for the batch plot tool's wizard window (IxdeRoBatchPlot, shown in the product as a
 * WPF window). It lists a project's drawings and the host's plot devices, configurations, style
 * tables and paper sizes, all through the GblVal callbacks; Plotta sends the checked drawings to
 * InvokePlotDrawingList and keeps the choice in the project file. Named plot settings and named
 * drawing selections are saved, opened, listed and deleted through their callbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iutility;

namespace IxdeRoBatchPlot
{
    public class BatchPlotWizard : Form
    {
        private const string PlotTable = "tplotsettings";
        private const string SelectionTable = "tplotselectionsettings";

        public TextBox txtProject;
        public CheckedListBox lstDrawings;
        public ComboBox cmbDevice, cmbConfiguration, cmbStyleTable, cmbPaper, cmbPlotSettings, cmbSelection;
        public Button btnLoad, btnPlot, btnSavePlot, btnOpenPlot, btnDeletePlot, btnSaveSelection, btnOpenSelection, btnDeleteSelection;
        public Label lblProject, lblStatus;
        private DataTable drawings;

        public BatchPlotWizard()
        {
            Text = "Batch plot";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(640, 420);

            AddLabel("Projekt:", 12, 15);
            txtProject = new TextBox { Location = new Point(110, 12), Size = new Size(350, 24) };
            Button browse = AddButton("Bläddra...", 466, 11, (s, e) =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Projektdatabas (*.sqlite)|*.sqlite" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK) { txtProject.Text = dlg.FileName; LoadProject(); }
                }
            });
            btnLoad = AddButton("Läs in", 552, 11, (s, e) => LoadProject());
            lblProject = AddLabel(string.Empty, 110, 40);
            lblProject.Size = new Size(518, 20);
            lstDrawings = new CheckedListBox { Location = new Point(12, 62), Size = new Size(300, 290), CheckOnClick = true, HorizontalScrollbar = true };

            AddLabel("Skrivare:", 324, 65);
            cmbDevice = AddList(420, 62, GblVal.PointerGetPlotDeviceNames());
            AddLabel("Konfiguration:", 324, 97);
            cmbConfiguration = AddList(420, 94, GblVal.PointerGetPlotConfigurationNameList());
            AddLabel("Stiltabell:", 324, 129);
            cmbStyleTable = AddList(420, 126, GblVal.PointerGetPlotStyleTableNames());
            AddLabel("Pappersformat:", 324, 161);
            cmbPaper = AddList(420, 158, GblVal.PointerGetPaperSizeList());

            AddLabel("Inställning:", 324, 201);
            cmbPlotSettings = new ComboBox { Location = new Point(420, 198), Size = new Size(208, 24) };
            btnSavePlot = AddButton("Spara", 420, 226, (s, e) => SavePlot());
            btnOpenPlot = AddButton("Öppna", 490, 226, (s, e) => OpenPlot());
            btnDeletePlot = AddButton("Ta bort", 560, 226, (s, e) => DeletePlot());

            AddLabel("Urval:", 324, 269);
            cmbSelection = new ComboBox { Location = new Point(420, 266), Size = new Size(208, 24) };
            btnSaveSelection = AddButton("Spara", 420, 294, (s, e) => SaveSelection());
            btnOpenSelection = AddButton("Öppna", 490, 294, (s, e) => OpenSelection());
            btnDeleteSelection = AddButton("Ta bort", 560, 294, (s, e) => DeleteSelection());

            lblStatus = AddLabel(string.Empty, 12, 360);
            lblStatus.Size = new Size(616, 20);
            btnPlot = AddButton("Plotta", 472, 386, (s, e) => Plot());
            Button close = AddButton("Stäng", 552, 386, (s, e) => Close());
            Controls.AddRange(new Control[] { txtProject, lstDrawings, cmbPlotSettings, cmbSelection });
            RefreshPlotNames();
        }

        private Label AddLabel(string text, int x, int y)
        {
            Label label = new Label { Text = text, Location = new Point(x, y), Size = new Size(96, 20) };
            Controls.Add(label);
            return label;
        }

        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Size = new Size(68, 26) };
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private ComboBox AddList(int x, int y, System.Collections.ArrayList items)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(x, y), Size = new Size(208, 24) };
            combo.Items.AddRange(items.ToArray());
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
            Controls.Add(combo);
            return combo;
        }

        private string Project { get { return txtProject.Text.Trim(); } }

        /// <summary>Lists the project's drawings, all checked, and restores the project's last plot choice.</summary>
        public void LoadProject()
        {
            lstDrawings.Items.Clear();
            drawings = GblVal.PointerGetDrawingList(Project);
            if (drawings == null)
            {
                lblStatus.Text = "Projektfilen finns inte: " + Project;
                return;
            }
            foreach (DataRow row in drawings.Rows)
            {
                lstDrawings.Items.Add(Convert.ToString(row["FileName"]), true);
            }
            lblProject.Text = GblVal.PointerIsTeleRegProject(Project) ? "TELEREG-projekt" : "TELE-projekt";
            try
            {
                lblProject.Text += ", blankettyp " + GblVal.PointerGetBlankettypeSelectedValue(string.Empty);
            }
            catch (Exception)
            {
                // A project without a blankett type list is plotted all the same.
            }
            ApplyPlotSettings(GblVal.PointerGetPlotSettings(new FileInfo(Project)));
            RefreshSelectionNames();
        }

        private DataMap CurrentPlotSettings()
        {
            DataMap map = new DataMap();
            map["device"] = cmbDevice.Text;
            map["configuration"] = cmbConfiguration.Text;
            map["styletable"] = cmbStyleTable.Text;
            map["papersize"] = cmbPaper.Text;
            return map;
        }

        private void ApplyPlotSettings(DataMap map)
        {
            if (map == null) return;
            Select(cmbDevice, map.GetStrParam("device"));
            Select(cmbConfiguration, map.GetStrParam("configuration"));
            Select(cmbStyleTable, map.GetStrParam("styletable"));
            Select(cmbPaper, map.GetStrParam("papersize"));
        }

        private static void Select(ComboBox combo, string value)
        {
            int i = combo.Items.IndexOf(value);
            if (i >= 0) combo.SelectedIndex = i;
        }

        private void RefreshPlotNames()
        {
            cmbPlotSettings.Items.Clear();
            cmbPlotSettings.Items.AddRange(GblVal.PointerReadColumnSaveNames(PlotTable));
        }

        private void RefreshSelectionNames()
        {
            cmbSelection.Items.Clear();
            if (File.Exists(Project)) cmbSelection.Items.AddRange(GblVal.PointerPlotSelectionReadColumnSaveNames(SelectionTable, Project));
        }

        private void SavePlot()
        {
            if (cmbPlotSettings.Text.Trim().Length == 0) { lblStatus.Text = "Ange ett namn."; return; }
            GblVal.PointerSavePlotSettings(CurrentPlotSettings(), cmbPlotSettings.Text.Trim());
            lblStatus.Text = "Sparad: " + cmbPlotSettings.Text.Trim();
            RefreshPlotNames();
        }

        private void OpenPlot()
        {
            DataMap map = GblVal.PointerOpenPlotSettings(cmbPlotSettings.Text.Trim());
            lblStatus.Text = map == null ? "Hittades inte: " + cmbPlotSettings.Text : "Öppnad: " + cmbPlotSettings.Text;
            ApplyPlotSettings(map);
        }

        private void DeletePlot()
        {
            GblVal.PointerDeletePlotSettings(PlotTable, cmbPlotSettings.Text.Trim());
            RefreshPlotNames();
            cmbPlotSettings.Text = string.Empty;
        }

        private void SaveSelection()
        {
            if (drawings == null || cmbSelection.Text.Trim().Length == 0) { lblStatus.Text = "Läs in ett projekt och ange ett namn."; return; }
            DataMap map = new DataMap();
            for (int i = 0; i < drawings.Rows.Count; i++)
            {
                map[Convert.ToString(drawings.Rows[i]["dwg_lkey"])] = lstDrawings.GetItemChecked(i) ? 1 : 0;
            }
            GblVal.PointerSavePlotSelectionSettings(map, cmbSelection.Text.Trim(), Project);
            lblStatus.Text = "Sparat urval: " + cmbSelection.Text.Trim();
            RefreshSelectionNames();
        }

        private void OpenSelection()
        {
            DataMap map = drawings == null ? null : GblVal.PointerOpenPlotSelectionSettings(cmbSelection.Text.Trim(), Project);
            if (map == null) { lblStatus.Text = "Hittades inte: " + cmbSelection.Text; return; }
            for (int i = 0; i < drawings.Rows.Count; i++)
            {
                lstDrawings.SetItemChecked(i, map.GetIntParam(Convert.ToString(drawings.Rows[i]["dwg_lkey"])) == 1);
            }
            lblStatus.Text = "Öppnat urval: " + cmbSelection.Text;
        }

        private void DeleteSelection()
        {
            if (!File.Exists(Project)) return;
            GblVal.PointerDeletePlotSelectionSettings(SelectionTable, cmbSelection.Text.Trim(), Project);
            RefreshSelectionNames();
            cmbSelection.Text = string.Empty;
        }

        /// <summary>Plots the checked drawings with the chosen settings and keeps them in the project.</summary>
        private void Plot()
        {
            if (drawings == null) { lblStatus.Text = "Läs in ett projekt först."; return; }
            List<string> chosen = new List<string>();
            for (int i = 0; i < drawings.Rows.Count; i++)
            {
                if (lstDrawings.GetItemChecked(i))
                {
                    chosen.Add(Path.Combine(Convert.ToString(drawings.Rows[i]["SearchPath"]), Convert.ToString(drawings.Rows[i]["FileName"])));
                }
            }
            GblVal.InvokePlotDrawingList(chosen, cmbDevice.Text, cmbStyleTable.Text, cmbPaper.Text);
            GblVal.PointerBulkInsertPlotSettings(new FileInfo(Project), CurrentPlotSettings());
            lblStatus.Text = chosen.Count + " ritning(ar) skickade till " + cmbDevice.Text;
        }
    }
}
