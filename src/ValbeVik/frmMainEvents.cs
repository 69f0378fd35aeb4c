/*
 * Handles the main form's checkbox and menu events. It switches which title-block and company
 * fields can be edited, and it saves, restores and deletes named filters and DrawingList column
 * layouts. These settings are stored through IxdeRoTELESettingsBL in the settings file named by
 * GblVal.ixderotelesettingsfilename, keyed by PROJECT_NAME.Text and the view name. After a
 * successful save or restore, the active name is written to GblVal and to
 * GblVal.IxdeRoTELEDataMap. Test-protocol creation checks the selected rows, copies a template
 * drawing for each eligible parts-list drawing, merges form data with data read from the source
 * drawing, rewrites the document designation, writes the result into the copy and hands it to
 * frmStycklistaProgress.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using Ookii.Dialogs.WinForms;
using CADBL = iutility.CADBL;

namespace ValbeVik {
    using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using iutility;
	using System.Data;
	using Microsoft.VisualBasic;

	public partial class frmMain : Form {

		private void Kopplasidamedfilnamn_CheckedChanged(System.Object sender, System.EventArgs e) {
            UpdateSIDA();
		}

        /// <summary>
        /// When the checkbox is set, SIDA and FORTS are locked and take their values from txtSida
        /// and txtForts. The values are copied only when this method runs, so a later edit to
        /// txtSida or txtForts does not reach SIDA or FORTS through this path. Clearing the
        /// checkbox only unlocks the fields and keeps whatever text they already hold.
        /// </summary>
        private void UpdateSIDA() {
            if (Kopplasidamedfilnamn.Checked) {
                this.SIDA.Enabled = false;
                this.FORTS.Enabled = false;
                this.SIDA.Text = this.txtSida.Text;
                this.FORTS.Text = this.txtForts.Text;
            } else {
                this.SIDA.Enabled = true;
                this.FORTS.Enabled = true;
            }
        }

        private void chklogga_CheckedChanged(System.Object sender, System.EventArgs e) {
			this.ForetagControl();
		}

		/// <summary>
		/// The logo and the four company text lines are mutually exclusive. When chklogga is
		/// checked, FOR1 to FOR4 are disabled and the logo browse button and file name box are
		/// enabled; when it is cleared, the reverse applies.
		/// </summary>
		private void ForetagControl() {
			if (this.chklogga.Checked) {
				this.FOR1.Enabled = false;
				this.FOR2.Enabled = false;
				this.FOR3.Enabled = false;
				this.FOR4.Enabled = false;
				this.BrowseLogo.Enabled = true;
				this.LogoFileName.Enabled = true;
			} else {
				this.FOR1.Enabled = true;
				this.FOR2.Enabled = true;
				this.FOR3.Enabled = true;
				this.FOR4.Enabled = true;
				this.BrowseLogo.Enabled = false;
                this.LogoFileName.Enabled = false;
			}
		}

		/// <summary>
		/// Stores the chosen file through GblVal.UNCPath rather than as the raw dialog path. Any
		/// exception, including one from the dialog, is shown with its stack trace instead of being
		/// raised.
		/// </summary>
		private void BrowseLogo_Click(System.Object sender, System.EventArgs e) {
			try {
				OpenFileDialog openfiledialoglogo = new OpenFileDialog();
				openfiledialoglogo.Filter = "*.dwg|*dwg";
				if (openfiledialoglogo.ShowDialog() == DialogResult.OK) {
					this.LogoFileName.Text = GblVal.UNCPath(openfiledialoglogo.FileName);
				}
			} catch (System.Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Keeps prompting until a non-empty name is entered or the dialog is cancelled. Cancel
		/// leaves without saving anything.
		/// </summary>
		private void saveFilterToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
            try {
                System.String filterName = "";
                while (string.IsNullOrEmpty(filterName)) {
                    if (this.ShowInputDialogFilter(ref filterName, 0, 0) == DialogResult.Cancel) {
						return;
					}
                    // The two built-in layout names are refused without regard to case, because
                    // the comparison uses ToUpper. For example, "standard" becomes "STANDARD", is
                    // rejected, and clearing filterName keeps the loop running so the user is
                    // asked again.
                    if (filterName.ToUpper() == "STANDARD") {
                        filterName = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);

                    }
                    if (filterName.ToUpper() == "DOKUMENTFÖRTECKNING") {
                        filterName = "";
                        MessageBox.Show("Ogiltigt namn", GblVal.productcaption);

                    }
                }
				// Each value is keyed by its control's Name, so the restore handler can find every
				// entry by the same names. The date is saved as yyyy-MM-dd.
				DataMap filterMap = new DataMap{};
                filterMap[this.chkFilter.Name] = this.chkFilter.Checked.ToString();
                filterMap[this.filtercolumnlist.Name] = this.filtercolumnlist.Text;
                filterMap[this.filtervalue.Name] = this.filtervalue.Text;
                filterMap[this.dateTimePicker1.Name] = this.dateTimePicker1.Value.ToString("yyyy-MM-dd");
                // The filter becomes the current one only after the insert returns. If the insert
                // throws, the catch below shows the error and GblVal.FilterSettingsName is left
                // unchanged.
                IxdeRoTELESettingsBL.BulkInsertFilter(this.PROJECT_NAME.Text, filterMap, new FileInfo(GblVal.ixderotelesettingsfilename), filterName);
				GblVal.FilterSettingsName = filterName;
                GblVal.IxdeRoTELEDataMap.SetParam("FilterSettingsName", GblVal.FilterSettingsName);
            } catch (Exception ex) {
                MessageBox.Show("Fel vid sparande av Filter Settings Name " + ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
			
		}

		/// <summary>
		/// Prompts until a non-empty name is given or the dialog is cancelled, then applies the
		/// layout. The name is recorded as the active layout whichever branch restorecolumndisplay
		/// takes, including its fallback to STANDARD.
		/// </summary>
		private void restoreColumnDisplayToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
            string DisplayViewName = "";
            while (string.IsNullOrEmpty(DisplayViewName)) {
                if (this.ShowInputDialog(ref DisplayViewName, 1, 0) == DialogResult.Cancel) {
					return;
				}
			}
            this.restorecolumndisplay(DisplayViewName);
            GblVal.ColumnDisplaySettingsName = DisplayViewName;
            GblVal.IxdeRoTELEDataMap.SetParam("ColumnDisplaySettingsName", GblVal.ColumnDisplaySettingsName);
        }

        private void restoreFilterToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
			System.String FilterViewName = "";
            while (string.IsNullOrEmpty(FilterViewName)) {
                if (this.ShowInputDialogFilter(ref FilterViewName, 1, 0) == DialogResult.Cancel) {
					return;
				}
			}
			// A null map means no filter is stored under this project and name; the user is told,
			// and nothing on the form changes.
			DataMap filterMap = IxdeRoTELESettingsBL.ReadFilterSettings(this.PROJECT_NAME.Text, new FileInfo(GblVal.ixderotelesettingsfilename), FilterViewName);
			if (filterMap == null) {
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("Kolumnvisning kan inte aktiveras.");
				sb.AppendLine("");
				sb.AppendLine("Angivet visningsnamn saknas.");
                sb.AppendLine(FilterViewName);
                sb.AppendLine("");
                sb.AppendLine("Skapa en ny namngiven visning.");

                System.Windows.Forms.MessageBox.Show(sb.ToString(), GblVal.productcaption);
			} else {
				// Each control is set only when its key exists, so a saved filter without some key
				// leaves that control as it is. filtercolumnlist is restored before the date check
				// below, so that check sees the restored column.
				if (filterMap.GetKeys().Contains(this.chkFilter.Name)) this.chkFilter.Checked = filterMap.GetBoolParam(this.chkFilter.Name);
				if (filterMap.GetKeys().Contains(this.filtercolumnlist.Name)) this.filtercolumnlist.Text = filterMap.GetStrParam(this.filtercolumnlist.Name);
                if (filterMap.GetKeys().Contains(this.filtervalue.Name)) this.filtervalue.Text = filterMap.GetStrParam(this.filtervalue.Name);
                // The date is applied only when the picker is enabled and the restored column
                // text, compared in lower case, is "skapad den".
                if (filterMap.GetKeys().Contains(this.dateTimePicker1.Name) && this.dateTimePicker1.Enabled && this.filtercolumnlist.Text.ToLower() == "skapad den") {
                    this.dateTimePicker1.Text = filterMap.GetStrParam(this.dateTimePicker1.Name);
                }
                
                // When the restored filter is switched on, the search runs at once by calling the
                // button handler directly with null arguments.
                if (this.chkFilter.Checked) {
                    btnSearch_Click(null, null);
                }
                GblVal.FilterSettingsName = FilterViewName;
                GblVal.IxdeRoTELEDataMap.SetParam("FilterSettingsName", GblVal.FilterSettingsName);
			}
        }

		/// <summary>
		/// Applies a column layout to DrawingList by name. "STANDARD" shows every column at width
		/// 100 in its natural order. "DOKUMENTFÖRTECKNING" shows a fixed set of headers in a fixed
		/// order and hides the rest. Any other name is read from the settings file in three stages
		/// (visibility, width, then order), each nested inside the previous one. A missing
		/// visibility map reports the problem and falls back to STANDARD. A missing width or order
		/// map reports the problem and keeps whatever was already applied. The result is kept
		/// for later refreshes through savedrawinglistcolumnwidths.
		/// </summary>
		private void restorecolumndisplay(string input) {
			if (input.ToUpper() == "STANDARD") {
                for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
					this.DrawingList.Columns[i].Visible = true;
					this.DrawingList.Columns[i].Width = 100;
					// DisplayIndex is set to the column's own index, which undoes any reordering
					// made by the user.
					this.DrawingList.Columns[i].DisplayIndex = i;
				}
                this.UpdateDrawListHeaders();

			} else if (input.ToUpper() == "DOKUMENTFÖRTECKNING") {
                // The header texts are in lower case, and their position in this array becomes
                // their display position.
                System.String[] doclistcolumns = new string[]{ "ritningsnamn", "sida", "forts", "blankettyp", "datum", "ändringsdatum", "rev", "status", "revd" };
                DataMap tempmap = new DataMap{};
                // Every column is made visible and the headers are refreshed before any HeaderText
                // is compared against the list.
                for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
                    this.DrawingList.Columns[i].Visible = true;
				}
                this.UpdateDrawListHeaders();
                // Matching columns are recorded in tempmap as lower-case header text mapped to
                // column Name, so their order can be set by Name afterwards. Columns not in the
                // list are hidden.
                for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
                    if (doclistcolumns.Contains(this.DrawingList.Columns[i].HeaderText.ToLower())) {
						try {
							tempmap.SetParam(this.DrawingList.Columns[i].HeaderText.ToLower(), this.DrawingList.Columns[i].Name);
						} catch (System.Exception ex) {
							System.Windows.Forms.MessageBox.Show("Error 1:" + ex.Message + " " + ex.StackTrace);
						}
						this.DrawingList.Columns[i].Visible = true;
						this.DrawingList.Columns[i].Width = 100;
					} else {
                        this.DrawingList.Columns[i].Visible = false;
					}
				}
                this.UpdateDrawListHeaders();
                // Indexes are assigned in array order, so the listed columns end up at the front
                // in that sequence. For example, "rev" at position 6 gets DisplayIndex 6. A header
                // that does not exist in the grid has no tempmap entry and is skipped.
                for (int i = 0; i <= doclistcolumns.Length - 1; i++) {
					try {
                        if (tempmap.Keys.Contains(doclistcolumns[i])) this.DrawingList.Columns[((tempmap[doclistcolumns[i]]).ToString())].DisplayIndex = i;
					} catch (System.Exception ex) {
						System.Windows.Forms.MessageBox.Show("Error 2:" + ex.Message + " " + ex.StackTrace + " " + doclistcolumns[i] + " " + ((tempmap[doclistcolumns[i]]).ToString()));
					}
				}

			} else {
				// Custom layouts are keyed by exact HeaderText, not by Name and not lower-cased.
				// Only columns present in the map are changed.
				DataMap columnDisplayMap = IxdeRoTELESettingsBL.ReadColumnDisplay(this.PROJECT_NAME.Text, new FileInfo(GblVal.ixderotelesettingsfilename), input);
				if (columnDisplayMap == null) {
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("Kolumnvisning kan inte aktiveras.");
					sb.AppendLine("");
					sb.AppendLine("Angivet visningsnamn saknas.");
                    sb.AppendLine(input);
                    sb.AppendLine("");
                    sb.AppendLine("Skapa en ny namngiven visning.");

					System.Windows.Forms.MessageBox.Show(sb.ToString(), GblVal.productcaption);
					// Falls back to the built-in layout so the grid is not left partly configured.
					this.restorecolumndisplay("STANDARD");
				} else {
                    for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
                        if (columnDisplayMap.GetKeys().Contains(this.DrawingList.Columns[i].HeaderText)) {
                            this.DrawingList.Columns[i].Visible = columnDisplayMap.GetBoolParam(this.DrawingList.Columns[i].HeaderText);
						}
					}
					// A missing width map stops here, and the visibility already applied is kept.
					DataMap columnWidthMap = IxdeRoTELESettingsBL.ReadColumnWidth(this.PROJECT_NAME.Text, new FileInfo(GblVal.ixderotelesettingsfilename), input);
					if (columnWidthMap == null) {
						StringBuilder sb = new StringBuilder();
						sb.AppendLine("Kolumnvisning kan inte aktiveras.");
						sb.AppendLine("");
						sb.AppendLine("Angivet visningsnamn saknas.");
                        sb.AppendLine(input);
                        sb.AppendLine("");
                        sb.AppendLine("Skapa en ny namngiven visning.");

						System.Windows.Forms.MessageBox.Show(sb.ToString(), GblVal.productcaption);
					} else {
                        for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
                            if (columnWidthMap.GetKeys().Contains(this.DrawingList.Columns[i].HeaderText)) {
                                this.DrawingList.Columns[i].Width = columnWidthMap.GetIntParam(this.DrawingList.Columns[i].HeaderText);
                            }
                        }
						// A missing order map stops here, and the visibility and widths already
						// applied are kept.
						DataMap columnDisplayIndexMap = IxdeRoTELESettingsBL.ReadColumnDisplayIndex(this.PROJECT_NAME.Text, new FileInfo(GblVal.ixderotelesettingsfilename), input);
						if (columnDisplayIndexMap == null) {
							StringBuilder sb = new StringBuilder();
							sb.AppendLine("Kolumnvisning kan inte aktiveras.");
							sb.AppendLine("");
							sb.AppendLine("Angivet visningsnamn saknas.");
							sb.AppendLine(input);
							sb.AppendLine("");
							sb.AppendLine("Skapa en ny namngiven visning.");
                            System.Windows.Forms.MessageBox.Show(sb.ToString(), GblVal.productcaption);
						} else {
                            for (int i = 0; i < this.DrawingList.ColumnCount; i++) {
                                if (columnDisplayIndexMap.GetKeys().Contains(this.DrawingList.Columns[i].HeaderText)) {
                                    this.DrawingList.Columns[i].DisplayIndex = columnDisplayIndexMap.GetIntParam(this.DrawingList.Columns[i].HeaderText);
                                }
                            }
                        }
					}
				}
			}
            savedrawinglistcolumnwidths();
		}

        /// <summary>
        /// Leaving the grid triggers savedrawinglistcolumnwidths.
        /// </summary>
        private void DrawingList_Leave(object sender, EventArgs e) {
            savedrawinglistcolumnwidths();
        }

        /// <summary>
        /// The dialog fills the list with the names to delete, and it is shown again until at least
        /// one name is chosen or it is cancelled. If the active layout is among the deleted names,
        /// the grid reverts to STANDARD.
        /// </summary>
        private void raderaVisningslageToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
            try {
                System.Collections.Generic.List<System.String> deterministischeDeleteDisplayViewName = new List<string>();
                while (deterministischeDeleteDisplayViewName.Count == 0) {
                    if (this.ShowInputDeleteDialog(ref deterministischeDeleteDisplayViewName) == DialogResult.Cancel) {
                        return;
                    }
                }
                foreach (string s in deterministischeDeleteDisplayViewName) {
                    this.DeleteColumnSettings(s);
                }
                if (!string.IsNullOrEmpty(GblVal.ColumnDisplaySettingsName) && deterministischeDeleteDisplayViewName.Contains(GblVal.ColumnDisplaySettingsName)) {
                    this.restorecolumndisplay("STANDARD");
                }
            } catch (System.Exception ex1) {
                System.Windows.Forms.MessageBox.Show("error : 6037 : " + ex1.Message + " " + ex1.StackTrace);
            }
        }

        /// <summary>
        /// Works the same way for filters, but the form's current filter controls are not changed
        /// after a deletion.
        /// </summary>
        private void raderaFilterToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
            try {
                System.Collections.Generic.List<System.String> imperativeDeleteFilterViewName = new List<string>();
                while (imperativeDeleteFilterViewName.Count == 0) {
                    if (this.ShowInputDeleteDialogFilter(ref imperativeDeleteFilterViewName) == DialogResult.Cancel) {
                        return;
                    }
                }
                foreach (string s in imperativeDeleteFilterViewName) {
                    this.DeleteFilterSettings(s);
                }
            } catch (System.Exception ex1) {
                System.Windows.Forms.MessageBox.Show("error : 6037 : " + ex1.Message + " " + ex1.StackTrace);
            }
        }

        /// <summary>
        /// A column layout is stored in three tables that match the three reads in
        /// restorecolumndisplay. All three are deleted so that no part of the layout is left
        /// behind.
        /// </summary>
        private void DeleteColumnSettings(string input) {
            IxdeRoTELESettingsBL.DeleteColumnSetting(this.PROJECT_NAME.Text, "tcolumndisplay", input, new FileInfo(GblVal.ixderotelesettingsfilename));
            IxdeRoTELESettingsBL.DeleteColumnSetting(this.PROJECT_NAME.Text, "tcolumnwidth", input, new FileInfo(GblVal.ixderotelesettingsfilename));
            IxdeRoTELESettingsBL.DeleteColumnSetting(this.PROJECT_NAME.Text, "tcolumndisplayindex", input, new FileInfo(GblVal.ixderotelesettingsfilename));
        }

        private void DeleteFilterSettings(string input) {
            IxdeRoTELESettingsBL.DeleteFilterSetting(this.PROJECT_NAME.Text, "tfiltersettings", input, new FileInfo(GblVal.ixderotelesettingsfilename));
        }

        /// <summary>
        /// The CAD system variable FILEDIA is read first so it can be written back at the end. That
        /// write-back runs after normal completion or a caught exception; the return statements
        /// inside the try leave before it.
        /// </summary>
        private void skapaProvningsprotoollToolStripMenuItem_Click(System.Object sender, System.EventArgs e) {
            object FileDia = DLLWraper.GetSystemVariable("FILEDIA");
            try {
                if (this.radioTidigare.Checked) {
                    string filenameprov = this.txtPROVP.Text;

                    // In "tidigare" mode, txtPROVP is inserted into the new file name before
                    // ".dwg", so characters not allowed in Windows file names are rejected. The
                    // form then switches to tab index 1 and selects the whole text so the user can
                    // correct it.
                    if (filenameprov.Contains("\\") || filenameprov.Contains("/") || filenameprov.Contains(":") || filenameprov.Contains("*") || filenameprov.Contains("\"") || filenameprov.Contains("<") || filenameprov.Contains("?") || filenameprov.Contains(">") || filenameprov.Contains("|")) {
                        MessageBox.Show("Ett filnamn får inte innehålla följande tecken: \\ / : * ? \" < > | ");
                        this.TabControl1.SelectedIndex = 1;
                        this.ActiveControl = this.txtPROVP;
                        this.txtPROVP.Focus();
                        this.txtPROVP.Select();
                        this.txtPROVP.SelectionStart = 0;
                        this.txtPROVP.SelectionLength = this.txtPROVP.Text.Length;
                        return;
                    }
                }

                if (!this.ValidateDrawingExists()) return;
                if (!this.ValidateAllDrawingsClosed()) return;
                // Each selected row is checked on its own. Its key and FileName cells are read,
                // and the stored drawing data is loaded by that key.
                if (DrawingList.SelectedRows.Count != 0) {
                    List<string> ejstycklistatyp = new List<string> { };
                    bool felblankettyp = false;
                    for (int i = 0; i < DrawingList.SelectedRows.Count; i++) {

                        int selectedlkey = Convert.ToInt32(this.DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                        string selecteddrawingfilename = Convert.ToString(this.DrawingList.SelectedRows[i].Cells["FileName"].Value);
                        DataMap olddwgdata = DataAccess.getDrawingData(selectedlkey);
                        // A drawing is eligible only if all of these hold: the three BLANKETTYP
                        // keys exist; the selected value or its parent is one of the listed
                        // parts-list types; neither BLANKETTYPList nor BLANKETTYP is already
                        // PROVNINGSPROTOKOLL; and the file name ends in ".dwg", checked in lower
                        // case. Eligible drawings are converted as soon as they are found.
                        if (olddwgdata.Keys.Contains("BLANKETTYP") && olddwgdata.Keys.Contains("BLANKETTYPListSelectedValue") && olddwgdata.Keys.Contains("BLANKETTYPList")) {
                            try {
                                if ((olddwgdata.GetParam("BLANKETTYPListSelectedValue").ToString().ToUpper() == "BLANKETT15" || olddwgdata.GetParam("BLANKETTYPListSelectedValue").ToString().ToUpper() == "BLANKETT15B" || olddwgdata.GetParam("BLANKETTYPListSelectedValue").ToString().ToUpper() == "BLANKETT14GS" || olddwgdata.GetParam("BLANKETTYPListParent").ToString().ToUpper() == "APPARATLISTA KLASS A" || olddwgdata.GetParam("BLANKETTYPListParent").ToString().ToUpper() == "STYCKLISTA KLASS B" || olddwgdata.GetParam("BLANKETTYPListParent").ToString().ToUpper() == "STYCKLISTA KLASS B MED ANTAL") && 
                                    (olddwgdata.GetParam("BLANKETTYPList").ToString().ToUpper() != "PROVNINGSPROTOKOLL" && olddwgdata.GetParam("BLANKETTYP").ToString().ToUpper() != "PROVNINGSPROTOKOLL") && selecteddrawingfilename.ToLower().EndsWith(".dwg")) {
                                    this.CreateDrawingFromSticklista(selecteddrawingfilename, olddwgdata);
                                } else {
                                    ejstycklistatyp.Add(selecteddrawingfilename);
                                    felblankettyp = true;
                                }
                            } catch (System.Exception ex2) {
                                System.Windows.Forms.MessageBox.Show("Ln 6654" + ex2.Message + " " + ex2.StackTrace);
                            }
                        } else {
                            ejstycklistatyp.Add(selecteddrawingfilename);
                            felblankettyp = true;
                        }
                    }
                    // The rejected file names are reported together after the loop, but drawings
                    // from eligible rows have already been created by then. The return skips the
                    // list refresh.
                    if (felblankettyp) {
                        if (this.radioGallande.Checked) {
                            // The wording depends on radioGallande, because each mode lists
                            // different allowed source types.
                            System.Windows.Forms.MessageBox.Show(string.Join(", ", ejstycklistatyp.ToArray()) + " Otillåten dokumenttyp. Kan inte skapa PROVNINGPROTOKOLL. \n\rFel dokumenttyp är vald. Provningsprotokoll kan endas genereras från blankettypen STYCKLISTA TYP B och TYP B med antal.");
                        } else {
                            System.Windows.Forms.MessageBox.Show(string.Join(", ", ejstycklistatyp.ToArray()) + " Otillåten dokumenttyp. Kan inte skapa PROVNINGPROTOKOLL. \n\rFel dokumenttyp är vald. Provningsprotokoll kan endas genereras från blankettypen APPARATLISTA");
                        }
                        return;
                    }
    
                    // The drawing list is refreshed only when every selected row was eligible.
                    this.UpdateDrawingList();
                }
            } catch (System.Exception ex) {
                System.Windows.Forms.MessageBox.Show("Ln6681 " + ex.Message + " " + ex.StackTrace, GblVal.productcaption);
            }
            DLLWraper.SetSystemVariable("FILEDIA", FileDia);
        }

        /// <summary>
        /// Creates one test-protocol drawing from a parts-list drawing. In "tidigare" mode the
        /// template is BLANKETT25GS, otherwise BLANKETT25, and it is taken from the application
        /// folder.
        /// </summary>
        private void CreateDrawingFromSticklista(string selecteddrawingfilename, DataMap olddwgdata) {
            try {
                string BLANKETTYP = "BLANKETT25";
                if (this.radioTidigare.Checked) {
                    BLANKETTYP = "BLANKETT25GS";
                }
                FileInfo dwgfileinfo = new FileInfo(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\" + selecteddrawingfilename);
                FileInfo newdwgfileinfo = null;
                // In "gallande" mode, each listed code in the file name is replaced by "&EQA". For
                // example, "A&EPB01.dwg" becomes "A&EQA01.dwg". Otherwise txtPROVP is inserted
                // before ".dwg"; for example, "12-345.dwg" with txtPROVP "P" becomes
                // "12-345P.dwg".
                if (this.radioGallande.Checked) {
                    newdwgfileinfo = new FileInfo(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\" + selecteddrawingfilename.Replace("&EPB", "&EQA").Replace("&EAA", "&EQA").Replace("&EAB", "&EQA").Replace("&EBS", "&EQA").Replace("&EDA", "&EQA").Replace("&EDC", "&EQA").Replace("&EFA", "&EQA").Replace("&EFB", "&EQA").Replace("&EFE", "&EQA").Replace("&ELU", "&EQA").Replace("&EFF", "&EQA").Replace("&EFS", "&EQA").Replace("&EFT", "&EQA").Replace("&ELD", "&EQA").Replace("&ELH", "&EQA").Replace("&EMA", "&EQA").Replace("&EMB", "&EQA"));
                } else {
                    newdwgfileinfo = new FileInfo(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\" + selecteddrawingfilename.Substring(0, selecteddrawingfilename.Length - 4) + this.txtPROVP.Text + selecteddrawingfilename.Substring(selecteddrawingfilename.Length - 4));
                }
                FileInfo templatedwgfileinfo = new FileInfo(iutility.GblVal.AppPath + "\\" + BLANKETTYP + ".dwg");
                // An existing target is overwritten only if the user agrees. An IOException while
                // copying is treated as the file being open elsewhere, and this drawing is
                // skipped.
                if (!newdwgfileinfo.Exists) {
                    templatedwgfileinfo.CopyTo(newdwgfileinfo.FullName, true);
                } else {
                    DialogResult result = MessageBox.Show("Fil finns redan. Vill du skriva över en?", GblVal.productcaption, MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes) {
                        try {
                            templatedwgfileinfo.CopyTo(newdwgfileinfo.FullName, true);
                        } catch (IOException) {
                            MessageBox.Show("Vänligen stäng filen " + newdwgfileinfo.FullName + " och försök igen.", GblVal.productcaption);
                            return;
                        }
                    } else {
                        return;
                    }
                }
                // The drawing data is built from the form's project, logo, drawing and text-option
                // groups, then the source drawing's stored data is added in that order. REVD is
                // then cleared.
                DataMap dwgdata = DataConverter.CtlsToDataMap(this.projectdata.Controls);
                dwgdata.Append(DataConverter.CtlsToDataMap(this.logodata.Controls));
                dwgdata.Append(DataConverter.CtlsToDataMap(this.drawingdata.Controls));
                dwgdata.Append(DataConverter.CtlsToDataMap(this.textoptions.Controls));
                dwgdata.Append(olddwgdata);
                iutility.GblVal.CloseNewDrawing = true;
                dwgdata.SetParam("STYCKLISTA", "true");
                dwgdata["REVD"] = string.Empty;

                // The source drawing is opened in Read mode. Its returned data is merged in, and
                // its DataTable entry is copied explicitly under "SYSTEM.DATA.DATATABLE".
                DataMap olddwgfileinfodata = DLLWraper.UpdateDrawing(dwgfileinfo.FullName, dwgdata, CADBL.OpenMode.Read);
                dwgdata.Append(olddwgfileinfodata);
                dwgdata.SetParam("SYSTEM.DATA.DATATABLE", olddwgfileinfodata.GetParam("SYSTEM.DATA.DATATABLE"));
                // The new drawing is marked as a protocol, and FilNamn is stored relative to the
                // project directory.
                dwgdata.SetParam("BLANKETTYP", "PROVNINGSPROTOKOLL");
                dwgdata.SetParam("BLANKETTYPList", "PROVNINGSPROTOKOLL");
                dwgdata.SetParam("FilNamn", GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", newdwgfileinfo.FullName));
                if (this.radioGallande.Checked) {
                    // In "gallande" mode, DOKBET1 gets the same code swap as the file name.
                    dwgdata.SetParam("DOKBET1", dwgdata.GetStrParam("DOKBET1").Replace("&EPB", "&EQA").Replace("&EAA", "&EQA").Replace("&EAB", "&EQA").Replace("&EBS", "&EQA").Replace("&EDA", "&EQA").Replace("&EDC", "&EQA").Replace("&EFA", "&EQA").Replace("&EFB", "&EQA").Replace("&EFE", "&EQA").Replace("&ELU", "&EQA").Replace("&EFF", "&EQA").Replace("&EFS", "&EQA").Replace("&EFT", "&EQA").Replace("&ELD", "&EQA").Replace("&ELH", "&EQA").Replace("&EMA", "&EQA").Replace("&EMB", "&EQA"));
                } else {
                    // For "E64-" files, each listed two-digit segment gets a P. For example,
                    // "E64-12-001" becomes "E64-12P-001".
                    if (selecteddrawingfilename.ToUpper().StartsWith("E64-")) {
                        dwgdata.SetParam("DOKBET1", dwgdata.GetStrParam("DOKBET1").Replace("-00-", "-00P-").Replace("-01-", "-01P-").Replace("-02-", "-02P-").Replace("-03-", "-03P-").Replace("-08-", "-08P-").Replace("-10-", "-10P-").Replace("-11-", "-11P-").Replace("-12-", "-12P-").Replace("-18-", "-18P-").Replace("-19-", "-19P-").Replace("-20-", "-20P-").Replace("-21-", "-21P-").Replace("-22-", "-22P-").Replace("-23-", "-23P-").Replace("-30-", "-30P-").Replace("-31-", "-31P-").Replace("-35-", "-35P-").Replace("-34-", "-34P-").Replace("-38-", "-38P-").Replace("-40-", "-40P-").Replace("-41-", "-41P-").Replace("-43-", "-43P-").Replace("-45-", "-45P-").Replace("-44-", "-44P-").Replace("-46-", "-46P-").Replace("-47-", "-47P-").Replace("-50-", "-50P-").Replace("-51-", "-51P-").Replace("-52-", "-52P-").Replace("-53-", "-53P-").Replace("-60-", "-60P-").Replace("-61-", "-61P-").Replace("-62-", "-62P-").Replace("-28-", "-28P-").Replace("-64-", "-64P-").Replace("-66-", "-66P-").Replace("-67-", "-67P-").Replace("-70-", "-70P-").Replace("-90-", "-90P-"));
                    } else {
                        // When the file name, not DOKBET1, starts with a listed two-digit code,
                        // "P" is inserted after the first two characters of DOKBET1; for example,
                        // "12345" becomes "12P345". Otherwise "P" is appended, so "ABC" becomes
                        // "ABCP". DOKBET1 needs at least two characters for the insert; a shorter
                        // value throws and is reported by the catch below.
                        string DOMET1 = dwgdata.GetStrParam("DOKBET1");
                        string[] doctypes = new[] { "00", "01", "02", "03", "08", "10", "11", "12", "18", "19", "20", "21", "22", "23", "30", "31", "35", "34", "38", "40", "41", "43", "45", "44", "46", "47", "50", "51", "52", "53", "60", "61", "62", "28", "64", "66", "67", "70", "90" };
                        bool doctypeexist = false;
                        foreach (string doc in doctypes) {
                            if (selecteddrawingfilename.StartsWith(doc)) {
                                doctypeexist = true;
                                break;
                            }
                        }
                        if (doctypeexist) {
                            DOMET1 = DOMET1.Substring(0, 2) + "P" + DOMET1.Substring(2);
                        } else {
                            DOMET1 = DOMET1 + "P";
                        }
                        dwgdata.SetParam("DOKBET1", DOMET1);
                    }
                }
                // The merged data is written into the new file in Write mode, and the returned
                // data is merged again. RevDate then takes whatever REVD holds after these merges.
                DataMap newdwgfileinfodata = DLLWraper.UpdateDrawing(newdwgfileinfo.FullName, dwgdata, CADBL.OpenMode.Write);
                dwgdata.Append(newdwgfileinfodata);
                dwgdata["RevDate"] = dwgdata["REVD"];

                // These global values are set for frmStycklistaProgress. ThreadIndex is reset to 0
                // before each dialog, and IsCreateDrawing is cleared once the dialog closes.
                GblVal.CurrentDWGPath = newdwgfileinfo.FullName;
                GblVal.IsCreateDrawing = true;
                using (frmStycklistaProgress f = new frmStycklistaProgress()) {
                    GblVal.ThreadIndex = 0;
                    f.dwgdata = dwgdata;
                    f.newdwgfileinfo = newdwgfileinfo;
                    f.ShowDialog();
                }
                GblVal.IsCreateDrawing = false;
            } catch (System.Exception ex) {
                MessageBox.Show("Ln 7129 " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
