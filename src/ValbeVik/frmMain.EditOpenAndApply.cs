/*
 * Edits title-block attributes for one or several selected drawings, validates and then opens or
 * deletes the selected files, and saves project, text and layer settings before pushing them into
 * the running CAD session. Selected rows of DrawingList supply drawing keys and file names to
 * DataAccess, DLLWraper and ExcelDataBL. Settings flow from groups of controls into
 * GblVal.IxdeRoTELEDataMap and GblVal.CurrentProperties, which several methods here share and
 * change. Opening and deleting first call ValidateDrawingExists and then
 * ValidateAllDrawingsClosed, and stop if either returns false. ApplySettings and btnOK_Click save
 * the settings first. They then either run only the line-type scale command or, when
 * CaptureLayerSettings returns true, clear the per-system layer keys and run the progress dialog
 * before SetEnvBL.setSystem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iutility;

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Loads attribute data for the selected drawings and shows frmEditAttribute over the
        /// merged values. On OK it writes the edited values back to every selected drawing in one
        /// batch. It returns the dwg_lkey of every selected row, starting with SelectedRows[0],
        /// whether or not the dialog was confirmed. SelectedRows[0] is read without a check, so at
        /// least one row must be selected.
        /// </summary>
        private List<int> DrawingList_CellDoubleClick_TeleReg()
        {
            // The first selected row seeds both the key list and the data shown in the editor.
            int dwg_lkey = Convert.ToInt32(DrawingList.SelectedRows[0].Cells["dwg_lkey"].Value);
            List<int> drwgKeyColl = new List<int> {dwg_lkey};

            var dwgName = string.Empty;

            DataMap updated = DataAccess.getDrawingDatafromtab3(dwg_lkey);
            // The drawingdata controls are filled from the first drawing only; the merged values
            // built below go to the dialog.
            DataConverter.DataMapToCtls(updated, drawingdata.Controls);
            DataMap formData = updated;

            // With several rows selected, each key whose string value differs between formData and
            // a later drawing becomes GblVal.VARIES, so the editor can show which attributes are
            // not shared. Example: RIT values A, A, B across three rows leave formData's RIT as
            // VARIES after the third row, and later rows keep it that way.
            if (DrawingList.SelectedRows.Count > 1)
            {
                for (var i = 1; i < DrawingList.SelectedRows.Count; i++)
                {
                    dwg_lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                    drwgKeyColl.Add(dwg_lkey);
                    var rowupdated = DataAccess.getDrawingDatafromtab3(dwg_lkey);
                    foreach (var keyupdated in rowupdated.GetKeys())
                        if (formData.GetStrParam(keyupdated) != rowupdated.GetStrParam(keyupdated))
                            formData.SetParam(keyupdated, GblVal.VARIES);
                }
            }
            else
                try
                {
                    // The file name is read only for a single selection, so with several rows
                    // frm.DrawingName stays empty. A failure here only shows a message, and the
                    // dialog still opens with an empty name.
                    dwgName = Convert.ToString(DrawingList.SelectedRows[0].Cells["FileName"].Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error in DrawingList_CellDoubleClick_TeleReg, getting drawing filename " +
                                    ex.Message + " " + ex.StackTrace);
                }

            using (var frm = new frmEditAttribute())
            {
                frm.FormData = formData;
                frm.DrawingName = dwgName;
                // Nothing is written unless the dialog returns OK.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var i = 0;
                    var SQLBatch = new List<string>();
                    // The same edited map is applied to each selected row. The key is read through
                    // SelectedRows[i], with i counted in step with the loop. Each row's statements
                    // are appended to one batch.
                    foreach (DataGridViewRow drwg in DrawingList.SelectedRows)
                    {
                        var d = frm.FormData;
                        dwg_lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                        var sql = DataAccess.updateDrawingDataOneSql(d, dwg_lkey);
                        SQLBatch.AddRange(sql);
                        i++;
                    }

                    // All statements go to the database in a single call after the loop.
                    DataAccess.updateDrawingDataMSql(SQLBatch);
                }
            }

            return drwgKeyColl;
        }

        private void DOKBET2_TextChanged(object sender, EventArgs e)
        {
        }

        private void FOR1_TextChanged(object sender, EventArgs e)
        {
        }

        private void projectdata_Enter(object sender, EventArgs e)
        {
        }

        private void FOR2_TextChanged(object sender, EventArgs e)
        {
        }

        private void FOR3_TextChanged(object sender, EventArgs e)
        {
        }

        private void FOR4_TextChanged(object sender, EventArgs e)
        {
        }

        private void RIT_TextChanged(object sender, EventArgs e)
        {
        }

        private void PROJECTDATUM_TextChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Whenever the user leaves a tab, the project, standards, text and logo controls are
        /// written to the current project. This happens only when CurrentProjectPath is set and
        /// names an existing file; otherwise the change is not saved.
        /// </summary>
        private void TabControl1_Deselected(object sender, TabControlEventArgs e)
        {
            if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty &&
                File.Exists(GblVal.CurrentProjectPath))
            {
                var sql = DataAccess.getSQLupdateProjectProperties(projectdata, standards,
                    textoptions, logodata);
                // updateDrawingDataMSql here executes the project-properties statements as a
                // batch.
                DataAccess.updateDrawingDataMSql(sql);
            }
        }


        private void TabPage1_Click(object sender, EventArgs e)
        {
        }


        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Loads IxdeRoTELEgetApplicationStatus.dll from a relative path on every call. It calls
        /// ExtApp1.IsDwgCorrupted(filename) through reflection and converts the returned object to
        /// bool. It throws when the method cannot be found.
        /// </summary>
        private bool isdwgvalid(string filename)
        {
            var dll = Assembly.LoadFrom("IxdeRoTELEgetApplicationStatus.dll");
            var type_ = dll.GetType("IxdeRoTELEgetApplicationStatus.ExtApp1");
            var mi = type_.GetMethod("IsDwgCorrupted", new[] { typeof(string) });
            if (mi == null) throw new Exception("No such method exists.");
            // A new ExtApp1 instance is created for each call, which requires a public
            // parameterless constructor on that type.
            var inst = Activator.CreateInstance(type_);
            var parameters = new object[] { filename };
            // invokes the method
            var retval = mi.Invoke(inst, parameters);
            return Convert.ToBoolean(retval);
        }

        /// <summary>
        /// Opens every selected file: .dwg files go through DLLWraper.openDrawing and any other
        /// file opens as an Excel document. The duration of each stage is written with AppendLogS.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var msg = new System.Text.StringBuilder();
            msg.AppendLine("Varning!");
            msg.AppendLine("Fler än 20 filer är valda.");
            msg.AppendLine("");
            msg.AppendLine("Endast 20 filer kan öppnas samtidigt.");
            msg.AppendLine("");
            msg.AppendLine("Skapa ett nytt urval Max 20 filer.");

            // The 20-file limit applies only when the parent module is acad; under other hosts any
            // number of rows is opened.
            if (DrawingList.SelectedRows.Count > 20 && GblVal.ParentModuleName.ToLower() == "acad")
                MessageBox.Show(msg.ToString(), GblVal.productcaption);
            else
            {
                var sw = Stopwatch.StartNew();
                // FILEDIA is read before opening and restored after ApplySettings. The early
                // returns below happen before anything could have changed it.
                var fileDialogSettings = DLLWraper.GetSystemVariable("FILEDIA");
                GblVal.AppendLogS("filedia  " + sw.ElapsedMilliseconds.ToString());
                sw = Stopwatch.StartNew();
                if (!ValidateDrawingExists()) return;
                GblVal.AppendLogS("ValidateDrawingExists  " + sw.ElapsedMilliseconds.ToString());
                sw = Stopwatch.StartNew();
                if (!ValidateAllDrawingsClosed()) return;
                GblVal.AppendLogS("ValidateAllDrawingsClosed  " + sw.ElapsedMilliseconds.ToString());
                sw = Stopwatch.StartNew();
                savecurrentproject();
                GblVal.AppendLogS("savecurrentproject  " + sw.ElapsedMilliseconds.ToString());
                sw = Stopwatch.StartNew();
                var selectedRows = DrawingList.SelectedRows.Cast<DataGridViewRow>().ToArray();
                // this.selectedRows is a field, separate from the local of the same name. Its
                // order is used only when its count matches the grid's current selection;
                // otherwise the grid's SelectedRows order is kept.
                if (this.selectedRows != null && this.selectedRows.Count == DrawingList.SelectedRows.Count)
                {
                    //Reorder the selection not to mess up
                    selectedRows = this.selectedRows.Values.ToArray();
                }
                var hadInvalidFile = false;
                // The invalid-file log is recreated on every run. A log file that exists after the
                // loop therefore means a file failed in this run.
                GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
                if (File.Exists(GblVal.ErrorFilesLog))
                {
                    File.Delete(GblVal.ErrorFilesLog);
                }

                foreach (DataGridViewRow DWG in selectedRows)
                {
                    if (Convert.ToString(DWG.Cells["dwg_sfilename"].Value).ToLower().EndsWith(".dwg"))
                    {
                        try
                        {
                            DLLWraper.openDrawing(Convert.ToString(DWG.Cells["dwg_sfilename"].Value));

                            // A null opened document counts as an invalid file only under bcad;
                            // under other hosts only an exception marks the file invalid.
                            if (GblVal.ParentModuleName == "bcad")
                            {
                                if (DLLWraper.IsOpenedDocumentNull())
                                {
                                    hadInvalidFile = true;
                                    GblVal.AppendLogInvalidFiles(Convert.ToString(DWG.Cells["dwg_sfilename"].Value) +
                                                                 "\t\tError: Ogiltlig fil");
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            hadInvalidFile = true;
                            GblVal.AppendLogInvalidFiles(Convert.ToString(DWG.Cells["dwg_sfilename"].Value) +
                                                         "\t\tError: Ogiltlig fil");
                        }

                        // Lets the form process pending messages between files during a long
                        // batch.
                        Application.DoEvents();
                    }
                    else
                        ExcelDataBL.openExcelDocument(Convert.ToString(DWG.Cells["dwg_sfilename"].Value));
                }

                GblVal.AppendLogS("open drawing  " + sw.ElapsedMilliseconds.ToString());
                sw = Stopwatch.StartNew();
                Application.DoEvents();
                // Settings are reapplied to the newly opened documents. Passing true closes this
                // form when CaptureLayerSettings returns true.
                if (DrawingList.Rows.Count != 0) ApplySettings(true);
                GblVal.AppendLogS("apply settings  " + sw.ElapsedMilliseconds.ToString());
                DLLWraper.SetSystemVariable("FILEDIA", fileDialogSettings);

                // Opens the invalid-file log in Notepad only when some file failed during this
                // run.
                if (File.Exists(GblVal.ErrorFilesLog)) System.Diagnostics.Process.Start("notepad.exe", GblVal.ErrorFilesLog);
                // Restores and raises this window once all files have been opened.
                Activate();
                WindowState = FormWindowState.Normal;
                BringToFront();
            }
        }

        /// <summary>
        ///     Validate the selected drawings exists
        /// </summary>
        /// <returns></returns>
        private bool ValidateDrawingExists()
        {
            // Stops at the first missing file. After offering to remove it from the list, it
            // returns false whatever the answer, so the caller cancels its open or delete.
            foreach (DataGridViewRow DWG in DrawingList.SelectedRows)
            {
                var drawinginfo = new FileInfo(Convert.ToString(DWG.Cells["dwg_sfilename"].Value));
                if (!drawinginfo.Exists)
                {
                    var result = MessageBox.Show(
                        "Fil " + drawinginfo.Name + " finns hittas inte i " + drawinginfo.Directory.FullName +
                        ". Skall filen raderas från listan.?", GblVal.productcaption, MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // The first two cells supply deleteDrawing's int and string arguments by
                        // column position, so the grid's column order matters here.
                        DataAccess.deleteDrawing(Convert.ToInt32(DWG.Cells[0].Value),
                            Convert.ToString(DWG.Cells[1].Value));
                        UpdateDrawingList();
                    }

                    return false; // Drawing does not exists.
                }
                else
                {
                    // A locked file is only logged and does not fail validation.
                    if (!IsFileLocked(drawinginfo))
                    {
                        if (drawinginfo.FullName.ToLower().EndsWith(".dwg"))
                            if (GblVal.acadexe == "2012")
                            {
                                // A drawing for which DwgIs2013 returns true fails validation at
                                // once, with a message box and a log entry.
                                if (DwgIs2013(drawinginfo.FullName))
                                {
                                    MessageBox.Show(
                                        "Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                    GblVal.AppendLog(drawinginfo.FullName +
                                                     " Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                    return false;
                                }

                                // For files reported by DwgIs2018, the host is judged from the
                                // executing assembly's path. Under acad a path containing 2018 to
                                // 2022 matches, and under bcad a path containing v18 to v22
                                // matches. A non-matching host only gets a log entry, and the loop
                                // goes on to the next row.
                                if (DwgIs2018(drawinginfo.FullName))
                                {
                                    var Applicationexe = new FileInfo(Assembly.GetExecutingAssembly().Location);
                                    if (GblVal.ParentModuleName.ToLower() == "acad")
                                    {
                                        if (Applicationexe.FullName.ToLower().Contains("2018") ||
                                            Applicationexe.FullName.ToLower().Contains("2019") ||
                                            Applicationexe.FullName.ToLower().Contains("2020") ||
                                            Applicationexe.FullName.ToLower().Contains("2021") ||
                                            Applicationexe.FullName.ToLower().Contains("2022"))
                                        {
                                        }
                                        else
                                        {
                                            GblVal.AppendLog(drawinginfo.FullName +
                                                             " Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                        }
                                    }
                                    else if (GblVal.ParentModuleName.ToLower() == "bcad")
                                    {
                                        if (Applicationexe.FullName.ToLower().Contains("v18") ||
                                            Applicationexe.FullName.ToLower().Contains("v19") ||
                                            Applicationexe.FullName.ToLower().Contains("v20") ||
                                            Applicationexe.FullName.ToLower().Contains("v21") ||
                                            Applicationexe.FullName.ToLower().Contains("v22"))
                                        {
                                        }
                                        else
                                        {
                                            GblVal.AppendLog(drawinginfo.FullName +
                                                             " Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                        }
                                    }
                                }
                            }
                    }
                    else
                    {
                        GblVal.AppendLog(drawinginfo.FullName + " file locked.");
                    }
                }
            }

            // Reached when no selected file was missing and none failed the DwgIs2013 check.
            return true;
        }

        /// <summary>
        ///     Delete
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both validations run before the prompt, so a missing or still-open drawing cancels
            // the delete without asking.
            if (!ValidateDrawingExists()) return;
            if (!ValidateAllDrawingsClosed()) return;
            if (DrawingList.SelectedRows.Count != 0)
            {
                // The user confirms once for the whole selection. With no rows selected there is
                // no prompt, and the list is still refreshed.
                var result = MessageBox.Show("Vill du radera vald fil(er). Bekräfta?", GblVal.productcaption,
                    MessageBoxButtons.YesNo);
                if (result == DialogResult.No) return;
            }

            foreach (DataGridViewRow DWG in DrawingList.SelectedRows)
            {
                // Cells[0] and Cells[1] are passed by position, the same way as in
                // ValidateDrawingExists.
                DataAccess.deleteDrawing(Convert.ToInt32(DWG.Cells[0].Value), Convert.ToString(DWG.Cells[1].Value));
            }

            UpdateDrawingList();
        }


        private void DrawingList_MouseEnter(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(DrawingList, "Välj Rita och Högerklicka för att öppna / Radera");
        }

        private void DrawingList_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            e.ToolTipText = "Välj Rita och Högerklicka för att öppna / Radera";
        }

        private void DrawingList_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        /// <summary>
        /// Choosing the current-standard structure unticks the free document-designation option,
        /// disables its new label and relabels the checkbox. The file-name fields are reset on
        /// every change of this radio button, whether it was checked or unchecked.
        /// </summary>
        private void radioGallande_CheckedChanged(object sender, EventArgs e)
        {
            EnableSaveButton();

            if (this.radioGallande.Checked)
            {
                this.chkFridokumentbeteckning.Checked = false;
                this.lblDokumentbeteckningnew.Enabled = false;
                this.chkFridokumentbeteckning.Text = "DCC för större system";
            }

            ClearSkapaDokumentFileName();
        }

        /// <summary>
        /// Resets each document-name list to its first entry, clears the running number, and
        /// rebuilds the name with UpdateDrawingName. Events raised before formloaded is set leave
        /// the fields untouched.
        /// </summary>
        private void ClearSkapaDokumentFileName()
        {
            if (this.formloaded)
            {
                // Each assignment is wrapped on its own because setting SelectedIndex to 0 throws
                // on an empty ComboBox; that way only the empty list is skipped.
                try
                {
                    BLANKETTYPList.SelectedIndex = 0;
                }
                catch (Exception)
                {
                }

                try
                {
                    ASPEKT.SelectedIndex = 0;
                }
                catch (Exception)
                {
                }

                try
                {
                    OBJEKT.SelectedIndex = 0;
                }
                catch (Exception)
                {
                }

                try
                {
                    Dokumentklassifiseringskod.SelectedIndex = 0;
                }
                catch (Exception)
                {
                }

                Lopnummer.Text = string.Empty;

                UpdateDrawingName();
            }
        }

        /// <summary>
        /// Escapes backslashes first and double quotes second, so the value can sit inside a
        /// double-quoted Lisp string. Swapping the order would double the backslashes added for the
        /// quotes. Example: C:\a"b becomes C:\\a\"b.
        /// </summary>
        private static string EscapeLispString(object value)
        {
            return Convert.ToString(value).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Saves the current class tab and the selected tab, then branches on whether a project is
        /// open. With one, it requires a structure choice and an existing logo file before calling
        /// ApplySettings(true). Without one, it saves only the TELE text settings and applies the
        /// layer settings. In that case the form closes only when CaptureLayerSettings returns
        /// true.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveValues(klasstabControl.SelectedIndex);
            saveselectedtab();
            // A project counts as open only when the name box is filled, the path is set and
            // exists, and IxdeRoTELEDataMap has a CurrentProjectPath entry.
            if (PROJECT_NAME.Text != string.Empty && GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty &&
                File.Exists(GblVal.CurrentProjectPath) && GblVal.IxdeRoTELEDataMap.GetStrParam("CurrentProjectPath") != null)
            {
                if (!radioGallande.Checked && !radioTidigare.Checked)
                {
                    MessageBox.Show("Projekterings struktur är ej vald. Välj ver 6 Gällande standard eller ver. 5 Gamla standarden.",
                        GblVal.productcaption);
                }
                else
                {
                    // Logo file validation.
                    if (this.chklogga.Checked)
                    {
                        // The logo file is checked only when the logo option is ticked; a missing
                        // file returns here and leaves the form open.
                        var fileinfo = new FileInfo(this.LogoFileName.Text);
                        if (!fileinfo.Exists)
                        {
                            MessageBox.Show("Ogiltigt Logga Filnamn\n" +
                                            "Uppdatera sökväg till vald fil.", GblVal.productcaption);
                            return;
                        }
                    }

                    ApplySettings(true);
                }
            }
            else

            {
                UpdateTextOptions();
                GblVal.IxdeRoTELEDataMap.SetParam("TELEReferencsbeteckning", GblVal.TextOptions);
                GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(textoptions.Controls));
                IxdeRoTELESettingsBL.saveTELESettings(GblVal.IxdeRoTELEDataMap);
                GblVal.AppendLog("ok test1");
                if (!CaptureLayerSettings())
                {
                    GblVal.AppendLog("ok test2");
                    try
                    {
                        // The stored scale factor is passed as a quoted Lisp argument, escaped
                        // with EscapeLispString so it stays inside one string literal. A failure
                        // is shown in a message box.
                        DLLWraper.RunCommand("(TGetLTScalearg \"" + EscapeLispString(GblVal.CurrentProperties["TLTSCALEFACTOR"]) + "\") ");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Applysettings DLLWraper.SetSystemVariable(\"LTSCALE\") Ln 3340 " +
                                        ex.Message + " " + ex.StackTrace);
                    }
                }
                else
                {
                    // Thread state is reset before the progress dialog runs, and ThreadIndex is
                    // set to 0 again just before ShowDialog.
                    GblVal.ThreadIndex = 0;
                    GblVal.ThreadCompleted = false;
                    GblVal.AppInit = false;
                    var TelegearList = new[] {
                        "TSysName641", "TLayDetD641", "TLayColD641", "TLayCol641", "TLayLT641", "TSysLT641", "TSysLT641R", "TSysCol641", "TSysLTW641",
                        "TSysName643", "TLayDetD643", "TLayColD643", "TLayCol643", "TLayLT643", "TSysLT643", "TSysLT643R", "TSysCol643", "TSysLTW643",
                        "TSysName644", "TLayDetD644", "TLayColD644", "TLayCol644", "TLayLT644", "TSysLT644", "TSysLT644R", "TSysCol644", "TSysLTW644",
                        "TSysName646", "TLayDetD646", "TLayColD646", "TLayCol646", "TLayLT646", "TSysLT646", "TSysLT646R", "TSysCol646", "TSysLTW646" };

                    // The per-system layer keys for these four groups are removed from
                    // CurrentProperties before the progress dialog runs; Remove is called for
                    // every name.
                    foreach (var strkty in TelegearList) GblVal.CurrentProperties.Remove(strkty);
                    using (var dm = new Forms.frmProgresssettings())
                    {
                        GblVal.ThreadIndex = 0;
                        // ShowDialog blocks until the progress form closes, so everything below
                        // runs after it.
                        dm.ShowDialog();
                    }
                    try
                    {
                        DLLWraper.RunCommand("(TGetLTScalearg \"" + EscapeLispString(GblVal.CurrentProperties["TLTSCALEFACTOR"]) + "\") ");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Applysettings DLLWraper.SetSystemVariable(\"LTSCALE\") Ln 3340 " +
                                        ex.Message + " " + ex.StackTrace);
                    }
                    GblVal.AppendLog("ok test3");
                    // The environment is set after the scale command, and the form closes last.
                    var setEnvBL = new SetEnvBL();
                    setEnvBL.setSystem();
                    Close();
                }
            }
        }

        /// <summary>
        /// Saves the settings, then requires every CurrentProperties value except StyleList to be
        /// non-empty. Empty text-style keys are filled with Standard instead. Next it checks and
        /// merges each DataMap in savedata, then closes and runs the progress dialog. Any other
        /// empty value shows a message and returns; by then the TELE settings have already been
        /// saved.
        /// </summary>
        private void btnOK_Click_OLD()
        {
            GblVal.IxdeRoTELEDataMap.SetParam("CurrentProjectPath", GblVal.CurrentProjectPath);
            GblVal.IxdeRoTELEDataMap.SetParam("CurrentDWGPath", GblVal.CurrentDWGPath);

            // TDEKB records the structure choice: TDEKB for the current standard and TDEKBG for
            // the earlier one. With neither radio checked, the previous value stays.
            if (radioGallande.Checked)
            {
                GblVal.IxdeRoTELEDataMap.SetParam("TDEKB", "TDEKB");
            }
            else if (radioTidigare.Checked)
            {
                GblVal.IxdeRoTELEDataMap.SetParam("TDEKB", "TDEKBG");
            }

            UpdateTextOptions();
            GblVal.IxdeRoTELEDataMap.SetParam("TELEReferencsbeteckning", GblVal.TextOptions);
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(textoptions.Controls));
            IxdeRoTELESettingsBL.saveTELESettings(GblVal.IxdeRoTELEDataMap);

            GblVal.CurrentProperties.SetParam("TELEReferencsbeteckning", GblVal.TextOptions);
            if (!CaptureLayerSettings())
            {
                return;
            }

            // The form closes before the progress dialog is shown.
            Close();
            using (var frm = new Forms.frmProgresssettings())
            {
                GblVal.ThreadIndex = 0;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Gathers the settings of the text, number, scale and link groups and of every discipline
        /// panel into GblVal.CurrentProperties, then the per-tab system maps of savedata, checking
        /// them: an empty text-style key gets Standard, any other empty
        /// value is named to the user and false is returned, so nothing is pushed to the CAD
        /// program. True means CurrentProperties now holds a complete set of settings.
        /// </summary>
        private bool CaptureLayerSettings()
        {
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(teleText1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupnummer.Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupscf.Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupkoppla.Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(brand1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(lData1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(sakerhet1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(tele1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(monter1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(fSchema1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(kraft1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(kraft1.Controls[1].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(monter1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(fSchema1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(teleText1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(kraft1.Controls[0].Controls));

            foreach (string key in GblVal.CurrentProperties.Keys)
            {
                if (key == "StyleList") continue;
                if (GblVal.CurrentProperties[key] as string != string.Empty) continue;
                if (key == "TTEXTSTYLE" || key == "TFTEXTSTYLE" || key == "TMTEXTSTYLE")
                {
                    GblVal.CurrentProperties[key] = "Standard";
                }
                else
                {
                    MessageBox.Show(key + " är tom. Ange ett numeriskt värde.", GblVal.productname);
                    return false;
                }
            }

            foreach (DictionaryEntry dr in savedata)
            {
                DataMap savedatamap = dr.Value as DataMap;
                if (savedatamap == null)
                    continue;
                foreach (string key in savedatamap.Keys)
                {
                    if (savedatamap[key] as string == string.Empty)
                    {
                        MessageBox.Show(key + " är tom. Ange ett numeriskt värde.", GblVal.productname);
                        return false;
                    }
                }
                GblVal.CurrentProperties.Append(savedatamap);
            }
            return true;
        }

        /// <summary>
        /// Writes project paths, the structure choice, the line type and control values into
        /// GblVal.IxdeRoTELEDataMap and saves them. It then pushes layer and scale settings to
        /// the CAD session. closedialog matters only in the branch where CaptureLayerSettings
        /// returns true, where it closes this form before the progress dialog.
        /// </summary>
        private void ApplySettings(bool closedialog)
        {
            var sw = Stopwatch.StartNew();
            // The project is saved here as well, so a call from openToolStripMenuItem_Click saves
            // it a second time.
            savecurrentproject();
            UpdateTextOptions();
            GblVal.IxdeRoTELEDataMap.SetParam("CurrentProjectPath", GblVal.CurrentProjectPath);
            GblVal.IxdeRoTELEDataMap.SetParam("CurrentDWGPath", GblVal.CurrentDWGPath);
            GblVal.IxdeRoTELEDataMap.SetParam("chkShowRelativePath", chkShowRelativePath.Checked.ToString());

            if (radioGallande.Checked)
            {
                GblVal.IxdeRoTELEDataMap.SetParam("TDEKB", "TDEKB");
            }
            else if (radioTidigare.Checked)
            {
                GblVal.IxdeRoTELEDataMap.SetParam("TDEKB", "TDEKBG");
            }

            // Stores Line when ritningmedLine is checked; otherwise it stores PLine, whether or
            // not ritningmedPLine is checked.
            GblVal.IxdeRoTELEDataMap["TLEDNINGTYP"] =
                ritningmedLine.Checked ? "Line" : ritningmedPLine.Checked ? "PLine" : "PLine";

            GblVal.IxdeRoTELEDataMap.SetParam("TELEReferencsbeteckning", GblVal.TextOptions);
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(textoptions.Controls));
            IxdeRoTELESettingsBL.saveTELESettings(GblVal.IxdeRoTELEDataMap);
            GblVal.AppendLog("test1");
            // When CaptureLayerSettings returns false, only the scale command runs, and its errors
            // are logged rather than shown as in btnOK_Click.
            if (!CaptureLayerSettings())
            {
                GblVal.AppendLog("test2");
                try
                {
                    DLLWraper.RunCommand("(TGetLTScalearg \"" + EscapeLispString(GblVal.CurrentProperties["TLTSCALEFACTOR"]) + "\") ");
                }
                catch (Exception ex)
                {
                    GblVal.AppendLog("Applysettings DLLWraper.SetSystemVariable(\"LTSCALE\") Ln 3340 " +
                                     ex.Message + " " + ex.StackTrace);
                }
            }
            else
            {
                GblVal.AppendLog("test3");
                // Closing here does not end the method; the progress dialog and the system setup
                // below still run.
                if (closedialog) Close();
                GblVal.AppendLog("test4");
                var TelegearList = new[] {
                    "TSysName641", "TLayDetD641", "TLayColD641", "TLayCol641", "TLayLT641", "TSysLT641", "TSysLT641R", "TSysCol641", "TSysLTW641",
                    "TSysName643", "TLayDetD643", "TLayColD643", "TLayCol643", "TLayLT643", "TSysLT643", "TSysLT643R", "TSysCol643", "TSysLTW643",
                    "TSysName644", "TLayDetD644", "TLayColD644", "TLayCol644", "TLayLT644", "TSysLT644", "TSysLT644R", "TSysCol644", "TSysLTW644",
                    "TSysName646", "TLayDetD646", "TLayColD646", "TLayCol646", "TLayLT646", "TSysLT646", "TSysLT646R", "TSysCol646", "TSysLTW646"};

                foreach (var strkty in TelegearList) GblVal.CurrentProperties.Remove(strkty);
                using (var dm = new Forms.frmProgresssettings())
                {
                    GblVal.ThreadIndex = 0;
                    dm.ShowDialog();
                }
                GblVal.AppendLog("test5");
                var setEnvBL = new SetEnvBL();
                setEnvBL.setSystem();
                GblVal.AppendLog("test6");
                try
                {
                    // On this path the scale command runs after setSystem, while btnOK_Click runs
                    // it before setSystem.
                    DLLWraper.RunCommand("(TGetLTScalearg \"" + EscapeLispString(GblVal.CurrentProperties["TLTSCALEFACTOR"]) + "\") ");
                }
                catch (Exception ex)
                {
                    GblVal.AppendLog("Applysettings DLLWraper.SetSystemVariable(\"LTSCALE\") Ln 3340 " +
                                     ex.Message + " " + ex.StackTrace);
                }
                GblVal.AppendLog("test7");
                // Total time from the project save to the last command; it is logged only on this
                // branch.
                GblVal.AppendLog("ApplySettings : " + sw.ElapsedMilliseconds.ToString());
            }
        }
    }
}
