/*
 * Lets the user create a new SQLite project database in a chosen folder or open an existing one,
 * and fills the name and path fields and the shared paths in GblVal. Both handlers build the
 * project file path as folder + "\" + name + ".sqlite", then fill PROJECT_PATHD and PROJECT_PATHDC
 * in relative or absolute form according to two check boxes. Creating runs the DataAccess steps in
 * a fixed order. Opening first saves any current project, and clears the fields again if
 * RestoreProjectData fails. EnableSaveButton gates Save and Save As on path, name and a standard
 * radio button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.IO;
using System.Drawing.Imaging;
using System.Management;
using System.ServiceProcess;
using Microsoft.VisualBasic;
using System.Data.SQLite;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;


namespace ValbeVik
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Creates a new project. It needs a non-empty, valid name, asks for a folder, checks write
        /// access, then builds and initializes the database there. Any exception from the dialog or
        /// database steps is shown with its stack trace, and the handler still reaches the button
        /// check at the end.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
           
            // An empty name stops here with a message and returns focus to the name box, and no
            // dialog is shown.
            if (this.PROJECT_NAME.Text == String.Empty)
            {
                MessageBox.Show("Felaktigt namn på projekt Ett filnamn får inte innehålla följande tecken: \\ / : * ? \" < > |",GblVal.productcaption);
                this.PROJECT_NAME.Focus();

            }
            else {
                // On false the handler returns without opening the dialog or changing any path.
                bool validFileName = validateFileName();
                if (validFileName == false) {
                    return;
                }
                try
                {
                    var dlg = new Ookii.Dialogs.WinForms.VistaFolderBrowserDialog();
                    
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The access check runs on the folder as converted by GblVal.UNCPath. On
                        // failure both path boxes are cleared, so no stale location remains and
                        // nothing is created.
                        if (!access_permission(GblVal.UNCPath(dlg.SelectedPath)))
                        {
                            MessageBox.Show("Projektet kan inte sparas på angiven plats. Osak: Användaren kan sakna skrivar rättigheter. Utöka användarens rättigheter eller välv annan plats i datorn.", GblVal.productcaption);
                            this.PROJECT_PATH.Text = String.Empty;
                            this.PROJECT_PATHD.Text = String.Empty;
                            return;
                        }

                        this.PROJECT_PATH.Text = dlg.SelectedPath;
                        this.PROJECT_PATHD.Text = dlg.SelectedPath;

                        // CurrentProjectPath is the full database file path. For example, folder
                        // C:\Proj and name Ab give C:\Proj\Ab.sqlite, passed through UNCPath. It
                        // must be set before the display and database steps below, which all read
                        // it.
                        GblVal.CurrentProjectPath = (GblVal.UNCPath(this.PROJECT_PATH.Text + "\\" + this.PROJECT_NAME.Text + ".sqlite"));

                        this.PROJECT_PATH.Text = (GblVal.UNCPath(this.PROJECT_PATH.Text));
                        // This reads PROJECT_PATH after it was converted on the previous line, so
                        // both boxes hold the same converted folder until a check box overwrites
                        // PROJECT_PATHD.
                        this.PROJECT_PATHD.Text = (GblVal.UNCPath(this.PROJECT_PATH.Text));
                        
                        if (chkShowRelativePath.Checked == true)
                        {
                            if (GblVal.CurrentProjectPath != null)
                            {


                                // The relative form shows only the folder name, so
                                // C:\Proj\Ab.sqlite displays as ..\Proj.
                                this.PROJECT_PATHD.Text = "..\\" + new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.Name;
                            }
                        }
                        else
                        {
                            if (GblVal.CurrentProjectPath != null)
                            {
                                // The absolute form shows the full database file path, not just
                                // the folder.
                                this.PROJECT_PATHD.Text = GblVal.UNCPath(GblVal.CurrentProjectPath);

                            }
                        }

                        // The drawing path starts as the project file's folder.
                        GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                        if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != String.Empty)
                        {
                            if (GblVal.CurrentDWGabsolutePath == null || String.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                            {
                                GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                            }


                            if (chkShowRelativePathDC.Checked == true)
                            {
                                if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                                {
                                    // Trailing backslashes mark both arguments as directories.
                                    // Here both name the project folder, because the drawing path
                                    // was just set from it.
                                    this.PROJECT_PATHDC.Text = GblVal.GetRelativePath(new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", (GblVal.CurrentDWGabsolutePath) + "\\");

                                }
                            }
                            else
                            {
                                if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                                {
                                    this.PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);

                                }
                            }
                        }

                        GblVal.AppendLogV("before create new project " + GblVal.CurrentProjectPath);
                        // Order matters. The file must exist and be connected before tables are
                        // created, and tables must exist before the property statements built from
                        // projectdata, standards, textoptions and logodata are executed.
                        DataAccess.createNewDatabase(GblVal.CurrentProjectPath);
                        GblVal.AppendLogV("project created");
                        DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                        GblVal.AppendLogV("connected db");
                        DataAccess.createTable();
                        GblVal.AppendLogV("tables created created");
                        List<string> sqlUpdates = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                        DataAccess.updateDrawingDataMSql(sqlUpdates);
                        GblVal.AppendLogV("update project properties");

                        // The title shows the product caption, the project name and
                        // GblVal.lastsysteminstallning.
                        this.Text = GblVal.productcaption + " - Projekt: " + this.PROJECT_NAME.Text + "                              Systeminställning - " + GblVal.lastsysteminstallning;
                        btnClearProject.Enabled = true;
                    }
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
                }

                // This runs after success, cancel or an exception. An empty path disables saving,
                // while a filled path leaves the buttons unchanged.
                if (this.PROJECT_PATH.Text == String.Empty)
                {
                    btnSave.Enabled = false;
                    btnSaveAs.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Recomputes Save and Save As from the form state. The first test enables both buttons.
        /// The two later tests disable them if a field is empty or neither radio button is checked.
        /// As a result, both buttons end up enabled exactly when path, name and a standard are all
        /// set.
        /// </summary>
        private void EnableSaveButton()
        {
            if ((PROJECT_PATH.Text != String.Empty) && (PROJECT_NAME.Text != String.Empty) && ((radioGallande.Checked == true)|| (radioTidigare.Checked == true)))
            {
                btnSave.Enabled = true;
                btnSaveAs.Enabled = true;
            }
            if ((PROJECT_PATH.Text == String.Empty) || (PROJECT_NAME.Text == String.Empty) )
            {
                btnSave.Enabled = false;
                btnSaveAs.Enabled = false;

            }
            if ((radioGallande.Checked == false) && (radioTidigare.Checked == false) )
            {
                btnSave.Enabled = false;
                btnSaveAs.Enabled = false;
            }
        }


        

        /// <summary>
        /// Opens an existing project file. If both a name and a current path exist, the current
        /// project is saved first, so its edits are written before the fields are replaced.
        /// </summary>
        private void btnOpen_Click(System.Object sender, EventArgs e)
        {
            var s = System.Diagnostics.Stopwatch.StartNew();
            if (PROJECT_NAME.Text != String.Empty)
            {
                if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != String.Empty)
                {
                    savecurrentproject();
                }
            }
            // Logs the milliseconds spent saving before the dialog opens.
            GblVal.AppendLogS("open project  " + s.ElapsedMilliseconds);
            try
            {
                var dlg = new System.Windows.Forms.OpenFileDialog();
                dlg.Title = "Open " + GblVal.productcaption + " Project file";
                dlg.Filter = "SQLite file (*.sqlite)|*.sqlite";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var de = new System.IO.FileInfo(dlg.FileName);
                    // The name is the file name without its extension, so Ab.sqlite gives
                    // Ab. The file path is then rebuilt from folder and name instead of being
                    // taken from the dialog.
                    PROJECT_NAME.Text = System.IO.Path.GetFileNameWithoutExtension(de.Name);
                    this.PROJECT_PATH.Text = de.Directory.FullName;
                    this.PROJECT_PATHD.Text = de.Directory.FullName;


                    GblVal.CurrentProjectPath = (GblVal.UNCPath(this.PROJECT_PATH.Text + "\\" + this.PROJECT_NAME.Text + ".sqlite"));

                    if (chkShowRelativePath.Checked == true)
                    {
                        if (GblVal.CurrentProjectPath != null)
                        {


                            this.PROJECT_PATHD.Text = "..\\" + new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.Name;
                        }
                    }
                    else
                    {
                        if (GblVal.CurrentProjectPath != null)
                        {
                            this.PROJECT_PATHD.Text = GblVal.UNCPath(GblVal.CurrentProjectPath);

                        }
                    }


                    GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                    if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != String.Empty)
                    {
                        if (GblVal.CurrentDWGabsolutePath == null || String.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                        {
                            GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                        }


                        if (chkShowRelativePathDC.Checked == true)
                        {
                            if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                            {
                                this.PROJECT_PATHDC.Text = GblVal.GetRelativePath(new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", (GblVal.CurrentDWGabsolutePath) + "\\");

                            }
                        }
                        else
                        {
                            if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                            {
                                this.PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);

                            }
                        }
                    }


                    // On false, the name, both project path boxes and CurrentProjectPath are
                    // cleared, so the form does not point at a project that failed to load.
                    // PROJECT_PATHDC keeps the value set above.
                    if (RestoreProjectData() == false)
                    {
                        PROJECT_NAME.Text = String.Empty;

                        this.PROJECT_PATH.Text = String.Empty;
                        this.PROJECT_PATHD.Text = String.Empty;

                        GblVal.CurrentProjectPath = string.Empty;
                        return;
                    }

                    // A successful open restores the window and brings it to the front.
                    this.WindowState = FormWindowState.Normal;
                    this.BringToFront();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
        }

        private void PROJNR_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void btnNew_Click(System.Object sender, EventArgs e)
        {

        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Applies the current settings, passing false to ApplySettings.
            ApplySettings(false);
        }
    }
}
