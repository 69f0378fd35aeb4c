/*
 * Lets the user register their own form templates (a drawing or a macro workbook), each hung under
 * one of the built-in form types, and keeps them in an XML settings file in the application
 * folder. Load fixes the standard radio buttons from IsTidiGare, fills the parent-type combo from
 * the catalogue for that standard, then reads the settings file into XmlData. Add, import, delete
 * and edit each change XmlData and then rewrite the whole file. Export writes chosen entries to a
 * temporary .config and packs it with their template files into a .zip. Changes always go through
 * XmlData, so it must be loaded before any handler saves.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TelneTor.MacroForensics.Reader;
using System.IO.Packaging;
using Microsoft.VisualBasic;
using iutility;
using CADBL = iutility.CADBL;

namespace ValbeVik
{
    public partial class frmAddBlanket : Form
    {
        /// <summary>
        /// In-memory copy of the settings file, shared by every handler. It stays null until
        /// loadBlanketts runs. Each change builds a new BLANKETTYPList array, assigns it here, then
        /// serializes this whole object back over the file.
        /// </summary>
        BLANKETTYPS XmlData;
        /// <summary>
        /// Chunk size in bytes for both CopyStream overloads. It is a long, so it can be compared
        /// directly with FileStream.Length.
        /// </summary>
        const long BUFFER_SIZE = 4096;

        public frmAddBlanket()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the caller before the dialog is shown. It picks which standard the dialog works
        /// in and which radio button stays enabled, and it is passed on to drawing validation and
        /// to the edit dialog.
        /// </summary>
        public bool IsTidiGare { get; set; }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Also called directly with null arguments after delete and edit, to rebuild the combo and
        /// re-read the settings file from disk.
        /// </summary>
        private void frmAddBlanket_Load(object sender, EventArgs e)
        {
            // Only the radio button matching IsTidiGare can be used; the other is disabled. Both
            // CheckedChanged handlers call loadForm, so these assignments already fill the combo
            // once before the explicit call below.
            if(IsTidiGare)
            {
                radioTidigare.Checked = true;
                radioGallande.Checked = false;
                radioGallande.Enabled = false;
            }
            else
            {
                radioGallande.Checked = true;
                radioTidigare.Checked = false;
                radioTidigare.Enabled = false;
            }
            

            // loadForm must follow the radio setup because it branches on which button is checked.
            // loadBlanketts is independent of the combo and only fills XmlData.
            try
            {
                loadForm();
                loadBlanketts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the parent-type catalogue for the standard that is checked and binds it to
        /// BlankettList. The display text is what the user sees and what gets stored as
        /// ParentBlankett; the value code names the base template.
        /// </summary>
        private void loadForm()
        {
            // Several display names share one value code, for example all the A4-style documents
            // map to BLANKETTA4S. The two standards also share some codes (KABELLISTA → BLANKETT16
            // in both) and differ in others (PROVNINGSPROTOKOLL → BLANKETT25 or BLANKETT25GS).
            List<BLANKETTYP> items = new List<BLANKETTYP>();

            if (radioGallande.Checked)
            {
                items.Add(new BLANKETTYP() { DisplayMember = "NÄTKARTA", ValueMember = "BLANKETT1" });
                items.Add(new BLANKETTYP() { DisplayMember = "ÖVERSIKTSCHEMA", ValueMember = "BLANKETT2" });
                items.Add(new BLANKETTYP() { DisplayMember = "ÖVERSIKTSCHEMA A3", ValueMember = "BLANKETT2A3" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRUKTURSCHEMA", ValueMember = "BLANKETT3" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRUKTURSCHEMA A3", ValueMember = "BLANKETT3A3" });
                items.Add(new BLANKETTYP() { DisplayMember = "INSTALLATIONSRITNING", ValueMember = "BLANKETT4" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRDELNINGSLISTA", ValueMember = "BLANKETT5" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 1", ValueMember = "BLANKETT6" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 1, 19\"", ValueMember = "BLANKETT619" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 2", ValueMember = "BLANKETT7" });
                items.Add(new BLANKETTYP() { DisplayMember = "PROVNINGSPROTOKOLL", ValueMember = "BLANKETT25" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 10 par", ValueMember = "BLANKETT9" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 10 klämma", ValueMember = "BLANKETT10" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 20 klämma", ValueMember = "BLANKETT11" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 25 st 4-parskablar", ValueMember = "BLANKETT12" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 24 st 4-parskablar", ValueMember = "BLANKETT121" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 100-parkabel", ValueMember = "BLANKETT122" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 portar koppar", ValueMember = "BLANKETT13" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 48 portar koppar", ValueMember = "BLANKETT1348K" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 50 portar tele", ValueMember = "BLANKETT1350T" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 portar fiber", ValueMember = "BLANKETT1324F" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 48 portar fiber", ValueMember = "BLANKETT1348F" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 12 A/B portar fiber", ValueMember = "BLANKETT1312ABF" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 A/B portar fiber", ValueMember = "BLANKETT1324ABF" });
                items.Add(new BLANKETTYP() { DisplayMember = "STYCKLISTA Klass A", ValueMember = "BLANKETT14" });
                items.Add(new BLANKETTYP() { DisplayMember = "STYCKLISTA - xls", ValueMember = "STYCKLISTA" });
                
                items.Add(new BLANKETTYP() { DisplayMember = "STYCKLISTA Klass B", ValueMember = "BLANKETT15" });
                items.Add(new BLANKETTYP() { DisplayMember = "STYCKLISTA Klass B med antal", ValueMember = "BLANKETT15B" });
                items.Add(new BLANKETTYP() { DisplayMember = "KABELLISTA", ValueMember = "BLANKETT16" });
                items.Add(new BLANKETTYP() { DisplayMember = "KANALISATIONSLISTA", ValueMember = "BLANKETT17" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSSCHEMA", ValueMember = "BLANKETT18" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSSCHEMA A3", ValueMember = "BLANKETT183" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSTABELL", ValueMember = "BLANKETT20" });
                items.Add(new BLANKETTYP() { DisplayMember = "ANSLUTNINGSKORT", ValueMember = "BLANKETT21" });
                items.Add(new BLANKETTYP() { DisplayMember = "SKARVSCHEMA", ValueMember = "BLANKETT22" });
                items.Add(new BLANKETTYP() { DisplayMember = "DOKUMENTFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "ANLÄGGNINGSBESKRIVNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "SEKTIONSFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRÖMFÖRBRUKNINGSBERÄKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "DISPOSITIONSRITNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "DRIFT OCH SKÖTSELINSTRUKTIONER", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "GRUPPFÖRTECKNING", ValueMember = "BLANKETTA4S" });

                items.Add(new BLANKETTYP() { DisplayMember = "SLUTRAPPORT", ValueMember = "BLANKETT30" });
                items.Add(new BLANKETTYP() { DisplayMember = "CE-INTYG", ValueMember = "BLANKETT31" });
                items.Add(new BLANKETTYP() { DisplayMember = "ELSÄKERHETSINTYG", ValueMember = "BLANKETT32" });
                items.Add(new BLANKETTYP() { DisplayMember = "ISOLATIONSMÄTNINGSINTYG", ValueMember = "BLANKETT33" });
                items.Add(new BLANKETTYP() { DisplayMember = "ANLÄGGNINGSINTYG DATANÄT", ValueMember = "BLANKETT34" });
            }
            else if (radioTidigare.Checked)
            {
                items.Add(new BLANKETTYP() { DisplayMember = "NÄTKARTA", ValueMember = "BLANKETT1" });
                items.Add(new BLANKETTYP() { DisplayMember = "NÄTSCHEMA", ValueMember = "BLANKETT2GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "NÄTSCHEMA A3", ValueMember = "BLANKETT2A3GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRUKTURSCHEMA", ValueMember = "BLANKETT3" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRUKTURSCHEMA A3", ValueMember = "BLANKETT3A3" });
                items.Add(new BLANKETTYP() { DisplayMember = "INSTALLATIONSRITNING", ValueMember = "BLANKETT4" });
                items.Add(new BLANKETTYP() { DisplayMember = "STÄLLFÖRTECKNNG", ValueMember = "BLANKETT5GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 1", ValueMember = "BLANKETT6GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 1 Extra", ValueMember = "BLANKETT6GSX" });
                items.Add(new BLANKETTYP() { DisplayMember = "MONTERINGSRITNING Sid 2", ValueMember = "BLANKETT7GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PROVNINGSPROTOKOLL", ValueMember = "BLANKETT25GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 10 par", ValueMember = "BLANKETT9GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 10 klämma", ValueMember = "BLANKETT10GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 20 klämma", ValueMember = "BLANKETT11GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 25 st 4-parskablar", ValueMember = "BLANKETT12GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 24 st 4-parskablar", ValueMember = "BLANKETT121GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PLINTKORT 100 par. 100-parkabel", ValueMember = "BLANKETT122GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 portar koppar", ValueMember = "BLANKETT13GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 48 portar koppar", ValueMember = "BLANKETT1348KGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 50 portar tele", ValueMember = "BLANKETT1350TGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 portar fiber", ValueMember = "BLANKETT1324FGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 48 portar fiber", ValueMember = "BLANKETT1348FGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 12 A/B portar fiber", ValueMember = "BLANKETT1312ABFGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "PANELKORT 24 A/B portar fiber", ValueMember = "BLANKETT1324ABFGS" });
                items.Add(new BLANKETTYP() { DisplayMember = "APPARATLISTA Klass A", ValueMember = "BLANKETT14GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "APPARATLISTA - xls", ValueMember = "APPARATLISTA" });

                items.Add(new BLANKETTYP() { DisplayMember = "KABELLISTA", ValueMember = "BLANKETT16" });
                items.Add(new BLANKETTYP() { DisplayMember = "KANALISATIONSLISTA", ValueMember = "BLANKETT17" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSSCHEMA", ValueMember = "BLANKETT18" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSSCHEMA A3", ValueMember = "BLANKETT183" });
                items.Add(new BLANKETTYP() { DisplayMember = "FÖRBINDNINGSTABELL", ValueMember = "BLANKETT19GS" });
                items.Add(new BLANKETTYP() { DisplayMember = "ANSLUTNINGSKORT", ValueMember = "BLANKETT21" });
                items.Add(new BLANKETTYP() { DisplayMember = "SKARVSCHEMA", ValueMember = "BLANKETT22" });
                items.Add(new BLANKETTYP() { DisplayMember = "DOKUMENTFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "ANLÄGGNINGSBESKRIVNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "SEKTIONSFÖRTECKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "STRÖMFÖRBRUKNINGSBERÄKNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "DISPOSITIONSRITNING", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "DRIFT OCH SKÖTSELINSTRUKTIONER", ValueMember = "BLANKETTA4S" });
                items.Add(new BLANKETTYP() { DisplayMember = "GRUPPFÖRTECKNING", ValueMember = "BLANKETTA4S" });

            }
            // Final order: a placeholder row first with a null value, then the catalogue sorted by
            // display text, then three generic rows appended unsorted. The placeholder's text is
            // checked in btnAddBlankett_Click to reject adding with no parent chosen.
            List<BLANKETTYP> items2 = new List<BLANKETTYP>();
            items2.Add(new BLANKETTYP() { DisplayMember = "Välj...", ValueMember = null });
            items2.AddRange(items.OrderBy(item => item.DisplayMember).ToList());
            items2.Add(new BLANKETTYP() { DisplayMember = "Blankett A4S", ValueMember = "BLANKETTA4S" });
            items2.Add(new BLANKETTYP() { DisplayMember = "Blankett A4L", ValueMember = "BLANKETTA4L" });
            items2.Add(new BLANKETTYP() { DisplayMember = "Blankett A3L", ValueMember = "BLANKETTA3L" });

            // Binding a fresh list replaces the previous one, so switching standard rebuilds the
            // combo and leaves an earlier choice behind.
            BlankettList.DataSource = items2.ToList();
            BlankettList.DisplayMember = "DisplayMember";
            BlankettList.ValueMember = "ValueMember";
        }

        /// <summary>
        /// The template picked and validated in BrowseFileName_Click. It is null until a pick
        /// passes validation, and btnAddBlankett_Click refuses to add while it is null.
        /// </summary>
        private System.IO.FileInfo current_file { get; set; }

        /// <summary>
        /// Lets the user pick a template file for the selected parent type and runs the same
        /// validation that adding repeats later. Only a file that passes is kept: its name goes
        /// into ValueName and its location into current_file.
        /// </summary>
        private void BrowseFileName_Click(object sender, EventArgs e)
        {
            // The placeholder row is a real item, so this catches only a combo with nothing
            // selected. The placeholder itself is rejected when adding.
            if ((BLANKETTYP)BlankettList.SelectedItem == null)
            {
                MessageBox.Show("Please select BLANKETTYPE");
                return;
            }
            OpenFileDialog browse = new OpenFileDialog();

            // A workbook is expected when the parent's display text contains "xls"
            // (case-insensitive, e.g. "STYCKLISTA - xls") or its Ext is xlsm. Every other parent
            // gets a .dwg filter.
            string ext = "dwg";
            if (((BLANKETTYP)BlankettList.SelectedItem).DisplayMember.ToLower().Contains("xls") ||
                (((BLANKETTYP)BlankettList.SelectedItem).Ext != null && ((BLANKETTYP)BlankettList.SelectedItem).Ext.ToLower() == "xlsm"))
            {
                browse.Filter = "*.xlsm|*.xlsm";
                ext = "xlsm";
            }
            else
            {
                browse.Filter = "*.dwg|*.dwg";
                ext = "dwg";
            }


            // Cleared before the dialog opens. A cancelled or rejected pick therefore leaves no
            // file to add, even though ValueName may still show an earlier name.
            current_file = null;
            browse.InitialDirectory = iutility.GblVal.AppPath;
            browse.Title = "Välj ritningsfil";

            if (browse.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                bool isError = false;
                // The branch follows the expected extension chosen above, not the picked file's
                // own extension.
                if (ext.ToLower() == "dwg")
                {
                    // The path is passed through GblVal.UNCPath before validation, together with
                    // the standard flag. Only the two template drawing types are accepted.
                    iutility.CADBL.DrawingType drawingtype = frmMain.ValidateTeleDrawing(GblVal.UNCPath(browse.FileName), IsTidiGare);

                    if (drawingtype == CADBL.DrawingType.BLANKETTDWG || drawingtype == CADBL.DrawingType.EGENBLANKETTDWG)
                    {
                        //success
                    }
                    else
                    {
                        isError = true;
                    }
                }
                else if (ext.ToLower() == "xlsm")
                {
                    // A workbook passes if either of the reader's two checks recognises it. The
                    // repeated extension test inside the if is always true in this branch.
                    TelneTor.MacroForensics.Reader.OpenWorkbook isvalid = new TelneTor.MacroForensics.Reader.OpenWorkbook();
                    bool isvalidbook = isvalid.IsStycklista(new FileInfo(browse.FileName).FullName) || isvalid.IsApparalista(new FileInfo(browse.FileName).FullName);
                    if (isvalidbook && ext.ToLower() == ("xlsm"))
                    {
                        //success
                    }
                    else
                    {
                        isError = true;
                    }
                }
                else
                {
                    isError = true;
                }

                // On rejection the explanatory text is shown in a separate modal window.
                // current_file stays null, so the add step cannot go ahead with this file.
                if(isError)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Den valda filen är inte en godkänd.");
                    sb.AppendLine("För att skapa en egen godkänd blankett till IxdeRo TELE skall ni utgå från någon av grundfilerna men filnamn som heter något med BLANKETT???-DWG eller APPARATLISTA/STYCKLISTA.xlsm.");
                    sb.AppendLine("");
                    sb.AppendLine("Filerna ligger i standar installationsmappen för applikationen.");
                    sb.AppendLine("");
                    sb.AppendLine("Arbetsflödet är beskriven i manualen.");
                    sb.AppendLine("");
                    sb.AppendLine("Om Felet kvarstår eller att ni behöver hjälp. Kontakta support@helpdesk.example");

                    this.Cursor = Cursors.Arrow;
                    SecureApp.frmInvalidMacro f = new SecureApp.frmInvalidMacro(sb.ToString());
                    var dr = f.ShowDialog();
                }
                else
                {
                    // Only the bare file name is shown. Adding later rebuilds the
                    // application-folder path from this text, not from the picked location.
                    this.Cursor = Cursors.Arrow;
                    ValueName.Text = new FileInfo(browse.FileName).Name;
                    current_file = new FileInfo(browse.FileName);
                }
            }
        }

        /// <summary>
        /// Adds a new custom entry. The order is: check the inputs, copy the file into the
        /// application folder if needed, build the entry, validate the copied file, then hand it to
        /// addBlanket, which saves it.
        /// </summary>
        private void btnAddBlankett_Click(object sender, EventArgs e)
        {
            if (BlanketTypeDisplayName.Text == string.Empty)
            {
                MessageBox.Show("Felaktig text i listan");
                return;
            }

            if (ValueName.Text == string.Empty)
            {
                MessageBox.Show("Felaktigt filnamn");
                return;
            }

            // The combo's text is the display text, so this compares against the placeholder row
            // that loadForm puts first.
            if (BlankettList.Text == "Välj...")
            {
                MessageBox.Show("Felaktig blankett");
                return;
            }

            // Exists is checked again because the picked file may have been moved or deleted since
            // it was browsed.
            if(current_file == null || ! current_file.Exists)
            {
                MessageBox.Show("Fil saknas " + new FileInfo(iutility.GblVal.AppPath + "\\" + ValueName.Text).FullName);
                return;
            }

            // The picked file is copied in only when no file of that name is already in the
            // application folder. If one exists, that existing file is kept, and it is the one
            // validated and referenced below.
            if(! File.Exists(iutility.GblVal.AppPath + "\\" + ValueName.Text))
            {
                current_file.CopyTo( iutility.GblVal.AppPath + "\\" + ValueName.Text, true );
            }

            this.Cursor = Cursors.WaitCursor;
            BLANKETTYP blankettyp = new BLANKETTYP();
            blankettyp.DisplayMember = BlanketTypeDisplayName.Text;
            // The file name is split on dots. For "MINBLANKETT.dwg", ValueMember becomes
            // "MINBLANKETT" and Ext "dwg". Other code rebuilds the path as ValueMember + "." +
            // Ext.
            blankettyp.ValueMember = ValueName.Text.Split( new char[]{'.'} )[0];
            blankettyp.IsCustom = true;
            blankettyp.Ext = ValueName.Text.Split(new char[] { '.' })[1];
            if (radioTidigare.Checked) blankettyp.IsTidigare = true;
            else if (radioGallande.Checked) blankettyp.IsTidigare = false;
            // Stores the parent's display text, not its value code. So entries under
            // DOKUMENTFÖRTECKNING and under ANLÄGGNINGSBESKRIVNING keep different parents even
            // though both map to BLANKETTA4S.
            blankettyp.ParentBlankett = BlankettList.Text;
            // A fresh Id per entry. Import uses Id, not display text, to decide whether an entry
            // is already present.
            blankettyp.Id = Guid.NewGuid();
            // verify uploaded file

            bool isError = false;
            // Validation here runs on the copy in the application folder and uses the IsTidiGare
            // property. That property agrees with the radio button because Load disables the other
            // standard.
            if (blankettyp.Ext.ToLower() == "dwg")
            {
                iutility.CADBL.DrawingType drawingtype = frmMain.ValidateTeleDrawing(GblVal.UNCPath(iutility.GblVal.AppPath + "\\" + ValueName.Text), IsTidiGare);

                if (drawingtype == CADBL.DrawingType.BLANKETTDWG || drawingtype == CADBL.DrawingType.EGENBLANKETTDWG)
                {
                    //success

                    addBlanket(blankettyp);

                }
                else
                {
                    isError = true;
                }
            }
            else if (blankettyp.Ext.ToLower() == "xlsm")
            {
                TelneTor.MacroForensics.Reader.OpenWorkbook isvalid = new TelneTor.MacroForensics.Reader.OpenWorkbook();
                // Same two workbook checks as when browsing, now applied to the file in the
                // application folder.
                bool isvalidbook = isvalid.IsStycklista(iutility.GblVal.AppPath + "\\" + ValueName.Text) || isvalid.IsApparalista(iutility.GblVal.AppPath + "\\" + ValueName.Text);
                if (isvalidbook && blankettyp.Ext.ToLower() == ("xlsm"))
                {
                    //success

                    addBlanket(blankettyp);
                }
                else
                {
                    isError = true;
                }
            }
            else
            {
                isError = true;
            }

            // A file of any other extension also ends up here, because it matches neither branch.
            if(isError)
            {
                StringBuilder st = new StringBuilder();
                st.AppendLine("Selected Macro file not created from STYCKLISTA, APPARATLISTA from IxdeRoTELE source file.");
                st.AppendLine("");
                st.AppendLine("STYCKLISTA, APPARATLISTA files are available in IxdeRoTELE installation folder.");
                st.AppendLine("");
                st.AppendLine("Only these files will allow the user to extract project and drawing data to the spread sheet.");
                st.AppendLine("");
                st.AppendLine(""+"Om Felet kvarstår kontakta. support@helpdesk.example");
                SecureApp.frmInvalidMacro f = new SecureApp.frmInvalidMacro(st.ToString());
                var dr = f.ShowDialog();
            }
            else
                this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Fills XmlData from the settings file in the application folder. With no file it starts
        /// an empty set.
        /// </summary>
        private void loadBlanketts()
        {
            // A missing settings file is normal before any custom entry exists. The file is
            // created by the first save.
            if(! File.Exists(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
            {
                XmlData = new BLANKETTYPS();
            }
            else
            {
                //Read xml
                TextReader reader = null;

                // If deserializing fails on a reload, the list already held in XmlData is kept.
                // A first load that fails is reported by Load and leaves XmlData null, so no save
                // overwrites the unread file with an empty set.
                try
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(BLANKETTYPS));
                    reader = new StreamReader(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList);
                    object obj = deserializer.Deserialize(reader);
                    XmlData = (BLANKETTYPS)(obj);
                }
                catch (Exception)
                {
                    if (XmlData == null)
                    {
                        throw;
                    }
                }
                finally
                {
                    reader.Close();
                }
            }                
        }

        /// <summary>
        /// Appends one entry to XmlData and rewrites the settings file. A second entry with the
        /// same display text is refused, matched exactly and case-sensitively. On success it clears
        /// the input fields.
        /// </summary>
        private void addBlanket(BLANKETTYP blankettyp)
        {
            try
            {
                // A freshly created or deserialized set can have a null array. Replacing it with
                // an empty one lets the rest use ToList safely.
                if (XmlData.BLANKETTYPList == null)
                {
                    XmlData.BLANKETTYPList = new BLANKETTYP[] { };
                }
                List<BLANKETTYP> GblBlankettypes = XmlData.BLANKETTYPList.ToList();

                // Duplicates are judged by display text only. Two entries with different files but
                // the same list text cannot both be added.
                var f = GblBlankettypes.Where(b => (b.DisplayMember == (blankettyp).DisplayMember)).FirstOrDefault();
                if (f != null)
                {
                    MessageBox.Show(f.DisplayMember + " Finns redan");
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                // The array is replaced rather than changed in place, so XmlData is updated before
                // the write. A failed write still leaves the new entry in memory.
                GblBlankettypes.Add(blankettyp);
                XmlData.BLANKETTYPList = GblBlankettypes.ToArray();



                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BLANKETTYPS));
                    // The StreamWriter truncates and rewrites the whole file from XmlData. On
                    // success, the display-name and file-name boxes are emptied and the combo goes
                    // back to the placeholder row.
                    using (TextWriter writer = new StreamWriter(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
                    {
                        serializer.Serialize(writer, XmlData);
                    }

                    //success
                    BlanketTypeDisplayName.Text = string.Empty;
                    ValueName.Text = string.Empty;
                    BlankettList.Text = "Välj...";
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("Egen blankett är nu inlagd i listan");

                }
                catch (Exception ex)
                {
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show(ex.Message + " " + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only fills the path box (which is read-only); the import itself happens in
        /// btnImportBlankett_Click.
        /// </summary>
        private void BrowseConfigFileName_Click(object sender, EventArgs e)
        {
            OpenFileDialog browse = new OpenFileDialog();

            browse.Filter = "*.config|*.config";
            browse.Title = "Importera Egna Blanketter";
            browse.InitialDirectory = iutility.GblVal.AppPath;

            if (browse.ShowDialog() == DialogResult.OK)
            {
                txtImportConfig.Text = browse.FileName;
            }
        }

        /// <summary>
        /// Merges entries from a chosen .config file into the settings. The file is checked as XML,
        /// deserialized, and then each entry is added only if its Id is new and its template file
        /// already sits in the application folder. The merged set is then written back.
        /// </summary>
        private void btnImportBlankett_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtImportConfig.Text == String.Empty)
                {
                    MessageBox.Show("Felaktigt filnamn");
                    return;
                }

                if (!File.Exists(txtImportConfig.Text))
                {
                    MessageBox.Show("Felaktigt filnamn");
                    return;
                }

                // verify valid config file
                try
                {
                    XmlDocument l_objDoc = new XmlDocument();
                    // With no resolver, loading the document fetches no external resources it
                    // references.
                    l_objDoc.XmlResolver = null;
                    l_objDoc.Load(txtImportConfig.Text);

                    // The document only has to contain a BLANKETTYPS element somewhere; the
                    // deserializer below makes the stricter check.
                    XmlNodeList objResults = l_objDoc.GetElementsByTagName("BLANKETTYPS");
                    if (objResults.Count == 0)
                    {
                        MessageBox.Show("Felaktigt fil");
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Felaktigt fil");
                    return;
                }

                //Read xml
                TextReader reader = null;

                BLANKETTYPS xmlConfig = null;
                try
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(BLANKETTYPS));
                    reader = new StreamReader(txtImportConfig.Text);
                    object obj = deserializer.Deserialize(reader);
                    xmlConfig = (BLANKETTYPS)(obj);
                }
                catch (Exception)
                {
                    MessageBox.Show("Felaktigt fil");
                    return;
                }
                finally
                {
                    reader.Close();
                }

                List<BLANKETTYP> notImportedBlankett = new List<BLANKETTYP>();
                bool success = false;

                // With no list in the file, nothing is merged. The current settings are still
                // rewritten, and the message reports that nothing was found.
                if ((xmlConfig != null) && (xmlConfig.BLANKETTYPList != null))
                {
                    // A settings file that could not be read is not overwritten.
                    if (XmlData == null)
                    {
                        MessageBox.Show("Felaktigt fil " + iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList);
                        return;
                    }

                    if (XmlData.BLANKETTYPList == null)
                    {
                        XmlData.BLANKETTYPList = new BLANKETTYP[] { };
                    }
                    List<BLANKETTYP> GblBlankettypes = XmlData.BLANKETTYPList.ToList();

                    foreach (var item in xmlConfig.BLANKETTYPList)
                    {
                        // Entries whose Id already exists are skipped silently and only collected
                        // in notImportedBlankett. Display-text duplicates are not checked here,
                        // unlike in addBlanket.
                        var f = GblBlankettypes.Where(b => (b.Id == (item).Id)).FirstOrDefault();

                        if (f == null)
                        {
                            // Import does not unpack any files. The template must already be in
                            // the application folder under ValueMember + "." + Ext, otherwise a
                            // message is shown for that entry and it is skipped.
                            if (File.Exists(iutility.GblVal.AppPath + "\\" + item.ValueMember + "." + item.Ext))
                            {
                                success = true;

                                GblBlankettypes.Add(item);
                            }
                            else
                            {
                                MessageBox.Show("Fil saknas " + new FileInfo(iutility.GblVal.AppPath + "\\" + item.ValueMember + "." + item.Ext).FullName);
                                notImportedBlankett.Add(item);
                                //not imported
                            }
                        }
                        else
                        {
                            //not imported
                            notImportedBlankett.Add(item);
                        }
                    }

                    // Only assigned inside this block, so XmlData is not touched when the imported
                    // file has no entries.
                    XmlData.BLANKETTYPList = GblBlankettypes.ToArray();
                }                
            
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BLANKETTYPS));
                    using (TextWriter writer = new StreamWriter(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
                    {
                        serializer.Serialize(writer, XmlData);
                    }

                    //success
                    txtImportConfig.Text = string.Empty;

                    // success is set when at least one entry was added. For example, importing
                    // three entries where two already exist and one file is missing reports that
                    // nothing was found.
                    if(success)
                        MessageBox.Show("Egen blankett importerad till listan");
                    else
                        MessageBox.Show("Hittar ingen blankett att Importera");

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.StackTrace);
                }

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fires both when the user clicks and when Load sets Checked. Both radio handlers rebuild
        /// the combo for whichever standard is now checked.
        /// </summary>
        private void radioTidigare_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                loadForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        private void radioGallande_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                loadForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lets the user tick entries by display text and removes them from XmlData. It then saves,
        /// and reloads the whole form from disk so the combo and XmlData match the file.
        /// </summary>
        private void DeleteBlankett_Click(object sender, EventArgs e)
        {
            try
            {
                // select blankett
                BLANKETTYP input = null;

                if (XmlData == null)
                {
                    MessageBox.Show("Hittar ingen blankett att radera");
                    return;
                }
                if (XmlData.BLANKETTYPList == null)
                {
                    MessageBox.Show("Hittar ingen blankett att radera");
                    return;
                }
                if (XmlData.BLANKETTYPList.Length == 0)
                {
                    MessageBox.Show("Hittar ingen blankett att radera");
                    return;
                }

                // The dialog works on display texts, so each ticked text is mapped back to the
                // first entry with that text.
                List<string> Blankettypes = XmlData.BLANKETTYPList.Select(b => b.DisplayMember).ToList();
                // After OK, the ref list holds only the ticked texts. With nothing ticked the loop
                // does nothing, yet the unchanged list is still written and the message is shown.
                if (ShowInputDeleteDialog(ref Blankettypes) == DialogResult.Cancel)
                {
                    return;
                }

                // Each pass removes one matching entry and rebuilds the array, so XmlData stays an
                // array between removals.
                foreach (var inputitem in Blankettypes)
                {

                    var f = XmlData.BLANKETTYPList.Where(b => (b.DisplayMember == inputitem)).FirstOrDefault();
                    List<BLANKETTYP> GblBlankettypes = XmlData.BLANKETTYPList.ToList();
                    GblBlankettypes.Remove(f);
                    XmlData.BLANKETTYPList = GblBlankettypes.ToArray();
                }

                // A failed write is reported, but the removals stay in memory until the reload
                // below re-reads the file.
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BLANKETTYPS));
                    using (TextWriter writer = new StreamWriter(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
                    {
                        serializer.Serialize(writer, XmlData);
                    }

                    //success

                    MessageBox.Show(string.Join(", ", Blankettypes.ToArray()) + " Blankett tagits bort");

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " " + ex.StackTrace);
                }

                // Rerunning Load re-reads the settings file. If that read fails, the edited
                // in-memory list is kept.
                frmAddBlanket_Load(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

        }

        /// <summary>
        /// Builds a modal checklist form on the fly. It returns how it was closed, and through the
        /// ref parameter the texts that were ticked, in list order.
        /// </summary>
        private DialogResult ShowInputDeleteDialog(ref List<string> checklist)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 270);
            Form inputBox = new Form();
            // The fixed layout gives a 300×270 client area: the list fills 290×223 from (5,5), and
            // both buttons sit at y 239. OK is at x 140 (300−160) and Cancel at x 220 (300−80).
            inputBox.TopMost = true;

            inputBox.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Radera egen blankett";

            CheckedListBox textBox = new CheckedListBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 223);
            textBox.CheckOnClick = true;
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Name = "SettingName";

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            ToolStripMenuItem item1 = new ToolStripMenuItem();
            item1.Name = "itemSelectAll";
            item1.Text = "Välj alla";
            item1.Size = new System.Drawing.Size(300, 22);
            // The context menu can tick all, untick all or invert. Invert toggles each row in one
            // pass, so with rows A ticked, B and C unticked it leaves A unticked and B, C ticked.
            item1.Click += ((o, ea) =>
            {

                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    textBox.SetItemChecked(i, true);
                }
            });
            ToolStripMenuItem item2 = new ToolStripMenuItem();
            item2.Name = "itemDeSelectAll";
            item2.Text = "Välj bort alla";
            item2.Size = new System.Drawing.Size(300, 22);
            item2.Click += ((o, ea) =>
            {
                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    textBox.SetItemChecked(i, false);
                }
            });
            ToolStripMenuItem item3 = new ToolStripMenuItem();
            item3.Name = "itemselectInvert";
            item3.Text = "Välj Inverterat";
            item3.Size = new System.Drawing.Size(300, 22);
            item3.Click += ((o, ea) =>
            {

                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    if (textBox.GetItemCheckState(i) == CheckState.Checked)
                    {
                        textBox.SetItemChecked(i, false);
                    }
                    else
                    {
                        textBox.SetItemChecked(i, true);
                    }
                }
            });
            contextMenuStrip.Items.Add(item1);
            contextMenuStrip.Items.Add(item2);
            contextMenuStrip.Items.Add(item3);
            textBox.ContextMenuStrip = contextMenuStrip;

            textBox.Items.AddRange(checklist.ToArray());
            inputBox.Controls.Add(textBox);

            Button okButton = new Button();
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 239);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button();
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 239);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // With no control box, the form closes through its buttons, Enter (AcceptButton) or
            // Escape (CancelButton).
            inputBox.ControlBox = false;

            // A form shown with ShowDialog is hidden, not disposed, when it closes, so the list's
            // checked items can still be read afterwards.
            DialogResult dialogResult = inputBox.ShowDialog();
            checklist = textBox.CheckedItems.Cast<string>().ToList();
            return dialogResult;
        }

        /// <summary>
        /// Same checklist dialog as the delete one, with an export title. The ticked texts come
        /// back through the ref parameter.
        /// </summary>
        private DialogResult ShowExportDialog(ref List<string> checklist)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 270);
            Form inputBox = new Form();
            inputBox.TopMost = true;

            inputBox.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Exportera blankett";

            CheckedListBox textBox = new CheckedListBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 223);
            textBox.CheckOnClick = true;
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Name = "SettingName";

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            ToolStripMenuItem item1 = new ToolStripMenuItem();
            item1.Name = "itemSelectAll";
            item1.Text = "Välj alla";
            item1.Size = new System.Drawing.Size(300, 22);
            item1.Click += ((o, ea) =>
            {

                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    textBox.SetItemChecked(i, true);
                }
            });
            ToolStripMenuItem item2 = new ToolStripMenuItem();
            item2.Name = "itemDeSelectAll";
            item2.Text = "Välj bort alla";
            item2.Size = new System.Drawing.Size(300, 22);
            item2.Click += ((o, ea) =>
            {
                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    textBox.SetItemChecked(i, false);
                }
            });
            ToolStripMenuItem item3 = new ToolStripMenuItem();
            item3.Name = "itemselectInvert";
            item3.Text = "Välj Inverterat";
            item3.Size = new System.Drawing.Size(300, 22);
            item3.Click += ((o, ea) =>
            {

                for (int i = 0; i < textBox.Items.Count; i++)
                {
                    if (textBox.GetItemCheckState(i) == CheckState.Checked)
                    {
                        textBox.SetItemChecked(i, false);
                    }
                    else
                    {
                        textBox.SetItemChecked(i, true);
                    }
                }
            });
            contextMenuStrip.Items.Add(item1);
            contextMenuStrip.Items.Add(item2);
            contextMenuStrip.Items.Add(item3);
            textBox.ContextMenuStrip = contextMenuStrip;

            textBox.Items.AddRange(checklist.ToArray());


            inputBox.Controls.Add(textBox);

            Button okButton = new Button();
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 239);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button();
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 239);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult dialogResult = inputBox.ShowDialog();
            checklist = textBox.CheckedItems.Cast<string>().ToList();
            return dialogResult;
        }

        private void selectAll_Click(object sender, EventArgs e)
        {

        }
        private void deselectAll_Click(object sender, EventArgs e)
        {

        }
        private void selectInvert_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A single-choice variant using a combo bound to the entries. After the form closes, the
        /// selected entry is found again by the control name "SettingName" and handed back through
        /// the ref parameter.
        /// </summary>
        private DialogResult ShowInputDialog(ref BLANKETTYP input, List<BLANKETTYP> blankettlist)
        {
            System.Drawing.Size size = new System.Drawing.Size(300, 70);
            Form inputBox = new Form();
            inputBox.TopMost = true;
            
            inputBox.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Select Blankett to Delete";

            ComboBox textBox = new ComboBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 23);
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Name = "SettingName";

            textBox.DataSource = blankettlist.ToList();
            textBox.DisplayMember = "DisplayMember";
            textBox.ValueMember = "ValueMember";
            
            inputBox.Controls.Add(textBox);

            Button okButton = new Button();
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button();
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;
            inputBox.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            inputBox.ControlBox = false;

            DialogResult dialogResult = inputBox.ShowDialog();
            Control[] ctrl = inputBox.Controls.Find("SettingName", true);
            input = (BLANKETTYP)(((ComboBox)(ctrl[0])).SelectedItem);
            return dialogResult;
        }

        /// <summary>
        /// Opens the separate edit dialog in the same standard. Afterwards it reloads this form
        /// from disk, so any changes written to the settings file appear here.
        /// </summary>
        private void btnEditBlankett_Click(object sender, EventArgs e)
        {
            if (XmlData == null)
            {
                MessageBox.Show("Hittar ingen blankett att radera");
                return;
            }
            if (XmlData.BLANKETTYPList == null)
            {
                MessageBox.Show("Hittar ingen blankett att radera");
                return;
            }
            if (XmlData.BLANKETTYPList.Length == 0)
            {
                MessageBox.Show("Hittar ingen blankett att radera");
                return;
            }

            try
            {
                frmEditBlankett f = new frmEditBlankett();
                 //show window
                f.IsTidiGare = IsTidiGare;
                f.ShowDialog();


                frmAddBlanket_Load(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Exports the chosen entries. Their XML goes to the picked .config path, that file and
        /// each entry's template are packed into a .zip beside it, and the temporary .config is
        /// then deleted. Only the .zip remains.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (XmlData == null)
            {
                MessageBox.Show("Hittar ingen blankett att Exportera");
                return;
            }
            if (XmlData.BLANKETTYPList == null)
            {
                MessageBox.Show("Hittar ingen blankett att Exportera");
                return;
            }
            if (XmlData.BLANKETTYPList.Length == 0)
            {
                MessageBox.Show("Hittar ingen blankett att Exportera");
                return;
            }

            // select blankett
            List<string> Blankettypes = XmlData.BLANKETTYPList.Select(b => b.DisplayMember).ToList();
            // After OK, Blankettypes is replaced by the ticked texts only, so the empty check
            // below rejects an export with nothing ticked.
            if (ShowExportDialog(ref Blankettypes) == DialogResult.Cancel)
            {
                return;
            } 

            BLANKETTYPS Exportxml = new BLANKETTYPS();
            List<BLANKETTYP> items = new List<BLANKETTYP>();

            if (Blankettypes.Count == 0)
            {
                MessageBox.Show("Ingen Egen Blankett är vald för export");
                return;
            }
            else
            {
                // Each ticked text is matched to the first entry with that display text.
                foreach (var inputitem in Blankettypes)
                {
                    BLANKETTYP f = XmlData.BLANKETTYPList.Where(b => (b.DisplayMember == inputitem)).FirstOrDefault();
                    items.Add(f);
                }

                if (items.Count == 0)
                {
                    return;
                }



                // select output file
                SaveFileDialog browse = new SaveFileDialog();

                browse.Filter = "*.config|*.config";
                browse.Title = "Exportera Egna Blanketter";

                string zipfilename = "";
                if (browse.ShowDialog() == DialogResult.OK)
                {
                    zipfilename = browse.FileName;
                }
                else
                {
                    MessageBox.Show("Export av Egna Blanketter avbruten.");
                    return;
                }

                // The zip path is the chosen path lower-cased with ".config" replaced by ".zip".
                // For example, C:\Export\Mina.config becomes c:\export\mina.zip.
                FileInfo info = new FileInfo(zipfilename.ToLower().Replace(".config", ".zip"));
                // The prompt guards the .zip, since AddFilesToZip opens it with FileMode.Create
                // and replaces any existing file. The .config at the chosen path is overwritten
                // without asking.
                if (info.Exists)
                {
                    System.Windows.Forms.DialogResult result = MessageBox.Show("Fil finns redan. Vill du skriva över en?", GblVal.productcaption, MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        //success
                    }
                    else
                    {
                        return;
                    }
                    
                }

                Exportxml.BLANKETTYPList = items.ToArray();
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(BLANKETTYPS));

                    

                    // The selected entries are written unchanged, including their Ids. Importing
                    // into a set that already has those Ids therefore skips them.
                    using (TextWriter writer = new StreamWriter(zipfilename))
                    {
                        serializer.Serialize(writer, Exportxml);
                    }

                    // The .config goes in first, then each template from the application folder by
                    // ValueMember + "." + Ext. A template missing on disk makes the FileStream
                    // open throw, which is reported below.
                    List<string> files = new List<string>();
                    files.Add(zipfilename);
                    foreach (var item in Exportxml.BLANKETTYPList)
                    {
                        FileInfo f = new FileInfo(iutility.GblVal.AppPath + "\\" + item.ValueMember + "." + item.Ext);
                        files.Add(f.FullName);
                    }

                    AddFilesToZip(info.FullName, files);

                    // Deleting the .config after packing leaves the .zip as the only output.
                    if (File.Exists(zipfilename))
                    {
                        File.Delete(zipfilename);
                    }
                    
                    //success
                    MessageBox.Show("Export av Egna Blanketter är utförd till " + info.FullName);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problem uppstod vid export av Egna Blanketer " + ex.Message + " " + ex.StackTrace);
                }

            }
        }

        /// <summary>
        /// Builds the whole archive in memory. Each path in filesToAdd becomes one part named by
        /// its file name alone. The buffer is then written to zipFilename, replacing any existing
        /// file.
        /// </summary>
        public static void AddFilesToZip(string zipFilename, List<string> filesToAdd)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (Package zip = System.IO.Packaging.Package.Open(memoryStream, FileMode.Create))
                {
                    foreach (string filesTopack in filesToAdd)
                    {
                        System.IO.Packaging.PackagePart packagePart;

                        // Folders are dropped from the part name, so two files with the same name
                        // in different folders map to one part. The later file replaces the
                        // earlier one through the check below.
                        string fileRelativePathinZip = ".\\" + Path.GetFileName(filesTopack);

                        Uri uri = PackUriHelper.CreatePartUri(new Uri(fileRelativePathinZip, UriKind.Relative));

                        if (zip.PartExists(uri))
                        {
                            zip.DeletePart(uri);
                        }

                        packagePart = zip.CreatePart(uri, String.Empty, CompressionOption.Normal);

                        // The FileStream argument selects the CopyStream overload taking a
                        // FileStream, which sizes its buffer to the file.
                        using (FileStream fileStream = new FileStream(filesTopack, FileMode.Open, FileAccess.Read))
                        {
                            using (Stream dest = packagePart.GetStream())
                            {
                                CopyStream(fileStream, dest);
                            }
                        }
                    }
                }

                // Closing the package above writes the zip's central directory, so the memory
                // stream is complete only now. It is rewound and copied with the Stream overload,
                // which always uses a full 4096-byte buffer.
                using (FileStream fileStream = new FileStream(zipFilename, FileMode.Create, FileAccess.Write))
                {
                    memoryStream.Position = 0;
                    CopyStream(memoryStream, fileStream);
                }
            }
        }

        /// <summary>
        /// Copies from the current position to the end in 4096-byte chunks. It stops when Read
        /// returns 0, so a 10,000-byte source takes reads of 4096, 4096 and 1808 bytes.
        /// </summary>
        private static void CopyStream(Stream source, Stream target)
        {
            var buffer = new byte[BUFFER_SIZE];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                target.Write(buffer, 0, read);
        }
        /// <summary>
        /// Adds one file directly to a package on disk, opening or creating it there, and replaces
        /// any part of the same file name.
        /// </summary>
        private static void AddFileToZip(string zipFilename, string fileToAdd)
        {
            using (Package zip = System.IO.Packaging.Package.Open(zipFilename, FileMode.OpenOrCreate))
            {
                string destFilename = ".\\" + Path.GetFileName(fileToAdd);
                Uri uri = PackUriHelper.CreatePartUri(new Uri(destFilename, UriKind.Relative));
                if (zip.PartExists(uri))
                {
                    zip.DeletePart(uri);
                }
                PackagePart part = zip.CreatePart(uri, "", CompressionOption.Normal);
                using (FileStream fileStream = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read))
                {
                    using (Stream dest = part.GetStream())
                    {
                        CopyStream(fileStream, dest);
                    }
                }
            }
        }

        /// <summary>
        /// Buffer size is the smaller of the file length and 4096. A 1,000-byte file gets a
        /// 1,000-byte buffer and one read. An empty file gets a zero-length buffer, so the first
        /// Read returns 0 and nothing is written.
        /// </summary>
        private static void CopyStream(FileStream inputStream, Stream outputStream)
        {
            long bufferSize = inputStream.Length < BUFFER_SIZE ? inputStream.Length : BUFFER_SIZE;
            byte[] buffer = new byte[bufferSize];
            int bytesRead = 0;
            long bytesWritten = 0;
            while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                outputStream.Write(buffer, 0, bytesRead);
                bytesWritten += bufferSize;
            }
        }
    }
}
