/*
 * Event handlers and helpers for the main form. The largest method copies a drawing template to a
 * new file name, builds one DataMap from the form's panels, the old drawing data and an Excel
 * sheet, rewrites DOKBET1, and hands the map to a progress dialog. Other handlers toggle register
 * radio buttons, delete and flag drawing-list rows, validate scale factors typed through a "?"
 * entry, copy layer colours, and keep the drawing folder within the project folder. CtlsToDataMap
 * and DataMapToCtls move values between controls and DataMaps and share state through
 * GblVal.ViewModels, GblVal.ControlsCollection and GblVal.CurrentProperties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using Ookii.Dialogs.WinForms;

using iutility;
using MyNamespace;

using System.Net.NetworkInformation;
using System.Net.Mime;


namespace ValbeVik
{
     partial class frmMain
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Steps run in a fixed order: pick a template, work out the target name, copy the template
        /// (asking before overwriting), merge form, old drawing and Excel data, set the form type
        /// and relative file name, rewrite DOKBET1, pass the map and new file to
        /// UpdateExcelDataProvnings, then show the progress dialog with GblVal flags set. Any
        /// exception is shown in a message box rather than thrown.
        /// </summary>
        private void CreateDrawingFromSticklistaxls(string selecteddrawingfilename, DataMap olddwgdata)
        {
            try
            {
                string strBLANKETT = "BLANKETT25";
                // The radioTidigare choice selects the other template, so the same Excel input can
                // yield either register variant.
                if (radioTidigare.Checked) { strBLANKETT = "BLANKETT25GS"; }

                FileInfo inputFile = new FileInfo(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\" + selecteddrawingfilename);
                FileInfo NewFile = null;

                if (radioGallande.Checked)
                {
                    // Every listed code becomes "&EQA", so "X&EPB.dwg" gives "X&EQA.dwg"; a name
                    // holding none of the codes keeps its name, which makes the new file the
                    // source file's own path.
                    NewFile = new FileInfo(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\" + selecteddrawingfilename.Replace("&EPB", "&EQA").Replace("&EAA", "&EQA").Replace("&EAB", "&EQA").Replace("&EBS", "&EQA").Replace("&EDA", "&EQA").Replace("&EDC", "&EQA").Replace("&EFA", "&EQA").Replace("&EFB", "&EQA").Replace("&EFE", "&EQA").Replace("&ELU", "&EQA").Replace("&EFF", "&EQA").Replace("&EFS", "&EQA").Replace("&EFT", "&EQA").Replace("&ELD", "&EQA").Replace("&ELH", "&EQA").Replace("&EMA", "&EQA").Replace("&EMB", "&EQA"));
                }
                else
                {
                    // The text in txtPROVP goes in before the extension: "A.dwg" with "P1" gives
                    // "AP1.dwg". Replace acts on every ".dwg" in the name, and an upper-case
                    // ".DWG" is left as it is.
                    NewFile = new FileInfo(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\" + selecteddrawingfilename.Replace(".dwg", txtPROVP.Text + ".dwg"));
                }

                FileInfo tempfile = new FileInfo(iutility.GblVal.AppPath + "\\" + strBLANKETT + ".dwg");
                

                if (!NewFile.Exists)
                {
                    // Overwrite is passed as true even though the target is absent, so a file
                    // appearing between the check and the copy does not make the copy fail.
                    tempfile.CopyTo(NewFile.FullName, true); //file doesnt exist, create new one.
                }
                else
                {
                    // file exists
                    DialogResult result = MessageBox.Show("Fil finns redan. Vill du skriva över en?", GblVal.productcaption, MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // overwrite file
                        try
                        {
                            // An IOException here means the target could not be replaced; the user
                            // is asked to close it and the method stops before any data is read.
                            tempfile.CopyTo(NewFile.FullName, true);
                        }
                        catch (IOException)
                        {
                            // dwg probably open, close and retry
                            MessageBox.Show("Vänligen stäng filen " + NewFile.FullName + " och försök igen.", GblVal.productcaption);

                            return;
                        }
                        ;
                    }
                    else
                    {
                        // Answering No leaves the existing file untouched and skips all further
                        // work.
                        return;
                    }
                }
                        
                // The form's panels are merged into a single map, and olddwgdata is appended last,
                // after projectdata, logodata, drawingdata and textoptions.
                DataMap projectdatadm = DataConverter.CtlsToDataMap(this.projectdata.Controls);


                projectdatadm.Append(DataConverter.CtlsToDataMap(logodata.Controls));
                projectdatadm.Append(DataConverter.CtlsToDataMap(this.drawingdata.Controls));
                projectdatadm.Append(DataConverter.CtlsToDataMap(this.textoptions.Controls));

                projectdatadm.Append(olddwgdata);

                // The flag is global and set before the progress dialog runs, so code reading it
                // during drawing creation sees true.
                iutility.GblVal.CloseNewDrawing = true;

                // STYCKLISTA is set and REVD emptied before ReadExcelData, which receives this map
                // as its second argument.
                projectdatadm.SetParam("STYCKLISTA", "true");

                projectdatadm["REVD"] = string.Empty;
                DataMap xlsdata = ExcelDataBL.ReadExcelData(inputFile.FullName, projectdatadm);

                projectdatadm.Append(xlsdata);
                // The Excel table is copied explicitly under SYSTEM.DATA.DATATABLE, so the map
                // handed to the progress dialog carries it.
                projectdatadm.SetParam("SYSTEM.DATA.DATATABLE", xlsdata.GetParam("SYSTEM.DATA.DATATABLE"));

                projectdatadm.SetParam("BLANKETTYP", "PROVNINGSPROTOKOLL");
                projectdatadm.SetParam("BLANKETTYPList", "PROVNINGSPROTOKOLL");


                // FilNamn holds the new file's path relative to the project's parent folder, not
                // the full path.
                projectdatadm.SetParam("FilNamn", GblVal.GetRelativePath(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\", NewFile.FullName));


                if (radioGallande.Checked)
                {
                    // The same code list as the file name is applied, so DOKBET1 and the file name
                    // agree on "&EQA".
                    projectdatadm.SetParam("DOKBET1", projectdatadm.GetStrParam("DOKBET1").Replace("&EPB", "&EQA").Replace("&EAA", "&EQA").Replace("&EAB", "&EQA").Replace("&EBS", "&EQA").Replace("&EDA", "&EQA").Replace("&EDC", "&EQA").Replace("&EFA", "&EQA").Replace("&EFB", "&EQA").Replace("&EFE", "&EQA").Replace("&ELU", "&EQA").Replace("&EFF", "&EQA").Replace("&EFS", "&EQA").Replace("&EFT", "&EQA").Replace("&ELD", "&EQA").Replace("&ELH", "&EQA").Replace("&EMA", "&EQA").Replace("&EMB", "&EQA"));
                }
                else
                {
                    if (selecteddrawingfilename.ToUpper().StartsWith("E64-"))
                    {
                        // For file names starting with "E64-" (any case), each listed two-digit
                        // segment gets a "P": "-12-" becomes "-12P-". A value with none of these
                        // segments is unchanged.
                        projectdatadm.SetParam("DOKBET1", projectdatadm.GetStrParam("DOKBET1").Replace("-00-", "-00P-").Replace("-01-", "-01P-").Replace("-02-", "-02P-").Replace("-03-", "-03P-").Replace("-08-", "-08P-").Replace("-10-", "-10P-").Replace("-11-", "-11P-").Replace("-12-", "-12P-").Replace("-18-", "-18P-").Replace("-19-", "-19P-").Replace("-20-", "-20P-").Replace("-21-", "-21P-").Replace("-22-", "-22P-").Replace("-23-", "-23P-").Replace("-30-", "-30P-").Replace("-31-", "-31P-").Replace("-35-", "-35P-").Replace("-34-", "-34P-").Replace("-38-", "-38P-").Replace("-40-", "-40P-").Replace("-41-", "-41P-").Replace("-43-", "-43P-").Replace("-45-", "-45P-").Replace("-44-", "-44P-").Replace("-46-", "-46P-").Replace("-47-", "-47P-").Replace("-50-", "-50P-").Replace("-51-", "-51P-").Replace("-52-", "-52P-").Replace("-53-", "-53P-").Replace("-60-", "-60P-").Replace("-61-", "-61P-").Replace("-62-", "-62P-").Replace("-28-", "-28P-").Replace("-64-", "-64P-").Replace("-66-", "-66P-").Replace("-67-", "-67P-").Replace("-70-", "-70P-").Replace("-90-", "-90P-"));
                    }
                    else
                    {
                        //<doknr>
                        string dokbet1 = projectdatadm.GetStrParam("DOKBET1");
                        // The same two-digit codes as the E64 branch, here tested as prefixes of
                        // the file name itself.
                        string[] arr = { "00", "01", "02", "03", "08", "10", "11", "12", "18", "19", "20", "21", "22", "23", "30", "31", "35", "34", "38", "40", "41", "43", "45", "44", "46", "47", "50", "51", "52", "53", "60", "61", "62", "28", "64", "66", "67", "70", "90" };
                        bool found = false;
                        foreach (string s in arr)
                        {
                            // This test is case-sensitive and looks only at the start of the file
                            // name, not of DOKBET1.
                            if (selecteddrawingfilename.StartsWith(s))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            // A match inserts "P" after the first two characters, e.g. "12345"
                            // becomes "12P345"; otherwise "P" is appended, e.g. "ABC" becomes
                            // "ABCP".
                            dokbet1 = dokbet1.Substring(0, 2) + "P" + dokbet1.Substring(2);
                        }
                        else
                        {
                            dokbet1 = dokbet1 + "P";
                        }

                        projectdatadm.SetParam("DOKBET1", dokbet1);
                        //</doknr>
                    }
                }

                ExcelDataBL.UpdateExcelDataProvnings(NewFile.FullName, projectdatadm);

                // RevDate takes whatever REVD holds after the Excel read and update; REVD was
                // emptied before the read.
                projectdatadm["RevDate"] = projectdatadm["REVD"];
                GblVal.CurrentDWGPath = NewFile.FullName;
                GblVal.IsCreateDrawing = true;
                // ThreadIndex is reset and the map and new file are handed over before the modal
                // dialog opens; IsCreateDrawing is cleared once the dialog closes.
                using (frmStycklistaProgress progress = new frmStycklistaProgress())
                {
                    GblVal.ThreadIndex = 0;
                    progress.dwgdata = projectdatadm;
                    progress.newdwgfileinfo = NewFile;
                    progress.ShowDialog();
                }
                GblVal.IsCreateDrawing = false;
            }
            catch (Exception ex)
            {

                MessageBox.Show("Ln 7129 " + ex.Message + " " + ex.StackTrace);
            }
        }



        /// <summary>
        /// Reads the first text line of the file and compares its first six characters with a fixed
        /// marker; DwgIs2013 and DwgIs2018 work the same way with their own markers. The reader is
        /// closed before returning.
        /// </summary>
        public bool DwgIs2010(string filename)
        {
            bool txt = false;
            StreamReader sr = File.OpenText(filename);
            string str = sr.ReadLine();
            if (str.Substring(0, 6) == "AC1024")
            {
                txt = true;
            }
            else
            {
                txt = false;
            }
            sr.Close();
            sr = null;

            return txt;
        }
        
        /// <summary>
        /// Same check as DwgIs2010 with a different six-character marker.
        /// </summary>
        public bool DwgIs2013(string filename)
        {
            bool txt = false;
            StreamReader sr = File.OpenText(filename);
            string str = sr.ReadLine();
            if (str.Substring(0, 6) == "AC1027")
            {
                txt = true;
            }
            else
            {
                txt = false;
            }
            sr.Close();
            sr = null;

            return txt;
        }
        
        /// <summary>
        /// Same check as DwgIs2010 with a different six-character marker.
        /// </summary>
        public bool DwgIs2018(string filename)
        {
            bool txt = false;
            StreamReader sr = File.OpenText(filename);
            string str = sr.ReadLine();
            if (str.Substring(0, 6) == "AC1032")
            {
                txt = true;
            }
            else
            {
                txt = false;
            }
            sr.Close();
            sr = null;

            return txt;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            
            VVSUIClass.ShowPDFfile();
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifier state is stored on KeyDown so the KeyUp handler can tell whether Ctrl was
            // held when the key was released.
            ControlKey = e.Control;
            ShiftKey = e.Shift;
        }

        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (TabControl1.SelectedIndex == 0)
            {
                // Ctrl+1 (top row or keypad) on the first tab switches to the other radio button
                // and clears the drawing selection.
                if ((Keys.NumPad1 == e.KeyCode || Keys.D1 == e.KeyCode) && ControlKey)
                {
                    DrawingList.ClearSelection();
                    if (this.radioGallande.Checked)
                    {
                        this.radioTidigare.Checked = true;
                        // The handler is called directly with null arguments, so it must not
                        // depend on sender or e.
                        this.radioTidigare_CheckedChanged(null, null);
                    }
                    else if (this.radioTidigare.Checked)
                    {
                        this.radioGallande.Checked = true;
                        this.radioGallande_CheckedChanged(null, null);

                    }
                    // The switch is saved at once, but only when a project name is shown and a
                    // project path is set.
                    if ((this.PROJECT_NAME.Text != string.Empty))
                    {
                        if ((GblVal.CurrentProjectPath != null) && (GblVal.CurrentProjectPath != string.Empty))
                        {
                            savecurrentproject();
                        }
                    }
                }
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when rows are selected; with none, the loop does nothing
            // and the list is just refreshed.
            if (DrawingList.SelectedRows.Count > 0)
            {
                DialogResult result = MessageBox.Show("Vill du radera vald fil(er). Bekräfta?", GblVal.productcaption, MessageBoxButtons.YesNo);
                if (result == DialogResult.No) { return; }
            }

            foreach (DataGridViewRow row in DrawingList.SelectedRows)
            {
                // Column 0 is taken as the numeric key and column 1 as the name passed to the
                // delete call.
                DataAccess.deleteDrawingFromList(Convert.ToInt32(row.Cells[0].Value), Convert.ToString(row.Cells[1].Value));
            }
            UpdateDrawingList();
        }

        private void kontrolleradbMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check is flipped first, then stored as "true" or "false" under
            // "chkkontrolleradb" in the settings database.
            kontrolleradbMenuItem.Checked = !kontrolleradbMenuItem.Checked;
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            IxdeRoTELESettingsBL.saveChkMenuitemSettings("chkkontrolleradb", kontrolleradbMenuItem.Checked.ToString().ToLower());
        }

        private void DrawingList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The test is a plain substring match, so ".xls", ".xlsx" and ".xlsm" rows all turn
            // green, and every cell of such a row gets the colour.
            if (DrawingList.Rows[e.RowIndex].Cells["FileName"].Value.ToString().Contains(".xls"))
            {
                e.CellStyle.BackColor = Color.LightGreen;
            }
        }

        private void BLANKETTYPList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 arrives when there is no item to draw, for example an empty selection, so
            // nothing is painted.
            if (e.Index == -1) return;
            e.DrawBackground();

            BLANKETTYP l = (BLANKETTYP) this.BLANKETTYPList.Items[e.Index];
            if (l.DisplayMember.ToLower() == "skapa / lägg till egen blankett")
            {
                // A green line above "skapa / lägg till egen blankett" and below "blankett a3l"
                // separates groups in the list; both tests ignore case.
                e.Graphics.DrawLine(Pens.Green, new Point(e.Bounds.Left, e.Bounds.Top - 1), new Point(e.Bounds.Right, e.Bounds.Top - 1));
            }

            TextRenderer.DrawText(e.Graphics, l.DisplayMember, BLANKETTYPList.Font, e.Bounds, BLANKETTYPList.ForeColor, TextFormatFlags.Default);

            string s = l.DisplayMember;
            if (s.ToLower() == "blankett a3l")
            {
                e.Graphics.DrawLine(Pens.Green, new Point(e.Bounds.Left, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));
            }

            e.DrawFocusRectangle();
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // The filter text is set in year-month-day form, e.g. "2024-03-07" layout, whatever
            // the machine's culture.
            filtervalue.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd");
        }

        private void filtervalue_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same search as the button, with null arguments.
            if (e.KeyCode == Keys.Return)
                btnSearch_Click(null, null);
        }

        private void TLTSCALEFACTOROLD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // GblVal.Manual suppresses this handler while the combo is set from code.
            if (GblVal.Manual) return;
            if (TLTSCALEFACTOROLD.Text == "?")
            {
                string v = string.Empty;
                // Trailing zeros and a bare point are removed only when there is a point, so
                // "2.500" becomes "2.5" and "10.0" becomes "10", while "10" stays "10" instead of
                // being trimmed to "1".
                if (TLTSCALEFACTOR.Text.Contains(".")) v = TLTSCALEFACTOR.Text.Trim().TrimEnd(new char[] { '0' }).TrimEnd('.');
                else v = TLTSCALEFACTOR.Text.Trim();

                using (frmNewDialog dia = new frmNewDialog(v))
                {
                    dia.TopMost = true;
                    dia.lblLTSCALE.Text = "Linjetypskalan";
                    if (dia.ShowDialog() == DialogResult.OK)
                    {
                        // An invalid entry leaves both the scale box and the combo as they were,
                        // after IsValidNumber has told the user.
                        if (this.IsValidNumber("VLTSCALEFACTOR", dia.txtLTSCALE.Text))
                        {
                            TLTSCALEFACTOR.Text = dia.txtLTSCALE.Text;
                            // A value not in the list keeps "?" selected and shows the value in
                            // the label beside it; a listed value is selected directly and the
                            // label hidden.
                            if (!TLTSCALEFACTOROLD.Items.Contains(dia.txtLTSCALE.Text))
                            {
                                this.TLTSCALEFACTOROLD.Text = "?";
                                this.lblLTSQuestion.Text = "= " + dia.txtLTSCALE.Text;
                                this.lblLTSQuestion.Visible = true;
                            }
                            else
                            {
                                this.TLTSCALEFACTOROLD.Text = dia.txtLTSCALE.Text;
                                this.lblLTSQuestion.Visible = false;
                            }
                        }

                    }
                }
            }
            else
            {
                // Any listed entry other than "?" is copied straight into the scale box.
                this.TLTSCALEFACTOR.Text = this.TLTSCALEFACTOROLD.Text;
                this.lblLTSQuestion.Visible = false;

            }
        }

        private void TSCALEFACTOROLD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Works like the line-type handler above, for the overall scale factor and its own
            // label.
            if (GblVal.Manual) return;
            if (TSCALEFACTOROLD.Text == "?")
            {
                string v = string.Empty;
                // "2.500" becomes "2.5" and "10.0" becomes "10"; a value without a point is only
                // trimmed of spaces.
                if (TSCALEFACTOR.Text.Contains(".")) v = TSCALEFACTOR.Text.Trim().TrimEnd(new char[] { '0' }).TrimEnd('.');
                else v = TSCALEFACTOR.Text.Trim();

                using (frmNewDialog dia = new frmNewDialog(v))
                {
                    dia.TopMost = true;
                    dia.lblLTSCALE.Text = "Överordnad skalfaktor";
                    if (dia.ShowDialog() == DialogResult.OK)
                    {
                        // The key "VSCALEFACTOR" makes IsValidNumber name the overall scale factor
                        // in its message.
                        if (this.IsValidNumber("VSCALEFACTOR", dia.txtLTSCALE.Text))
                        {
                            TSCALEFACTOR.Text = dia.txtLTSCALE.Text;
                            if (!TSCALEFACTOROLD.Items.Contains(dia.txtLTSCALE.Text))
                            {
                                this.TSCALEFACTOROLD.Text = "?";
                                this.lblSFQuestion.Text = "= " + dia.txtLTSCALE.Text;
                                this.lblSFQuestion.Visible = true;
                            }
                            else
                            {
                                this.TSCALEFACTOROLD.Text = dia.txtLTSCALE.Text;
                                this.lblSFQuestion.Visible = false;
                            }
                        }
                    }
                }
            }
            else
            {
                this.TSCALEFACTOR.Text = this.TSCALEFACTOROLD.Text;
                this.lblSFQuestion.Visible = false;

            }
        }

        /// <summary>
        /// A scale factor typed in the "?" dialog must be a number above zero written with a
        /// decimal point, as it is passed on to the CAD program; otherwise the user is told and
        /// the value is not taken.
        /// </summary>
        private bool IsValidNumber(string key, string text)
        {
            double number;
            // Only digits and one decimal point are accepted, read with the invariant culture:
            // "2.5" passes, "2,5", "-1", "1e3" and "0" fail, and so does blank text.
            if (!string.IsNullOrEmpty(text) &&
                double.TryParse(text.Trim(), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number) &&
                number > 0)
            {
                return true;
            }
            // Any key other than "VLTSCALEFACTOR" is reported as the overall scale factor.
            string name = key == "VLTSCALEFACTOR" ? "Linjetypskalan" : "Överordnad skalfaktor";
            MessageBox.Show(name + " är ogiltig. Ange ett numeriskt värde större än 0, t.ex. 2.5", GblVal.productcaption);
            return false;
        }

        private void TKOPPLA_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking the box copies values; unchecking changes nothing.
            if (TKOPPLA.Checked)
            {
                this.Cursor = Cursors.WaitCursor;
                // In every saved DataMap, each key containing "LayColD" takes the value of the
                // same key with "LayCol" in its place, e.g. "XLayColD1" gets the value of
                // "XLayCol1". Entries that are not DataMaps are skipped.
                foreach (DictionaryEntry entry in getInstance().savedata)
                {
                    DataMap d = entry.Value as DataMap;
                    if (d == null) { continue; }

                    foreach (string key in d.Keys)
                    {
                        if (key.Contains("LayColD"))
                        {
                            d[key] = d[key.Replace("LayColD", "LayCol")];
                        }
                    }
                }

                // The same copy is applied to GblVal.CurrentProperties so the visible settings
                // match the saved ones.
                foreach (string key in GblVal.CurrentProperties.Keys)
                {
                    if (key.Contains("LayColD"))
                    {
                        GblVal.CurrentProperties[key] = GblVal.CurrentProperties[key.Replace("LayColD", "LayCol")];
                    }
                }
                this.Cursor = Cursors.Arrow;
            }
        }

        private void groupkoppla_Enter(object sender, EventArgs e)
        {

        }

        private void TKOPPLA_CheckedChanged_1(object sender, EventArgs e)
        {
            // The copy runs first, then the checkbox state is stored in GblVal.TKOPPLAChecked for
            // use outside this form.
            this.TKOPPLA_CheckedChanged(sender, e);
            if (TKOPPLA.Checked)
            {
                GblVal.TKOPPLAChecked = true;
            }
            else
            {
                GblVal.TKOPPLAChecked = false;
            }
        }

        private void drawingdata_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Walks only the direct children of the collection. Only colour controls hosted as
        /// MyWPFUserControl add map entries; each also stores its colour list in GblVal.ViewModels
        /// under its full name.
        /// </summary>
        public static DataMap CtlsToDataMap(Control.ControlCollection cc)
        {
            DataMap dm = new DataMap();
            foreach (Control c in cc)
            {               
                string key = c.Name;
                if (key == null) continue;
               
                if (c.Parent is System.Windows.Forms.GroupBox)
                {
                    // Controls in a GroupBox on a "systemsettings" panel get a suffix so the same
                    // control name differs per class and tab: with pklass "a b Z" and tab text
                    // "T", "LayCol" becomes "LayColZT".
                    if (c.Parent.Parent.Name.ToLower().StartsWith("systemsettings"))
                    {
                        key += iutility.GblVal.pklass.Split(' ').Last() + c.Parent.Parent.Parent.Text;
                    }
                }

                if (c is System.Windows.Forms.Integration.ElementHost && ((System.Windows.Forms.Integration.ElementHost)c).Child is MyWPFUserControl)
                {
                    MyWPFUserControl wpfUserControl = ((System.Windows.Forms.Integration.ElementHost)c).Child as MyWPFUserControl;

                    ColorViewModel cvm = wpfUserControl.ColorDataContext;

                    // The value is stored without "WPF" in the key and without the "Color "
                    // prefix, e.g. "LayColWPF" with "Color 7" gives "LayCol" = "7".
                    dm[key.Replace("WPF", string.Empty)] = cvm.ColorString.Replace("Color ", string.Empty);

                    if (GblVal.ViewModels == null)
                    {
                        GblVal.ViewModels = new Dictionary<string, MyNamespace.AcadColors>();
                    }

                    GblVal.ViewModels[key] = cvm.MyAcadColors;
                }

                // A control is registered in ControlsCollection only if its own key is in the map;
                // a key containing "WPF" was stored under its shortened form and so is not
                // registered.
                if (dm.Keys.Contains(key))
                {
                    if (iutility.GblVal.ControlsCollection == null)
                    {
                        iutility.GblVal.ControlsCollection = new Dictionary<string, Control>();
                    }

                    iutility.GblVal.ControlsCollection[key] = c;
                            
                }
            }
            return dm;
        }

        /// <summary>
        /// Reverse of CtlsToDataMap for colour controls: sets each colour view model from the map
        /// and registers matching controls in ControlsCollection. The suffix here uses
        /// GblVal.cklass, not pklass.
        /// </summary>
        public void DataMapToCtls(DataMap dm, Control.ControlCollection cc)
        {
            foreach (Control c in cc)
            {
                string key = c.Name;
                if (key == null) continue;
                if (c.Parent is System.Windows.Forms.GroupBox)
                {
                    if (c.Parent.Parent.Name.ToLower().StartsWith("systemsettings"))
                    {
                        key += (iutility.GblVal.cklass.Split(' ').Last()) + c.Parent.Parent.Parent.Text;
                    }
                }
                if (c is System.Windows.Forms.Integration.ElementHost && ((System.Windows.Forms.Integration.ElementHost)c).Child is MyWPFUserControl)
                {
                    try
                    {
                        MyWPFUserControl wpfUserControl = ((System.Windows.Forms.Integration.ElementHost)c).Child as MyWPFUserControl;

                        ColorViewModel cvm = wpfUserControl.ColorDataContext;

                        // The Id is the key without "WPF", the same key CtlsToDataMap writes and
                        // the change delegate uses.
                        cvm.Id = key.Replace("WPF", string.Empty);

                        // The delegate is attached only once per view model, so repeated calls do
                        // not stack handlers; each colour change writes the value, without "Color
                        // ", into GblVal.CurrentProperties.
                        if (cvm.delColorChanged == null)
                            cvm.delColorChanged = (name, value) =>
                            {
                                GblVal.CurrentProperties[name] = value.Replace("Color ", string.Empty);
                            };


                        if (GblVal.ViewModels != null)
                        {
                            if (GblVal.ViewModels.ContainsKey(key))
                            {
                                AcadColors list = GblVal.ViewModels[key];
                                foreach (AcadColor item in list)
                                {
                                    // Colours remembered from an earlier pass are added before the
                                    // last list entry when their name is missing, keeping that
                                    // last entry at the end.
                                    if (!cvm.MyAcadColors.Contains(item.Name)) cvm.MyAcadColors.Insert(cvm.MyAcadColors.Count - 1, item);
                                }
                            }

                        }

                        string t = dm.GetStrParam(key.Replace("WPF", string.Empty));
                        if (key.ToLower().Contains("lay") && !key.ToLower().Contains("laydetd"))
                        {
                            // Layer keys other than "laydetd" lose "ByLayer" and "ByBlock"; these
                            // are removed from index 0, so the code relies on them being first.
                            if (cvm.MyAcadColors.Contains("ByLayer")) cvm.MyAcadColors.RemoveAt(0);
                            if (cvm.MyAcadColors.Contains("ByBlock")) cvm.MyAcadColors.RemoveAt(0);
                            // An empty map value leaves the current colour selected.
                            if (!string.IsNullOrEmpty(t)) cvm.ColorString = cvm.GetAcadColor(t);

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(t)) cvm.ColorString = cvm.GetAcadColor(t);
                        }

                        GblVal.ViewModels[key] = cvm.MyAcadColors;
                    }
                    catch (Exception ex)
                    {
                        // A failure on one colour control is shown with its key and the loop goes
                        // on to the next control.
                        MessageBox.Show(key + " " + ex.Message + " " + ex.StackTrace);
                    }
                }

                if (dm.Keys.Contains(key))
                {
                    if (iutility.GblVal.ControlsCollection == null)
                    {
                        iutility.GblVal.ControlsCollection = new Dictionary<string, Control>();
                    }

                    iutility.GblVal.ControlsCollection[key] = c;


                }

            }
        }

        private void BtnKraft_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The values of the current class tab are saved before switching, so they are not lost
            // when the tab content is reloaded.
            this.activesystemkey = btnKraft.Name;
            this.SaveValues(klasstabControl.SelectedIndex);
            HideTabs("Lager o Systeminställningar");
            setvisible(6);

            vvsklass = btnKraft.Text;
            lastklass = btnKraft.Text;
            klasstabControl.SelectedIndex = 0;
            // manual is raised only around the direct handler call, so the handler can tell a
            // code-driven change from a user one.
            manual = true;
            this.klasstabControl_SelectedIndexChanged(null, null);
            manual = false;
          


            // Each child panel is filled twice: the library converter first, then this form's
            // DataMapToCtls, which sets up the WPF colour controls.
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[1].Controls);           
            DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[1].Controls);                 


            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[0].Controls);

            this.Cursor = Cursors.Arrow;
        }

        private void chkShowRelativePath_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShowRelativePath.Checked)
            {
                if (GblVal.CurrentProjectPath != null)
                {
                    // The relative form is ..\ plus the name of the project's folder: a project at
                    // C:\p\db gives "..\p".
                    PROJECT_PATHD.Text = @"..\" + System.IO.Path.GetFileName(Directory.GetParent(GblVal.CurrentProjectPath).FullName);
                }

            }
            else
            {
                if (GblVal.CurrentProjectPath != null)
                {
                    PROJECT_PATHD.Text = GblVal.UNCPath(GblVal.CurrentProjectPath);
                }
            }

        }


        private void btnBrowseDC_Click(object sender, EventArgs e)
        {
			// Without an open project there is no folder to compare against, so the dialog is not
			// shown.
			if (GblVal.CurrentProjectPath == null || string.IsNullOrEmpty( GblVal.CurrentProjectPath)) return;
									
            try
			{
				VistaFolderBrowserDialog vistaFolderBrowserDialog = new VistaFolderBrowserDialog();

				
				if (GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
				{
					// With no drawing folder chosen yet, the dialog starts in the project's
					// folder.
					GblVal.CurrentDWGabsolutePath = Directory.GetParent(GblVal.CurrentProjectPath).FullName;
				}
				vistaFolderBrowserDialog.SelectedPath = GblVal.CurrentDWGabsolutePath;
				
				if (vistaFolderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
						// Three checks must pass before the folder is taken: write access, the
						// same root as the project, and a location inside the project folder.
						if (!access_permission(GblVal.UNCPath(vistaFolderBrowserDialog.SelectedPath)))
						{
							MessageBox.Show("Ritning kan inte sparas på angiven plats. "
															+ "Osak: Användaren kan sakna skrivar rättigheter. "
															+ "Utöka användarens rättigheter eller välv annan plats i datorn.",
								GblVal.productcaption);

							return;
						}

						string selected_drive = Directory.GetDirectoryRoot(GblVal.UNCPath(vistaFolderBrowserDialog.SelectedPath));
						string currentproject_drive = Directory.GetDirectoryRoot(GblVal.UNCPath(GblVal.CurrentProjectPath));
						if (selected_drive != currentproject_drive)
						{
							StringBuilder sb = new StringBuilder();
							sb.AppendLine("Ritning kan inte sparas på angiven plats.");
							sb.AppendLine("");
							sb.AppendLine("\tTillåten plats är");
							sb.AppendLine("\tI samma mapp som projektdatabasen eller i undermappar till projektet.");
							MessageBox.Show(sb.ToString(), GblVal.productcaption);
							return;
						}

						if ((GblVal.CurrentProjectPath != null) && (GblVal.CurrentProjectPath != string.Empty))
						{
							// The relative path is built with trailing separators; a result
							// starting with ..\ means the folder lies outside, e.g. project \\s\p
							// and choice \\s\q give "..\q\" and are refused, while \\s\p\sub gives
							// "sub\".
							string r1 = GblVal.GetRelativePath(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\", GblVal.UNCPath(vistaFolderBrowserDialog.SelectedPath) + "\\");
					
							if (r1.StartsWith(@"..\"))
							{

								StringBuilder sb = new StringBuilder();
								sb.AppendLine("Ritning kan inte sparas på angiven plats.");
								sb.AppendLine("");
								sb.AppendLine("\tTillåten plats är");
								sb.AppendLine("\tI samma mapp som projektdatabasen eller i undermappar till projektet.");
								MessageBox.Show(sb.ToString(), GblVal.productcaption);
								return;
							}
						}
						else
						{
							return;
						}
			   

						this.PROJECT_PATHC.Text = vistaFolderBrowserDialog.SelectedPath;

						this.PROJECT_PATHDC.Text = vistaFolderBrowserDialog.SelectedPath;



                        // The stored drawing folder and both boxes are normalised to UNC form
                        // after the raw selection was written to the boxes.
                        GblVal.CurrentDWGabsolutePath = GblVal.UNCPath(PROJECT_PATHC.Text);
                        PROJECT_PATHC.Text = GblVal.UNCPath(PROJECT_PATHC.Text);  
                        PROJECT_PATHDC.Text = GblVal.UNCPath(PROJECT_PATHDC.Text);


						if ((GblVal.CurrentProjectPath != null) && (GblVal.CurrentProjectPath != string.Empty))
						{
							// Falls back to the project folder if the stored path ended up empty.
							if (GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
							{
								GblVal.CurrentDWGabsolutePath = Directory.GetParent(GblVal.CurrentProjectPath).FullName;
							}
					
							if (chkShowRelativePathDC.Checked)
							{
								if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null) PROJECT_PATHDC.Text = GblVal.GetRelativePath(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\", GblVal.CurrentDWGabsolutePath + "\\");
							}
							else
							{
								if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null) PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);
							}
						}


				}
			}
			catch(Exception ex1)
			{
				MessageBox.Show(ex1.Message + " " + ex1.StackTrace, GblVal.productcaption);
			}
        }

      


        /// <summary>
        /// Shows the drawing folder either relative to the project folder or as a full UNC path,
        /// defaulting the folder to the project's own when none is set.
        /// </summary>
        private void chkShowRelativePathDC_CheckedChanged(object sender, EventArgs e)
        {
            if ((GblVal.CurrentProjectPath != null) && (GblVal.CurrentProjectPath != string.Empty))
            {
                if (GblVal.CurrentDWGabsolutePath == null || string.IsNullOrEmpty(GblVal.CurrentDWGabsolutePath))
                {
                    GblVal.CurrentDWGabsolutePath = Directory.GetParent(GblVal.CurrentProjectPath).FullName;
                }

                if (chkShowRelativePathDC.Checked)
                {
                    if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null) PROJECT_PATHDC.Text = GblVal.GetRelativePath(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\", GblVal.CurrentDWGabsolutePath + "\\");

                }
                else
                {
                    if (GblVal.CurrentProjectPath != null && GblVal.CurrentDWGabsolutePath != null) PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);
                }
            }
        }

        private void PROJECT_PATHC_TextChanged(object sender, EventArgs e)
        {

            if ((GblVal.CurrentProjectPath != null) && (GblVal.CurrentProjectPath != string.Empty))
            {
                if (chkShowRelativePathDC.Checked)
                {
                    // The display is rebuilt from GblVal.CurrentDWGabsolutePath, not from the text
                    // box, so it follows the stored path rather than what was just typed.
                    if (GblVal.CurrentProjectPath != null) PROJECT_PATHDC.Text = GblVal.GetRelativePath(Directory.GetParent(GblVal.CurrentProjectPath).FullName + "\\", GblVal.CurrentDWGabsolutePath + "\\");

                }
                else
                {
                    if (GblVal.CurrentProjectPath != null) PROJECT_PATHDC.Text = GblVal.UNCPath(GblVal.CurrentDWGabsolutePath);
                }
            }
        }

        private void add2WorkSetToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void showAllFileListtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.UpdateDrawingList();
        }

        private void showActiveFileListtoolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            UpdateDrawingListFiltered();
        }

        private void add2ActivelistToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Each selected row is flagged "1" by its dwg_lkey; the list is not refreshed
            // afterwards.
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++)
            {
                int key = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                DataAccess.updateDrawingDataActiveList("1", key);
            }

        }

        private void removeFromActivelistToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            for (int i = 0; i < DrawingList.SelectedRows.Count; i++)
            {
                int key = Convert.ToInt32(DrawingList.SelectedRows[i].Cells["dwg_lkey"].Value);
                // Each selected row is flagged "0" by its dwg_lkey, taking it off the active list;
                // the grid is not reloaded here.
                DataAccess.updateDrawingDataActiveList("0", key);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
