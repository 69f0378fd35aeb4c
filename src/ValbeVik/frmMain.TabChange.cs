/*
 * Handles the main window's tab changes. It first requires one of the two documentation standards
 * to be chosen; otherwise it returns the user to the first tab. Each tab change then reloads
 * shared data and reshapes the controls of the tab being entered for that standard. For tab 1 it
 * rebuilds the form-type list from a built-in catalogue plus an optional XML configuration file.
 * For tab 2 it shows a progress window on its own thread while the main work runs, and it then
 * replays a remembered button handler. Every stage is timed with a fresh Stopwatch, and the
 * elapsed milliseconds are written through GblVal.AppendLogS.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using iutility;

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs on every tab switch, including switches made by code inside this handler. The wait
        /// cursor set at the start is put back to Arrow on each of the three exit paths: the
        /// missing-standard branch, the failed logo check and the normal end.
        /// </summary>
        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // radioGallande is the current standard (ver 6) and radioTidigare the older one (ver
            // 5), going by the message text. If neither is checked, none of the loading below
            // runs.
            if (!(radioGallande.Checked || radioTidigare.Checked))
            {
                if (TabControl1.SelectedIndex != 0)
                    MessageBox.Show("Projekterings struktur är ej vald. Välj ver 6 Gällande standard eller ver. 5 Gamla standarden.", GblVal.productcaption);
                // Sends the user back to the first tab, where the standard is chosen.
                TabControl1.SelectedIndex = 0;
                Cursor = Cursors.Arrow;
            }
            else
            {
                // Each stage restarts its own Stopwatch, so every log line shows the milliseconds
                // of that one stage only, not a running total.
                var stopWatch = Stopwatch.StartNew();

                // LoadOBJEKT and UpdateTextOptions run for every tab, before any of the
                // tab-specific work below.
                LoadOBJEKT();
                GblVal.AppendLogS("load object " + stopWatch.ElapsedMilliseconds);

                 stopWatch = Stopwatch.StartNew();

                UpdateTextOptions();
                GblVal.AppendLogS("update text options " + stopWatch.ElapsedMilliseconds);

                stopWatch = Stopwatch.StartNew();

                // Tab 1 setup: control captions, enabled state and visibility all depend on which
                // standard is selected.
                if (TabControl1.SelectedIndex == 1)
                {
                    if (radioTidigare.Checked)
                    {
                        chkFridokumentbeteckning.Text = "Fri dokumentbeteckning";
                    }
                   
                    if (radioGallande.Checked)
                    {
                        chkFridokumentbeteckning.Text = "DCC för större system";
                    }
                    // The label ends up enabled only when the checkbox is checked and the older
                    // standard is active. For example, with Gallande selected and the box checked,
                    // it is first set to true here and then forced back to false just below.
                    if (chkFridokumentbeteckning.Checked)
                    {
                        this.lblDokumentbeteckningnew.Enabled = true;
                    }
                    else
                    {
                        this.lblDokumentbeteckningnew.Enabled = false;
                    }
                    if (radioGallande.Checked)
                    {
                        this.lblDokumentbeteckningnew.Enabled = false;
                    }

                    // The older standard has no aspect or document classification code, so both
                    // combos are reset to their first entry and locked. The current standard
                    // unlocks them but leaves their selection as it was.
                    if (radioTidigare.Checked)
                    {
                        ASPEKT.SelectedIndex = 0;
                        Dokumentklassifiseringskod.SelectedIndex = 0;
                        ASPEKT.Enabled = false;
                        Dokumentklassifiseringskod.Enabled = false;
                    }
                    else
                    {
                        ASPEKT.Enabled = true;
                        Dokumentklassifiseringskod.Enabled = true;
                    }
                    // The current standard uses the page and continuation fields and hides the
                    // test-protocol field. The older standard does the opposite and also clears
                    // the page fields, so stale values are not carried over. label54 and label55
                    // are shown and hidden together with txtPROVP.
                    if (radioGallande.Checked)
                    {
                        txtSida.Enabled = true;
                        txtForts.Enabled = true;
                        txtPROVP.Enabled = false;
                        txtPROVP.Visible = false;
                        label54.Visible = false;
                        label55.Visible = false;
                    }
                    else
                    {
                        txtPROVP.Enabled = true;
                        txtPROVP.Visible = true;
                        label54.Visible = true;
                        label55.Visible = true;
                        txtSida.Enabled = false;
                        txtForts.Enabled = false;
                        txtForts.Text = string.Empty;
                        txtSida.Text = string.Empty;
                    }

                    // Remembers the previously selected form-type index so it can be restored
                    // after rebinding, with -1 meaning nothing to restore. The "Välj..."
                    // placeholder has a null ValueMember, so selecting it leaves SelectedValue
                    // null and nothing is remembered.
                    var previousIndex = -1;
                    string previousName = null;
                    if (BLANKETTYPList.DataSource != null)
                    {
                        var blanketTyp = (BLANKETTYP)BLANKETTYPList.SelectedItem;
                        if (blanketTyp != null && BLANKETTYPList.SelectedValue != null)
                        {
                            // Both standards keep the index in the same way; the selection is
                            // restored later by position when that entry keeps its display
                            // name, otherwise by display name.
                            if (radioGallande.Checked)
                            {
                                previousIndex = BLANKETTYPList.SelectedIndex;
                            }
                            if (radioTidigare.Checked)
                            {
                                previousIndex = BLANKETTYPList.SelectedIndex;
                            }
                            previousName = blanketTyp.DisplayMember;
                        }
                    }

                    // Built-in form types for each standard. Several display names share the value
                    // BLANKETTA4S, so ValueMember is not unique within the list. The older
                    // standard mostly uses values with a GS suffix.
                    var builtInTypes = new List<BLANKETTYP>();
                    if (radioGallande.Checked)
                    {

                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "NÄTKARTA", ValueMember = "BLANKETT1" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ÖVERSIKTSCHEMA", ValueMember = "BLANKETT2" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ÖVERSIKTSCHEMA A3", ValueMember = "BLANKETT2A3" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRUKTURSCHEMA", ValueMember = "BLANKETT3" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRUKTURSCHEMA A3", ValueMember = "BLANKETT3A3" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "INSTALLATIONSRITNING", ValueMember = "BLANKETT4" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRDELNINGSLISTA", ValueMember = "BLANKETT5" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 1", ValueMember = "BLANKETT6" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 1, 19\"", ValueMember = "BLANKETT619" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 2", ValueMember = "BLANKETT7" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PROVNINGSPROTOKOLL", ValueMember = "BLANKETT25" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 10 par", ValueMember = "BLANKETT9" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 10 klämma", ValueMember = "BLANKETT10" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 20 klämma", ValueMember = "BLANKETT11" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 25 st 4-parskablar", ValueMember = "BLANKETT12" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 24 st 4-parskablar", ValueMember = "BLANKETT121" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 100-parkabel", ValueMember = "BLANKETT122" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 portar koppar", ValueMember = "BLANKETT13" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 48 portar koppar", ValueMember = "BLANKETT1348K" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 50 portar tele", ValueMember = "BLANKETT1350T" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 portar fiber", ValueMember = "BLANKETT1324F" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 48 portar fiber", ValueMember = "BLANKETT1348F" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 12 A/B portar fiber", ValueMember = "BLANKETT1312ABF" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 A/B portar fiber", ValueMember = "BLANKETT1324ABF" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STYCKLISTA Klass A", ValueMember = "BLANKETT14" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STYCKLISTA - xls", ValueMember = "STYCKLISTA" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STYCKLISTA Klass B", ValueMember = "BLANKETT15" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STYCKLISTA Klass B med antal", ValueMember = "BLANKETT15B" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "KABELLISTA", ValueMember = "BLANKETT16" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "KANALISATIONSLISTA", ValueMember = "BLANKETT17" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSSCHEMA", ValueMember = "BLANKETT18" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSSCHEMA A3", ValueMember = "BLANKETT183" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSTABELL", ValueMember = "BLANKETT20" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ANSLUTNINGSKORT", ValueMember = "BLANKETT21" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "SKARVSCHEMA", ValueMember = "BLANKETT22" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DOKUMENTFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ANLÄGGNINGSBESKRIVNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "SEKTIONSFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRÖMFÖRBRUKNINGSBERÄKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DISPOSITIONSRITNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DRIFT OCH SKÖTSELINSTRUKTIONER", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "GRUPPFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "SLUTRAPPORT", ValueMember = "BLANKETT30" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "CE-INTYG", ValueMember = "BLANKETT31" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ELSÄKERHETSINTYG", ValueMember = "BLANKETT32" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ISOLATIONSMÄTNINGSINTYG", ValueMember = "BLANKETT33" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ANLÄGGNINGSINTYG DATANÄT", ValueMember = "BLANKETT34" });
                    }
                    else if (radioTidigare.Checked)
                    {
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "NÄTKARTA", ValueMember = "BLANKETT1" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "NÄTSCHEMA", ValueMember = "BLANKETT2GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "NÄTSCHEMA A3", ValueMember = "BLANKETT2A3GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRUKTURSCHEMA", ValueMember = "BLANKETT3" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRUKTURSCHEMA A3", ValueMember = "BLANKETT3A3" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "INSTALLATIONSRITNING", ValueMember = "BLANKETT4" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STÄLLFÖRTECKNNG", ValueMember = "BLANKETT5GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 1", ValueMember = "BLANKETT6GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 1 Extra", ValueMember = "BLANKETT6GSX" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "MONTERINGSRITNING Sid 2", ValueMember = "BLANKETT7GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PROVNINGSPROTOKOLL", ValueMember = "BLANKETT25GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 10 par", ValueMember = "BLANKETT9GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 10 klämma", ValueMember = "BLANKETT10GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 20 klämma", ValueMember = "BLANKETT11GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 25 st 4-parskablar", ValueMember = "BLANKETT12GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 24 st 4-parskablar", ValueMember = "BLANKETT121GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PLINTKORT 100 par. 100-parkabel", ValueMember = "BLANKETT122GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 portar koppar", ValueMember = "BLANKETT13GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 48 portar koppar", ValueMember = "BLANKETT1348KGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 50 portar tele", ValueMember = "BLANKETT1350TGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 portar fiber", ValueMember = "BLANKETT1324FGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 48 portar fiber", ValueMember = "BLANKETT1348FGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 12 A/B portar fiber", ValueMember = "BLANKETT1312ABFGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "PANELKORT 24 A/B portar fiber", ValueMember = "BLANKETT1324ABFGS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "APPARATLISTA Klass A", ValueMember = "BLANKETT14GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "APPARATLISTA - xls", ValueMember = "APPARATLISTA" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "KABELLISTA", ValueMember = "BLANKETT16" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "KANALISATIONSLISTA", ValueMember = "BLANKETT17" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSSCHEMA", ValueMember = "BLANKETT18" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSSCHEMA A3", ValueMember = "BLANKETT183" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "FÖRBINDNINGSTABELL", ValueMember = "BLANKETT19GS" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ANSLUTNINGSKORT", ValueMember = "BLANKETT21" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "SKARVSCHEMA", ValueMember = "BLANKETT22" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DOKUMENTFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "ANLÄGGNINGSBESKRIVNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "SEKTIONSFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "STRÖMFÖRBRUKNINGSBERÄKNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DISPOSITIONSRITNING", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "DRIFT OCH SKÖTSELINSTRUKTIONER", ValueMember = "BLANKETTA4S" });
                        builtInTypes.Add(new BLANKETTYP { DisplayMember = "GRUPPFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                    }
                    
                    // The final list order is: the "Välj..." placeholder with a null value, the
                    // built-in entries sorted by display name, the three generic blanks A4S, A4L
                    // and A3L, the entries from the configuration file, and last the "create your
                    // own form" entry.
                    var typeList = new List<BLANKETTYP>();
                    typeList.Add(new BLANKETTYP { DisplayMember = "Välj...", ValueMember = null});
                    // OrderBy uses the default culture-aware string comparison, so names with Å, Ä
                    // and Ö are sorted by the current culture's rules.
                    typeList.AddRange(
                        Enumerable.OrderBy(
                            builtInTypes, item => item.DisplayMember));
                    typeList.Add(new BLANKETTYP { DisplayMember = "Blankett A4S", ValueMember = "BLANKETTA4S" });
                    typeList.Add(new BLANKETTYP { DisplayMember = "Blankett A4L", ValueMember = "BLANKETTA4L" });
                    typeList.Add(new BLANKETTYP { DisplayMember = "Blankett A3L", ValueMember = "BLANKETTA3L" });

                    var stepWatch = Stopwatch.StartNew();
                    // The configuration file is optional and is read from the application folder.
                    // When it is absent, only the built-in and generic entries are offered.
                    if (System.IO.File.Exists(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
                    {
                        try
                        {
                            // The deserialized catalogue is kept in the XmlData field for use
                            // elsewhere. It is reloaded from disk on every switch to tab 1.
                            var xmlSerializer = new XmlSerializer(typeof(BLANKETTYPS));
                            TextReader textReader = new StreamReader(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList);
                            try
                            {
                                var deserialized = xmlSerializer.Deserialize(textReader);
                                XmlData = (BLANKETTYPS)deserialized;
                            }
                            finally
                            {
                                textReader.Close();
                            }

                            // Each configured entry belongs to exactly one standard through its
                            // IsTidigare flag, so only the entries for the active standard are
                            // appended.
                            if (radioTidigare.Checked)
                            {
                                typeList.AddRange(XmlData.BLANKETTYPList.Where(b => b.IsTidigare).ToArray());
                            }
                            else
                            {
                                typeList.AddRange(XmlData.BLANKETTYPList.Where(b => !b.IsTidigare).ToArray());
                            }
                        }
                        catch (Exception ex)
                        {
                            GblVal.AppendLog("Error: Reading IxdeRoTELE_BlankettList.config " + ex.Message + " " +
                                             ex.StackTrace);
                        }
                    }
                    GblVal.AppendLogS("deserialise blankettype list " + stepWatch.ElapsedMilliseconds);

                    // The last entry always carries the value BLANKETTA3L, the same value as the
                    // generic A3L blank, but it has its own display text.
                    typeList.Add(new BLANKETTYP { DisplayMember = "Skapa / Lägg till egen Blankett", ValueMember = "BLANKETTA3L" });
                    // A fresh copy of the list is bound on every pass, which replaces the previous
                    // items and their selection. DisplayMember and ValueMember name the BLANKETTYP
                    // properties shown and returned by the combo.
                    BLANKETTYPList.DataSource = typeList.ToList<BLANKETTYP>();
                    BLANKETTYPList.DisplayMember = "DisplayMember";
                    BLANKETTYPList.ValueMember = "ValueMember";
                    // Skips restoring when the old index equals the new last index, so the "create
                    // your own form" entry is never reselected automatically. For example, with 50
                    // items an old index of 5 is restored, while an old index of 49 is not.
                    if (previousIndex != -1 && (previousIndex >= typeList.Count || typeList[previousIndex].DisplayMember != previousName))
                    {
                        previousIndex = typeList.FindIndex(b => b.DisplayMember == previousName);
                    }
                    if (previousIndex != -1 && (previousIndex != BLANKETTYPList.Items.Count - 1))
                    {
                        try
                        {
                            // If the old index is past the end of the new list, the setter throws
                            // ArgumentOutOfRangeException. The empty catch drops it, and the combo
                            // keeps the selection it got when the list was bound.
                            BLANKETTYPList.SelectedIndex = previousIndex;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    stepWatch = Stopwatch.StartNew();
                    // Drawing information, drawing name and page are refreshed only after the new
                    // list is bound, so they run with the rebuilt form-type list in place.
                    RestoreRitningInformation();

                    GblVal.AppendLogS("restrore ritnigng info " + stepWatch.ElapsedMilliseconds);

                    stepWatch = Stopwatch.StartNew();
                    UpdateDrawingName();

                    GblVal.AppendLogS("updatedrawing name " + stepWatch.ElapsedMilliseconds);


                    // Linking the page to the file name is available only under the current
                    // standard. Under the older standard it is also forced off, while under the
                    // current one its checked state is left as it was.
                    if (radioTidigare.Checked)
                    {
                        Kopplasidamedfilnamn.Checked = false;
                        Kopplasidamedfilnamn.Enabled = false;
                    }
                    else
                    {
                        Kopplasidamedfilnamn.Enabled = true;
                    }

                    stepWatch = Stopwatch.StartNew();

                    UpdateSIDA();
                    
                    GblVal.AppendLogS("UpdateSIDA " + stepWatch.ElapsedMilliseconds);

                    // Browsing for the drawing folder needs an open project, so the button is
                    // disabled when there is no project path.
                    if(GblVal.CurrentProjectPath == null || string.IsNullOrEmpty(GblVal.CurrentProjectPath))
                    {
                        btnBrowseDC.Enabled = false; 
                    }
                    else
                    {
                        btnBrowseDC.Enabled = true;
                    }


                    if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath !=string.Empty)
                    {
                        // Without an explicit drawing folder, the default is the folder that
                        // contains the project file, and this default is written back into GblVal.
                        if(GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                        {
                            GblVal.CurrentDWGabsolutePath = new FileInfo(GblVal.CurrentProjectPath).Directory.FullName;
                        }

                        // The drawing folder is shown either relative to the project folder or as
                        // a UNC path. For the relative form, both directory paths get a trailing
                        // backslash before being passed in.
                        if (chkShowRelativePathDC.Checked)
                        {
                            if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null)
                            {
                                PROJECT_PATHDC.Text = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName+ "\\", GblVal.CurrentDWGabsolutePath + "\\");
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
                }

                GblVal.AppendLogS("selected index 1 " + stopWatch.ElapsedMilliseconds);

                stopWatch = Stopwatch.StartNew();

                // Tab 2 does its main work only when a project is open and both the project name
                // and path fields are filled in.
                if (TabControl1.SelectedIndex == 2)
                {
                    if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty && (PROJECT_NAME.Text != string.Empty && PROJECT_PATH.Text != string.Empty))
                    {
                        // The progress window is stored in GblVal so it can be reached from
                        // outside this method. SliderCompleted stays false while the work runs and
                        // is set to true only after SelectedTabIndexEquals2 returns.
                        var sliderNform = new frmSliderN();
                        GblVal.sliderN = sliderNform;
                        GblVal.SliderCompleted = false;

                        // The progress window gets its own thread, and Application.Run() with no
                        // form argument starts a message loop on that thread. This lets the window
                        // keep painting while SelectedTabIndexEquals2 occupies the UI thread.
                        GblVal.sliderThread = new Thread(() =>
                         {
                             GblVal.sliderN.Show();
                             System.Windows.Forms.Application.Run();
                             Application.EnableVisualStyles();
                         });

                        GblVal.sliderThread.Start();
                        SelectedTabIndexEquals2();
                        GblVal.SliderCompleted = true;

                        // After the work is done, the main window is activated, restored and
                        // raised so it regains focus from the progress window.
                        Activate();
                        WindowState = FormWindowState.Normal;
                        BringToFront();
                    }
                }

                // Timing for the logo check starts here.
                stopWatch = Stopwatch.StartNew();

                if (chklogga.Checked)

                {
                    // The logo file is checked only when moving to a tab other than the first one,
                    // and only when a logo is enabled.
                    if (TabControl1.SelectedIndex != 0)
                    {
                        System.IO.FileInfo fi = new FileInfo(LogoFileName.Text);
                        if (!fi.Exists)
                        {
                            // Changing SelectedIndex raises this handler again for tab 0, where
                            // the logo check is skipped. The return then stops this call before
                            // any of the tab 3, tab 4 or button-replay work.
                            TabControl1.SelectedIndex = 0;
                            MessageBox.Show("Ogiltigt Logga Filnamn\nUppdatera sökväg till vald fil.", GblVal.productcaption);
                            Cursor = Cursors.Arrow;
                            return;
                        }
                    }
                }

                GblVal.AppendLogS("logo check  " + stopWatch.ElapsedMilliseconds);

                stopWatch = Stopwatch.StartNew();

                if (TabControl1.SelectedIndex == 3)
                {
                    // Tab 3 copies the values in GblVal.CurrentProperties into the controls of the
                    // first child container of teleText1.
                    DataConverter.DataMapToCtls(GblVal.CurrentProperties, teleText1.Controls[0].Controls);
                }

                GblVal.AppendLogS("index 3  " + stopWatch.ElapsedMilliseconds);

                stopWatch = Stopwatch.StartNew();

                if (TabControl1.SelectedIndex == 4)
                {
                    // On tab 4, CallClickMon runs only when the boolCallClickMon flag is set;
                    // otherwise entering the tab does nothing extra here.
                    if (boolCallClickMon)
                    {

                        CallClickMon();
                    }
                }

                GblVal.AppendLogS("index 4  " + stopWatch.ElapsedMilliseconds);

                stopWatch = Stopwatch.StartNew();

                // This runs for every tab, not just one. When Buttontorestore is set, the handler
                // registered under that button's Name is looked up and called with a null sender
                // and null arguments. When it is not set, the miss is logged and btnMon_Click is
                // used as the default.
                if(Buttontorestore != null)
                {
                    var eventHandlers = GetEventHandlerList();
                    eventHandlers[Buttontorestore.Name].Invoke(null, null);
                }
                else
                {
                    GblVal.AppendLog("Buttontorestore not found ");
                    btnMon_Click(null, null);
                }


                GblVal.AppendLogS("button restore   " + stopWatch.ElapsedMilliseconds);

                Cursor = Cursors.Arrow;
            }
        }
    }
}
