/*
 * Coordinates the main form's per-category settings tabs with a shared property map, shows
 * licence, version and system details, and moves data between the project SQLite database and its
 * drawing files. On a tab change, SaveValues first captures the outgoing tab's controls into
 * savedata or GblVal.CurrentProperties, and LoadValues then fills the incoming tab, with
 * dataloaded recording which tab keys have already been filled. Every sync action follows one
 * sequence: confirm drawings exist, refuse if a target file is locked, apply settings, delete the
 * error log, run the sync, and open the log in Notepad if the sync wrote one. Project creation
 * builds a .sqlite file from the project path and name, while ResetTELESettings nulls the shared
 * maps and returns the controls to an empty-project state.
 */
using iutility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using SecureApp;
using System.Xml;
using Ookii.Dialogs.WinForms;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Management;
using System.Globalization;

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        #region ------ TABBEDCONTROL SELECTION ------

        /// <summary>
        /// Saving comes before the switch and loading after it, so SaveValues still sees vvsklass
        /// for the outgoing tab. previoustabindex is updated last so that the next change saves the
        /// tab shown now.
        /// </summary>
        private void klasstabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // A negative previoustabindex means no tab has been shown yet, so there is nothing to
            // save; while manual is set, saving is skipped entirely.
            if (previoustabindex >= 0 && !manual)
            {
                SaveValues(previoustabindex);
            }

            // Cases 0 to 10 all build the same label: lastklass, a space, then the tab caption.
            // For example, lastklass "Kraft" with tab "Ritning" gives "Kraft Ritning". An index
            // above 10 leaves vvsklass holding the previous tab's label.
            switch (klasstabControl.SelectedIndex)
            {
                case 0:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 1:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 2:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 3:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 4:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 5:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 6:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 7:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;

                case 8:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 9:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
                case 10:
                    vvsklass = lastklass + " " + klasstabControl.SelectedTab.Text;
                    break;
            }

            SetText();

            // LoadValues reads klasstabControl.SelectedIndex, so by this point it works on the
            // incoming tab.
            LoadValues();

            // Stored only after loading, so the next SaveValues call is given this tab's index.
            previoustabindex = klasstabControl.SelectedIndex;

            Cursor = Cursors.Arrow;

        }

        #endregion ----- TABBEDCONTROL SELECTION ------

        /// <summary>
        /// Rebuilds the about text on every activation. Assigning Text first clears the old
        /// content; every later line is appended. CreateSubKey opens the settings key under the
        /// current user, or creates it if absent.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            RegistryKey rkey = Registry.CurrentUser;
            rkey = rkey.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS);
            // Both registry values are read as strings; DaysLeft is converted with Convert.ToInt32
            // wherever it is compared or used in arithmetic.
            string reg = (String)rkey.GetValue("Registered");
            string remaindays = (String)rkey.GetValue("DaysLeft");

            BrandLicense brandLicense = new BrandLicense();

            richTextBox1.Text = GblVal.productcaption + " \n" + "\nFör " + brandLicense.GetInstalledProductName() + "." + "\n" + "\nSkapad 2019-01-01." + "\n" + "\nWelvaDex AB Copyright © 1999."; ;

            #region --- UI.dll.config & assembly compiled date ---

            // The config path is AppPath, a backslash, eldirektfilename and "UI.dll.config". With
            // XmlResolver set to null, external resources referenced by the document are not
            // fetched during Load.
            String configPath = iutility.GblVal.AppPath + @"\" + GblVal.eldirektfilename + "UI.dll.config";

            System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
            xdoc.XmlResolver = null;

            xdoc.Load(configPath);
            System.Xml.XmlNodeList appsettings = xdoc.GetElementsByTagName("add");
 
            // Keys are compared in lower case, so "CompileDate" and "compiledate" both match. Both
            // the compiledate and version entries must exist, because FirstOrDefault yields null
            // and the value reads below would then throw.
            System.Xml.XmlNode configattributecompile = (from n in appsettings.Cast<System.Xml.XmlNode>()
                    where n.Attributes["key"].Value.ToLower() == "compiledate"
                    select n).FirstOrDefault();

            System.Xml.XmlNode configattributeversion = (from n in appsettings.Cast<System.Xml.XmlNode>()
                        where n.Attributes["key"].Value.ToLower() == "version"
                        select n).FirstOrDefault();


            string compileDate = configattributecompile.Attributes["value"].Value;
            string buildVersion = configattributeversion.Attributes["value"].Value;

            // If the Registered value is present, the text chosen depends on its content; if it is
            // absent, the outer else shows the evaluation text. Both paths end with the same
            // minimum-requirements table.
            if (rkey.GetValue("Registered") != null)
            {
                // The registered text needs Registered equal to "true" in any letter case and
                // DaysLeft zero or more; anything else falls to the evaluation text in the inner
                // else.
                if (reg.ToLower().Equals("true") && Convert.ToInt32(remaindays) >= 0)
                {
                    string serialkey = (String)rkey.GetValue("SerialKey");
                    richTextBox1.AppendText("\n"); richTextBox1.AppendText("\n"); richTextBox1.AppendText(GblVal.productcaption + " är registrerad");
                    // The licence type comes from the serial's first dash-separated segment. For
                    // example, "AB10-XY" gives "AB10", which ends in "0", so the commercial text
                    // is shown; any other last character shows the education text.
                    richTextBox1.AppendText("\n\nLicens Type\t: " + (serialkey.Split('-').First().EndsWith("0") ? "Kommersiell licens" : "Utbildnings licens"));
                    richTextBox1.AppendText("\n\nVersion\t\t: " + buildVersion); richTextBox1.AppendText("\tDatum : " + compileDate);

                    string regPath = iutility.GblVal.AppPath + @"\" + GblVal.eldirektfilename + ".sys";

                    // The registration date comes from GblVal.IxdeRoReg. It is decrypted with
                    // GblVal.Dycrypt, parsed as dd-MM-yyyy under the invariant culture, and shown
                    // as yyyy-MM-dd. A string in another format makes ParseExact throw.
                    IxdeRoRegistry ixdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(regPath);
                    var regDate = GblVal.IxdeRoReg.RegisteredDate;
                    DateTime reg1 = DateTime.ParseExact(GblVal.Dycrypt(regDate), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                 
                    richTextBox1.AppendText("\n\nReg. Datum\t: " + reg1.ToString("yyyy-MM-dd"));

                    // The expiry date is today plus DaysLeft minus 30 days. For example, DaysLeft
                    // 45 gives a date 15 days from now, and DaysLeft 10 gives a date 20 days in
                    // the past.
                    richTextBox1.AppendText("\n\nExp. Datum\t: " + DateTime.Now.AddDays(Convert.ToInt32(remaindays) - 30).ToString("yyyy-MM-dd"));
                    // From 30 days upward, the remaining time is split into a base count plus a
                    // fixed 30: DaysLeft 45 shows "15 + 30". Below 30, the stored DaysLeft text is
                    // shown unchanged.
                    if (Convert.ToInt32(remaindays) >= 30)
                    {
                        richTextBox1.AppendText("\n\nDagar kvar\t: " + (Convert.ToInt32(remaindays) - 30) + " + 30 dagar för licensförlängning");
                    }
                    else
                        richTextBox1.AppendText("\n\nDagar kvar\t: " + (remaindays) + " dagar för licensförlängning");
                    richTextBox1.AppendText("\n\nLicens nummer\t: " + serialkey);
                }
                else
                {
                    // This is reached when Registered is not "true" or DaysLeft is negative, and
                    // the stored DaysLeft string is printed as is.
                    richTextBox1.AppendText("\n"); richTextBox1.AppendText("\n"); richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + remaindays + " dagar kvar till innan programmet måste aktiveras.");
                    richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                    richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.se");
                    richTextBox1.AppendText("\n\nVersion\t: " + buildVersion); richTextBox1.AppendText("\tDatum : " + compileDate);
                }

                #region ------ Minimum Requirement ------
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum System Requirements");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n\t\t\t\t\t\tRecommended\t\tAvailable");
                richTextBox1.AppendText("\n");
                // The recommended figures are fixed text; only the available column is measured.
                // The scaling factor is multiplied by 100, so a factor of 1.25 prints as "125%".
                richTextBox1.AppendText("\nMinimum system memory(RAM) \t\t:\t 4 GB \t\t:\t" + getAvailableRAM());
                richTextBox1.AppendText("\n" + "\nMinimum free storage space \t\t\t:\t 75 GB \t\t:\t" + getAvailableHDSpace());
                richTextBox1.AppendText("\n" + "\nMinsta rekommenderade skärminställning\t:\t 1366 x 768 \t:\t" + GetScreenResolution());
                richTextBox1.AppendText("\n" + "\nSkalfaktorn för texten och andra inställningar\t:\t 100% \t\t:\t" + (GetScalingFactor() * 100) + "%");
                #endregion
            }
            else
            {
                // With no Registered value at all, the same evaluation text and requirements table
                // appear as in the unregistered case. Here remaindays is whatever GetValue
                // returned, which may be null.
                richTextBox1.AppendText("\n"); richTextBox1.AppendText("\n"); richTextBox1.AppendText(GblVal.productcaption + " körs nu i utvärderingsläge. " + remaindays + " dagar kvar till innan programmet måste aktiveras.");
                richTextBox1.AppendText("\nFlytt av licens mellan olika arbetsstationer kan endast genomföras med registrerad licens.");
                richTextBox1.AppendText("\nTips! Vill ni testa programmet på en annan dator är det bara att installera programmet och köra i 30 dagar i utvärderingsläge. Mvh IxdeRo.se");
                richTextBox1.AppendText("\n\nVersion\t: " + buildVersion); richTextBox1.AppendText("\tDatum : " + compileDate);
                #region ------ Minimum Requirement ------
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum System Requirements");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n\t\t\t\t\t\tRecommended\t\tAvailable");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\nMinimum system memory(RAM) \t\t:\t 4 GB \t\t:\t" + getAvailableRAM());
                richTextBox1.AppendText("\n" + "\nMinimum free storage space \t\t\t:\t 75 GB \t\t:\t" + getAvailableHDSpace());
                richTextBox1.AppendText("\n" + "\nMinsta rekommenderade skärminställning\t:\t 1366 x 768 \t:\t" + GetScreenResolution());
                richTextBox1.AppendText("\n" + "\nSkalfaktorn för texten och andra inställningar\t:\t 100% \t\t:\t" + (GetScalingFactor() * 100) + "%");
                #endregion
            }
            #endregion
        }


        #region ------- KLASSES EVENTS HANDLERS ------

        /// <summary>
        /// Leaving tab 0 merges its category panels into the shared GblVal.CurrentProperties. The
        /// same list appears in SaveValues' index-0 branch, and the two must stay in step for tab 0
        /// values to be captured the same way on both paths.
        /// </summary>
        private void klasstabControl_Deselected(object sender, TabControlEventArgs e)
        {
            if (e.TabPageIndex == 0)
            {
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(brand1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(lData1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(sakerhet1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(tele1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(monter1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(fSchema1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(kraft1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(kraft1.Controls[1].Controls));
                // Four panels are read a second time with this form's own CtlsToDataMap, and that
                // result is appended after the library converter's result.
                GblVal.CurrentProperties.Append(CtlsToDataMap(monter1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(fSchema1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(kraft1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(teleText1.Controls[0].Controls));
            }
        }

        #endregion

        #region ------- PRIVATE FUNCTIONS ------

        /// <summary>
        /// Tab 0 is skipped because its values are gathered into CurrentProperties instead of being
        /// loaded from savedata.
        /// </summary>
        private void LoadValues()
        {
            if (klasstabControl.SelectedIndex == 0) return;
            if (GblVal.CurrentProperties != null)
            {
                SystemSettings systemSettings = GetVVSSystemSettings(klasstabControl.SelectedIndex);

                // The key is the category key plus the tab caption, with no separator. For
                // example, a group box caption containing "kraft" on tab "Ritning" gives "Kraft
                // 620Ritning".
                var groupBoxData = GetKeyFromklass(systemSettings.groupBoxbrand.Text);

                var key = groupBoxData + klasstabControl.TabPages[klasstabControl.SelectedIndex].Text;

                if (dataloaded == null) return;

                // A null entry means this key has never been loaded, so the else branch below
                // fills the panel from the shared properties only.
                object loadedTabSettings = dataloaded[key];

                iutility.GblVal.cklass = groupBoxData;

                // When TKOPPLA is checked, every key containing "LayColD" takes the value of the
                // same key without the D; for example, "LayColD1" takes "LayCol1". This runs over
                // every DataMap in getInstance().savedata, skipping entries that are not DataMaps,
                // and then over CurrentProperties.
                if (TKOPPLA.Checked)
                {
                    foreach (System.Collections.DictionaryEntry s in getInstance().savedata)
                    {
                        DataMap dict = s.Value as DataMap;
                        if (dict == null)
                        {
                            continue;
                        }
                        foreach (string d in dict.Keys)
                        {
                            if (d.Contains("LayColD"))
                            {
                                dict[d] = dict[d.Replace("LayColD", "LayCol")];
                            }
                        }
                    }

                    foreach (string d in GblVal.CurrentProperties.Keys)
                    {
                        if (d.Contains("LayColD"))
                        {
                            GblVal.CurrentProperties[d] = GblVal.CurrentProperties[d.Replace("LayColD", "LayCol")];
                        }
                    }
                }

                // The shared properties are written first. If the key was loaded before, the tab's
                // saved map is written over them, so tab-specific values win wherever both hold a
                // key.
                DataMapToCtls(GblVal.CurrentProperties, systemSettings.Controls[0].Controls);

                if (loadedTabSettings != null && Convert.ToBoolean(loadedTabSettings))
                {
                    DataConverter.DataMapToCtls((DataMap)savedata[key], systemSettings.Controls[0].Controls);
                }
                else
                {
                    DataConverter.DataMapToCtls(GblVal.CurrentProperties, systemSettings.Controls[0].Controls);
                }

                // Marking the key as loaded lets SaveValues capture this panel into savedata when
                // the user leaves the tab.
                dataloaded[key] = true;
            }
        }

        /// <summary>
        /// Captions each system panel with the discipline and its tab, such as "Tele 3", so that
        /// LoadValues finds the discipline key ("Tele 641") through the panel's group box.
        /// </summary>
        private void SetText()
        {
            for (int i = 1; i <= 10; i++)
            {
                SystemSettings systemSettings = GetVVSSystemSettings(i);
                systemSettings.groupBoxbrand.Text = lastklass + " " + systemSettings.Parent.Text;
            }
        }

        /// <summary>
        /// The system panel on tab page 1 to 10 of klasstabControl; page 0 holds the discipline
        /// panels and has none.
        /// </summary>
        private SystemSettings GetVVSSystemSettings(int tab)
        {
            switch (tab)
            {
                case 1: return systemSettings1;
                case 2: return systemSettings2;
                case 3: return systemSettings3;
                case 4: return systemSettings4;
                case 5: return systemSettings5;
                case 6: return systemSettings6;
                case 7: return systemSettings7;
                case 8: return systemSettings8;
                case 9: return systemSettings9;
                case 10: return systemSettings10;
                default: return null;
            }
        }

        /// <summary>
        /// Maps a caption to a category key by lower-case substring tests, in a fixed order where
        /// the first match wins. A caption containing both "tele" and "data" therefore returns
        /// "Tele 641". "Belysning" and "Nödbelysning" use StartsWith, so "nödbelysning", which
        /// contains "belysning", still reaches its own test. No match returns an empty string,
        /// which leaves the key as the tab caption alone.
        /// </summary>
        private string GetKeyFromklass(string vvsklass)
        {
            if (vvsklass.ToLower().Contains("kanalisation"))
                return "Kanalisation 610";
            else if (vvsklass.ToLower().Contains("kraft"))
                return "Kraft 620";
            else if (vvsklass.ToLower().StartsWith("belysning"))
                return "Belysning 631";
            else if (vvsklass.ToLower().Contains("elvärme"))
                return "Elvärme 632";
            else if (vvsklass.ToLower().Contains("motordrift"))
                return "Motordrift 633";
            else if (vvsklass.ToLower().StartsWith("nödbelysning"))
                return "Nödbelysning 634";
            else if (vvsklass.ToLower().Contains("tele"))
                return "Tele 641";
            else if (vvsklass.ToLower().Contains("data"))
                return "Data 643";
            else if (vvsklass.ToLower().Contains("säkerhet"))
                return "Säkerhet 644";

            else if (vvsklass.ToLower().Contains("brand"))
                return "Brand 646";

            else if (vvsklass.ToLower().Contains("knx"))
                return "KNXStyr 681";
            else if (vvsklass.ToLower().Contains("ihc"))
                return "IHCStyr 682";
            else return string.Empty;
        }

        /// <summary>
        /// When the tab being saved is 0, the category panels are merged into CurrentProperties and
        /// nothing is written to savedata.
        /// </summary>
        private void SaveValues(int index)
        {
            if (index == 0)
            {

                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(brand1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(lData1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(sakerhet1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(tele1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(monter1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(fSchema1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(kraft1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(iutility.DataConverter.CtlsToDataMap(kraft1.Controls[1].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(monter1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(fSchema1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(kraft1.Controls[0].Controls));
                GblVal.CurrentProperties.Append(CtlsToDataMap(teleText1.Controls[0].Controls));

                return;
            }

            // When called from the tab-change handler, vvsklass still holds the outgoing tab's
            // label, so the key and pklass refer to the tab being left.
            var groupBoxData = GetKeyFromklass(vvsklass);

            var key = groupBoxData + klasstabControl.TabPages[index].Text;

            if (dataloaded == null) return;
            object loadedTabSettings = dataloaded[key];


            iutility.GblVal.pklass = groupBoxData;

            // Only keys that LoadValues marked as loaded are saved, so a panel that was never
            // filled cannot overwrite a stored map.
            if (loadedTabSettings != null && Convert.ToBoolean(loadedTabSettings))
            {
                if (index != 0)
                {
                    // The library converter's map is stored first; then each entry from this
                    // form's CtlsToDataMap is copied over it, so where both produce a key, the
                    // form's value wins.
                    savedata[key] = iutility.DataConverter.CtlsToDataMap(GetVVSSystemSettings(index).Controls[0].Controls);

                    DataMap ctlsDataMap = CtlsToDataMap(GetVVSSystemSettings(index).Controls[0].Controls);
                    DataMap savedataCurrentIteration = (DataMap)savedata[key];

                    foreach (string ctlsDataMapKey in ctlsDataMap.Keys)
                    {
                        savedataCurrentIteration[ctlsDataMapKey] = ctlsDataMap[ctlsDataMapKey];
                    }

                    savedata[key] = savedataCurrentIteration;
                }
            }

        }

        /// <summary>
        /// Selects every row before exporting, so the export covers the whole list rather than the
        /// user's selection.
        /// </summary>
        private void viewDetailsAllRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!ValidateDrawingExists()) return;

            foreach (DataGridViewRow dataGridViewRow in DrawingList.Rows)
            {
                dataGridViewRow.Selected = true;
            }

            ExportToExcel(false);
        }

        /// <summary>
        /// Writes the selected rows of the drawing list, under their column headers, to a new
        /// workbook (sheet "Ritningslista") through ExcelDocument, and opens it as
        /// ExcelDataBL.openExcelDocument does. activeColumnsOnly keeps the columns the user shows;
        /// otherwise every column goes out. Columns follow their order on screen.
        /// </summary>
        private void ExportToExcel(bool activeColumnsOnly)
        {
            const string sheetName = "Ritningslista";
            List<DataGridViewColumn> columns = DrawingList.Columns.Cast<DataGridViewColumn>()
                .Where(c => !activeColumnsOnly || c.Visible)
                .OrderBy(c => c.DisplayIndex).ToList();
            List<DataGridViewRow> rows = DrawingList.Rows.Cast<DataGridViewRow>()
                .Where(r => r.Selected && !r.IsNewRow).ToList();
            if (columns.Count == 0 || rows.Count == 0) return;

            string file = Path.Combine(Path.GetTempPath(), sheetName + " " + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
            try
            {
                this.Cursor = Cursors.WaitCursor;
                CreateExportWorkbook(file, sheetName, rows.Count + 1, columns.Count);

                DataMap cells = new DataMap();
                for (int c = 0; c < columns.Count; c++)
                {
                    cells.SetParam(ExcelColumnName(c) + "1", columns[c].HeaderText);
                    for (int r = 0; r < rows.Count; r++)
                    {
                        cells.SetParam(ExcelColumnName(c) + (r + 2), Convert.ToString(rows[r].Cells[columns[c].Index].Value));
                    }
                }
                new ExcelDocument(file).UpdateCell(sheetName, cells);
                this.Cursor = Cursors.Arrow;
                ExcelDataBL.openExcelDocument(file);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Export till Excel misslyckades. " + ex.Message, GblVal.productcaption);
            }
        }

        /// <summary>
        /// An empty workbook for ExcelDocument to fill: one sheet whose rows already hold their
        /// cells in column order, and calculation properties, which ExcelDocument sets.
        /// </summary>
        private static void CreateExportWorkbook(string file, string sheetName, int rowCount, int columnCount)
        {
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(file, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                var worksheetPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                var sheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
                for (uint r = 1; r <= rowCount; r++)
                {
                    var row = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = r };
                    for (int c = 0; c < columnCount; c++)
                    {
                        row.Append(new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = ExcelColumnName(c) + r });
                    }
                    sheetData.Append(row);
                }
                worksheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(sheetData);
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(
                    new DocumentFormat.OpenXml.Spreadsheet.Sheets(
                        new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1U, Name = sheetName }),
                    new DocumentFormat.OpenXml.Spreadsheet.CalculationProperties());
                workbookPart.Workbook.Save();
            }
        }

        /// <summary>The column letters of a zero-based column: 0 is A, 25 Z, 26 AA.</summary>
        private static string ExcelColumnName(int index)
        {
            string name = string.Empty;
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
            {
                name = (char)('A' + (n - 1) % 26) + name;
            }
            return name;
        }

        private void GroupBox12_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks only the selected rows, using the path in the dwg_sfilename column. If any file
        /// is locked, they are all listed in frmInvalidFiles, and false is returned whatever the
        /// dialog result.
        /// </summary>
        private bool ValidateAllDrawingsClosed()
        {
            List<FileInfo> fileInfos = new List<FileInfo>();

            foreach (DataGridViewRow row in DrawingList.SelectedRows)
            {
                var fileInfo = new FileInfo(Convert.ToString(row.Cells["dwg_sfilename"].Value));
                if (IsFileLocked(fileInfo))
                {
                    fileInfos.Add(fileInfo);
                }
            }

            if (fileInfos.Count != 0)
            {
                string errorMessage = "Filen är öppen. Stäng den öppna filen och försök igen.";
                frmInvalidFiles frmInvalidFiles = new frmInvalidFiles(errorMessage, fileInfos.ToArray());

                DialogResult result = frmInvalidFiles.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Syncs only the selected drawings from the database. FILEDIA is read before the sync and
        /// written back afterwards, so its value afterwards matches its value before.
        /// </summary>
        private void syncFromDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GblVal.AppendLogC("before validate");

            if (!ValidateDrawingExists()) return;

            GblVal.AppendLogC("after validate");
            if (!ValidateAllDrawingsClosed()) return;

            GblVal.AppendLogC("after ValidateAllDrawingsClosed");
            // Save the current FILEDIA setting
            var filediaSetting = DLLWraper.GetSystemVariable("FILEDIA");

            if (DrawingList.SelectedRows.Count != 0)
            {
                var stopWatch = Stopwatch.StartNew();
                GblVal.AppendLogC("before ApplySettings " + stopWatch.ElapsedMilliseconds.ToString());
                ApplySettings(false);
                // This second log entry is written after ApplySettings and carries its elapsed
                // milliseconds.
                GblVal.AppendLogC("before ApplySettings " + stopWatch.ElapsedMilliseconds.ToString());

                stopWatch = Stopwatch.StartNew();
                // The log is deleted before the sync, so if the file exists afterwards, this run
                // wrote it, and it is opened in Notepad.
                GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
                if (File.Exists(GblVal.ErrorFilesLog))
                {
                    File.Delete(GblVal.ErrorFilesLog);
                }
                DatabaseDrawingSyncBL.SynDrawingFromDatabase(DrawingList.SelectedRows);
                if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);
                GblVal.AppendLogC("after SynDrawingFromDatabase " + stopWatch.ElapsedMilliseconds.ToString());
            }
            // Restore the FILEDIA setting
            DLLWraper.SetSystemVariable("FILEDIA", filediaSetting);

            // After the sync, the flag is set and the window is restored and brought to the front.
            addnewdrawingandclose = true;
            Activate();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        /// <summary>
        /// Needs exactly one selected row. The drawing at the path in cell 1 is copied to the
        /// chosen file, overwriting it. The database record whose id is in cell 0 is then re-saved
        /// with the new path through updateDrawingDatasaveas, and the list is refreshed. Any
        /// exception is shown with its stack trace.
        /// </summary>
        private void saveAsDwgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!ValidateDrawingExists()) return;

            if (!ValidateAllDrawingsClosed()) return;

            try
            {
                if (DrawingList.SelectedRows.Count == 0)
                {
                    DialogResult dialogResult = MessageBox.Show("Välj fil att spara som.. Och försök igen"
                        , GblVal.productcaption, MessageBoxButtons.YesNo);
                    return;
                }

                if (DrawingList.SelectedRows.Count > 1)
                {
                    DialogResult dialogResult = MessageBox.Show("Fler fils val inte tillåten"
                        , GblVal.productcaption, MessageBoxButtons.OK);
                    return;
                }
                System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.Title = "Save As " + GblVal.productcaption + " Drawing file";
                fileDialog.Filter = "Drawing file (*.dwg)|*.dwg";

                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileInfo fileInfo = new FileInfo(fileDialog.FileName);
                    foreach (DataGridViewRow dataGridViewRow in DrawingList.SelectedRows)
                    {
                        File.Copy(Convert.ToString(dataGridViewRow.Cells[1].Value), fileInfo.FullName, true);
                        GblVal.CurrentDWGPath = fileInfo.FullName;
                        int selectedDrawingDataDBId = Convert.ToInt32(dataGridViewRow.Cells[0].Value);
                        DataMap map = DataAccess.getDrawingData(selectedDrawingDataDBId);
                        DataAccess.updateDrawingDatasaveas(map, GblVal.CurrentDWGPath);
                    }
                    UpdateDrawingList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
        }

        /// <summary>
        /// Writes DATUM, RIT and PROJNR into every drawing's data, then reloads the full list and
        /// checks that every drawing file, not just the selected ones, is unlocked. Because
        /// updateAllDrawingData runs before that check, the database already holds the new values
        /// when the check fails.
        /// </summary>
        private void btnSynkdatafromdatabase_Click(object sender, EventArgs e)
        {
            if (!ValidateDrawingExists()) return;

            if (!ValidateAllDrawingsClosed()) return;

            DataMap map = new DataMap();
            map.SetParam("DATUM", DATUM.Text);
            map.SetParam("RIT", RIT.Text);
            map.SetParam("PROJNR", PROJNR.Text);
            DataAccess.updateAllDrawingData(map);
            DataTable dwglistdt = DataAccess.GetDrawingList();
            bool validDwgClosed = ValidateAllDrawingsClosed(dwglistdt);
            if (!validDwgClosed)
            {
                return;
            }

            ApplySettings(false);
            GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
            if (File.Exists(GblVal.ErrorFilesLog))
            {
                File.Delete(GblVal.ErrorFilesLog);
            }
            // The whole drawing table is passed, so every drawing in the project is synced, not
            // only the selected rows.
            DatabaseDrawingSyncBL.Synkdatafromdatabase(dwglistdt);
            if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);

            addnewdrawingandclose = true;
        }

        /// <summary>
        /// Checks every row of the given table and lists each locked path on its own line in the
        /// message.
        /// </summary>
        bool ValidateAllDrawingsClosed(DataTable dwglistdt)
        {
            var fileInfos = dwglistdt.Rows.Cast<DataRow>()
               .Select(f => new FileInfo(Convert.ToString(f["dwg_sfilename"])))
               .Where(f => IsFileLocked(f))
                   .ToList();

            if (fileInfos.Count != 0)
            {

                string[] FileList = fileInfos.Select(f => f.FullName).ToArray();
                string NewlinesepList =
                    string.Join(Environment.NewLine, FileList);
                string errorMessage = "Filen är öppen. Stäng den öppna filen och försök igen." + Environment.NewLine + NewlinesepList;
                MessageBox.Show(errorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opening with ReadWrite and FileShare.None fails while another process holds the file.
        /// FileNotFoundException derives from IOException, so a missing file also counts as locked;
        /// other exceptions, such as access denial, propagate to the caller.
        /// </summary>
        bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Fills the database from every drawing file without ApplySettings. It then refreshes the
        /// list and reloads the project data into both the projectdata and logodata control groups.
        /// </summary>
        private void btnsynkdatafromdrawing_Click(object sender, EventArgs e)
        {

            if (!ValidateDrawingExists()) return;

            if (!ValidateAllDrawingsClosed()) return;

            DataTable dwglistdt = DataAccess.GetDrawingList();
            bool validDwgClosed = ValidateAllDrawingsClosed(dwglistdt);
            if (!validDwgClosed)
            {
                return;
            }
            GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
            if (File.Exists(GblVal.ErrorFilesLog))
            {
                File.Delete(GblVal.ErrorFilesLog);
            }
            DatabaseDrawingSyncBL.Synkdatabasefromdwg(dwglistdt);
            if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);

            UpdateDrawingList();
            DataConverter.DataMapToCtls(DataAccess.getProjectData(), projectdata.Controls);
            DataConverter.DataMapToCtls(DataAccess.getProjectData(), logodata.Controls);
            addnewdrawingandclose = true;
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dataGridViewRow in DrawingList.Rows)
            {
                dataGridViewRow.Selected = true;
            }
        }

        /// <summary>
        /// Runs on every change to the name. It compares PROJECT_PATH\PROJECT_NAME.sqlite with the
        /// current project path, ignoring case. A match with an existing file keeps plain save and
        /// disables save-as; a different name with an existing current file enables save-as. An
        /// invalid name returns before EnableSaveButton is called.
        /// </summary>
        private void PROJECT_NAME_TextChanged(object sender, EventArgs e)
        {
            if (!validateFileName()) return;
            if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty)
            {
                FileInfo finfoa = new FileInfo(PROJECT_PATH.Text + "\\" + PROJECT_NAME.Text + ".sqlite");
                FileInfo finfob = new FileInfo(GblVal.CurrentProjectPath);

                if (finfob.Exists && finfob.FullName.ToLower() == finfoa.FullName.ToLower())
                {
                    btnSave.Text = "Spara projekt";

                    EnableSaveAs = false;
                }
                else if (finfob.Exists)
                {
                    EnableSaveAs = true;

                    standards.Enabled = true;
                }
            }

            EnableSaveButton();
        }

        /// <summary>
        /// With reset true, it returns at once without changing anything. An empty name is refused
        /// with the invalid-characters message.
        /// </summary>
        private void CreateNewProject(bool reset)
        {
            if (reset)
            {
                return;
            }
            if (PROJECT_NAME.Text == string.Empty)
            {
                MessageBox.Show("Felaktigt namn på projekt. Ett filnamn får inte innehålla följande tecken: \\ / : * ? " + "\"" + " < > |", GblVal.productcaption);
                PROJECT_NAME.Focus();
                return;
            }
            try
            {
                // The path is passed through UNCPath, and the drawing folder is set to the
                // database file's directory.
                GblVal.CurrentProjectPath = GblVal.UNCPath(PROJECT_PATH.Text + "\\" + PROJECT_NAME.Text + ".sqlite");
                GblVal.CurrentDWGabsolutePath = new FileInfo(GblVal.CurrentProjectPath).Directory.FullName;

                // The order is required: the file is created, then connected to, then its tables
                // are created, and only then are the values from the four control groups written.
                DataAccess.createNewDatabase(GblVal.CurrentProjectPath);
                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                DataAccess.createTable();

                var keys = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                DataAccess.updateDrawingDataMSql(keys);
                this.Text = GblVal.productcaption + " - Projekt: " + PROJECT_NAME.Text +
                                  "                              Systeminställning - " + GblVal.lastsysteminstallning;

                EnableSaveButton();
                btnClearProject.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }
        private void PROJECT_NAME_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If a project is open, the user may save it first. The alert is modal, so the reset runs
        /// only after it closes.
        /// </summary>
        private void btnClearProject_Click(object sender, EventArgs e)
        {
            if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty)
            {
                DialogResult dialogResult = MessageBox.Show("Skall nuvarade projekt sparas", "Bekräfta", MessageBoxButtons.YesNo);
                if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                {
                    savecurrentproject();
                }
            }

            frmNewProjectAlert newProjectAlert = new frmNewProjectAlert();
            newProjectAlert.ShowDialog();

            b4reset = true;

            ResetTELESettings();
        }

        /// <summary>
        /// The controls are read only for their key names. Each key found in IxdeRoTELEDataMap or
        /// CurrentProperties is set to null there, together with CurrentProjectPath and
        /// CurrentDWGPath.
        /// </summary>
        private void ResetTELESettings()
        {
            DataMap currentmap = new DataMap();
            currentmap.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
            currentmap.Append(DataConverter.CtlsToDataMap(projectdata.Controls));

            cmbRIT.Items.Clear();
            cmbDATUM.Items.Clear();
            cmbPROJNR.Items.Clear();

            currentmap.SetParam("CurrentProjectPath", null);
            currentmap.SetParam("CurrentDWGPath", null);
            GblVal.CurrentProjectPath = null; GblVal.CurrentDWGPath = null;
            chkShowRelativePath.Checked = false; GblVal.IxdeRoTELEDataMap.SetParam("chkShowRelativePath", "false");

            foreach (var key in currentmap.Keys)
            {
                if (GblVal.IxdeRoTELEDataMap.Keys.Contains(key))
                    GblVal.IxdeRoTELEDataMap.SetParam(key, null);
                if (GblVal.CurrentProperties.Keys.Contains(key))
                    GblVal.CurrentProperties.SetParam(key, null);
            }

            // The loop above can null txtPROVP, so it is restored to "-ProvP" when missing, null
            // or empty.
            if (!GblVal.CurrentProperties.Keys.Contains("txtPROVP"))
            {
                GblVal.CurrentProperties["txtPROVP"] = "-ProvP";
            }
            if (GblVal.CurrentProperties.Keys.Contains("txtPROVP"))
            {
                if (GblVal.CurrentProperties["txtPROVP"] == null || GblVal.CurrentProperties["txtPROVP"] == string.Empty)
                {
                    GblVal.CurrentProperties["txtPROVP"] = "-ProvP";
                }
            }

            // Writing the cleared maps back empties the bound controls of drawingdata and
            // projectdata.
            DataConverter.DataMapToCtls(GblVal.CurrentProperties, drawingdata.Controls);
            DataConverter.DataMapToCtls(GblVal.CurrentProperties, projectdata.Controls);


            PROJECT_NAME.Text = string.Empty;
            PROJECT_PATH.Text = string.Empty;
            PROJECT_PATHD.Text = string.Empty;
            this.Text = GblVal.productcaption + "                               Systeminställning - " + GblVal.lastsysteminstallning;

            // Every save and sync button is disabled until a new project exists, while the clear
            // button stays enabled.
            btnSave.Enabled = false;
            btnSaveAs.Enabled = false;
            btnsynkdatafromdrawing.Enabled = false;
            btnSynkdatafromdatabase.Enabled = false;
            btnClearProject.Enabled = true;

            radioGallande.Checked = false;
            radioTidigare.Checked = false;

            standards.Enabled = true;
            radioGallande.Enabled = true;
            radioTidigare.Enabled = true;
            chkFilter.Enabled = false;

            // Detaching the data source empties the grid before the drawing-count label is
            // recomputed.
            DrawingList.DataSource = null;
            UpdateLabelNumberofDrawings();

            ShowContextMenuItems(false);
            DrawingList.ContextMenuStrip = contextMenuStrip1;

            // Each list is reset to its first item only when it has items. Each is wrapped in its
            // own try, so a failure in one does not stop the rest.
            try
            {
                if (BLANKETTYPList.Items.Count != 0) BLANKETTYPList.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("BLANKETTYPList " + ex.Message + " " + ex.StackTrace);
            }
            try
            {
                if (ASPEKT.Items.Count != 0) ASPEKT.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("ASPEKT " + ex.Message + " " + ex.StackTrace);
            }
            try
            {
                if (this.OBJEKT.Items.Count != 0) this.OBJEKT.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("OBJEKT " + ex.Message + " " + ex.StackTrace);
            }
            try
            {
                if (this.Dokumentklassifiseringskod.Items.Count != 0) this.Dokumentklassifiseringskod.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Dokumentklassifiseringskod " + ex.Message + " " + ex.StackTrace);
            }
            Lopnummer.Text = string.Empty;
        }
    }
    #endregion ------- PRIVATE FUNCTIONS-------
}
