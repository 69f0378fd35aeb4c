/*
 * Handles the main form's events for layer settings, the drawing list and project sync. Layer
 * settings are read from an SQLite settings file into GblVal.CurrentProperties. Any keys from
 * TDsystem.getTDsystem() that the file lacks are added, the values are pushed into the groupscf
 * and groupkoppla controls, and the shared settings connection is then pointed back at
 * GblVal.ixderotelesettingsfilename. Drawing-list handlers rebind DrawingList from
 * DataAccess.GetDrawingList and reselect rows by their dwg_lkey value. The sync and import
 * handlers save the CAD FILEDIA system variable first and write it back at the end. Import only
 * accepts unlocked drawings in the project file's folder that pass the format and drawing-type
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using iutility;
using SecureApp;
using System.Security.Principal;
using DrawingType = iutility.CADBL.DrawingType;

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        #region TabControlEvents

        /// <summary>
        /// Loads a .layer settings database picked in the native open dialog as the current
        /// settings. Order matters: the file is checked for a tenvproperties table before
        /// connectToDatabase switches the shared connection. At the end the connection is switched
        /// back to the default settings file, so later settings calls don't keep reading the
        /// imported file.
        /// </summary>
        private void btnImportLayerSettings_Click(object sender, EventArgs e)
        {           
            OpenFileName of = new OpenFileName();

            // File structure, filters, and titles 
            of.structSize = Marshal.SizeOf(of);
            // The native filter is a list of description and pattern pairs, each ended by a null
            // character.
            of.filter = GblVal.productcaption + " Files" + '\0' + "*.layer" + '\0';
            // A 256-character buffer receives the chosen path, and maxFile tells the dialog its
            // capacity. Paths longer than the buffer can't be returned.
            of.file = new string(new char[256]);
            of.maxFile = of.file.Length;
            // A 64-character buffer receives the bare file title, sized the same way as the path
            // buffer.
            of.fileTitle = new string(new char[64]);
            of.maxFileTitle = of.fileTitle.Length;
            of.initialDir = iutility.GblVal.AppPath;
            of.title = "Importera " + GblVal.productcaption + " Inställningar";
            of.defExt = "layer";

            if (LibWrap.GetOpenFileName(of))
            {
                // Guards against a path returned by the dialog that no longer exists on disk.
                if (!File.Exists(of.file))
                {
                    MessageBox.Show("Filen hittas inte!", GblVal.productname);
                    return;
                }

                string invalidfile = "Ogiltig databas för systeminställningar i IxdeRo TELE " + of.file;

                // The table check reads the chosen file directly, so a file without tenvproperties
                // is rejected before the current connection is touched.
                if (IxdeRoTELESettingsBL.TableExists("tenvproperties",new FileInfo(of.file)) == false)
                {
                    MessageBox.Show(invalidfile);
                    return;
                }

                // open the sqlite database
                IxdeRoTELESettingsBL.connectToDatabase(of.file);

                // get the curr properties from the database
                GblVal.CurrentProperties= IxdeRoTELESettingsBL.getCurrentSettings();

                // Keys present in tdsystem but missing from the imported file are added with their
                // tdsystem values, so older settings files still give a full property set. Keys
                // already in the file keep their imported values. Example: the file has A and B
                // and tdsystem has A, B and C, so only C is added.
                DataMap tdsystem2 = TDsystem.getTDsystem();
                // get the current properties settings that are new from the tdsystem.xml file
                for (int i = 0; i < tdsystem2.Keys.Length; i++)
                {
                    if (!GblVal.CurrentProperties.Keys.Contains(tdsystem2.Keys[i]))
                    {
                        GblVal.CurrentProperties.SetParam(tdsystem2.Keys[i], tdsystem2.GetStrParam(tdsystem2.Keys[i]));
                    }
                }
                
                // fill the save data for the new properties
                savedata = IxdeRoTELESettingsBL.savedata;
                // The same missing keys are added to savedata, so it also holds an entry for every
                // tdsystem key.
                for (int i = 0; i < tdsystem2.Keys.Length; i++)
                {
                    if (!savedata.Contains(tdsystem2.Keys[i]))
                    {
                        savedata[tdsystem2.Keys[i]] = tdsystem2.GetStrParam(tdsystem2.Keys[i]);
                    }
                }
                DataMapToCtrls();

                try
                {
                    // Reads LTSCALE from the CAD program and replaces the culture's decimal
                    // separator with a point, so TLTSCALEFACTOR is stored in a culture-independent
                    // form. Where the separator is a comma, "2,5" is stored as "2.5". On any
                    // failure the message is shown, TLTSCALEFACTOR keeps its earlier value, and
                    // the import continues.
                    string ltscale = Convert.ToString(DLLWraper.GetSystemVariable("LTSCALE"));
                    char decsep = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    string reg = ltscale.ToString().Trim().Replace(decsep.ToString(), ".");
                    GblVal.CurrentProperties["TLTSCALEFACTOR"] = reg;

                }
                catch (Exception exltscale)
                {
                    MessageBox.Show("frmMain_Load DLLWraper.GetSystemVariable(\"LTSCALE\") Ln 499 " + exltscale.Message + " " + exltscale.StackTrace);

                }


                // update the environment properties
                GblVal.Manual = true;
                DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupscf.Controls);
                DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupkoppla.Controls);
                GblVal.Manual = false;
                AfterDataMapToCtrls();
               
                //then further reconnect to ixderotelesettings conneciton
                IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);

                // The settings name shown in the title bar is the file name with ".sqlite" and
                // ".layer" removed. For example, "Site.layer" becomes "Site".
                GblVal.lastsysteminstallning = new System.IO.FileInfo(of.file).Name.Replace(".sqlite","").Replace(".layer","");
                this.Text = GblVal.productcaption + " - Projekt: " + PROJECT_NAME.Text + "                              Systeminställning - " + GblVal.lastsysteminstallning;
                return;  
              
            }
        }

        /// <summary>
        /// Exports the current settings to a file chosen in the native save dialog. Nothing is
        /// written when the user cancels or when CaptureLayerSettings returns false. After the bulk
        /// insert, the Systeminstallningen dialog is shown. Only a Yes answer records the exported
        /// file name as the active settings name in the title bar.
        /// </summary>
        private void btnSaveLayerSettings_Click(object sender, EventArgs e)
        {
            OpenFileName of = new OpenFileName();

            // File structure, filters, and titles 
            of.structSize = Marshal.SizeOf(of);
            of.filter = GblVal.productcaption + " Files" + '\0' + "*.layer" + '\0';
            of.file = new string(new char[256]);
            of.maxFile = of.file.Length;
            of.fileTitle = new string(new char[64]);
            of.maxFileTitle = of.fileTitle.Length;
            of.initialDir = @"C:\";
            of.title = "Exportera "+ GblVal.productcaption +" Inställningar" ;
            of.defExt = "layer";

            // if the Save File has been successful proceed with the saving process
            if (LibWrap.GetSaveFileName(of))
            {                
                FileInfo fl = new FileInfo(of.file);
                if (!CaptureLayerSettings())
                {
                    return;
                }


                // Writes GblVal.CurrentProperties into the chosen file via DataAccess.BulkInsert,
                // passing true as its third argument.
                DataAccess.BulkInsert(GblVal.CurrentProperties,fl, true);
                Systeminstallningen b = new Systeminstallningen();
                DialogResult dr = b.ShowDialog();
                if (dr == DialogResult.Yes)
                {                    
                    GblVal.lastsysteminstallning = fl.Name.Replace(".sqlite","").Replace(".layer","");
                    this.Text = GblVal.productcaption + " - Projekt: " + PROJECT_NAME.Text +
                        "                              Systeminställning - " + GblVal.lastsysteminstallning;
                    b.Close();                                    
                }


            }
        }

        /// <summary>
        /// Restores the default layer settings from LayerSettings.sqlite in the application folder.
        /// It follows the same merge as the import: load, add missing tdsystem keys to the
        /// properties and savedata, refresh the controls, then reconnect to the default settings
        /// file. The first tab is selected and btnMon_Click is run with null arguments both before
        /// and after the reload. The settings name is set to "Standard".
        /// </summary>
        private void btnResetLayerSettings_Click(object sender, EventArgs e)
        {

            this.Cursor = Cursors.WaitCursor;
            klasstabControl.SelectedIndex = 0;
   
            btnMon_Click(null, null);

            // The defaults file is always taken from GblVal.AppPath, independent of the last
            // imported settings file.
            FileInfo fl = new FileInfo(iutility.GblVal.AppPath+@"\LayerSettings.sqlite");
            IxdeRoTELESettingsBL.connectToDatabase(fl.FullName);

            // get the curr properties from the database
            GblVal.CurrentProperties = IxdeRoTELESettingsBL.getCurrentSettings();

            DataMap tdsystem2 = TDsystem.getTDsystem();
            // get the current properties settings that are new from the tdsystem.xml file
            for (int i = 0; i < tdsystem2.Keys.Length; i++)
            {
                if (!GblVal.CurrentProperties.Keys.Contains(tdsystem2.Keys[i]))
                {
                    GblVal.CurrentProperties.SetParam(tdsystem2.Keys[i], tdsystem2.GetStrParam(tdsystem2.Keys[i]));
                }
            }

            // fill the save data for the new properties
            savedata = IxdeRoTELESettingsBL.savedata;
            for (int i = 0; i < tdsystem2.Keys.Length; i++)
            {
                if (!savedata.Contains(tdsystem2.Keys[i]))
                {
                    savedata[tdsystem2.Keys[i]] = tdsystem2.GetStrParam(tdsystem2.Keys[i]);
                }
            }
            DataMapToCtrls();

            try
            {
                // Same LTSCALE normalisation as in the import: the culture's decimal separator
                // becomes a point before storing. A failure is reported and the reset goes on.
                string ltscale = Convert.ToString(DLLWraper.GetSystemVariable("LTSCALE"));
                char decsep = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                string reg = ltscale.Trim().ToString().Replace(decsep.ToString(), ".");
                GblVal.CurrentProperties["TLTSCALEFACTOR"] = reg;

            }
            catch (Exception exltscale)
            {
                MessageBox.Show("frmMain_Load DLLWraper.GetSystemVariable(\"LTSCALE\") Ln 499 " + exltscale.Message + " " + exltscale.StackTrace);

            }


            // update the environment properties
            GblVal.Manual = true;
            DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupscf.Controls);
            DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupkoppla.Controls);
            GblVal.Manual = false;
            AfterDataMapToCtrls();

            //then further reconnect to ixderotelesettings conneciton
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);


            btnMon_Click(null, null);

            GblVal.lastsysteminstallning = "Standard";
            this.Text = GblVal.productcaption + " - Projekt: " + PROJECT_NAME.Text + 
                "                              Systeminställning - " + GblVal.lastsysteminstallning;
            this.Cursor = Cursors.Arrow;
        }
        #endregion
        #region DrawingListEvents
        /// <summary>
        /// Edits the data of the selected drawings and then reselects them. The editing path
        /// depends on DataAccess.IS_DWG_FROM_TELEREG. Each path returns the dwg_lkey values of the
        /// rows it worked on, and those values are used to reselect the rows after the grid is
        /// reloaded.
        /// </summary>
        private void editSelectedDrawingsDataToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (!ValidateDrawingExists()) return;
            List<int> lkeySelectedrows = new List<int>();
            
            if (DataAccess.IS_DWG_FROM_TELEREG() == false)
            {

                lkeySelectedrows= DrawingList_CellDoubleClick();
            }
            else
            {
                lkeySelectedrows = DrawingList_CellDoubleClick_TeleReg();
            }
            
            // if nothing has been selected it is not necessary to restore the selection
            if (lkeySelectedrows.Count != 0) RestoreSelectedDrawing(lkeySelectedrows);

        }
        /// <summary>
        /// Rebinds DrawingList to a fresh drawing list from the database and reselects the rows
        /// whose dwg_lkey is in selectedrows. When the grid has rows, it enables the filter, the
        /// context menu and the sync buttons, and sizes and hides the key and file-name columns.
        /// When it is empty, it disables those controls and refreshes the headers instead. Keys
        /// with no matching row are skipped without notice.
        /// </summary>
        private void RestoreSelectedDrawing(List<int> selectedrows)
        {
            DataTable dt = DataAccess.GetDrawingList();
            DrawingList.DataSource = dt; 
            UpdateLabelNumberofDrawings();
            if (DrawingList.RowCount != 0)
            {
                chkFilter.Enabled = true;
                ShowContextMenuItems(true);
                DrawingList.ContextMenuStrip = contextMenuStrip1;

                // dwg_sfilename is widened and then hidden in the same pass, so it keeps a width
                // of 500 if a user shows it again.
                DrawingList.AutoResizeColumn(1);
                DataGridViewColumn column = DrawingList.Columns["dwg_sfilename"];
                if (column != null) column.Width = 500;
                column = DrawingList.Columns["dwg_lkey"];
                if (column != null) column.Visible = false;
                column = DrawingList.Columns["dwg_sfilename"];
                if (column != null) column.Visible = false;
                // The selection is cleared before the loop, so after the call only rows matching
                // the given keys are selected.
                DrawingList.ClearSelection();
                try
                {                    
                    for (int i = 0; i < selectedrows.Count; i++)
                    {
                        // Each key is found by a linear scan over all grid rows, so the cost grows
                        // with keys times rows. A non-numeric dwg_lkey throws in Convert.ToInt32.
                        // The catch below then reports it and skips the remaining keys.
                        DataGridViewRow dgrow = DrawingList.Rows.Cast<DataGridViewRow>().Where(r => selectedrows[i] == Convert.ToInt32(r.Cells["dwg_lkey"].Value)).FirstOrDefault();
                        if (dgrow != null)
                        {
                            dgrow.Selected = true;
                        }

                    }
                }
                catch (Exception exsr)
                {
                    MessageBox.Show("Fel vid återställning av ritningslista " + exsr.Message + " " + exsr.StackTrace);
                }
                btnsynkdatafromdrawing.Enabled = true;
                btnSynkdatafromdatabase.Enabled = true;
            }
            else
            {
                try
                {
                    chkFilter.Enabled = false;
                    ShowContextMenuItems(false);
                    btnsynkdatafromdrawing.Enabled = false;
                    btnSynkdatafromdatabase.Enabled = false;
                    DrawingList.ContextMenuStrip = contextMenuStrip1;
                    UpdateDrawListHeaders();

                }
                catch (Exception excms)
                {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + excms.Message + " " + excms.StackTrace);
                }
            }
            // A new column selector is built for DrawingList on every call, with a popup limited
            // to 300 by 150 pixels.
            DGVColumnSelector.DataGridViewColumnSelector columnselector;
            columnselector = new DGVColumnSelector.DataGridViewColumnSelector(DrawingList);
            columnselector.MaxHeight = 300;
            columnselector.Width = 150;

        }
            
        /// <summary>
        /// Rebinds the grid and reselects rows by comparing the first cell of each given row with
        /// the first cell of each grid row. Here selection happens before the columns and menus are
        /// set up, unlike in RestoreSelectedDrawing.
        /// </summary>
        private void RestoreSelectedDrawing_OLD(DataGridViewRow[] selectedrows)
        {     
            DataTable dt = DataAccess.GetDrawingList();
            DrawingList.DataSource = dt;
            UpdateLabelNumberofDrawings();


            try
            {                
                for(int i=0; i< selectedrows.Length; i++)
                {
                    DataGridViewRow dgrow = DrawingList.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToInt32(selectedrows[i].Cells[0].Value) == Convert.ToInt32(r.Cells[0].Value)).FirstOrDefault();
                        if (dgrow != null)
                        {
                            dgrow.Selected = true;
                        }
                               
                }
            }
            catch (Exception exsr)
            {
                MessageBox.Show("Fel vid återställning av ritningslista " + exsr.Message + " " + exsr.StackTrace);
            }
            if (DrawingList.RowCount != 0)
            {            
                ShowContextMenuItems(true);
                DrawingList.ContextMenuStrip = contextMenuStrip1;

                DrawingList.AutoResizeColumn(1);
                DataGridViewColumn column = DrawingList.Columns["dwg_sfilename"];
                if (column != null) column.Width = 500;
                column = DrawingList.Columns["dwg_lkey"];
                if (column != null) column.Visible = false;
                column = DrawingList.Columns["dwg_sfilename"];
                if (column != null) column.Visible = false;
                btnsynkdatafromdrawing.Enabled = true;
                btnSynkdatafromdatabase.Enabled = true;
            }
            else
            {                
                try
                {
                    ShowContextMenuItems(false);
                    btnsynkdatafromdrawing.Enabled = false;
                    btnSynkdatafromdatabase.Enabled = false;
                    DrawingList.ContextMenuStrip = contextMenuStrip1;
                }
                catch (Exception excms)
                {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + excms.Message + " " + excms.StackTrace);
                }
            }
            DrawingList.ClearSelection();
            DrawingList.Rows[1].Selected = true;
        }


        /// <summary>
        /// Renames one drawing. The radio states are copied into GblVal first, which records the
        /// current designation mode. Zero or several selected rows stop the call with a message, so
        /// RenameSelectedDrawing always runs with exactly one selected row.
        /// </summary>
        private void renameSelectedDrawingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GblVal.radioGallande = radioGallande.Checked;
            GblVal.radioTidigare = radioTidigare.Checked;

            
            if (DrawingList.SelectedRows.Count == 0)
            {
                DialogResult dialogResult = MessageBox.Show("Please select Drawing to rename and try again", GblVal.productcaption, MessageBoxButtons.YesNo);
                return;
            }
            else if (DrawingList.SelectedRows.Count > 1)
            {
                DialogResult dialogResult = MessageBox.Show("Fler fils val inte tillåten", GblVal.productcaption, MessageBoxButtons.OK);
                return;
            }

            DataGridViewRow[] selectedrows = new DataGridViewRow[DrawingList.SelectedRows.Count];
            DrawingList.SelectedRows.CopyTo(selectedrows, 0);

            RenameSelectedDrawing();

        }

        /// <summary>
        /// Opens frmRename for the selected row's dwg_lkey. On OK, it saves the form data and then
        /// renames both the file on disk and the database record. The new path is in the old file's
        /// folder and is built from the form's lblDokumentbeteckningnew value plus ".dwg". For
        /// example, "C:\P\A.dwg" with new designation "B" becomes "C:\P\B.dwg".
        /// </summary>
        private void RenameSelectedDrawing()
        {
            using (frmRename fm = new frmRename())
            {

                fm.SelectedDwgLkey = Convert.ToInt32(DrawingList.SelectedRows[0].Cells["dwg_lkey"].Value);

                if (fm.ShowDialog() == DialogResult.OK)
                {

                    DataAccess.updateDrawingData(fm.Formdata, fm.SelectedDwgLkey);
                    if (DataAccess.GetDrawingDataRow(fm.SelectedDwgLkey).Rows.Count > 0)
                    {
                        // Column 1 of the drawing data row holds the drawing's current file path,
                        // which is the source of the move.
                        string fromfile = Convert.ToString(DataAccess.GetDrawingDataRow(fm.SelectedDwgLkey).Rows[0][1]);
                        FileInfo tofl = new FileInfo(new FileInfo(fromfile).Directory.FullName + "\\" + fm.Formdata.GetStrParam("lblDokumentbeteckningnew") + ".dwg");
                        // The database record gets the new name only after the file is moved. If
                        // File.Move fails, the error is shown and the record keeps the old name.
                        try
                        {
                            File.Move(fromfile, tofl.FullName);
                            DataAccess.RenameDrawing(tofl, fm.SelectedDwgLkey);
                        }
                        catch (Exception exrenname)
                        {
                            MessageBox.Show("Error Rename drawing " + exrenname.Message + " " + exrenname.StackTrace);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Keeps selectedRows in the order rows were selected, keyed 1, 2, 3 and so on. Whenever
        /// exactly one row is selected, the list starts over. Each selected row whose dwg_lkey is
        /// not yet stored is appended. Example: clicking key 7 gives {1:7}, and then ctrl-clicking
        /// key 3 gives {1:7, 2:3}.
        /// </summary>
        private void DrawingList_SelectionChanged(object sender, EventArgs e)
        {

           if (DrawingList.SelectedRows.Count == 1)
            {
                selectedRows = new SortedList<int, DataGridViewRow>();                
            }
            foreach (DataGridViewRow row in DrawingList.SelectedRows)
            {
                int searchforlkeyvalue = Convert.ToInt32(row.Cells["dwg_lkey"].Value);
                DataGridViewRow findrow = selectedRows.Values.ToArray().Where(i => Convert.ToInt32(i.Cells["dwg_lkey"].Value) == searchforlkeyvalue).FirstOrDefault();
                if (findrow == null)
                {
                    selectedRows.Add(selectedRows.Count + 1, row);
                }                
            }
        }
      
       #endregion
        #region PlugInEvents        

        /// <summary>
        /// Does nothing, so validation of the tab control is never cancelled.
        /// </summary>
        private void TabControl1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {                     
        }

        // Sync Database from Drawing
        private void syncDbFromDwgtoolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Syncs the project database from the selected drawings and then refreshes the project
            // fields. Elapsed times are logged with AppendLogC at two points.
            Stopwatch stopWatch = Stopwatch.StartNew();

            // FILEDIA is saved before any work and written back near the end of the method.
            object filedia = DLLWraper.GetSystemVariable("FILEDIA");


            // Stops unless drawings exist and all of them are closed in the CAD program.
            if (!ValidateDrawingExists()) return;
            if (!ValidateAllDrawingsClosed()) return;

            // This list is reset to empty before the sync and read after it. If it holds keys
            // afterwards, the grid is reloaded and those keys are reselected.
            GblVal.syncDbFromDwgtoolStripMenuItem1_selectedrawings = new List<int>();
            if (DrawingList.SelectedRows.Count != 0)
            {
                // Any earlier error log is deleted first, so a log present after the sync belongs
                // to this run. That log is then opened in Notepad.
                GblVal.ErrorFilesLog = iutility.GblVal.AppPath + @"\ErrorFilesLog.txt";
                if (File.Exists(GblVal.ErrorFilesLog))
                {
                    File.Delete(GblVal.ErrorFilesLog);
                }
                DatabaseDrawingSyncBL.SyncDatabaseFromDrawing(DrawingList.SelectedRows);
                if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);

            }
            GblVal.AppendLogC("check 1" + stopWatch.ElapsedMilliseconds.ToString());
            if (GblVal.syncDbFromDwgtoolStripMenuItem1_selectedrawings.Count != 0) RestoreSelectedDrawing(GblVal.syncDbFromDwgtoolStripMenuItem1_selectedrawings);

            // Refills the RIT, DATUM and PROJNR combos from the current user's project rows. A row
            // whose pro_sname matches cmbrit, cmbdatum or cmbprojnr (any case) adds its non-empty
            // value to that combo once. The row count is kept to choose the branches below.
            int current_user_number_of_rows = 0;
            if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty)
            {
                DataTable cmbdt = DataAccess.getProjectDataCurrentUser();
                if (cmbdt != null)
                {
                    cmbRIT.Items.Clear();
                    cmbDATUM.Items.Clear();
                    cmbPROJNR.Items.Clear();
                    current_user_number_of_rows = cmbdt.Rows.Count;
                    foreach (DataRow row in cmbdt.Rows)
                    {
                        string sname = Convert.ToString(row["pro_sname"]);
                        string svalue = Convert.ToString(row["pro_svalue"]);
                        // Rows with an empty value are skipped, so combos never get blank entries.
                        if (string.IsNullOrEmpty(svalue)) continue;
                        if (!string.IsNullOrEmpty(sname) && sname.ToLower() == "cmbrit")
                            if (!cmbRIT.Items.Contains(svalue))
                            {
                                cmbRIT.Items.Add(svalue);
                            }
                        if (!string.IsNullOrEmpty(sname) && sname.ToLower() == "cmbdatum")
                            if (!cmbDATUM.Items.Contains(svalue))
                            {
                                cmbDATUM.Items.Add(svalue);
                            }
                        if (!string.IsNullOrEmpty(sname) && sname.ToLower() == "cmbprojnr")
                            if (!cmbPROJNR.Items.Contains(svalue))
                            {
                                cmbPROJNR.Items.Add(svalue);
                            }
                    }
                }
            }

            DataConverter.DataMapToCtls(DataAccess.getProjectData(), projectdata.Controls);
            // Only when the registration flag reads "true" (any case) are the combo texts set. For
            // each field, the current user's newest row (highest pjd_lkey) wins. When the user has
            // no such row, the value comes from the project data keys RIT, DATUM or PROJNR.
            if (GblVal.IxdeRoReg.Registered != null && GblVal.IxdeRoReg.Registered != string.Empty && GblVal.IxdeRoReg.Registered.ToLower() == "true")
            {
                DataMap paradata = DataAccess.getProjectData();
                if (current_user_number_of_rows != 0)
                {
                    DataTable dt = DataAccess.getProjectDataCurrentUser();
                    // Single quotes in the user name are doubled for the DataTable.Select filter
                    // literal, so a name containing an apostrophe stays one string value.
                    string currentusername = (GblVal.getWindowsCurrentUserName() ?? string.Empty).Replace("'", "''");
                    DataRow[] rows = dt.Select("pro_username = '" + currentusername + "' and pro_sname='cmbrit'", "pjd_lkey desc");
                    if (rows.Length != 0)
                    {
                        cmbRIT.Text = Convert.ToString(rows[0]["pro_svalue"]);
                    }
                    else
                    {
                        cmbRIT.Text = paradata.GetStrParam("RIT");
                    }
                    rows = dt.Select("pro_username = '" + currentusername + "' and pro_sname='cmbdatum'", "pjd_lkey desc");
                    if (rows.Length != 0)
                    {
                        cmbDATUM.Text = Convert.ToString(rows[0]["pro_svalue"]);
                    }
                    else
                    {
                        cmbDATUM.Text = paradata.GetStrParam("DATUM");
                    }
                    rows = dt.Select("pro_username = '" + currentusername + "' and pro_sname='cmbprojnr'", "pjd_lkey desc");
                    if (rows.Length != 0)
                    {
                        cmbPROJNR.Text = Convert.ToString(rows[0]["pro_svalue"]);
                    }
                    else
                    {
                        cmbPROJNR.Text = paradata.GetStrParam("PROJNR");
                    }
                }
                else
                {
                    cmbRIT.Text = paradata.GetStrParam("RIT");
                    cmbDATUM.Text = paradata.GetStrParam("DATUM");
                    cmbPROJNR.Text = paradata.GetStrParam("PROJNR");
                }
            }
            // When the current user has no project rows, the form's project, standards, text and
            // logo values are written to the project database. Otherwise nothing is written.
            if (current_user_number_of_rows !=0)
            {
                // do nothing
                
            }
            else
            {
                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                List<string> sqllist = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                DataAccess.updateDrawingDataMSql(sqllist);
            }
            DataConverter.DataMapToCtls(DataAccess.getProjectData(), logodata.Controls);

            DLLWraper.SetSystemVariable("FILEDIA", filedia);

            addnewdrawingandclose = true;
            GblVal.AppendLogC("after update " + stopWatch.ElapsedMilliseconds.ToString());
            // Activates the form, restores it and brings it to the front after the CAD work.
            this.Activate();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();


        }

        /// <summary>
        /// Shows the project path and decides whether "save as" is allowed. The path is shown
        /// either as "..\" plus the project file's folder name (C:\Proj\Net.sqlite shows "..\Proj")
        /// or as the UNC path. The existing project file is compared case-insensitively with
        /// PROJECT_PATH plus PROJECT_NAME plus ".sqlite". A match turns save-as off. A different
        /// existing file turns it on. When the file is missing, EnableSaveAs is left as it was.
        /// </summary>
        private void PROJECT_PATH_TextChanged(object sender, EventArgs e)
        {
           
            if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty)
            {
                if (chkShowRelativePath.Checked)
                {
                    if (GblVal.CurrentProjectPath != null) PROJECT_PATHD.Text = @"..\" + new FileInfo(GblVal.CurrentProjectPath).Directory.Name;
                }
                else
                {
                    if (GblVal.CurrentProjectPath != null) PROJECT_PATHD.Text = GblVal.UNCPath(GblVal.CurrentProjectPath);
                }

                FileInfo eligible_filename = new FileInfo(PROJECT_PATH.Text + @"\" + PROJECT_NAME.Text + ".sqlite");
                FileInfo existing_filename = new FileInfo(GblVal.CurrentProjectPath);
                if (existing_filename.Exists == true && existing_filename.FullName.ToLower() == eligible_filename.FullName.ToLower())
                {
                    btnSave.Text = "Spara projekt";
                    EnableSaveAs = false; // can not save as 
                }
                else if (existing_filename.Exists == true)
                {
                    EnableSaveAs = true; // can save as
                }
            }
            EnableSaveButton();
            
        }
        /// <summary>
        /// Choosing the earlier-designation mode disables the free designation box and clears its
        /// checkbox, then clears the file name for creating a document.
        /// </summary>
        private void radioTidigare_CheckedChanged(object sender, EventArgs e)
        {
            EnableSaveButton();
            if (radioTidigare.Checked)
            {
                lblDokumentbeteckningnew.Enabled = false;
                chkFridokumentbeteckning.Checked = false;
                chkFridokumentbeteckning.Text = "Fri dokumentbeteckning";
            }
            ClearSkapaDokumentFileName();
        }
        /// <summary>
        /// The free designation box is enabled only when its checkbox is checked and radioGallande
        /// is not, since the last check overrides the first.
        /// </summary>
        private void chkFridokumentbeteckning_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFridokumentbeteckning.Checked)
            {
                lblDokumentbeteckningnew.Enabled = true;
            }
            else
            {
                lblDokumentbeteckningnew.Enabled = false;
            }
            if (radioGallande.Checked)
            {
                lblDokumentbeteckningnew.Enabled = false;
            }
            UpdateDrawingName();
        }


        /// <summary>
        /// Mirrors the designation into DOKBET1 with "&amp;&amp;" collapsed to "&amp;", so
        /// "A&amp;&amp;B" shows as "A&amp;B". The source is the edit box in radioTidigare mode and
        /// lblDokumentbeteckningnewForObjekt otherwise. It also fills txtPROVP with "-ProvP" when
        /// empty. In radioTidigare mode, btnCreateDWG is enabled only while the designation is
        /// non-empty.
        /// </summary>
        private void lblDokumentbeteckningnew_TextChanged(object sender, EventArgs e)
        {
            if (radioTidigare.Checked)
            {
                DOKBET1.Text = lblDokumentbeteckningnew.Text.Replace("&&","&");
            }
            else
            {
                DOKBET1.Text = lblDokumentbeteckningnewForObjekt.Replace("&&", "&");
            }
            if (txtPROVP.Text == string.Empty)
            {
                txtPROVP.Text = "-ProvP";
            }
            if (radioTidigare.Checked)
            {
                if (lblDokumentbeteckningnew.Text != string.Empty)
                {
                    btnCreateDWG.Enabled = true;
                }
                else
                {
                    btnCreateDWG.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Lopnummer is enabled exactly when the designation box is disabled, except under
        /// radioGallande, where it is always enabled.
        /// </summary>
        private void lblDokumentbeteckningnew_EnabledChanged(object sender, EventArgs e)
        {
            Lopnummer.Enabled = !lblDokumentbeteckningnew.Enabled;
            if (radioGallande.Checked)
            {
                Lopnummer.Enabled = true;
            }
            if (radioTidigare.Checked)
            {
                if (lblDokumentbeteckningnew.Text != string.Empty)
                {
                    btnCreateDWG.Enabled = true;
                }
                else
                {
                    btnCreateDWG.Enabled = false;
                }

                
            }
        }

        /// <summary>
        /// Imports drawing files into the project after several checks. Each file is resolved to
        /// its UNC path and must have full access rights; the first failure stops the whole import.
        /// All files must sit in the project file's folder (compared case-insensitively) and none
        /// may be locked. Any folder or lock problem is reported and nothing is imported.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            object filedia = DLLWraper.GetSystemVariable("FILEDIA");

            // The importdlg dialog is shown modally before the file picker, whatever its result.
            importdlg dlg = new importdlg();
            dlg.ShowDialog();

            OpenFileDialog openFileDia = new OpenFileDialog();
            openFileDia.Filter = "*.dwg|*.dwg";
            openFileDia.Title = "Välj TELE ritningsfil";
            openFileDia.Multiselect = true;

            StringBuilder sbnotValidTeleDrawings = new StringBuilder();
            bool invalidteledrawings = false;


            if (openFileDia.ShowDialog() == DialogResult.OK)
            {
                List<FileInfo> badlocations = new List<FileInfo>();
                List<FileInfo> badfilelocks = new List<FileInfo>();
                FileInfo currfl = new FileInfo(GblVal.CurrentProjectPath);

                foreach (string fl in openFileDia.FileNames)
                {
                    FileInfo file = new FileInfo(GblVal.UNCPath(fl));

                    if (!access_permission(file.Directory.FullName))
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till:", GblVal.productcaption);
                        return;
                    }

                    if (currfl.Directory.FullName.ToLower() != file.Directory.FullName.ToLower())
                    {
                        badlocations.Add(file);
                    }

                    if (IsFileLocked(file))
                    {
                        badfilelocks.Add(file);
                    }
                }

                if (badlocations.Count != 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Vald file är inte giltig.");
                    sb.AppendLine("");
                    sb.AppendLine("Filen saknar struktur för hantering av textsträngar från projektdatabasen.");
                    sb.AppendLine("DWG-filen/filerna till projektets mapp " + currfl.Directory.FullName + ".");

                    MessageBox.Show(sb.ToString());
                    return;
                }

                if (badfilelocks.Count != 0)
                {
                    string invalidfilenamesreason = "Filen är öppen. Stäng den öppna filen och försök igen.";
                    frmInvalidFiles ef = new frmInvalidFiles(invalidfilenamesreason, badfilelocks.ToArray());
                    DialogResult resef = ef.ShowDialog();
                    return;
                }

                List<FileInfo> notvaliddrawings = new List<FileInfo>();
                foreach (string fl in openFileDia.FileNames)
                {
                    // Files not ending in ".dwg" are skipped.
                    if (fl.ToLower().EndsWith(".dwg"))
                    {
                        // start add filter
                        if (GblVal.acadexe == "2012")
                        {
                            if(DwgIs2013(fl))
                            {
                                MessageBox.Show("Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                continue;

                            }

                        }
                        else
                        {
                            if (DwgIs2018(fl))
                            {
                                FileInfo flfl = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                                if (GblVal.ParentModuleName.ToLower() == "acad")
                                {
                                    if (flfl.FullName.ToLower().Contains("2018") ||
                                        flfl.FullName.ToLower().Contains("2019") ||
                                        flfl.FullName.ToLower().Contains("2020") ||
                                        flfl.FullName.ToLower().Contains("2021") ||
                                        flfl.FullName.ToLower().Contains("2022")
                                       )
                                    {
                                        // do nothing
                                    }
                                    else
                                    {
                                        MessageBox.Show("Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                        continue;

                                    }
                                }
                                else if (GblVal.ParentModuleName.ToLower() == "bcad")
                                {
                                    if (flfl.FullName.ToLower().Contains("v18") ||
                                        flfl.FullName.ToLower().Contains("v19") ||
                                        flfl.FullName.ToLower().Contains("v20") ||
                                        flfl.FullName.ToLower().Contains("v21") ||
                                        flfl.FullName.ToLower().Contains("v22")
                                       )
                                    {
                                        // do nothing
                                    }
                                    else
                                    {
                                        MessageBox.Show("Ritningen kan inte hanteras eftersom den är skapat i ett nyare filformat.");
                                        continue;

                                    }
                                }



                                
                            }
                        }
                        // end add filter
                    }
                    else
                    {
                        continue;
                    }

                    // The detected type picks the import path: TELE drawings are added to the
                    // project and TELEREG drawings go through the TELEREG import. Any other type
                    // is collected and listed in frmInvalidFiles after the grid is refreshed once.
                    DrawingType xrdt =
                        ValidateTeleDrawing(GblVal.UNCPath(fl));
                    if (xrdt == DrawingType.TELE)
                    {
                        AddDrawingToProject(GblVal.UNCPath(fl));
                    }
                    else if (xrdt == DrawingType.TELEREG)
                    {
                        DataAccess.ImportTeleregDrawings(
                            new List<string>() {GblVal.UNCPath(fl)});
                    }
                    else
                    {
                        invalidteledrawings = true;
                        sbnotValidTeleDrawings.AppendLine(fl);
                        notvaliddrawings.Add(new FileInfo(GblVal.UNCPath(fl)));
                    }
                }
                UpdateDrawingList();
                if (invalidteledrawings)
                {
                    string invalidfilenamesreason = "Ogiltlig fil(er) ";
                    frmInvalidFiles ef = new frmInvalidFiles(invalidfilenamesreason, notvaliddrawings.ToArray());
                    DialogResult resef = ef.ShowDialog();
                }
            }

            DLLWraper.SetSystemVariable("FILEDIA", filedia);
        }

        /// <summary>
        /// Asks the CAD host for the drawing's type, using the layer name list, and keeps the
        /// result only when it fits the mode. TELEREG counts only when istidigare is true and TELE
        /// only when it is false; every other combination gives INVALID. For example, a TELE
        /// drawing checked with istidigare true returns INVALID.
        /// </summary>
        public static DrawingType ValidateTeleDrawing(string filename, bool istidigare)
        {
            string[] layernames = { "ritram a3l", "ritram a4l", "ritram a4s2", "ritram a4s", "m_s1gs", "monteringsritning kabel rad hel",
                "a4l", "blankett1", "blankett2" ,"blankett3","blankett4","blankett5","blankett6","blankett619","blankett7","blankett9","blankett10"
                ,"blankett11","blankett12","blankett13","blankett14","blankett15","blankett16","blankett17","blankett18","blankett19","blankett20","blankett21"
                ,"blankett22","blankett2gs","blankett5gs","blankett6gs","blankett7gs","blankett14gs","blankett19gs" };

            DrawingType rdt = DLLWraper.GetDrawingType(filename, layernames);

            if (rdt == DrawingType.TELEREG && istidigare == true)
            {
                return DrawingType.TELEREG;
            }
            else if (rdt == DrawingType.TELE && istidigare == false)
            {
                return DrawingType.TELE;
            }
            else
            {
                return DrawingType.INVALID;
            }
        }
        #endregion

        
    }
}
