/*
 * Implements the main window's drawing-list logic: checking which form template a drawing uses,
 * adding a drawing to the project, filtering and searching the grid, and switching between
 * installation disciplines. Searches copy matching rows into an empty clone of the bound DataTable
 * and rebind it through UpdateDrawingList, which also restores saved column visibility and widths
 * and sets which context-menu items and sync buttons are available. The discipline buttons save
 * the current tab's values, collapse the tab control to its first page with HideTabs, and run the
 * tab-change handler with the manual flag set. On closing, the selected tab and active discipline
 * key are written to GblVal and GblVal.CurrentProperties.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Linq.Expressions;
using System.Linq;
using System.Text.RegularExpressions;

using Microsoft.VisualBasic;

namespace ValbeVik
{
    public partial class frmMain : Form
    {

        #region Private Methods

        #region Validate Drawing

        public iutility.CADBL.DrawingType ValidateTeleDrawing(string filename)
        {
            // Template names passed to GetDrawingType; the detected type is then checked against
            // the radio button the user has selected.
            string[] telelisp = new string[]{"ritram a3l","ritram a4l","ritram a4s2","ritram a4s","m_s1gs","monteringsritning kabel rad hel","a4l",
                    "blankett1","blankett2","blankett3","blankett4","blankett5","blankett6","blankett619","blankett7","blankett9","blankett10","blankett11","blankett12","blankett13","blankett14",
                    "blankett15","blankett16","blankett17","blankett18","blankett19","blankett20","blankett21","blankett22","blankett2gs",
                    "blankett5gs","blankett6gs","blankett7gs","blankett14gs","blankett19gs"};

            // The result is returned only when it agrees with the selected radio button. For
            // example, a drawing detected as VVSBlankett while radioTidigare is checked returns
            // ERROR_CANT_DETERMINE, the same as an unrecognised drawing.
            var result = iutility.DLLWraper.GetDrawingType(filename, telelisp);

            if(result == iutility.CADBL.DrawingType.TidigareBlankett && radioTidigare.Checked)
            {
                return iutility.CADBL.DrawingType.TidigareBlankett;
            }
            else if (result == iutility.CADBL.DrawingType.VVSBlankett && radioGallande.Checked)
            {
                return iutility.CADBL.DrawingType.VVSBlankett;
            }          
            else
            return iutility.CADBL.DrawingType.ERROR_CANT_DETERMINE;
           
        }

        #endregion

        #region Project
        
        private void AddDrawingToProject(string filename)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);

                // Every title-block field starts empty, so UpdateDrawing receives the full set of
                // keys and each one has a value before the dialog reads the map.
                iutility.DataMap m = new iutility.DataMap();
                m.SetParam("BLANKETTYP", string.Empty);
                m.SetParam("OBJEKT1", string.Empty);
                m.SetParam("OBJEKT2", string.Empty);					   
                m.SetParam("STATUS", string.Empty);
                m.SetParam("REV", string.Empty);
                m.SetParam("DOKBET1", string.Empty);
                m.SetParam("SIDA", string.Empty);
                m.SetParam("FORTS", string.Empty);
                m.SetParam("FOR1", string.Empty);
                m.SetParam("FOR2", string.Empty);
                m.SetParam("FOR3", string.Empty);
                m.SetParam("FOR4", string.Empty);
                m.SetParam("RIT", string.Empty);
                m.SetParam("DATUM", string.Empty);
                m.SetParam("PROJNR", string.Empty);
                m.SetParam("REVD", string.Empty);
                m.SetParam("UTSKRIVEN", string.Empty);
                m.SetParam("ANM1", string.Empty);
                m.SetParam("ANM2", string.Empty);
                m.SetParam("ANM3", string.Empty);
                m.SetParam("ANM4", string.Empty);
                m.SetParam("ANM5", string.Empty);
                m.SetParam("INNH1", string.Empty);
                m.SetParam("INNH2", string.Empty);
                m.SetParam("INNH3", string.Empty);
                m.SetParam("INNH4", string.Empty);
                m.SetParam("INNH5", string.Empty);
                m.SetParam("DOKBET2", string.Empty);

                m.SetParam("FilNamn", string.Empty);
                
                // Sets every key in the map to an empty string, including any key the map already
                // had when it was created, not only those set above.
                for (int ikey = 0; ikey < m.Keys.Length; ikey++)
                {
                    m.SetParam(m.Keys[ikey], string.Empty);
                }

                iutility.GblVal.CloseNewDrawing = true;
                // CloseNewDrawing is set before the call so that UpdateDrawing runs with it on.
                // The map returned for the drawing is then merged into m, which adds to or
                // replaces the empty values.
                var property = iutility.DLLWraper.UpdateDrawing(fi.FullName, m, iutility.CADBL.OpenMode.TB);

                //combine
                m.Append(property);

                // The progress dialog reads the revision date under RevDate, so it is copied from
                // the REVD title-block field.
                m["RevDate"] = m["REVD"];

                // IsCreateDrawing stays true only while the modal progress dialog is open, and
                // ThreadIndex is reset to 0 before each run. The dialog gets the merged field map
                // and the file info and does the actual add.
                GblVal.IsCreateDrawing = true;
                using (frmAddProjectProgress f = new frmAddProjectProgress())
                {
                    GblVal.ThreadIndex = 0;
                    f.dwgdata = m;
                    f.newdwgfileinfo = fi;
                    f.ShowDialog();
                }
                GblVal.IsCreateDrawing = false;
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the dialog, is shown to the user with its
                // stack trace and is not rethrown.
                MessageBox.Show("Error: " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion        

        private void chkFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Runs first so the filter controls always follow the checkbox, even when the method
            // returns early below.
            EnableFilter();

            // With an empty grid there are no columns to offer, so checking the box leaves the
            // column list unfilled.
            if (DrawingList.RowCount == 0
                && chkFilter.Checked) return;

            if (!chkFilter.Checked && filtercolumnlist.DataSource != null )
            {
                // Keeps the chosen column when filtering is switched off so it can be selected
                // again when filtering is switched back on.
                oldselectectcolumn = (FilterColumn)filtercolumnlist.SelectedItem;            
            }

            if (chkFilter.Checked == true)
            {
                var dt = (DataTable)DrawingList.DataSource;

                var nonecolumn = new FilterColumn() { DisplayMember = "None", ValueMember = "None" };
                var allcolumn = new FilterColumn() { DisplayMember = "Alla Fält", ValueMember = "Alla Fält" };

                // Each entry shows the grid's header text and carries the DataTable column name as
                // its value, sorted by header text. Every DataTable column needs a grid column of
                // the same name for the lookup to work.
                var headers = dt.Columns.Cast<DataColumn>().Select(dc => new FilterColumn() { DisplayMember = DrawingList.Columns[dc.ColumnName].HeaderText, ValueMember = dc.ColumnName }).ToList().OrderBy(d => d.DisplayMember).ToArray();

                List<FilterColumn> list = new List<FilterColumn>();

                // "None" and "Alla Fält" always stay at the top, above the sorted columns.
                // btnSearch_Click treats "None" as no search and "Alla Fält" as a search across
                // every field.
                list.Add(nonecolumn);
                list.Add(allcolumn);

                list.AddRange(headers);

                //filter some columns
                list.RemoveAll(c => c.DisplayMember == "dwg_lkey" || c.DisplayMember == "dwg_sfilename" || c.DisplayMember.ToLower() == "blankettyplistparent");

                filtercolumnlist.DataSource = list;
                filtercolumnlist.DisplayMember = "DisplayMember";
                filtercolumnlist.ValueMember = "ValueMember";

                //selectthe previously select column
                if(oldselectectcolumn != null)
                {
                    // Matches by display text, because the FilterColumn objects are newly built on
                    // every check and reference equality would never match.
                    var colitem = filtercolumnlist.Items.Cast<FilterColumn>().Where(f => f.DisplayMember == oldselectectcolumn.DisplayMember).FirstOrDefault();

                    if(colitem != null)
                    {
                        filtercolumnlist.SelectedItem = colitem;
                    }
                }
            }
            else
            {
                // Switching filtering off reloads the full list from the database, which undoes
                // any earlier search.
                filtercolumnlist.DataSource = null;
                this.DrawingList.DataSource = DataAccess.GetDrawingList();
                UpdateLabelNumberofDrawings();
                // A new column selector is attached to the grid after every rebind. Its size is
                // set to a 300 maximum height and a 150 width.
                var sel = new DGVColumnSelector.DataGridViewColumnSelector(DrawingList);
                sel.MaxHeight = 300;
                sel.Width = 150;
            }
        }

        private void EnableFilter()
        {
            if (chkFilter.Checked == true)
            {
                filtercolumnlist.Enabled = true;
                filtervalue.Enabled = true;
                btnSearch.Enabled = true;
            }
            else
            {
                filtercolumnlist.Enabled = false;
                filtervalue.Enabled = false;
                btnSearch.Enabled = false;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a real column and a non-empty search value are chosen.
            if (filtercolumnlist.Text == "None") return;
            if (filtervalue.Text == string.Empty) return;
            if (filtercolumnlist.Text == string.Empty) return;

            // Searches the rows the grid currently shows, not the database. Because the result is
            // bound back to the grid, repeated searches narrow the list further until filtering is
            // switched off.
            var dt = (DataTable)DrawingList.DataSource;
            
            if (dt.Rows.Count == 0) return;

            // Copy keeps the schema, and clearing the rows gives an empty table of the same shape
            // for the matches.
            var filter = dt.Copy();
            filter.Rows.Clear();

            cSearchPattern = filtervalue.Text;
            
            try
            {
                if (filtercolumnlist.Text != "Alla Fält")
                {
                    DataRow[] rows = new DataRow[0];

                    // The chosen FilterColumn carries the DataTable column name as its value.
                    string columnName = Convert.ToString(filtercolumnlist.SelectedValue);
                     // CreationDate holds DateTime values, so they are formatted as yyyy-MM-dd
                     // before matching. For example, a search for 2020-05* is matched against text
                     // such as 2020-05-14.
                     if (!columnName.ToLower().Contains("creationdate"))
                    {
                        // All other columns are read as strings (an empty cell as "") and compared
                        // in lower case with IsLike against the lower-cased pattern.
                        rows = dt.AsEnumerable().Where(frow => Convert.ToString(frow[columnName]).ToLower().IsLike(cSearchPattern.ToLower())).ToArray();
                    }
                    else
                    {
                        rows = dt.AsEnumerable().Where(frow => frow.Field<DateTime>(columnName).ToString("yyyy-MM-dd").IsLike(cSearchPattern.ToLower())).ToArray();
                    }

                    // When nothing matches, the user is told and the grid keeps its current rows.
                    if (rows.Length == 0)
                    {
                        MessageBox.Show("Sökt blankett saknas.");
                        return;
                    }

                    // Upsert loads the matching rows into the empty clone, which then becomes the
                    // grid's data source.
                    rows.CopyToDataTable(filter, LoadOption.Upsert);

                    UpdateDrawingList(filter);
                    
                }
                else
                {
                  
                    DataRow[] rows = new DataRow[0];
                    
                    //match the filetr string to any colum in the grid
                    rows = dt.AsEnumerable().Where(frow => matchlike(frow, cSearchPattern)).ToArray();

                    if (rows.Length == 0)
                    {
                        MessageBox.Show("Sökt blankett saknas.");
                        return;
                    }

                    rows.CopyToDataTable(filter, LoadOption.Upsert);

                    UpdateDrawingList(filter);
                   
                }
            }
            catch (Exception ex)
            {
                // Any error from the column lookup or field conversion is shown with its stack
                // trace, and the grid stays unchanged.
                MessageBox.Show("Error: Ln 3835 " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Searches the full list from the database rather than the grid's rows. Depending on the
        /// wildcards used, it chooses between a plain text match and a regular expression.
        /// </summary>
        private void btnSearch_Click_OLD(object sender, EventArgs e)
        {
            if (filtercolumnlist.Text == "None") return;
            if (filtervalue.Text == string.Empty) return;
            if (filtercolumnlist.Text == string.Empty) return;


            var dt = DataAccess.GetDrawingList();

            if (dt.Rows.Count == 0) return;

            var filter = dt.Copy();
            filter.Rows.Clear();

            bool regexpression = false;

            // For a column whose value name contains "date", the search text must parse as a
            // DateTime; otherwise the user is warned and no search runs.
            if (((FilterColumn)filtercolumnlist.SelectedItem).ValueMember.ToLower().Contains("date"))
            {
                DateTime result;

                if (!DateTime.TryParse(filtervalue.Text, out result))
                {
                    MessageBox.Show("Ogiltigt datumbeskrivning för sökning", GblVal.productcaption);
                    return;
                }
            }

            cSearchPattern = filtervalue.Text;

            // An escaped \? is swapped for a placeholder so the wildcard translation below does
            // not rewrite it, and it is put back afterwards.
            cSearchPattern = cSearchPattern.Replace("\\?", "@RAP@");

            if ((filtervalue.Text.StartsWith("*") || filtervalue.Text.EndsWith("*")) && !filtervalue.Text.Contains("?"))
            {
                regexpression = false;
            }
            // Any ? switches to regex mode: ? becomes .? and * becomes .*, and a trailing ?
            // anchors the end. For example, ab?c* becomes ab.?c.* and ab? becomes ab.?$.
            if(filtervalue.Text.Contains("?"))
            {
                cSearchPattern = cSearchPattern.Replace("?", ".?").Replace("*", ".*");

                if (filtervalue.Text.EndsWith("?"))
                {
                    cSearchPattern += "$";
                }

                regexpression = true;
            }

            cSearchPattern = cSearchPattern.Replace("@RAP@", "\\?");

            if (!regexpression)
            {
                try
                {
                    if (filtercolumnlist.Text != "Alla Fält")
                    {
                        List<DataRow> filteredlist = new List<DataRow>();

                        foreach (DataRow drr in dt.Rows)
                        {
                            // Reads the selected column by its value member, as text, and compares
                            // it in lower case.
                            var dr = drr[((FilterColumn)filtercolumnlist.SelectedItem).ValueMember].ToString();

                            // The * wildcard is rewritten as %. A leading % means ends-with, a
                            // trailing % means starts-with, both mean contains, and no % means
                            // contains. For example, *pump matches any value ending in pump, and a
                            // % only in the middle matches no row.
                            var dbfilter = filtervalue.Text.Replace("*", "%");
                            bool filterready = false;
                            if(dbfilter.Contains("%"))
                            {
                                if (dbfilter.StartsWith("%") && dbfilter.EndsWith("%"))
                                {
                                    if (dr.ToLower().Contains(dbfilter.ToLower().Replace("%", string.Empty)))
                                    {
                                        filterready = true;
                                    }
                                }
                                else if (dbfilter.StartsWith("%"))
                                {
                                    if (dr.ToLower().EndsWith(dbfilter.ToLower().Replace("%", string.Empty)))
                                    {
                                        filterready = true;
                                    }
                                }
                                else if (dbfilter.EndsWith("%"))
                                {
                                    if (dr.ToLower().StartsWith(dbfilter.ToLower().Replace("%", string.Empty)))
                                    {
                                        filterready = true;
                                    }
                                }
                            }
                            else
                            {
                                if (dr.ToLower().Contains(dbfilter.ToLower()))
                                {
                                    filterready = true;
                                }
                            }
                            if(filterready)
                                filteredlist.Add(drr);
                        }

                        var filteredrows = filteredlist.ToArray();

                        filteredrows.CopyToDataTable(filter, LoadOption.Upsert);

                        UpdateDrawingList(filter);
                    }
                    else
                    {
                      
                        DataRow[] rows = new DataRow[0];


                        // For "Alla Fält", filterrow tests every field of the row with the same
                        // leading and trailing wildcard rules.
                        rows = dt.AsEnumerable().Where(frow => filterrow(frow)).ToArray();

                        rows.CopyToDataTable(filter, LoadOption.Upsert);

                        UpdateDrawingList(filter);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: 3960 " + ex.Message + " " + ex.StackTrace);
                }
            }
            else //regex
            {
                try
                {

                    if (filtercolumnlist.Text != "Alla Fält")
                    {

                        DataRow[] rows = new DataRow[0];


                        // In regex mode the pattern built above is matched, case-insensitively,
                        // against the one chosen column or, for "Alla Fält", against every field.
                        rows = dt.AsEnumerable().Where(frow => matchcolumn(frow.Field<string>(filtercolumnlist.Text))).ToArray();

                        rows.CopyToDataTable(filter, LoadOption.Upsert);

                        UpdateDrawingList(filter);
                    }
                    else
                    {
                        DataRow[] rows = new DataRow[0];


                        rows = dt.AsEnumerable().Where(frow => match(frow)).ToArray();

                        rows.CopyToDataTable(filter, LoadOption.Upsert);

                        UpdateDrawingList(filter);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Ln 3835 " + ex.Message + " " + ex.StackTrace);
                }

            }
        }

        private void UpdateLabelNumberofDrawings()
        {
            // Counts the grid's rows, so it must run after the data source is set.
            lblNumberOfDrawings.Text = "Antal ritnings: " + DrawingList.RowCount.ToString();
 
        }
        private void UpdateDrawingList(DataTable filteredRow)
        {
            //formatting
            DrawingList.DataSource = filteredRow;

            UpdateLabelNumberofDrawings();
			
            if (DrawingList.RowCount != 0)
            {
                // With rows, the row actions in the context menu and both sync buttons become
                // available; with none they are hidden and disabled, while the menu itself stays
                // attached.
                ShowContextMenuItems(true);

                DrawingList.ContextMenuStrip = contextMenuStrip1;

                // The loops below look up saved settings by HeaderText, so they see the headers as
                // they stand after UpdateDrawListHeaders.
                UpdateDrawListHeaders();
                if (GblVal.GridVisibleHeaders != null)
                {
                    for (int i = 0; i < DrawingList.Columns.Count; i++)
                    {
                        // Only headers found in the saved map are changed; any other column keeps
                        // the visibility and width it got from binding.
                        if (GblVal.GridVisibleHeaders.Keys.Contains(DrawingList.Columns[i].HeaderText))
                        {
                            DrawingList.Columns[i].Visible = GblVal.GridVisibleHeaders.GetBoolParam(DrawingList.Columns[i].HeaderText);

                        }
                    }
                }
                if (GblVal.GridHeaderWidths != null)
                {
                    for (int i = 0; i < DrawingList.Columns.Count; i++)
                    {
                        if (GblVal.GridHeaderWidths.Keys.Contains(DrawingList.Columns[i].HeaderText))
                        {
                            DrawingList.Columns[i].Width = GblVal.GridHeaderWidths.GetIntParam(DrawingList.Columns[i].HeaderText);
                        }
                    }
                }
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

                    UpdateDrawListHeaders();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error DrawingList.ContextMenuStrip = null " + ex.Message + " " + ex.StackTrace);
                }
            }
            //update column selector
            
            var colSelector = new DGVColumnSelector.DataGridViewColumnSelector(DrawingList);
            colSelector.MaxHeight = 300;
            colSelector.Width = 150;
            
        }
        private void ShowContextMenuItems(bool showall)
        {
            editSelectedDrawingsDataToolStripMenuItem.Visible = showall;
            openToolStripMenuItem.Visible = showall;
            deleteToolStripMenuItem.Visible = showall;
            syncFromDatabaseToolStripMenuItem.Visible = showall;
            syncDbFromDwgtoolStripMenuItem1.Visible = showall;
            viewDetailsToolStripMenuItem.Visible = showall;
            viewDetailsAllRowToolStripMenuItem.Visible = showall;

            // toolStripMenuItem1 stays visible whatever the argument, so the menu always offers at
            // least one item.
            toolStripMenuItem1.Visible = true;
        }
        #region filtering

        /// <summary>
        /// Accepts a row when any field, in lower case, matches the search text with every *
        /// removed. A leading * means ends-with, a trailing * means starts-with, and anything else
        /// means contains. For example, *ab*c becomes ends-with abc.
        /// </summary>
        private bool filterrow(DataRow frow)
        {
            bool y = false;
            try
            {
                //match non case-sencivite
                if (filtervalue.Text.StartsWith("*") && filtervalue.Text.EndsWith("*"))
                {
                    y = frow.ItemArray.Where(field => field.ToString().ToLower().Contains(filtervalue.Text.ToLower().Replace("*", string.Empty))).ToArray().Length != 0;
                }
                else if (filtervalue.Text.StartsWith("*"))
                {
                     y = frow.ItemArray.Where(field => field.ToString().ToLower().EndsWith(filtervalue.Text.ToLower().Replace("*", string.Empty))).ToArray().Length != 0;
                }
                else if (filtervalue.Text.EndsWith("*"))
                {
                    y = frow.ItemArray.Where(field => field.ToString().ToLower().StartsWith(filtervalue.Text.ToLower().Replace("*", string.Empty))).ToArray().Length != 0;
                }
                else
                {
                    y = frow.ItemArray.Where(field => field.ToString().ToLower().Contains(filtervalue.Text.ToLower().Replace("*", string.Empty))).ToArray().Length != 0;
                }
            }
            catch (Exception ex)
            {
                // A failure is shown and the row is treated as not matching.
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

            return y;
        }

        private bool matchlike(DataRow frow, string pattern)
        {
            bool y = false;
            try
            {

                // Every field is converted with ToString, so numbers and dates are compared by
                // their text form. The row is kept when at least one field passes IsLike.
                y = frow.ItemArray.Where(field => field.ToString().ToLower().IsLike(pattern.ToLower())).ToArray().Length != 0;
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

            return y;
        }

        

        private bool match(DataRow frow)
        {
            bool y = false;
            try
            {

                // Accepts the row when matchcolumn succeeds on the text of any one of its fields.
                y = frow.ItemArray.Where(field => matchcolumn(field.ToString())).ToArray().Length != 0;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

            return y;
        }

        private bool matchcolumn(string input)
        {
            try
            {
                // Uses the pattern that the search method stored in cSearchPattern, so that method
                // must set it first. An invalid pattern makes Regex.Match throw; the error is
                // shown and the input counts as no match.
                Match m = Regex.Match(input, cSearchPattern, RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        #endregion

        private void chkRegex_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnMon_Click(object sender, EventArgs e)
        {
            // Values are saved for the tab index that is selected before the tab set changes, so
            // SaveValues must come before HideTabs and before the index is reset.
            this.Cursor = Cursors.WaitCursor;
            // Records the button's Name as the active discipline; saveselectedtab stores it on
            // close.
            activesystemkey = btnMon.Name;
            SaveValues(klasstabControl.SelectedIndex);
            HideTabs("Lager o Systeminställningar");
            setvisible(4);
            vvsklass = btnMon.Text;
            lastklass = btnMon.Text;
            klasstabControl.SelectedIndex = 0;
            // manual is true only while the tab-change handler is called directly here, so the
            // handler can tell this call from a user's tab click.
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
           
            // Loads the current properties into the controls on monter1's first child, first
            // through iutility.DataConverter and then through the form's own DataMapToCtls.
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, monter1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, monter1.Controls[0].Controls);
            this.Cursor = Cursors.Arrow;
        }
        private int btnforauto { get; set; }
        private int btnmonauto { get; set; }
        /// <summary>
        /// Follows the same steps as btnMon_Click, but uses discipline 5 and fills the controls of
        /// fSchema1.
        /// </summary>
        private void btnFor_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            activesystemkey = btnFor.Name;
            SaveValues(klasstabControl.SelectedIndex);
            HideTabs("Lager o Systeminställningar");
            setvisible(5);
            vvsklass = btnFor.Text;
            lastklass = btnFor.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
  
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, fSchema1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, fSchema1.Controls[0].Controls);
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// The four disciplines with ten system tabs (Tele 641, Data 643, Säkerhet 644, Brand
        /// 646) follow btnMon_Click's steps, but show the system tabs again instead of hiding
        /// them and fill their own layer-name panel on the first page.
        /// </summary>
        private void btnTele_Click(object sender, EventArgs e)
        {
            ShowDiscipline(btnTele, 3, tele1);
        }

        private void btnData_Click(object sender, EventArgs e)
        {
            ShowDiscipline(btnData, 1, lData1);
        }

        private void btnSakerhet_Click(object sender, EventArgs e)
        {
            ShowDiscipline(btnSakerhet, 2, sakerhet1);
        }

        private void btnBrand_Click(object sender, EventArgs e)
        {
            ShowDiscipline(btnBrand, 0, brand1);
        }

        private void ShowDiscipline(Button button, int panel, UserControl panelControl)
        {
            this.Cursor = Cursors.WaitCursor;
            activesystemkey = button.Name;
            SaveValues(klasstabControl.SelectedIndex);
            ShowTabs();
            setvisible(panel);
            vvsklass = button.Text;
            lastklass = button.Text;
            klasstabControl.SelectedIndex = 0;
            manual = true;
            klasstabControl_SelectedIndexChanged(null, null);
            manual = false;

            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, panelControl.Controls[0].Controls);
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shows on the first discipline page only the panel of the chosen discipline, in the order
        /// the settings code lists them: 0 brand1, 1 lData1, 2 sakerhet1, 3 tele1, 4 monter1,
        /// 5 fSchema1, 6 kraft1.
        /// </summary>
        private void setvisible(int panel)
        {
            Control[] panels = { brand1, lData1, sakerhet1, tele1, monter1, fSchema1, kraft1 };
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].Visible = (i == panel);
            }
        }
        /// <summary>
        /// Renames the first page and, only when all 11 pages are present, stores pages 1 to 10 in
        /// klasstabs and removes them. Each RemoveAt(1) moves the next page down to index 1, so ten
        /// calls leave only the first page. A second call only renames the first page.
        /// </summary>
        private void HideTabs(string tabtext)           
        {
            klasstabControl.TabPages[0].Text = tabtext;
            if (klasstabControl.TabPages.Count == 11)
            {
                klasstabs = new List<TabPage>()
                {
                    klasstabControl.TabPages[1],
                    klasstabControl.TabPages[2],
                    klasstabControl.TabPages[3],
                    klasstabControl.TabPages[4],
                    klasstabControl.TabPages[5],
                    klasstabControl.TabPages[6],
                    klasstabControl.TabPages[7],
                    klasstabControl.TabPages[8],
                    klasstabControl.TabPages[9],
                    klasstabControl.TabPages[10]
                    
                };
       
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
                klasstabControl.TabPages.RemoveAt(1);
            }
        }
        /// <summary>
        /// Puts the pages stored by HideTabs back, in their first order, only when a single page
        /// remains, so calling it while the tabs are already shown changes nothing but the first
        /// page's text.
        /// </summary>
        private void ShowTabs()         
        {
            klasstabControl.TabPages[0].Text = "Lagernamn";
            try
            {
                if (klasstabControl.TabPages.Count == 1)
                {
                    klasstabControl.TabPages.Add(klasstabs[0]);
                    klasstabControl.TabPages.Add(klasstabs[1]);
                    klasstabControl.TabPages.Add(klasstabs[2]);
                    klasstabControl.TabPages.Add(klasstabs[3]);
                    klasstabControl.TabPages.Add(klasstabs[4]);
                    klasstabControl.TabPages.Add(klasstabs[5]);
                    klasstabControl.TabPages.Add(klasstabs[6]);
                    klasstabControl.TabPages.Add(klasstabs[7]);
                    klasstabControl.TabPages.Add(klasstabs[8]);
                    klasstabControl.TabPages.Add(klasstabs[9]);
                }
            }
            catch (Exception e)
            {
                // Errors are written to the log instead of being shown.
                GblVal.AppendLog("Error : Lin No 4583 " + e.Message + " " + e.StackTrace);
            }
        }

        private void filtercolumnlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filtercolumnlist.SelectedItem == null) return;
            if (filtercolumnlist.Text.ToLower() == "skapad den")
            {
            }
            else
            {
            }
        }

     
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The tab and discipline state is saved before anything else, so it is stored even
            // when the host commands below run.
            saveselectedtab();     
            // The module name is compared in lower case, so "BCAD" also matches. Only when
            // addnewdrawingandclose is set are three command strings passed to the host through
            // DLLWraper.RunCommand, with the steps in each separated by \r.
            if (GblVal.ParentModuleName.ToLower() == "bcad" && addnewdrawingandclose)
            {
                iutility.DLLWraper.RunCommand("filedia\r0\r");
                iutility.DLLWraper.RunCommand("new\r\r");
                iutility.DLLWraper.RunCommand("script\rclose\r");
            }
        }
        private void savedrawinglistcolumnwidths()
        {
            // With an empty grid the saved widths are kept. Otherwise the maps are replaced by the
            // current width and visibility of every column, keyed by header text, the same key
            // that UpdateDrawingList uses to restore them.
            if (DrawingList.Rows.Count != 0)
            {
                GblVal.GridHeaderWidths = new iutility.DataMap();
                GblVal.GridVisibleHeaders = new iutility.DataMap();

                for (int i = 0; i < DrawingList.Columns.Count; i++)
                {
                    GblVal.GridHeaderWidths.SetParam(DrawingList.Columns[i].HeaderText, DrawingList.Columns[i].Width);
                    GblVal.GridVisibleHeaders.SetParam(DrawingList.Columns[i].HeaderText, DrawingList.Columns[i].Visible);
                }
            }
        }
        private void saveselectedtab()
        {
            // The index is stored in CurrentProperties as a string and in GblVal as an int.
            GblVal.CurrentProperties.SetParam("TabControl1SelectedIndex", TabControl1.SelectedIndex.ToString());
            // When no discipline button was ever clicked, btnTele's name is stored as the active
            // key.
            if(activesystemkey == null || activesystemkey == string.Empty)
            {
                activesystemkey = btnTele.Name;
            }
            GblVal.TabControl1SelectedIndex = TabControl1.SelectedIndex;
            GblVal.activesystemkey = activesystemkey;
            GblVal.CurrentProperties.SetParam("activesystemkey", GblVal.activesystemkey);
            GblVal.CurrentProperties.SetParam("lastsysteminstallning", GblVal.lastsysteminstallning);
        }
        private void COLTXT_TextChanged(object sender, EventArgs e)
        {

        }
  
        private void TLENDNINGNUMMER_TextChanged(object sender, EventArgs e)
        {

        }

        private void TLTSCALEFACTOR_TextChanged(object sender, EventArgs e)
        {

        }

        private void TSCALEFACTOR_TextChanged(object sender, EventArgs e)
        {

        }
     
        /// <summary>
        /// Maps each discipline button name to its click handler; the keys take the same form as
        /// activesystemkey when it is set from a button's Name. Dictionary.Add throws on a
        /// duplicate name, so each button may appear only once.
        /// </summary>
        private Dictionary<string, Action<object, EventArgs>> GetEventHandlerList()
        {
            Dictionary<string, Action<object, EventArgs>> eventhandlerslist = new Dictionary<string, Action<object, EventArgs>>();

            eventhandlerslist.Add("btnMon", btnMon_Click);
            eventhandlerslist.Add("btnFor", btnFor_Click);
            eventhandlerslist.Add("btnTele", btnTele_Click);
            eventhandlerslist.Add("btnData", btnData_Click);
            eventhandlerslist.Add("btnSakerhet", btnSakerhet_Click);
            eventhandlerslist.Add("btnBrand", btnBrand_Click);
            eventhandlerslist.Add("btnKraft", BtnKraft_Click);

            return eventhandlerslist;

        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            changeSearchPath(true);
        }

        #endregion
    }
}
