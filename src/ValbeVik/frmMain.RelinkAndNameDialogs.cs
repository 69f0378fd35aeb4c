/*
 * Relinks drawing rows in the DrawingList grid to files in another folder, updates title-block
 * data in the relinked drawings and handles the dialogs for saving and picking named grid
 * settings. Each relink method walks the selected grid rows, builds a FileInfo for the same file
 * name in the target folder and splits the rows into found and missing files. For each found file
 * it updates the stored path, collects SQL text for a second batch update, and then may run
 * DLLWraper.UpdateDrawing on it. The shared GblVal state (error log path, ThreadIndex,
 * CloseNewDrawing) is set before the progress form opens, and the grid is reloaded afterwards. The
 * dialog helpers build small modal forms at run time and return the chosen or typed names through
 * ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using iutility;

using Microsoft.VisualBasic.FileIO;
using Ookii.Dialogs.WinForms;
using CADBL = iutility.CADBL;

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Relinks every selected row to the same file name in a folder the user picks. Cancelling
        /// the folder dialog does nothing. Missing files are listed in an error dialog only when
        /// called from the right-click menu, and only .dwg files get the title-block update.
        /// </summary>
        private void changeSearchPath(bool fromRightClickMenu)
        {
            int i = 0;
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                var folderpath = dlg.SelectedPath;
                var filenotfound = new List<FileInfo>();
                var filefound = new List<FileInfo>();
                var foundfiles = false;
                var sqlarray = new List<string>();
                foreach (DataGridViewRow selectedrow in this.DrawingList.SelectedRows)
                {
                    // The key comes from SelectedRows[i], but the file name comes from
                    // selectedrow. They point at the same row only because i goes up by one in
                    // both branches of every pass, so any new branch or continue must also advance
                    // i.
                    int dwg_lkey = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                    FileInfo currentfile = new FileInfo(Convert.ToString(selectedrow.Cells["dwg_sfilename"].Value));
                    // The new path keeps only the old file name and drops its folder. For example,
                    // C:\Old\A1.dwg with the folder D:\New gives D:\New\A1.dwg.
                    FileInfo newfile = new FileInfo(folderpath + @"\" + currentfile.Name);
                    if (!newfile.Exists)
                    {
                        filenotfound.Add(newfile);
                        i++;
                    }
                    else
                    {
                        filefound.Add(newfile);
                        // Each found file is written twice: once directly through
                        // UpdateDrawingPath, and once as SQL text collected for the batch call
                        // after the loop.
                        DataAccess.UpdateDrawingPath(newfile, dwg_lkey);
                        var sqlarr = DataAccess.getSQLUpdateDrawingPath(newfile, dwg_lkey);
                        sqlarray.AddRange(sqlarr);
                        // This flag becomes true when at least one file was found, and it is
                        // what drives the drawing update, progress form and reload below.
                        foundfiles = true;
                        i++;
                    }
                }
                // Runs after the loop so that all collected statements go in one call. The call
                // also happens when the list is empty.
                DataAccess.updateDrawingDataMSql(sqlarray);
                // The single & evaluates both operands. The dialog appears only when files are
                // missing and the call came from the right-click menu.
                if ( filenotfound.Count != 0 & fromRightClickMenu)
                {      
                    var error = "Fel. Fil(er) saknas ";
                    SecureApp.frmInvalidFiles f = new SecureApp.frmInvalidFiles(error, filenotfound.ToArray());
                    var fdg = f.ShowDialog();
                    f.Dispose();
                }
                if (foundfiles)
                {
                    // The log path is reset and any old log deleted, so a log present after the
                    // loop can only have been written during this run.
                    GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
                    if (File.Exists(GblVal.ErrorFilesLog))
                    {
                        File.Delete(GblVal.ErrorFilesLog);
                    }
                    foreach (var fi in filefound)
                    {
                        var dm = new DataMap();
                        // FilNamn is the path of the found file relative to the project folder.
                        // The base path gets a trailing backslash, so for a project in C:\Proj the
                        // base is C:\Proj\ and the target is, for example, C:\Proj\Ny\A1.dwg.
                        dm.SetParam("FilNamn", GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", fi.FullName));
                        iutility.GblVal.CloseNewDrawing = true;
                        // The extension test is case-insensitive because of ToLower, so A1.DWG is
                        // updated too. Any other file type is relinked but not opened.
                        if (fi.FullName.ToLower().EndsWith(".dwg"))
                        {
                            // Removing openerror right before the call means that if the key is
                            // present afterwards, it was set by this UpdateDrawing call. In that
                            // case the file is logged as invalid.
                            if (dm.Keys.Contains("openerror")) dm.Remove("openerror");
                            var retdm = DLLWraper.UpdateDrawing(fi.FullName, dm, CADBL.OpenMode.kForRead);

                            if (dm.Keys.Contains("openerror"))
                            {
                                GblVal.AppendLogInvalidFiles(fi.FullName + "\t\tError: Ogiltlig fil");
                            }
                        }
                    }
                    using (var f = new frmChangePathProgress())
                    { 
                        // ThreadIndex is shared static state. It is set to 0 right before the
                        // modal progress form is shown and blocks until that form closes.
                        GblVal.ThreadIndex = 0;
                        f.ShowDialog();
                    }
                    // Reloads the grid only after the progress form has closed, so the list shows
                    // the paths written above.
                    UpdateDrawingList();
                    // Notepad opens only when an invalid-file entry created the log during this
                    // run.
                    if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);
                }
            }
        }

        /// <summary>
        /// Works like the right-click relink, but only for selected rows whose current full path
        /// appears in filestochange. Missing files are not reported in a dialog, and every found
        /// file gets the title-block update whatever its extension.
        /// </summary>
        public void changeSearchPath(FileInfo[] filestochange)
        {
            int i = 0;
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                var folderpath = dlg.SelectedPath;
                var filenotfound = new List<FileInfo>();
                var filefound = new List<FileInfo>();
                var foundfiles = false;
                var sqlarray = new List<string>();
                foreach (DataGridViewRow selectedrow in this.DrawingList.SelectedRows)
                {
                    int dwg_lkey = Convert.ToInt32(selectedrow.Cells["dwg_lkey"].Value);
                    FileInfo currentfile = new FileInfo(Convert.ToString(selectedrow.Cells["dwg_sfilename"].Value));
                    // The match is on the full path, case-insensitive. SingleOrDefault throws if
                    // filestochange holds the same path twice, even when the two differ only in
                    // case. Rows with no match are skipped.
                    var filetochange = filestochange.Where(f => f.FullName.ToLower() == currentfile.FullName.ToLower()).SingleOrDefault();
                    if (filetochange == null) continue;
                    // The target keeps the file name and replaces the folder. For example,
                    // C:\Old\B2.dwg with D:\New gives D:\New\B2.dwg.
                    FileInfo newfile = new FileInfo(folderpath + @"\" + currentfile.Name);
                    if (!newfile.Exists)
                    {
                        filenotfound.Add(newfile);
                        i++;
                    }
                    else
                    {
                        filefound.Add(newfile);
                        DataAccess.UpdateDrawingPath(newfile, dwg_lkey);
                        var sqlarr = DataAccess.getSQLUpdateDrawingPath(newfile, dwg_lkey);
                        sqlarray.AddRange(sqlarr);
                        foundfiles = true;
                        i++;
                    }
                }
                DataAccess.updateDrawingDataMSql(sqlarray);
                if (foundfiles)
                {
                    // Deleting the previous log here is what lets the File.Exists check at the end
                    // open only entries from this run.
                    GblVal.ErrorFilesLog = iutility.GblVal.AppPath + "\\ErrorFilesLog.txt";
                    if (File.Exists(GblVal.ErrorFilesLog))
                    {
                        File.Delete(GblVal.ErrorFilesLog);
                    }
                    foreach (var fi in filefound)
                    {
                        var dm = new DataMap();
                        dm.SetParam("FilNamn", GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", fi.FullName));
                        iutility.GblVal.CloseNewDrawing = true;
                        // Clearing openerror first ties a later openerror entry to this file's
                        // update, which is then written to the invalid-files log.
                        if (dm.Keys.Contains("openerror")) dm.Remove("openerror");
                        var retdm = DLLWraper.UpdateDrawing(fi.FullName, dm, CADBL.OpenMode.kForRead);

                        if (dm.Keys.Contains("openerror"))
                        {
                            GblVal.AppendLogInvalidFiles(fi.FullName + "\t\tError: Ogiltlig fil");
                        }
                    }
                    using (var f = new frmChangePathProgress())
                    { 
                        GblVal.ThreadIndex = 0;
                        f.ShowDialog();
                    }

                    UpdateDrawingList();
                    if (File.Exists(GblVal.ErrorFilesLog)) Process.Start("notepad.exe", GblVal.ErrorFilesLog);
                }
            }
        }
        /// <summary>
        /// Moves rows back to their default folder, which is read from each row's dwg_RSearchPath
        /// column relative to the project folder. No folder dialog is shown. It updates the stored
        /// paths and reloads the grid, but does not open drawings or write the error log.
        /// </summary>
        public void changeSearchPathDefault(FileInfo[] filestochange)
        {
            int i = 0;
            var pathfile = new FileInfo(GblVal.CurrentProjectPath);
            var projectfolder = pathfile.Directory.FullName;
           
            var filenotfound = new List<FileInfo>();
            var filefound = new List<FileInfo>();
            var foundfiles = false;
            // Selects every row first, so the loop below sees the whole grid. The selection is
            // still all rows when the method returns.
            DrawingList.SelectAll();
            var sqlarray = new List<string>();
            foreach (DataGridViewRow selectedrow in this.DrawingList.SelectedRows)
            {
                int dwg_lkey = Convert.ToInt32(selectedrow.Cells["dwg_lkey"].Value);
                FileInfo currentfile = new FileInfo(Convert.ToString(selectedrow.Cells["dwg_sfilename"].Value));
                // Unlike the other overloads, this matches by file name only (case-insensitive),
                // so a file with the same name in any folder counts. Two entries with that name in
                // filestochange make SingleOrDefault throw.
                var filetochange = filestochange.Where(f => f.Name.ToLower() == currentfile.Name.ToLower()).SingleOrDefault();
                if (filetochange == null) continue;
                // The base is the project folder with a trailing backslash, and the relative part
                // is the row's search path plus the file name. For example, the base C:\Proj\ with
                // dwg_RSearchPath Ritn and A1.dwg gives the relative part Ritn\A1.dwg.
                var defaultpath = GblVal.GetAbsolutePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", Convert.ToString(selectedrow.Cells["dwg_RSearchPath"].Value) + @"\" + currentfile.Name);
                FileInfo newfile = new FileInfo(defaultpath);
                if (!newfile.Exists)
                {
                    filenotfound.Add(newfile);
                    i++;
                }
                else
                {
                    filefound.Add(newfile);
                    DataAccess.UpdateDrawingPath(newfile, dwg_lkey);
                    var sqlarr = DataAccess.getSQLUpdateDrawingPath(newfile, dwg_lkey);
                    sqlarray.AddRange(sqlarr);
                    foundfiles = true;
                    i++;
                }

            }
            // Sends all collected path updates in one call after every row is processed. This
            // happens even when no file was found.
            DataAccess.updateDrawingDataMSql(sqlarray);
            // The progress form and grid reload run only if at least one default-folder file
            // existed.
            if (foundfiles)
            {
                
                using (var f = new frmChangePathProgress())
                {
                    GblVal.ThreadIndex = 0;
                    f.ShowDialog();
                }

                UpdateDrawingList();
            }
        }
         /// <summary>
         /// Same folder-picking relink as the FileInfo[] overload, matched on full path, but it
         /// skips the title-block update and the invalid-files log. It only updates the stored
         /// paths, shows progress and reloads the grid.
         /// </summary>
         public void changeSearchPathNodwg(FileInfo[] filestochange)
        {
            int i = 0;
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                var folderpath = dlg.SelectedPath;
                var filenotfound = new List<FileInfo>();
                var filefound = new List<FileInfo>();
                var foundfiles = false;
                var sqlarray = new List<string>();
                foreach (DataGridViewRow selectedrow in this.DrawingList.SelectedRows)
                {
                    int dwg_lkey = Convert.ToInt32(selectedrow.Cells["dwg_lkey"].Value);
                    FileInfo currentfile = new FileInfo(Convert.ToString(selectedrow.Cells["dwg_sfilename"].Value));
                    // The match is on the full path, ignoring case. A duplicate path in
                    // filestochange makes SingleOrDefault throw, and unmatched selected rows are
                    // left alone.
                    var filetochange = filestochange.Where(f => f.FullName.ToLower() == currentfile.FullName.ToLower()).SingleOrDefault();
                    if (filetochange == null) continue;
                    FileInfo newfile = new FileInfo(folderpath + @"\" + currentfile.Name);
                    if (!newfile.Exists)
                    {
                        filenotfound.Add(newfile);
                        i++;
                    }
                    else
                    {
                        filefound.Add(newfile);
                        DataAccess.UpdateDrawingPath(newfile, dwg_lkey);
                        var sqlarr = DataAccess.getSQLUpdateDrawingPath(newfile, dwg_lkey);
                        sqlarray.AddRange(sqlarr);
                        foundfiles = true;
                        i++;
                    }
                }
                DataAccess.updateDrawingDataMSql(sqlarray);
                if (foundfiles)
                {
                    using (var f = new frmChangePathProgress())
                    {
                        // ThreadIndex is set to 0 before the modal progress form opens, the same
                        // as in the other relink methods.
                        GblVal.ThreadIndex = 0;
                        f.ShowDialog();
                    }

                    UpdateDrawingList();
                }
            }
        }
        /// <summary>
        /// Clears the number field when it becomes disabled while radioTidigare is checked. If it
        /// is disabled while that option is off, its text is kept.
        /// </summary>
        private void Lopnummer_EnabledChanged(object sender, EventArgs e)
        {
            if (!Lopnummer.Enabled && radioTidigare.Checked) Lopnummer.Text = string.Empty;
        }

        private void txtSida_TextChanged(object sender, EventArgs e)
        {
            // The drawing name is rebuilt before the page value is updated, and the same order is
            // used when the continuation field changes.
            UpdateDrawingName();
            UpdateSIDA();
        }

        private void txtForts_TextChanged(object sender, EventArgs e)
        {
            UpdateDrawingName();
            UpdateSIDA();
        }
        /// <summary>
        /// Exports only after both checks pass. Either failing check ends the click without
        /// changing the selection.
        /// </summary>
        private void toolexportactivecolumns_Click(object sender, System.EventArgs e)
        {
            if (!ValidateDrawingExists()) return;
            if (!ValidateAllDrawingsClosed()) return;
            // Marks every grid row as selected before the export, which leaves the whole list
            // selected afterwards.
            foreach (DataGridViewRow row in DrawingList.Rows)
            {
                row.Selected = true;
            }
            ExportToExcel(true);
        }
        /// <summary>
        /// Builds a modal list of saved column-display setting names for the current project, read
        /// from the settings file. It returns the dialog result and passes the checked names back
        /// through checklist. The checked names are assigned even on Cancel, so callers must test
        /// the result first.
        /// </summary>
        private DialogResult ShowInputDeleteDialog(ref List<string> checklist)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 270);
            Form inputBox = new Form();

            inputBox.TopMost = true;
            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Radera namn för kolumninställning";

            var combo = new CheckedListBox();
            // The list fills the 300x270 client area except for a 5-pixel margin and the 31-pixel
            // strip at y 239 where the buttons sit.
            combo.Size = new System.Drawing.Size(size.Width - 10, 223);
            combo.CheckOnClick = true;
            combo.Location = new System.Drawing.Point(5, 5);
            combo.Name = "SettingName";
            var type = "tcolumndisplay";
            var type2 = string.Empty;
            type2 = type;

            combo.Items.AddRange(IxdeRoTELESettingsBL.ReadColumnSaveNames(PROJECT_NAME.Text,
                new FileInfo(GblVal.ixderotelesettingsfilename), type2));

            inputBox.Controls.Add(combo);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            // OK sits at x 140 and Cancel at x 220, both 75 wide, so they end 5 pixels from the
            // right edge with a 5-pixel gap.
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 239);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 239);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);


            // With the control box hidden, the form closes only through the buttons or their Enter
            // and Esc bindings, so the result is always OK or Cancel.
            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult result = inputBox.ShowDialog();
            // CheckedItems are read after ShowDialog returns. This still works because the form is
            // hidden on close, not disposed.
            checklist = combo.CheckedItems.Cast<string>().ToList();
            inputBox.Dispose();
            return result;
        }
        /// <summary>
        /// Same checked-list dialog as the column version, but it lists saved filter setting names
        /// for the current project from the settings file. The checked names come back through
        /// checklist whatever button closed the form.
        /// </summary>
        private DialogResult ShowInputDeleteDialogFilter(ref List<string> checklist)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 270);
            Form inputBox = new Form();

            inputBox.TopMost = true;
            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Radera namn för Filter inställning";

            var combo = new CheckedListBox();
            combo.Size = new System.Drawing.Size(size.Width - 10, 223);
            combo.CheckOnClick = true;
            combo.Location = new System.Drawing.Point(5, 5);
            combo.Name = "SettingName";
            var type = "tfiltersettings";
            var type2 = string.Empty;
            type2 = type;

            // The type string selects which kind of saved names ReadFilterSaveNames returns for
            // this project.
            combo.Items.AddRange(IxdeRoTELESettingsBL.ReadFilterSaveNames(PROJECT_NAME.Text,
                new FileInfo(GblVal.ixderotelesettingsfilename), type2));

            inputBox.Controls.Add(combo);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 239);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 239);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);


            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            // The result must be checked by the caller, because checklist is overwritten even when
            // the user cancels.
            DialogResult result = inputBox.ShowDialog();
            checklist = combo.CheckedItems.Cast<string>().ToList();
            inputBox.Dispose();
            return result;
        }
        /// <summary>
        /// Shows an editable combo box for naming or picking a column setting. dialogtype sets the
        /// title (0 name, 1 activate, 2 delete), and settingstype picks display (0) or width (1)
        /// names. The typed or chosen text comes back through input whatever the result.
        /// </summary>
        private DialogResult ShowInputDialog(ref string input,int dialogtype,int settingstype)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 70);
            Form inputBox = new Form();

            inputBox.TopMost = true;
            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            if (dialogtype == 0)
            {
                inputBox.Text = "Ange namn för kolumninställning";
            }
            // The title checks are independent ifs. A dialogtype outside 0 to 2 leaves the title
            // blank.
            if (dialogtype == 1)
            {
                inputBox.Text = "Välj namn för att aktivera kolumninställning";
            }
            if (dialogtype == 2)
            {
                inputBox.Text = "Radera namn för kolumninställning";
            }
            var combo = new ComboBox();
            combo.Size = new System.Drawing.Size(size.Width - 10, 23);
            combo.Location = new System.Drawing.Point(5, 5);
            // Pre-fills the box with the caller's current input, so a retry loop shows the value
            // it reset.
            combo.Text = input;
            combo.Name = "SettingName";
            var type = string.Empty;
            if (settingstype == 0)
            {
                type = "tcolumndisplay";
            }
            else if (settingstype == 1)
            {
                type = "tcolumnwidth";
            }
            combo.Items.AddRange(IxdeRoTELESettingsBL.ReadColumnSaveNames(PROJECT_NAME.Text,
                new FileInfo(GblVal.ixderotelesettingsfilename), type));

            // Only the activate dialog offers the two built-in layouts. The save handler refuses
            // these names so they never appear as saved settings.
            if (dialogtype == 1)
            {
                combo.Items.Add("STANDARD");
                combo.Items.Add("DOKUMENTFÖRTECKNING");
            }
            inputBox.Controls.Add(combo);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);
         
            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult result = inputBox.ShowDialog();

            // Finds the combo by its SettingName name. That works because exactly one control in
            // the form carries that name. The text may be typed rather than picked from the list.
            System.Windows.Forms.Control ctr = inputBox.Controls.Find("SettingName",true)[0];
            input = ctr.Text;
            inputBox.Dispose();
            return result;
        }
        /// <summary>
        /// Same editable combo dialog as ShowInputDialog, but for workset names. Both settingstype
        /// values select tworksetdef. Names are read from the current project file, not the
        /// settings file, and the chosen text is returned through input.
        /// </summary>
        private DialogResult ShowInputDialogWorkSet(ref string input, int dialogtype, int settingstype)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 70);
            Form inputBox = new Form();

            inputBox.TopMost = true;
            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            if (dialogtype == 0)
            {
                inputBox.Text = "Ange namn för arbetslistan";
            }
            if (dialogtype == 1)
            {
                inputBox.Text = "Välj namn för att aktivera Workset inställning";
            }
            if (dialogtype == 2)
            {
                inputBox.Text = "Radera namn för Workset inställning";
            }
            var combo = new ComboBox();
            combo.Size = new System.Drawing.Size(size.Width - 10, 23);
            combo.Location = new System.Drawing.Point(5, 5);
            combo.Text = input;
            combo.Name = "SettingName";
            var type = string.Empty;
            if (settingstype == 0)
            {
                type = "tworksetdef";
            }
            else if (settingstype == 1)
            {
                type = "tworksetdef";
            }
            // The source is GblVal.CurrentProjectPath, which ties workset names to the project
            // file. The column and filter dialogs read from ixderotelesettingsfilename instead.
            combo.Items.AddRange(IxdeRoTELESettingsBL.ReadWorkSetSaveNames(PROJECT_NAME.Text,
                new FileInfo(GblVal.CurrentProjectPath), type));

            inputBox.Controls.Add(combo);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult result = inputBox.ShowDialog();

            // Reads the final text, typed or picked, from the control named SettingName after the
            // modal form closes.
            System.Windows.Forms.Control ctr = inputBox.Controls.Find("SettingName", true)[0];
            input = ctr.Text;
            return result;
        }
        /// <summary>
        /// Editable combo dialog for filter setting names. Both settingstype values map to
        /// tfiltersettings, and the names come from the settings file for the current project. The
        /// text is returned through input even on Cancel.
        /// </summary>
        private DialogResult ShowInputDialogFilter(ref string input, int dialogtype, int settingstype)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 70);
            Form inputBox = new Form();

            inputBox.TopMost = true;
            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            if (dialogtype == 0)
            {
                inputBox.Text = "Ange namn för filter inställning";
            }
            if (dialogtype == 1)
            {
                inputBox.Text = "Välj namn för att aktivera filter inställning";
            }
            if (dialogtype == 2)
            {
                inputBox.Text = "Radera namn för filter inställning";
            }
            var combo = new ComboBox();
            combo.Size = new System.Drawing.Size(size.Width - 10, 23);
            combo.Location = new System.Drawing.Point(5, 5);
            combo.Text = input;
            combo.Name = "SettingName";
            var type = string.Empty;
            if (settingstype == 0)
            {
                type = "tfiltersettings";
            }
            else if (settingstype == 1)
            {
                type = "tfiltersettings";
            }
            // Lists the filter setting names already saved for this project, so the user can reuse
            // one or type a new one.
            combo.Items.AddRange(IxdeRoTELESettingsBL.ReadFilterSaveNames(PROJECT_NAME.Text,
                new FileInfo(GblVal.ixderotelesettingsfilename), type));

            inputBox.Controls.Add(combo);

            System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult result = inputBox.ShowDialog();

            // The combo is the only control named SettingName, so index 0 is always that combo.
            System.Windows.Forms.Control ctr = inputBox.Controls.Find("SettingName", true)[0];
            input = ctr.Text;
            return result;
        }
        /// <summary>
        /// Asks for a name and then stores three maps under it for the current project: visibility,
        /// width and display order of every grid column, each keyed by header text. It then records
        /// the name as the active column setting.
        /// </summary>
        private void saveColumnDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string input = "";
                // Repeats until a non-empty, non-reserved name is given. Cancel leaves without
                // saving anything.
                while (string.IsNullOrEmpty(input))
                {
                    if (ShowInputDialog(ref input,0,0) == DialogResult.Cancel)
                    {
                        return;
                    }
                    // The comparison uses ToUpper, so standard or Standard is also refused.
                    // Clearing input keeps the loop going and pre-fills the next dialog with
                    // nothing.
                    if (input.ToUpper() == "STANDARD")
                    {
                        input = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);
                    }
                    if (input.ToUpper() == "DOKUMENTFÖRTECKNING")
                    {
                        input = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);
                    }
                }
                DataMap dmvisible = new DataMap();
                // Keys are header texts, not column names, so a saved setting is applied by
                // matching headers.
                for (int i = 0; i < DrawingList.ColumnCount; i++)
                {
                    dmvisible[DrawingList.Columns[i].HeaderText] = DrawingList.Columns[i].Visible;
                }
                IxdeRoTELESettingsBL.BulkInsert(PROJECT_NAME.Text, dmvisible,
                    new FileInfo(GblVal.ixderotelesettingsfilename), input);

                DataMap dmwidth = new DataMap();
                for (int i = 0; i < DrawingList.ColumnCount; i++)
                {
                    dmwidth[DrawingList.Columns[i].HeaderText] = DrawingList.Columns[i].Width;
                }
                IxdeRoTELESettingsBL.BulkInsertWidth(PROJECT_NAME.Text, dmwidth,
                    new FileInfo(GblVal.ixderotelesettingsfilename), input);

                DataMap dmindex = new DataMap();
                for (int i = 0; i < DrawingList.ColumnCount; i++)
                {
                    // DisplayIndex records the on-screen column order, which can differ from the
                    // column's index in the Columns collection.
                    dmindex[DrawingList.Columns[i].HeaderText] = DrawingList.Columns[i].DisplayIndex;
                }
                IxdeRoTELESettingsBL.BulkInsertDisplayIndex(PROJECT_NAME.Text, dmindex,
                    new FileInfo(GblVal.ixderotelesettingsfilename), input);
                // The active name is updated both in GblVal and in the shared settings map, and
                // only after all three inserts succeed.
                GblVal.ColumnDisplaySettingsName = input;
                GblVal.IxdeRoTELEDataMap.SetParam("ColumnDisplaySettingsName", GblVal.ColumnDisplaySettingsName);
            }
            catch (Exception ex)
            {
                // Any failure during the dialog or the inserts ends up here. Inserts already done
                // before the exception are not undone by this method.
                MessageBox.Show("Fel vid sparande av kolumninställning " + ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
        }
    }
}
