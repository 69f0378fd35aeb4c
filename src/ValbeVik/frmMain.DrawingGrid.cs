/*
 * Drives the main form's drawing grid and the work-list menus that act on it. Each refresh loads a
 * DataTable from DataAccess into DrawingList and turns the buttons and context menu on or off by
 * row count. It then renames and hides columns and reapplies saved column visibility and widths,
 * which are keyed by the renamed header text, so the renaming has to come first. The work-list
 * submenus are rebuilt from names stored in the project settings file, and each item's Click
 * handler uses the item's own text as the work-list name. Title-block editing, save-as and the
 * settings save on cancel read either the grid's selected rows, through their hidden dwg_lkey
 * cell, or global values held in GblVal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iutility;
using System.Data.SQLite;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Diagnostics;
using DGVColumnSelector;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.ServiceModel;

namespace ValbeVik {
    public partial class frmMain : Form {
         
        /// <summary>
        /// Update DrawingList Headers
        /// </summary>
        private void UpdateDrawListHeaders() {
            // AutoResizeColumn throws when the grid has fewer than two columns, for example before
            // any data is bound, and the empty catch keeps that from stopping the column setup
            // below.
            try {
                DrawingList.AutoResizeColumn(1);
            } catch (Exception) { }
            // Any lookup by column name returns null when the bound DataTable lacks that column,
            // so each change is guarded and a missing column is simply skipped.
            try {
                // configure Column
                DataGridViewColumn columnz = DrawingList.Columns["dwg_sfilename"];
                if (columnz != null) columnz.Width = 500;
                columnz = DrawingList.Columns["dwg_lkey"];
                if (columnz != null) columnz.Visible = false;
                columnz = DrawingList.Columns["dwg_sfilename"];
                if (columnz != null) columnz.Visible = false;
                DataGridViewColumn column1 = DrawingList.Columns["object"];
                if (column1 != null) column1.Visible = false;
                int colnum = DrawingList.Columns.Count;
                column1 = DrawingList.Columns["SearchPath"];
                if (column1 != null) column1.HeaderText = "Sökväg";
                column1 = DrawingList.Columns["FileName"];
                if (column1 != null) column1.HeaderText = "FilNamn";
                column1 = DrawingList.Columns["dwg_RSearchPath"];
                if (column1 != null) column1.HeaderText = "Relativ Sökväg";
                column1 = DrawingList.Columns["Date"];
                if (column1 != null) column1.HeaderText = "Datum";
                column1 = DrawingList.Columns["DrawingName"];
                if (column1 != null) column1.HeaderText = "Ritningsnamn";
                column1 = DrawingList.Columns["CreationDate"];
                if (column1 != null) column1.HeaderText = "Skapad den";
                column1 = DrawingList.Columns["PROJNR"];
                if (column1 != null) column1.HeaderText = "Projektnummer";
                column1 = DrawingList.Columns["RIT"];
                if (column1 != null) column1.HeaderText = "Ritad/Konstruerad av";
                column1 = DrawingList.Columns["BLANKETTYPListParent"];
                if (column1 != null) column1.Visible = false;
                // RevDate is moved to sit right after the first column whose header reads REV in
                // any letter case. For example, with REV at display index 4, RevDate gets display
                // index 5 and the columns after it shift one place right. With no such header,
                // RevDate keeps its place.
                int revindex = -1;
                foreach (DataGridViewColumn dc in DrawingList.Columns) {
                    if (dc.HeaderText.ToUpper() == "REV") {
                        revindex = dc.DisplayIndex;
                        break;
                    }
                }
                column1 = DrawingList.Columns["RevDate"];
                if (column1 != null) {
                    column1.HeaderText = "Revideringsdatum";
                    if (revindex != -1) {
                        column1.DisplayIndex = revindex + 1;
                    }
                }
                // This search only finds the SearchPath column because that column's header was
                // renamed above, so the rename must run first; the match relies on ToUpper turning
                // ö into Ö.
                revindex = -1;
                foreach (DataGridViewColumn dc in DrawingList.Columns) {
                    if (dc.HeaderText.ToUpper() == "SÖKVÄG") {
                        revindex = dc.DisplayIndex;
                        break;
                    }
                }
                // The relative path column is placed directly after the search path column, the
                // same way RevDate follows REV.
                column1 = DrawingList.Columns["dwg_RSearchPath"];
                if (column1 != null) {
                    column1.HeaderText = "Relativ Sökväg";
                    if (revindex != -1) {
                        column1.DisplayIndex = revindex + 1;
                    }
                }
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Reloads the full drawing list and rebuilds everything that depends on it. With rows
        /// present, the filter box, context menu items, sync buttons and work-list menus are
        /// enabled; with none, they are disabled. The two UpdateDrawingListFiltered overloads below
        /// follow the same steps with other data sources.
        /// </summary>
        public void UpdateDrawingList() {
            DataTable dt = DataAccess.GetDrawingList();
            DrawingList.DataSource = dt;
            UpdateLabelNumberofDrawings();
            if (DrawingList.RowCount != 0) {
                chkFilter.Enabled = true;
                ShowContextMenuItems(true);
                if (add2WorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == "Skapa en ny arbetslista").FirstOrDefault() == null) {
                    var menuItem = add2WorkSetToolStripMenuItem.DropDownItems.Add("Skapa en ny arbetslista");
                    menuItem.Click += new EventHandler(Item1_Click);
                }
                // Rebuilds all work-list submenus from the settings file, which also re-adds the
                // create item above with a fresh handler.
                UpdateToolStripMenuItems();

                DrawingList.ContextMenuStrip = contextMenuStrip1;
                // The saved visibility and width maps are keyed by displayed header text, so they
                // only match the renamed headers once this call has run.
                UpdateDrawListHeaders();
                // A column whose header is not a key in the saved map keeps the visibility set by
                // UpdateDrawListHeaders.
                if(GblVal.GridVisibleHeaders!=null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridVisibleHeaders.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Visible = GblVal.GridVisibleHeaders.GetBoolParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                // Saved widths override the widths set above, including the automatic resize of
                // column 1.
                if (GblVal.GridHeaderWidths != null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridHeaderWidths.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Width = GblVal.GridHeaderWidths.GetIntParam(DrawingList.Columns[i].HeaderText);
                        }
                    }                    
                
                btnsynkdatafromdrawing.Enabled = true;
                btnSynkdatafromdatabase.Enabled = true;
            }
            else {
                try {
                    chkFilter.Enabled = false;
                    ShowContextMenuItems(false);
                    btnsynkdatafromdrawing.Enabled = false;
                    btnSynkdatafromdatabase.Enabled = false;
                    // The context menu stays attached even when the grid is empty, with its items
                    // toggled by ShowContextMenuItems(false) just above.
                    DrawingList.ContextMenuStrip = contextMenuStrip1;
                    UpdateDrawListHeaders();
                }
                catch (Exception ex) {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + ex.Message + " " + ex.StackTrace);
                }
            }

            // A new column selector is attached to the grid on every refresh, whether or not the
            // grid has rows.
            DataGridViewColumnSelector dvc = new DataGridViewColumnSelector(DrawingList);
            dvc.MaxHeight = 300;
            dvc.Width = 150;
        }

        /// <summary>
        /// Creates a named work list from the selected rows. It keeps asking for a name until it
        /// gets one that is not empty, not "Alla" in any letter case (that name belongs to the
        /// show-all item) and not already stored among the project's tworksetdef names. Cancel ends
        /// the method without saving anything.
        /// </summary>
        private void Item1_Click(object sender, EventArgs e) {
            try {
                if (DrawingList.SelectedRows.Count == 0) {
                    DialogResult res = MessageBox.Show("Välj fil att Lägg till.. Och försök igen", GblVal.productcaption, MessageBoxButtons.YesNo);
                    return;
                }
                string name = "";
                while (string.IsNullOrEmpty(name)) {
                    if (ShowInputDialogWorkSet(ref name, 0, 0) == DialogResult.Cancel) {
                        return;
                    }
                    if (name.ToUpper() == "ALLA") {
                        name = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);
                    }
                    // Stored names are read again on every pass, and the duplicate check is case
                    // sensitive, so a name that differs from an existing one only in letter case
                    // is accepted.
                    string[] itemnamez = IxdeRoTELESettingsBL.ReadWorkSetSaveNames(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
                    if (itemnamez.Contains(name)) {
                        name = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);
                    }
                }
                // The selected keys are packed into one map as dwg_lkey0, dwg_lkey1 and so on. For
                // two selected rows with keys 12 and 40, the map holds dwg_lkey0 = "12" and
                // dwg_lkey1 = "40". Itm_Add and Itm_Remove build a map of the same shape.
                DataMap dmp = new DataMap();
                for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {
                    int lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                    dmp.SetParam("dwg_lkey" + i.ToString(), lkey.ToString());
                }

                IxdeRoTELESettingsBL.BulkInsertWorkSet(PROJECT_NAME.Text, dmp, new FileInfo(GblVal.CurrentProjectPath), name);
                // Reloads the menus so the new name appears under add, delete, show and remove.
                UpdateToolStripMenuItems();
            }
            catch (Exception ex) {
                MessageBox.Show("Fel vid sparande av WorkSet Name " + ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
        }
        /// <summary>
        /// Rebuilds the four work-list submenus from scratch. After clearing them, it adds the
        /// create item and the Alla item, then one item per stored name in each submenu, each wired
        /// to its own handler. The per-name existence checks also skip a name that appears twice in
        /// the stored list.
        /// </summary>
        private void UpdateToolStripMenuItems() {
            string[] itemnames = IxdeRoTELESettingsBL.ReadWorkSetSaveNames(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
            // A non-empty result means one or more work lists are active, and it decides which
            // show item is checked.
            string[] aciveWorksetName = IxdeRoTELESettingsBL.ReadActiveWorkSetSaveName(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
            add2WorkSetToolStripMenuItem.DropDownItems.Clear();
            deleteWorkSetToolStripMenuItem.DropDownItems.Clear();
            showWorkSetToolStripMenuItem.DropDownItems.Clear();
            removeFromWorkSetToolStripMenuItem.DropDownItems.Clear();
            // The submenus were just cleared, so this check always passes and the create item is
            // added fresh on every rebuild.
            if (add2WorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == "Skapa en ny arbetslista").FirstOrDefault() == null) {
                var menuItem = add2WorkSetToolStripMenuItem.DropDownItems.Add("Skapa en ny arbetslista");
                menuItem.Click += new EventHandler(Item1_Click);
            }
            if (showWorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == "Alla").FirstOrDefault() == null) {
                var menuItem = showWorkSetToolStripMenuItem.DropDownItems.Add("Alla");
                var trit = menuItem as ToolStripMenuItem;
                // Alla is checked only when no work list is active.
                if (trit != null && aciveWorksetName.Length == 0) {
                    trit.Checked = true;
                    trit.CheckState = CheckState.Checked;                      
                } else {
                    trit.Checked = false;
                    trit.CheckState = CheckState.Unchecked;                    
                }
                menuItem.Click += new EventHandler(Itm_Show);
            }                    
            for (int i = 0; i < itemnames.Length; i++) {
                if (add2WorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == itemnames[i]).FirstOrDefault() == null) {
                    var menuItem = add2WorkSetToolStripMenuItem.DropDownItems.Add(itemnames[i]);
                    menuItem.Click += new EventHandler(Itm_Add);
                }
                if (deleteWorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == itemnames[i]).FirstOrDefault() == null) {
                    var menuItem = deleteWorkSetToolStripMenuItem.DropDownItems.Add(itemnames[i]);
                    menuItem.Click += new EventHandler(Ditm_Click);
                }
                if (showWorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == itemnames[i]).FirstOrDefault() == null) {
                    var menuItem = showWorkSetToolStripMenuItem.DropDownItems.Add(itemnames[i]);
                    var trit = menuItem as ToolStripMenuItem;
                    // When work lists are active, a show item is checked if its name is among
                    // them; when none are active, the named items are left unchecked.
                    if (trit != null && aciveWorksetName.Length > 0){
                        if (aciveWorksetName.Contains(itemnames[i])) {
                            trit.Checked = true;
                            trit.CheckState = CheckState.Checked;
                        } else {
                            trit.Checked = false;
                            trit.CheckState = CheckState.Unchecked;
                        }
                    }
                    menuItem.Click += new EventHandler(Itm_Show);
                }
                if (removeFromWorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == itemnames[i]).FirstOrDefault() == null) {
                    var menuItem = removeFromWorkSetToolStripMenuItem.DropDownItems.Add(itemnames[i]);
                    menuItem.Click += new EventHandler(Itm_Remove);
                }
            }
        }

        /// <summary>
        /// Deletes the work list named by the clicked item's text, then rebuilds the menus so that
        /// name disappears from all four submenus.
        /// </summary>
        private void Ditm_Click(object sender, EventArgs e) {
            var item = sender as ToolStripDropDownItem;
            IxdeRoTELESettingsBL.DeleteWorkSet(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath), item.Text);
            UpdateToolStripMenuItems();
        }

        /// <summary>
        /// Stores "0" in the active-list flag of every selected drawing, while
        /// Add2ActivelistToolStripMenuItem_Click below stores "1". This flag is kept per drawing,
        /// apart from the named work lists.
        /// </summary>
        private void RemoveFromActivelistToolStripMenuItem_Click(object sender, EventArgs e) {
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {
                int lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                DataAccess.updateDrawingDataActiveList("0", lkey);
            }
        }

        private void Add2ActivelistToolStripMenuItem_Click(object sender, EventArgs e) {
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {
                int lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                DataAccess.updateDrawingDataActiveList("1", lkey);
            }
        }

        /// <summary>
        /// Adds all selected drawings to the work list named by the clicked item. The menus are not
        /// rebuilt because the set of names does not change.
        /// </summary>
        private void Itm_Add(object sender, EventArgs e) {
            var item = sender as ToolStripDropDownItem;
            DataMap dmp = new DataMap();
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {
                int lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                dmp.SetParam("dwg_lkey" + i.ToString(), lkey.ToString());
            }
            IxdeRoTELESettingsBL.BulkInsertWorkSet(PROJECT_NAME.Text, dmp, new FileInfo(GblVal.CurrentProjectPath), item.Text);
        }

        /// <summary>
        /// Removes the selected drawings from the work list named by the clicked item, using the
        /// same dwg_lkey0, dwg_lkey1 key map as the add handlers.
        /// </summary>
        private void Itm_Remove(object sender, EventArgs e) {
            var item = sender as ToolStripDropDownItem;
            DataMap dmp = new DataMap();
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {
                int lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                dmp.SetParam("dwg_lkey" + i.ToString(), lkey.ToString());
            }
            IxdeRoTELESettingsBL.RemoveDwgFromWorkSet(PROJECT_NAME.Text, dmp, new FileInfo(GblVal.CurrentProjectPath), item.Text);            
        }
        /// <summary>
        /// Alla calls ShowAllFromWorkSet and then shows the whole project again; any other name
        /// fetches that work list's drawings and shows only those.
        /// </summary>
        private void Itm_Show(object sender, EventArgs e) {
            var item = sender as ToolStripDropDownItem;
            if (item.Text.ToUpper() == "ALLA") {
                IxdeRoTELESettingsBL.ShowAllFromWorkSet(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath));
                UpdateDrawingList();
            } else {
                string[] dwgz = IxdeRoTELESettingsBL.ShowDwgFromWorkSet(PROJECT_NAME.Text, new FileInfo(GblVal.CurrentProjectPath), item.Text);
                UpdateDrawingListFiltered(dwgz);
            }
        }

        /// <summary>
        /// Shows the drawings returned by GetActiveDrawingList through the parameterless overload.
        /// </summary>
        private void ShowActiveFileListtoolStripMenuItem_Click(object sender, EventArgs e) {
            UpdateDrawingListFiltered();
        }

        /// <summary>
        /// Same refresh as UpdateDrawingList, but bound to the drawings returned for the given
        /// entries. An empty result takes the disabled branch, just like an empty project.
        /// </summary>
        public void UpdateDrawingListFiltered(string[] dwgs) {
            DataTable dt = DataAccess.GetDrawingListFiltered(dwgs);
            DrawingList.DataSource = dt;
            UpdateLabelNumberofDrawings();
            if (DrawingList.RowCount != 0) {
                chkFilter.Enabled = true;
                ShowContextMenuItems(true);
                if (add2WorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == "Skapa en ny arbetslista").FirstOrDefault() == null) {
                    var menuItem = add2WorkSetToolStripMenuItem.DropDownItems.Add("Skapa en ny arbetslista");
                    menuItem.Click += new EventHandler(Item1_Click);
                }
                UpdateToolStripMenuItems();

                DrawingList.ContextMenuStrip = contextMenuStrip1;
                UpdateDrawListHeaders();
                if (GblVal.GridVisibleHeaders != null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridVisibleHeaders.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Visible = GblVal.GridVisibleHeaders.GetBoolParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                if (GblVal.GridHeaderWidths != null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridHeaderWidths.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Width = GblVal.GridHeaderWidths.GetIntParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                btnsynkdatafromdrawing.Enabled = true;
                btnSynkdatafromdatabase.Enabled = true;
            } else {
                try {
                    chkFilter.Enabled = false;
                    ShowContextMenuItems(false);
                    btnsynkdatafromdrawing.Enabled = false;
                    btnSynkdatafromdatabase.Enabled = false;
                    DrawingList.ContextMenuStrip = contextMenuStrip1;
                    UpdateDrawListHeaders();
                } catch (Exception ex) {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + ex.Message + " " + ex.StackTrace);
                }
            }

            DataGridViewColumnSelector dvc = new DataGridViewColumnSelector(DrawingList);
            dvc.MaxHeight = 300;
            dvc.Width = 150;
        }
        /// <summary>
        /// Same refresh again, bound to the result of GetActiveDrawingList.
        /// </summary>
        public void UpdateDrawingListFiltered() {
            DataTable dt = DataAccess.GetActiveDrawingList();
            DrawingList.DataSource = dt;
            UpdateLabelNumberofDrawings();
            if (DrawingList.RowCount != 0) {
                chkFilter.Enabled = true;
                ShowContextMenuItems(true);
                if (add2WorkSetToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().Where(t => t.Text == "Skapa en ny arbetslista").FirstOrDefault() == null) {
                    var menuItem = add2WorkSetToolStripMenuItem.DropDownItems.Add("Skapa en ny arbetslista");
                    menuItem.Click += new EventHandler(Item1_Click);
                }
                UpdateToolStripMenuItems();

                DrawingList.ContextMenuStrip = contextMenuStrip1;
                UpdateDrawListHeaders();
                if (GblVal.GridVisibleHeaders != null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridVisibleHeaders.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Visible = GblVal.GridVisibleHeaders.GetBoolParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                if (GblVal.GridHeaderWidths != null)
                    for (int i = 0; i < DrawingList.Columns.Count; i++) {
                        if (GblVal.GridHeaderWidths.Keys.Contains(DrawingList.Columns[i].HeaderText)) {
                            DrawingList.Columns[i].Width = GblVal.GridHeaderWidths.GetIntParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                btnsynkdatafromdrawing.Enabled = true;
                btnSynkdatafromdatabase.Enabled = true;
            } else {
                try {
                    chkFilter.Enabled = false;
                    ShowContextMenuItems(false);
                    btnsynkdatafromdrawing.Enabled = false;
                    btnSynkdatafromdatabase.Enabled = false;
                    DrawingList.ContextMenuStrip = contextMenuStrip1;
                    UpdateDrawListHeaders();
                } catch (Exception ex) {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + ex.Message + " " + ex.StackTrace);
                }
            }

            DataGridViewColumnSelector dvc = new DataGridViewColumnSelector(DrawingList);
            dvc.MaxHeight = 300;
            dvc.Width = 150;
        }
        /// <summary>
        /// An updateDrawingData(drawingdata, dwg_lkey) call run asynchronously; updateComplete
        /// ends it.
        /// </summary>
        public delegate bool asyncupdateDrawingData(DataMap drawingdata, int dwg_lkey);

        /// <summary>
        /// Completion callback for an asynchronous asyncupdateDrawingData call. The result is cast
        /// to the remoting AsyncResult to reach the delegate that was started, and EndInvoke
        /// finishes that call and rethrows any exception it raised. The async state must be a boxed
        /// int, otherwise the cast throws; that index is recorded in completedIndexList.
        /// </summary>
        public void updateComplete(IAsyncResult iftAr) {
            System.Runtime.Remoting.Messaging.AsyncResult ar1 = (System.Runtime.Remoting.Messaging.AsyncResult)iftAr;
            frmMain.asyncupdateDrawingData dr = (frmMain.asyncupdateDrawingData)ar1.AsyncDelegate;
            bool result = dr.EndInvoke(iftAr);
            int index = (int)iftAr.AsyncState;
            completedIndexList.Add(index);
        }
        /// <summary>
        /// Saves form state, then closes. The project path, the drawingdata and textoptions control
        /// values and the relative-path checkbox go into IxdeRoTELEDataMap, which
        /// saveTELESettings writes. The embedded pages' panels are appended to CurrentProperties
        /// instead, which this method does not write itself. Close comes last so every control can
        /// still be read while the maps are filled.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            GblVal.IxdeRoTELEDataMap.SetParam("CurrentProjectPath", GblVal.CurrentProjectPath);
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
            GblVal.IxdeRoTELEDataMap.Append(DataConverter.CtlsToDataMap(textoptions.Controls));
            GblVal.IxdeRoTELEDataMap.SetParam("chkShowRelativePath", chkShowRelativePath.Checked.ToString());
            // teleText1, monter1, fSchema1 and kraft1 are read through their child controls by
            // index, so those children must exist or these lines throw.
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(teleText1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupnummer.Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupscf.Controls));
            GblVal.CurrentProperties.Append(DataConverter.CtlsToDataMap(groupkoppla.Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(teleText1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(monter1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(fSchema1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(kraft1.Controls[0].Controls));
            GblVal.CurrentProperties.Append(CtlsToDataMap(kraft1.Controls[1].Controls));
            saveselectedtab();
            IxdeRoTELESettingsBL.saveTELESettings(GblVal.IxdeRoTELEDataMap);
            Close();
        }
        /// <summary>
        /// Saves the current drawing under a new name and gives the copy the same database data.
        /// With no current path, or when the path has no database key (0), it returns before the
        /// grid refresh at the end. Errors are shown in a message box and the grid is still
        /// refreshed.
        /// </summary>
        private void btnCreateDWDAs_Click(object sender, EventArgs e)  {
            try {
                if(GblVal.CurrentDWGPath == string.Empty) {
                    MessageBox.Show("Filen hittas inte!");
                    return;
                }
                SaveFileDialog sfd = new SaveFileDialog();  
                sfd.Title = "Save As " + GblVal.productcaption + " Drawing file";
                sfd.Filter = "Drawing file (*.dwg)|*.dwg";
                if(sfd.ShowDialog() == DialogResult.OK) {
                    FileInfo flInfo = new FileInfo(sfd.FileName);
                    // The key is looked up by the old path before CurrentDWGPath changes, because
                    // afterwards the path points to the copy.
                    int dwg_lkey = DataAccess.getDrawinglkey(GblVal.CurrentDWGPath);
                    if(dwg_lkey == 0) {
                        return;
                    }
                    // Copy overwrites an existing file at the target, which the save dialog has
                    // already let the user confirm.
                    File.Copy(GblVal.CurrentDWGPath, flInfo.FullName, true);
                    GblVal.CurrentDWGPath = flInfo.FullName;
                    // Data read from the original drawing's row is written again under the new
                    // path, so the copy carries the same title-block data.
                    var dmp = DataAccess.getDrawingData(dwg_lkey);
                    DataAccess.updateDrawingDatasaveas(dmp,  GblVal.CurrentDWGPath);
                }
            }
            catch (Exception ex)  {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            } 
            UpdateDrawingList();
        }

        /// <summary>
        /// A double click on a SearchPath cell of a data row opens the search path change. Any
        /// other data-row cell edits the title-block data of the selected drawings, when any are
        /// selected, through the normal or the TELEREG variant depending on IS_DWG_FROM_TELEREG.
        /// RowIndex above -1 leaves out the header row, and the NewRowIndex check leaves out the
        /// empty append row.
        /// </summary>
        private void DrawingList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if ((e.ColumnIndex == DrawingList.Columns["SearchPath"].Index) && e.RowIndex > -1 && e.RowIndex != DrawingList.NewRowIndex) {
                changeSearchPath(true);
            } else if (e.RowIndex > -1 && DrawingList.SelectedRows.Count > 0) {
                List<int> lkeys = new List<int>();
                if(!DataAccess.IS_DWG_FROM_TELEREG()) {
                    lkeys = DrawingList_CellDoubleClick();
                } else {
                    lkeys = DrawingList_CellDoubleClick_TeleReg();
                }
                // The returned keys drive RestoreSelectedDrawing, and the normal variant always
                // returns at least one key.
                if(lkeys.Count != 0) {
                    RestoreSelectedDrawing(lkeys);
                }
            }
        }
        /// <summary>
        /// Opens the ritningdata dialog for the selected drawings and writes its result to each of
        /// them. The first selected row's data fills the drawingdata controls and seeds a merged
        /// map. Each further row's values are compared key by key, and any key that differs becomes
        /// GblVal.VARIES. On OK, SQL for every row is built from the dialog's map and run in one
        /// call; the selected keys are returned whether or not the dialog was confirmed.
        /// </summary>
        private List<int> DrawingList_CellDoubleClick() {                
            int lkey = Convert.ToInt32(DrawingList.SelectedRows[0].Cells["dwg_lkey"].Value);
            List<int> lkeyList = new List<int>();
            lkeyList.Add(lkey);
            string filename = string.Empty;
            DataMap dmp = DataAccess.getDrawingDatafromtab3(lkey);
            iutility.DataConverter.DataMapToCtls(dmp, this.drawingdata.Controls);
            // The merged map is the first row's map itself, not a copy, so marking keys VARIES
            // changes that object after the controls were filled from it. Example: PROJNR values
            // 100, 100 and 200 over three rows stay 100 after the second row and become VARIES at
            // the third. Once a key is VARIES, every later value differs from it, so it stays
            // VARIES.
            DataMap dmp_atleastone = dmp;
            if (DrawingList.SelectedRows.Count > 1) {
                for (int i = 1; i < DrawingList.SelectedRows.Count; i++) {
                    lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                    lkeyList.Add(lkey);
                    dmp = DataAccess.getDrawingDatafromtab3(lkey);
                    foreach (string key in dmp.GetKeys()) {
                        // Only keys found in the later row's map are compared, so a key present
                        // only in the first row keeps its value.
                        if (dmp_atleastone.GetStrParam(key) != dmp.GetStrParam(key)) {
                            dmp_atleastone.SetParam(key, GblVal.VARIES);
                        }
                    }
                }
            } else {
                // The file name is read only for a single selection; with several drawings, the
                // dialog gets an empty name.
                try {
                    filename = Convert.ToString(DrawingList.SelectedRows[0].Cells["FileName"].Value);
                } catch (Exception e) {
                    MessageBox.Show("Error in DrawingList_CellDoubleClick, getting drawing filename " + e.Message + " "+e.StackTrace);
                }                    
            }
            using (ritningdata rdta = new ritningdata()) {
                rdta.Formdata = dmp_atleastone;
                rdta.DrawingName = filename;
                if (rdta.ShowDialog() == DialogResult.OK) {
                    int i = 0;
                    Stopwatch stopWatch = Stopwatch.StartNew();
                    GblVal.AppendLogC("drawinglist celldoubleclick");
                    // Resets the list that updateComplete appends finished indexes to.
                    completedIndexList = new List<int>();
                    List<string> lkeystr = new List<string>();
                    List<string> query = new List<string>();
                    foreach (DataGridViewRow row in DrawingList.SelectedRows) {
                        // Every selected row gets the same edited map from the dialog, and each
                        // call returns the SQL statements for one drawing key.
                        DataMap lcp = rdta.Formdata;
                        int lkey1 = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                        List<string> querystr = DataAccess.updateDrawingDataOneSql(lcp, lkey1);
                        query.AddRange(querystr);
                        lkeystr.Add(lkey1.ToString());
                        i++;
                    }
                    GblVal.AppendLogC("query prepare celldoubleclick " + stopWatch.ElapsedMilliseconds.ToString());
                    stopWatch = Stopwatch.StartNew();
                    // All collected statements go to the database in one call, and the preparation
                    // and execution times are both logged.
                    DataAccess.updateDrawingDataMSql(query);
                    GblVal.AppendLogC("query execute " + stopWatch.ElapsedMilliseconds.ToString());
                }
            }
            return lkeyList;
        }

    }
}
