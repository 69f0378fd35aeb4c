/*
 * Loads a project database into the settings form, writes the form back into that database, and
 * places a text-and-browse-button editor over the SearchPath column of the DrawingList grid.
 * RestoreProjectData does the loading. It checks the file and its four required tables, starts a
 * progress window on its own thread, and fills the combo boxes and the project data, text options,
 * standards and logo panels. It then sets the path fields and caption, refreshes the drawing list
 * and sets GblVal.SliderCompleted. btnSave_Click checks the standard choice, the project name and
 * the logo file, then either saves in place through savecurrentproject or copies the database to a
 * new name through btnSaveAs_Click. State is shared mostly through static GblVal members, mainly
 * CurrentProjectPath, CurrentProperties and the Manual flag.
 */
using iutility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ValbeVik
{
    partial class frmMain
    {
        /// <summary>
        /// One shared editor for the whole grid: the SearchPath handlers below move it over the
        /// clicked or edited cell, fill it, and hide it again, instead of creating a control per
        /// cell.
        /// </summary>
        TextAndButtonControl txbtnControl;

        /// <summary>
        /// Shows the editor over a SearchPath cell. Clicks on the header row (RowIndex -1) and on
        /// the new-row placeholder are ignored. GetCellDisplayRectangle with cutOverflow true
        /// returns only the visible part of the cell, so a partly scrolled-off cell gets a smaller
        /// editor.
        /// </summary>
        private void DrawingList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == DrawingList.Columns["SearchPath"].Index && e.RowIndex > -1 && (e.RowIndex != DrawingList.NewRowIndex))
            {
                Rectangle oRectangle = DrawingList.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                txbtnControl.Location = oRectangle.Location;
                txbtnControl.Size = oRectangle.Size;
                txbtnControl.Text = DrawingList.CurrentCell.Value.ToString();
                txbtnControl.ButtonText = "...";
                txbtnControl.renderControl();
                txbtnControl.Visible = true;
            }
        }

        /// <summary>
        /// Draws SearchPath cells as a text area on the left and a "..." button on the right third,
        /// so the column looks browsable even while the editor is hidden. Example: a 100-pixel cell
        /// gives a 33-pixel button (integer division) that starts 67 pixels in, and the text area
        /// gets the remaining 67 pixels, so the two always add up to the cell width.
        /// </summary>
        private void DrawingList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == DrawingList.Columns["SearchPath"].Index && e.RowIndex > -1 && (e.RowIndex != DrawingList.NewRowIndex))
            {
                Rectangle drawingArea = e.CellBounds;
                drawingArea.Width = drawingArea.Width - (e.CellBounds.Width / 3);

                Rectangle btnArea = e.CellBounds;
                btnArea.X = btnArea.X + drawingArea.Width;
             
                btnArea.Width = e.CellBounds.Width / 3;

                // The first argument is a clip rectangle, so the normal background, border and
                // text are painted only inside the narrowed text area and do not run under the
                // button.
                e.Paint(drawingArea, DataGridViewPaintParts.All);
                ControlPaint.DrawButton(e.Graphics, btnArea, ButtonState.Normal);

                //Make the text in the button middle aligned to look better
                using (StringFormat sf = new StringFormat())
                using (SolidBrush textBrush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    sf.Alignment = StringAlignment.Center;

                    //Draw the text on the button
                    e.Graphics.DrawString("...", e.CellStyle.Font, textBrush, btnArea, sf);
                }
                // Setting Handled keeps the grid from painting the cell again on top of the custom
                // drawing.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same placement as CellClick, so the editor also appears when editing starts without a
        /// click.
        /// </summary>
        private void DrawingList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == DrawingList.Columns["SearchPath"].Index && e.RowIndex > -1 && (e.RowIndex != DrawingList.NewRowIndex))
            {
                Rectangle oRectangle = DrawingList.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                txbtnControl.Location = oRectangle.Location;
                txbtnControl.Size = oRectangle.Size;
                txbtnControl.Text = DrawingList.CurrentCell.Value.ToString();
                txbtnControl.ButtonText = "...";
                txbtnControl.renderControl();
                txbtnControl.Visible = true;
            }
        }

        /// <summary>
        /// Copies the editor's text into the current cell and hides the editor. Within this code
        /// this is the only place an edited path reaches the grid, so the text is kept only when
        /// editing of the cell ends.
        /// </summary>
        private void DrawingList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == DrawingList.Columns["SearchPath"].Index && e.RowIndex > -1 && (e.RowIndex != DrawingList.NewRowIndex))
            {
                DrawingList.CurrentCell.Value = txbtnControl.Text;
                txbtnControl.Visible = false;
            }
        }

        /// <summary>
        /// Keeps a visible editor aligned with the current cell while the grid scrolls. It uses
        /// CurrentCell rather than the scroll arguments, because the editor always sits over the
        /// current cell.
        /// </summary>
        private void DrawingList_Scroll(object sender, ScrollEventArgs e)
        {
            if (txbtnControl.Visible)
            {
                Rectangle oRectangle = DrawingList.GetCellDisplayRectangle(DrawingList.CurrentCell.ColumnIndex, DrawingList.CurrentCell.RowIndex, true);
                txbtnControl.Location = oRectangle.Location;
                txbtnControl.Size = oRectangle.Size;
            }
        }

        /// <summary>
        /// Replays the Brand click and then the Mon click with null arguments. If the properties
        /// hold an activesystemkey, it then runs the handler that GetEventHandlerList stores under
        /// the name of the button with that key.
        /// </summary>
        private void CallClickMon()
        {
            btnBrand_Click(null, null);
            btnMon_Click(null, null);

            if (GblVal.CurrentProperties.Keys.Contains("activesystemkey"))
            {
                string activesystemkey = GblVal.CurrentProperties.GetStrParam("activesystemkey");
                // Passing true to Controls.Find searches the whole control tree of the form, not
                // just its direct children, and the first match is used.
                Button b = (Button)this.Controls.Find(activesystemkey, true).FirstOrDefault();
                Dictionary<string, System.Action<object, EventArgs>> eventHandlerList = GetEventHandlerList();
                eventHandlerList[b.Name](null, null);

            }
        }

        /// <summary>
        /// Saves on every text change, passing the index of the tab currently selected in
        /// klasstabControl.
        /// </summary>
        private void SysName_TextChanged(object sender, EventArgs e)
        {
            SaveValues(klasstabControl.SelectedIndex);
        }

        /// <summary>
        /// Pushes GblVal.CurrentProperties into the controls of each settings user control. The
        /// tab-change handler runs first with manual set to true, and manual is cleared before any
        /// value is copied.
        /// </summary>
        private void DataMapToCtrls()
        {
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;


            // A missing TLEDNINGTYP key defaults to PLine. The default is written back into the
            // properties, so later readers also see a value.
            if (!GblVal.CurrentProperties.Keys.Contains("TLEDNINGTYP"))
            {
                GblVal.CurrentProperties["TLEDNINGTYP"] = "PLine";
            }


            // The comparison ignores case through ToLower. "line" selects the Line radio; "pline"
            // and every other value select the PLine radio.
            if (Convert.ToString(GblVal.CurrentProperties["TLEDNINGTYP"]).ToLower() == "line")
                ritningmedLine.Checked = true;
            else if (Convert.ToString(GblVal.CurrentProperties["TLEDNINGTYP"]).ToLower() == "pline")
                ritningmedPLine.Checked = true;
            else
                ritningmedPLine.Checked = true;

            // Each call fills one container from the shared property map: the first child of each
            // user control and, for kraft1, also its second child.
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, brand1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, lData1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, sakerhet1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, tele1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, monter1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, fSchema1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[1].Controls);

            DataMapToCtls(GblVal.CurrentProperties, monter1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, fSchema1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, teleText1.Controls[0].Controls);                        
        }

        /// <summary>
        /// Runs after the property map has reached the controls. It checks the two scale-factor
        /// values against their preset combo lists. A value that is not in a list sets that combo
        /// to "?" and shows the real value in the label next to it. Example: TLTSCALEFACTOR "2.500"
        /// is trimmed to "2.5"; if the list holds "2.5" the combo shows it and the label is hidden,
        /// otherwise the combo reads "?" and the label reads "= 2.5".
        /// </summary>
        private void AfterDataMapToCtrls()
        {
            string tsp = string.Empty;
            try
            {
                // Zeros and a trailing point are trimmed only when the text has a decimal point.
                // Without that check "10" would lose its zero and become "1"; with it, "10.0"
                // becomes "10." and then "10".
                if (TLTSCALEFACTOR.Text.Contains("."))
                    tsp = TLTSCALEFACTOR.Text.Trim().TrimEnd('0').TrimEnd('.');
                else
                    tsp = TLTSCALEFACTOR.Text.Trim();

                GblVal.AppendLog(TLTSCALEFACTOR.Text);
                GblVal.AppendLog("checking" + tsp);
            }
            catch (Exception cvx)
            {
                // Any exception while reading or logging the text falls back to a scale factor of
                // "1".
                tsp = "1";
            }

            // GblVal.Manual stays true for all the control changes below and is cleared at the
            // end.
            GblVal.Manual = true;
            // Blank entries are dropped from both preset lists first, so a blank scale factor
            // shows "?" rather than matching a blank item.
            TLTSCALEFACTOROLD.Items.Remove(string.Empty);
            TSCALEFACTOROLD.Items.Remove(string.Empty);

            if (!TLTSCALEFACTOROLD.Items.Contains(tsp))
            {
                TLTSCALEFACTOROLD.Text = "?";
                lblLTSQuestion.Text = "= " + tsp;
                lblLTSQuestion.Visible = true;
            }
            else
            {
                TLTSCALEFACTOROLD.Text = tsp;
                lblLTSQuestion.Visible = false;
            }

            // The text scale factor is compared exactly as typed, without the zero trimming
            // applied to TLTSCALEFACTOR above.
            if (!TSCALEFACTOROLD.Items.Contains(TSCALEFACTOR.Text))
            {
                TSCALEFACTOROLD.Text = "?";
                lblSFQuestion.Text = "= " + TSCALEFACTOR.Text;
                lblSFQuestion.Visible = true;
            }
            else
            {
                TSCALEFACTOROLD.Text = TSCALEFACTOR.Text;
                lblSFQuestion.Visible = false;
            }

            // The stored text is parsed with bool.TryParse, which accepts only "True" or
            // "False" in any case; a missing or other value leaves the box unchecked. The result
            // is copied into GblVal.TKOPPLAChecked.
            TKOPPLA.Checked = bool.TryParse(Convert.ToString(GblVal.CurrentProperties["TKOPPLA"]), out bool tkopplaValue) && tkopplaValue;

            if (TKOPPLA.Checked)
            {
                GblVal.TKOPPLAChecked = true;
            }
            else
            {
                GblVal.TKOPPLAChecked = false;
            }            

            GblVal.Manual = false;
        }

        /// <summary>
        /// Creates a new frmSliderN and shows it on a separate thread that runs its own message
        /// loop, so the window keeps responding while RestoreProjectData runs on the form's thread.
        /// SliderCompleted is reset to false here and set to true at the end of RestoreProjectData.
        /// The window and the thread are kept in GblVal.sliderN and GblVal.sliderThread.
        /// </summary>
        private void RestoreProjectDataAsyc()
        {
            frmSliderN frm = new frmSliderN();
            GblVal.sliderN = frm;
            GblVal.SliderCompleted = false;
            Action action = new Action(() =>
            {
                GblVal.sliderN.Show();
                Application.Run();
                Application.EnableVisualStyles();
            });
            GblVal.sliderThread = new Thread(new ThreadStart(action));
            GblVal.sliderThread.Start();
        }

        /// <summary>
        /// Returns false when the project file fails DataAccess validation or lacks any of the
        /// tables tproject, tprojectproperties, tdrawinglist and tdrawingproperties. Otherwise it
        /// fills the whole form from the database and returns true. With no project path it only
        /// sets the caption, disables the clear button and still returns true. A Stopwatch is
        /// restarted before each stage, and its elapsed milliseconds are logged after it.
        /// </summary>
        private bool RestoreProjectData()
        {
            Stopwatch vwtch = System.Diagnostics.Stopwatch.StartNew();
            if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
            {
                // The clear button is enabled before validation, so it stays enabled even when
                // this method returns false.
                btnClearProject.Enabled = true;

                if (!DataAccess.validateDBFileExists(GblVal.CurrentProjectPath))
                {
                    return false;
                }

                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);

                // The invalid-database message is built in advance and shown only if a table check
                // fails.
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
                sb2.AppendLine("Sökvägen till projektdatabas är ogiltig.");
                sb2.AppendLine("");
                sb2.AppendLine("IxdeRo TELE " + GblVal.CurrentProjectPath);
                sb2.AppendLine("");
                sb2.AppendLine("Klicka OK och ange en ny sökväg till databasen.");
                bool invalidDB = false;

                // All four tables are always checked, each against a new FileInfo for the project
                // path. Any single missing table marks the database invalid.
                if (!IxdeRoTELESettingsBL.TableExists("tproject", new System.IO.FileInfo(GblVal.CurrentProjectPath)))
                {
                    invalidDB = true;
                }

                if (!IxdeRoTELESettingsBL.TableExists("tprojectproperties", new System.IO.FileInfo(GblVal.CurrentProjectPath)))
                {
                    invalidDB = true;
                }

                if (!IxdeRoTELESettingsBL.TableExists("tdrawinglist", new System.IO.FileInfo(GblVal.CurrentProjectPath)))
                {
                    invalidDB = true;
                }

                if (!IxdeRoTELESettingsBL.TableExists("tdrawingproperties", new System.IO.FileInfo(GblVal.CurrentProjectPath)))
                {
                    invalidDB = true;
                }

                if (invalidDB)
                {
                    MessageBox.Show(sb2.ToString());
                    return false;
                }


                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                // The progress window starts only after validation succeeds, so the early returns
                // above never leave a window open.
                RestoreProjectDataAsyc();

                int recordsCount = 0;

                #region restore projectdata - restore ctrls projectdata, textoptions
                vwtch = System.Diagnostics.Stopwatch.StartNew();

                if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
                {

                    // The rows from getProjectDataCurrentUser become the drop-down history of the
                    // RIT, DATUM and PROJNR combos. Names match case-insensitively, blank values
                    // are skipped, and each value is added only once.
                    DataTable dt = DataAccess.getProjectDataCurrentUser();
                    cmbRIT.Items.Clear();
                    cmbDATUM.Items.Clear();
                    cmbPROJNR.Items.Clear();


                    if (dt != null)
                    {

                        cmbRIT.Items.Clear();
                        cmbDATUM.Items.Clear();
                        cmbPROJNR.Items.Clear();

                        // recordsCount is used later. Zero rows means the form's values are
                        // written to the database below, and the combo text comes from project
                        // properties instead of user history.
                        recordsCount = dt.Rows.Count;
                        if (dt.Rows.Count != 0)
                        {

                            foreach (DataRow dr in dt.Rows)
                            {
                                string pname = Convert.ToString(dr["pro_sname"]);
                                string pvalue = Convert.ToString(dr["pro_svalue"]);
                                if (string.IsNullOrEmpty(pvalue))
                                    continue;

                                if (!string.IsNullOrEmpty(pname) && pname.ToLower() == "cmbrit" && !cmbRIT.Items.Contains(pvalue))
                                {
                                    cmbRIT.Items.Add(pvalue);
                                }

                                if (!string.IsNullOrEmpty(pname) && pname.ToLower() == "cmbdatum" && !cmbDATUM.Items.Contains(pvalue))
                                {
                                    cmbDATUM.Items.Add(pvalue);
                                }

                                if (!string.IsNullOrEmpty(pname) && pname.ToLower() == "cmbprojnr" && !cmbPROJNR.Items.Contains(pvalue))
                                {
                                    cmbPROJNR.Items.Add(pvalue);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null table leaves the combos without items and takes their text from
                        // the RIT, DATUM and PROJNR environment values.
                        cmbRIT.Text = DLLWraper.GetEnvironment("RIT");
                        cmbDATUM.Text = DLLWraper.GetEnvironment("DATUM");
                        cmbPROJNR.Text = DLLWraper.GetEnvironment("PROJNR");
                    }
                }

                GblVal.AppendLogS("getProjectDataCurrentUser " + vwtch.ElapsedMilliseconds.ToString());
                vwtch = System.Diagnostics.Stopwatch.StartNew();

                // ldata holds the stored project properties and fills the project data panel. The
                // text options panel is first filled from the global IxdeRoTELEDataMap.
                DataMap ldata = DataAccess.getProjectData();
                GblVal.AppendLogS("getProjectData " + vwtch.ElapsedMilliseconds.ToString());
                vwtch = System.Diagnostics.Stopwatch.StartNew();

                iutility.DataConverter.DataMapToCtls(ldata, projectdata.Controls);
                iutility.DataConverter.DataMapToCtls(GblVal.IxdeRoTELEDataMap, textoptions.Controls);

                // The outer negation turns an all-missing test into an any-present test. Text
                // options are overwritten from ldata when it holds the name of any level checkbox
                // (chkNation through chkFalt) or of chkPanel. If none is present, the global
                // values set just above remain.
                if (!(!ldata.Keys.Contains(chkNation.Name) && !ldata.Keys.Contains(chkRegion.Name) && !ldata.Keys.Contains(chkOmrade.Name) &&
                   !ldata.Keys.Contains(chkByggnad.Name) && !ldata.Keys.Contains(chkFordening.Name) && !ldata.Keys.Contains(chkFalt.Name)) || ldata.Keys.Contains(chkPanel.Name))
                {
                    iutility.DataConverter.DataMapToCtls(ldata, textoptions.Controls);
                }
                GblVal.AppendLogS("restore data to controls projectdata, textoptions " + vwtch.ElapsedMilliseconds.ToString());
                #endregion               

                vwtch = System.Diagnostics.Stopwatch.StartNew();
                // Combo text is set here only when the registration value is "true" in any case.
                // With user rows present, each combo takes the newest matching row and falls back
                // to the RIT, DATUM or PROJNR property. With no rows it takes those properties
                // directly.
                if (GblVal.IxdeRoReg.Registered != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.Registered) && GblVal.IxdeRoReg.Registered.ToLower() == "true")
                {
                    if (recordsCount != 0)
                    {
                        if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
                        {
                            var dt = DataAccess.getProjectDataCurrentUser();
                            // Single quotes in the user name are doubled, so the name stays one
                            // string literal inside the DataTable.Select filter.
                            string userName = (GblVal.getWindowsCurrentUserName() ?? string.Empty).Replace("'", "''");
                            // Example: for a user name ab'c the filter reads pro_username =
                            // 'ab''c' and pro_sname='cmbrit'. Sorting by pjd_lkey descending puts
                            // the row with the highest key in rows[0].
                            var rows = dt.Select("pro_username = '" + userName + "' and pro_sname='cmbrit'", "pjd_lkey desc");
                            if (rows.Length > 0)
                            {
                                cmbRIT.Text = Convert.ToString(rows[0]["pro_svalue"]);
                            }
                            else
                            {
                                cmbRIT.Text = ldata.GetStrParam("RIT");
                            }


                            rows = dt.Select("pro_username = '" + userName + "' and pro_sname='cmbdatum'", "pjd_lkey desc");
                            if (rows.Length > 0)
                            {
                                cmbDATUM.Text = Convert.ToString(rows[0]["pro_svalue"]);
                            }
                            else
                            {
                                cmbDATUM.Text = ldata.GetStrParam("DATUM");
                            }


                            rows = dt.Select("pro_username = '" + userName + "' and pro_sname='cmbprojnr'", "pjd_lkey desc");
                            if (rows.Length > 0)
                            {
                                cmbPROJNR.Text = Convert.ToString(rows[0]["pro_svalue"]);
                            }
                            else
                            {
                                cmbPROJNR.Text = ldata.GetStrParam("PROJNR");
                            }

                        }
                    }
                    else
                    {
                        cmbRIT.Text = ldata.GetStrParam("RIT");
                        cmbDATUM.Text = ldata.GetStrParam("DATUM");
                        cmbPROJNR.Text = ldata.GetStrParam("PROJNR");
                    }
                }
                GblVal.AppendLogS("get project data 2 " + vwtch.ElapsedMilliseconds.ToString());
                #region getInfo

                vwtch = System.Diagnostics.Stopwatch.StartNew();

                // When there were no user rows, the database is seeded by writing the form's
                // current project data, standards, text options and logo values into it.
                if (recordsCount == 0)
                {
                    DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                    List<string> sqlQry = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                    DataAccess.updateDrawingDataMSql(sqlQry);
                }
                GblVal.AppendLogS("updateProjectProperties " + vwtch.ElapsedMilliseconds.ToString());
                vwtch = System.Diagnostics.Stopwatch.StartNew();

                #endregion
                
                #region Std

                iutility.DataConverter.DataMapToCtls(ldata, logodata.Controls);

                // When IS_DWG_FROM_TELEREG is true, ldata is forced to TDEKB = TDEKBG, with
                // radioTidigare set and radioGallande cleared, before the standards panel is
                // filled. This overrides whatever the project stored.
                if (!DataAccess.IS_DWG_FROM_TELEREG())
                {
                    iutility.DataConverter.DataMapToCtls(ldata, standards.Controls);
                }
                else
                {
                    ldata.SetParam("TDEKB", "TDEKBG");
                    ldata.SetParam("radioTidigare", "True");
                    ldata.SetParam("radioGallande", "False");
                    iutility.DataConverter.DataMapToCtls(ldata, standards.Controls);
                }

                GblVal.AppendLogS("restore data logo, std ctrls " + vwtch.ElapsedMilliseconds.ToString());

                // If neither standard radio is set, radioGallande becomes the default. The final
                // choice is copied into GblVal.
                if (!radioGallande.Checked && !radioTidigare.Checked)
                {
                    radioGallande.Checked = true;
                }


                GblVal.radioGallande = radioGallande.Checked;
                GblVal.radioTidigare = radioTidigare.Checked;
                #endregion

                #region Logo
                chkFridokumentbeteckning.Checked = false;

                #endregion
                #region set path

                System.IO.FileInfo fi = new System.IO.FileInfo(GblVal.CurrentProjectPath);
                // The project name is the file name with ".sqlite" removed. PROJECT_PATH and
                // PROJECT_PATHD both start as the directory of the file.
                this.PROJECT_NAME.Text = fi.Name.Replace(".sqlite", string.Empty);
                this.PROJECT_PATH.Text = fi.Directory.FullName;
                this.PROJECT_PATHD.Text = fi.Directory.FullName;
                // PROJECT_PATHD shows either "..\" plus the folder name (for C:\Work\Proj\a.sqlite
                // that is ..\Proj) or the UNC form of the full file path.
                if (this.chkShowRelativePath.Checked)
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
                // CurrentDWGabsolutePath is set to the project directory before PROJECT_PATHDC is
                // computed from it.
                GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;

                if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
                {
                    if (GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                    {
                        GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                    }

                    // With the relative option, the drawing path is shown relative to the project
                    // directory; both arguments get a trailing backslash. Otherwise the UNC form
                    // of the drawing path is shown.
                    if (chkShowRelativePathDC.Checked)
                    {
                        if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                        {
                            PROJECT_PATHDC.Text = GblVal.GetRelativePath(new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", GblVal.CurrentDWGabsolutePath + "\\");
                        }
                    }
                    else
                    {
                        if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                        {
                            PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);
                        }
                    }
                }

                // The caption combines the product name, the project name and the last system
                // setting.
                this.Text = GblVal.productcaption + " - Projekt: " + this.PROJECT_NAME.Text + "                              Systeminställning - " + GblVal.lastsysteminstallning;
                btnSave.Enabled = true;
                btnSaveAs.Enabled = true;
                btnClearProject.Enabled = true;
                #endregion
                #region validate before commit

                // The standards panel is locked whenever a standard radio is set, which the
                // default above ensures after a successful load.
                if (radioGallande.Checked || radioTidigare.Checked)
                    standards.Enabled = false;
                #endregion

                vwtch = System.Diagnostics.Stopwatch.StartNew();
                // The drawing list is refreshed last, just before SliderCompleted is set.
                UpdateDrawingList();
                GblVal.AppendLogS("UpdateDrawingList " + vwtch.ElapsedMilliseconds.ToString());
            }
            else
            {
                this.Text = GblVal.productcaption + " - Projekt: " + this.PROJECT_NAME.Text + "                              Systeminställning - " + GblVal.lastsysteminstallning;
                btnClearProject.Enabled = false;
            }

            // Marks the load as finished for code that watches GblVal.SliderCompleted, then brings
            // this form back to the front in its normal window state.
            GblVal.SliderCompleted = true;
            
            this.Activate();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
            return true;
        }

        /// <summary>
        /// Copies the open database over sFile, overwriting any existing file, and switches
        /// GblVal.CurrentProjectPath to the UNC form of the copy. It then writes the form's values
        /// into the copy only, so the original keeps its old contents. After that it refreshes the
        /// name, path fields and caption the same way RestoreProjectData does, without reading
        /// anything back. Exceptions are shown with their stack trace.
        /// </summary>
        private void btnSaveAs_Click(System.IO.FileInfo sFile)
        {
            try
            {
                System.IO.FileInfo f = sFile;
                System.IO.File.Copy(GblVal.CurrentProjectPath, f.FullName, true);
                GblVal.CurrentProjectPath = GblVal.UNCPath(f.FullName);

                // If validation of the copy fails, the method returns with CurrentProjectPath
                // already pointing at the copy and nothing written to it.
                if (!DataAccess.validateDBFileExists(GblVal.CurrentProjectPath))
                {
                    return;
                }
                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                // Uses the same connect, build and execute sequence as savecurrentproject and the
                // seeding step in RestoreProjectData.
                List<string> sqlQry = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                DataAccess.updateDrawingDataMSql(sqlQry);

                System.IO.FileInfo fi = new System.IO.FileInfo(GblVal.CurrentProjectPath);
                this.PROJECT_NAME.Text = fi.Name.Replace(".sqlite", string.Empty);
                this.PROJECT_PATH.Text = fi.Directory.FullName;

                this.PROJECT_PATHD.Text = fi.Directory.FullName;
                if (this.chkShowRelativePath.Checked)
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

                if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
                {
                    if (GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                    {
                        GblVal.CurrentDWGabsolutePath = new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                    }

                    if (chkShowRelativePathDC.Checked)
                    {
                        if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                        {
                            PROJECT_PATHDC.Text = GblVal.GetRelativePath(new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", GblVal.CurrentDWGabsolutePath + "\\");
                        }
                    }
                    else
                    {
                        if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                        {
                            PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);
                        }
                    }
                }

                this.Text = GblVal.productcaption + " - Projekt: " + this.PROJECT_NAME.Text + "                              Systeminställning - " + GblVal.lastsysteminstallning;

                btnClearProject.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
        }

        /// <summary>
        /// Saving needs a chosen standard, a valid project name and, when chklogga is checked, an
        /// existing logo file. If the target file is the open database (compared ignoring case),
        /// the values are saved in place. If it is a different file, the open database is copied
        /// there through btnSaveAs_Click. Nothing happens when no project is open or the open file
        /// no longer exists.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!radioGallande.Checked && !radioTidigare.Checked)
            {
                MessageBox.Show("Projekterings struktur är ej vald. Välj ver 6 Gällande standard eller ver. 5 Gamla standarden.", GblVal.productcaption);
                return;
            }

            if (!validateFileName())
            {
                return;
            }

            if (chklogga.Checked)
            {
                // The logo path is checked only when the logo option is checked; an unchecked
                // option lets any text pass.
                System.IO.FileInfo logofile = new System.IO.FileInfo(LogoFileName.Text);

                if (!logofile.Exists)
                {
                    MessageBox.Show("Ogiltigt Logga Filnamn\nUppdatera sökväg till vald fil.", GblVal.productcaption);
                    return;
                }
            }

            if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
            {                
                // Example: PROJECT_PATH C:\P and PROJECT_NAME Net give C:\P\Net.sqlite. This is
                // converted through UNCPath before it is compared with the open path.
                System.IO.FileInfo file = new System.IO.FileInfo(GblVal.UNCPath(PROJECT_PATH.Text + "\\" + PROJECT_NAME.Text + ".sqlite"));
                System.IO.FileInfo currentfile = new System.IO.FileInfo(GblVal.CurrentProjectPath);

                if (currentfile.Exists && currentfile.FullName.ToLower() == file.FullName.ToLower())
                {                    
                    GblVal.AppendLogV("before save project Ln 1594 ");
                    try
                    {
                        // Errors from the in-place save are shown and logged, but the standards
                        // panel is still locked afterwards.
                        savecurrentproject();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + " " + ex.StackTrace);
                       GblVal.AppendLogV("error save project Ln 1602 " + ex.Message + " " + ex.StackTrace);
                    }
                    GblVal.AppendLogV("after save project Ln 1605 ");

                    standards.Enabled = false;
                }
                else if (currentfile.Exists)
                {                    
                    btnSaveAs_Click(file);                    
                    standards.Enabled = false;
                }
            }
        }

        /// <summary>
        /// If the b4reset flag is set, the next call clears it and fails without a message, so one
        /// save attempt is dropped. An empty name, or a name containing any character from
        /// Path.GetInvalidFileNameChars, shows a message, switches to the first tab and selects the
        /// whole project name for retyping.
        /// </summary>
        private bool validateFileName() {
            if (b4reset)
            {
                b4reset = false;
                return false;
            }
            else if (PROJECT_NAME.Text.Equals(string.Empty))
            {
                MessageBox.Show("Felaktigt namn på projekt. Ett filnamn får inte innehålla följande tecken: \\ / : * ? \" < > |", GblVal.productcaption);
                TabControl1.SelectedIndex = 0;
                this.ActiveControl = PROJECT_NAME;
                PROJECT_NAME.Focus();
                PROJECT_NAME.Select();
                PROJECT_NAME.SelectionStart = 0;
                PROJECT_NAME.SelectionLength = PROJECT_NAME.Text.Length;
                return false;
            }
            else if (PROJECT_NAME.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                string invalidChars2 = string.Join(",", System.IO.Path.GetInvalidFileNameChars().Select(c => c.ToString()).ToArray());
                MessageBox.Show("Ett filnamn får inte innehålla följande tecken: \\ / : * ? \" < > |", GblVal.productcaption);
                TabControl1.SelectedIndex = 0;
                this.ActiveControl = PROJECT_NAME;
                PROJECT_NAME.Focus();
                PROJECT_NAME.Select();
                PROJECT_NAME.SelectionStart = 0;
                PROJECT_NAME.SelectionLength = PROJECT_NAME.Text.Length;
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Writes the form's project data, standards, text options and logo values into the open
        /// database. It returns without writing if there is no path, the file is missing or
        /// DataAccess validation fails. After writing, it stores the project path and the
        /// relative-path option in the global IxdeRoTELEDataMap.
        /// </summary>
        private void savecurrentproject()
        {
            if (GblVal.CurrentProjectPath != null && !GblVal.CurrentProjectPath.Equals(string.Empty))
            {
                if (!System.IO.File.Exists(GblVal.CurrentProjectPath))
                {
                    return;
                }
                GblVal.AppendLogV("b4 validate db file exists");
                if (!DataAccess.validateDBFileExists(GblVal.CurrentProjectPath))
                {
                    return;
                }
                GblVal.AppendLogV("after validate db file exists");
                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                GblVal.AppendLogV("connected db");
                List<string> sqlQry = DataAccess.getSQLupdateProjectProperties(projectdata, standards, textoptions, logodata);
                GblVal.AppendLogV("query prepared");
                DataAccess.updateDrawingDataMSql(sqlQry);
                GblVal.AppendLogV("query executed");

                btnClearProject.Enabled = true;

                GblVal.IxdeRoTELEDataMap.SetParam("CurrentProjectPath", GblVal.CurrentProjectPath);
                GblVal.IxdeRoTELEDataMap.SetParam("chkShowRelativePath", this.chkShowRelativePath.Checked.ToString());
            }
        }

        /// <summary>
        /// Tests write access by creating the folder if needed, writing a dummy.txt file into it
        /// and deleting that file again. Returns false if any step throws. An existing dummy.txt in
        /// the folder is overwritten and then deleted. A failed delete also shows the error and
        /// makes the result false.
        /// </summary>
        private bool access_permission(string projectpath)
        {
            bool retValue = true;
            System.IO.FileInfo f = new System.IO.FileInfo(projectpath + "\\dummy.txt");

            try
            {
                if (!System.IO.Directory.Exists(projectpath))
                {
                    System.IO.Directory.CreateDirectory(projectpath);
                }

                using (System.IO.StreamWriter w = new System.IO.StreamWriter(f.FullName))
                {
                    w.WriteLine("test");
                }
            }
            catch (Exception ef)
            {
                retValue = false;
            }
            finally
            {
                try
                {
                    if (f.Exists)
                        f.Delete();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.StackTrace, GblVal.productcaption);
                    retValue = false;
                }
            }

            return retValue;
        }
    }
}
