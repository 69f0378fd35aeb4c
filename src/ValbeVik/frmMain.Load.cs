/*
 * Prepares the main window each time it loads. It resets global flags, attaches the CAD
 * application, reports the registration flag from the current user's registry key, and binds the
 * document classification and aspect pick lists. It then opens the settings database and reads the
 * saved settings maps into GblVal. From those it decides which tab and which system button to
 * restore, fills every line type and text style drop-down from the CAD program, and pushes the
 * saved values into the controls. Change handlers on the ten system settings panels are attached
 * once, in the last pass, after the values are loaded, and formloaded is set true right after
 * that. When no active project is to be loaded, the whole routine runs a second time, once only,
 * guarded by formloadcount.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Ookii.Dialogs.WinForms;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Dynamic;
using WMI = System.Management;

#endregion

namespace ValbeVik
{
    public partial class frmMain : Form
    {
        void frmMain_Load(object sender, EventArgs e)
        {
            // Both flags start false on every pass; formloaded only turns true near the end of
            // this method, after all controls are filled and the change handlers are attached.
            GblVal.FontMissingEnabled = false; formloaded = false;
            GblVal.IsCreateDrawing = false;

            // Routes the iutility library's log calls into GblVal.AppendLog, so log lines from
            // both libraries go through the same delegate.
            iutility.GblVal.AppendLog =
                new iutility.PointerToAppendLog(GblVal.AppendLog);
            // Stores this form's control collection in GblVal so the controls can be reached
            // through GblVal without a form reference.
            GblVal.MainFormControls = Controls;
            TabPage1.CausesValidation = true;
            // dataloaded is replaced with an empty table on every pass, including the repeated
            // pass at the end.
            dataloaded = new Hashtable();
            // FileInfo only normalises the path to the logo drawing in the application folder; it
            // does not require the file to exist.
            LogoFileName.Text = new FileInfo(iutility.GblVal.AppPath + "\\IxdeRologo.dwg").FullName;
            try
            {
                // A failure to attach the CAD application is shown but does not stop the load;
                // most later DLLWraper calls have their own try blocks.
                iutility.DLLWraper.GetCADApp();
            }
            catch (Exception acex)
            {
                MessageBox.Show(acex.Message + " " + acex.StackTrace);
            }
            var RegDefaults = Registry.CurrentUser;
            // CreateSubKey opens the settings key or creates it when absent, so on a first run the
            // key exists but has no Registered value and the "not Registered" branch is taken.
            RegDefaults = RegDefaults.CreateSubKey(GblVal.HKEY_CURRENT_USER_SETTINGS);
            string tmp = (string)RegDefaults.GetValue("Registered");
            // The text is lowercased before comparing, so "True" or "TRUE" also counts as
            // registered. Example: the value "false" appends two line breaks and then
            // "<productcaption> is not Registered".
            if (RegDefaults.GetValue("Registered") != null)
            {
                if (tmp.ToLower().Equals("true"))
                {
                    richTextBox1.AppendText("\n");
                    richTextBox1.AppendText("\n");
                    richTextBox1.AppendText(GblVal.productcaption + " is Registered");
                }
                else
                {
                    richTextBox1.AppendText("\n");
                    richTextBox1.AppendText("\n");
                    richTextBox1.AppendText(GblVal.productcaption + " is not Registered");
                }
            }
            else
            {
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText("\n");
                richTextBox1.AppendText(GblVal.productcaption + " is not Registered");
            }
            RegDefaults.Close();
            LoadOBJEKT();
            // Each entry carries a sort key, the shown text and the stored code. Several
            // descriptions share one code, so the selected value alone does not tell which
            // description was picked. The placeholder "Välj..." has a null value.
            var AGGKOD = new List<Dokumentklassifiseringskod>
            {
                new Dokumentklassifiseringskod{OrderBy = "aaaa",DisplayMember = "Välj...", ValueMember = null},
                new Dokumentklassifiseringskod{OrderBy = "Fortsättsblad, framsida",DisplayMember = "&EAA - Fortsättsblad, framsida", ValueMember = "&EAA"},
                new Dokumentklassifiseringskod{OrderBy = "Dokumentförteckning",DisplayMember = "&EAB - Dokumentförteckning", ValueMember = "&EAB"},
                new Dokumentklassifiseringskod{OrderBy = "Innehållsförteckning",DisplayMember = "&EAB - Innehållsförteckning", ValueMember = "&EAB"},
                new Dokumentklassifiseringskod{OrderBy = "Utrymningsplan",DisplayMember = "&EBS - Utrymningsplan", ValueMember = "&EBS"},
                new Dokumentklassifiseringskod{OrderBy = "Måttritning",DisplayMember = "&EDA - Måttritning", ValueMember = "&EDA"},
                new Dokumentklassifiseringskod{OrderBy = "Underhålls- och handhavande instruktion",DisplayMember = "&EDC - Underhålls- och handhavande instruktion", ValueMember = "&EDC"},
                new Dokumentklassifiseringskod{OrderBy = "Nätkarta",DisplayMember = "&EFA - Nätkarta", ValueMember = "&EFA"},
                new Dokumentklassifiseringskod{OrderBy = "Översiktsschema",DisplayMember = "&EFA - Översiktsschema", ValueMember = "&EFA"},
                new Dokumentklassifiseringskod{OrderBy = "Orienteringsritning",DisplayMember = "&EFA - Orienteringsritning", ValueMember = "&EFA"},
                new Dokumentklassifiseringskod{OrderBy = "Strukturschema",DisplayMember = "&EFA - Strukturschema", ValueMember = "&EFA"},
                new Dokumentklassifiseringskod{OrderBy = "Blockschema",DisplayMember = "&EFB - Blockschema", ValueMember = "&EFB"},
                new Dokumentklassifiseringskod{OrderBy = "Flödesschema",DisplayMember = "&EFB - Flödesschema", ValueMember = "&EFB"},
                new Dokumentklassifiseringskod{OrderBy = "Funktionsbeskrivning",DisplayMember = "&EFE - Funktionsbeskrivning", ValueMember = "&EFE"},
                new Dokumentklassifiseringskod{OrderBy = "Anläggningsbeskrivning",DisplayMember = "&EFE - Anläggningsbeskrivning", ValueMember = "&EFE"},
                new Dokumentklassifiseringskod{OrderBy = "Sektionsförteckning",DisplayMember = "&EPB - Sektionsförteckning", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Strömförbrukningsberäkning",DisplayMember = "&EFE - Strömförbrukningsberäkning", ValueMember = "&EFE"},
                new Dokumentklassifiseringskod{OrderBy = "Dispositionsritning",DisplayMember = "&ELU - Dispositionsritning", ValueMember = "&ELU"},
                new Dokumentklassifiseringskod{OrderBy = "Drift och skötselinstruktioner",DisplayMember = "&EDC - Drift och skötselinstruktioner", ValueMember = "&EDC"},
                new Dokumentklassifiseringskod{OrderBy = "Gruppförteckning",DisplayMember = "&ELU - Gruppförteckning", ValueMember = "&ELU"},
                new Dokumentklassifiseringskod{OrderBy = "Funktionsschema",DisplayMember = "&EFF - Funktionsschema", ValueMember = "&EFF"},
                new Dokumentklassifiseringskod{OrderBy = "Signallista, larmlista",DisplayMember = "&EPB - Signallista, larmlista", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Kretsschema",DisplayMember = "&EFS - Kretsschema", ValueMember = "&EFS"},
                new Dokumentklassifiseringskod{OrderBy = "Programlistning, källkod mm",DisplayMember = "&EFT - Programlistning, källkod mm", ValueMember = "&EFT"},
                new Dokumentklassifiseringskod{OrderBy = "Situationsplan",DisplayMember = "&ELD - Situationsplan", ValueMember = "&ELD"},
                new Dokumentklassifiseringskod{OrderBy = "Installationsritning/-schema (yttre)",DisplayMember = "&ELD - Installationsritning/-schema (yttre)", ValueMember = "&ELD"},
                new Dokumentklassifiseringskod{OrderBy = "Kabelstråk, kanalisation (yttre)",DisplayMember = "&ELD - Kabelstråk, kanalisation (yttre)", ValueMember = "&ELD"},
                new Dokumentklassifiseringskod{OrderBy = "Installationsritning/-schema (byggnad)",DisplayMember = "&ELH - Installationsritning/-schema (byggnad)", ValueMember = "&ELH"},
                new Dokumentklassifiseringskod{OrderBy = "Kabelstråk, kanalisation (byggnad)",DisplayMember = "&ELH - Kabelstråk, kanalisation (byggnad)", ValueMember = "&ELH"},
                new Dokumentklassifiseringskod{OrderBy = "Fördelningslista",DisplayMember = "&EPB - Fördelningslista", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Monteringsritning",DisplayMember = "&ELU - Monteringsritning", ValueMember = "&ELU"},
                new Dokumentklassifiseringskod{OrderBy = "Dispositionsritning",DisplayMember = "&ELU - Dispositionsritning", ValueMember = "&ELU"},
                new Dokumentklassifiseringskod{OrderBy = "Plintkort",DisplayMember = "&EMA - Plintkort", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Panelkort",DisplayMember = "&EMA - Panelkort", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Stycklista",DisplayMember = "&EPB - Stycklista", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Reservdelslista",DisplayMember = "&EPB - Reservdelslista", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Skyltlista",DisplayMember = "&EPB - Skyltlista", ValueMember = "&EPB"},
                new Dokumentklassifiseringskod{OrderBy = "Kabellista",DisplayMember = "&EMB - Kabellista", ValueMember = "&EMB"},
                new Dokumentklassifiseringskod{OrderBy = "Förbindningsschema",DisplayMember = "&EMA - Förbindningsschema", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Förbindningstabell",DisplayMember = "&EMA - Förbindningstabell", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Skarvschema",DisplayMember = "&EMA - Skarvschema", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Anslutningskort",DisplayMember = "&EMA - Anslutningskort", ValueMember = "&EMA"},
                new Dokumentklassifiseringskod{OrderBy = "Provningscertifikat/-intyg",DisplayMember = "&EQA - Provningscertifikat/-intyg", ValueMember = "&EQA"},
                new Dokumentklassifiseringskod{OrderBy = "Materialcertifikat, miljödokumentation",DisplayMember = "&EQA - Materialcertifikat, miljödokumentation", ValueMember = "&EQA"},
                new Dokumentklassifiseringskod{OrderBy = "Provningsprotokoll/-rapport",DisplayMember = "&EQA - Provningsprotokoll/-rapport", ValueMember = "&EQA"}
          };

            // Sorting by OrderBy puts the placeholder first because "aaaa" compares lower than
            // every other key. For example, "aaaa" against "Anläggningsbeskrivning" first differs
            // at the second letter, where a comes before n. ToList gives the combo box a
            // materialised list to bind to.
            Dokumentklassifiseringskod.DataSource = AGGKOD.OrderBy(item => item.OrderBy).ToList();
            Dokumentklassifiseringskod.DisplayMember = "DisplayMember";
            Dokumentklassifiseringskod.ValueMember = "ValueMember";

            // Kept in the written order with the null-valued placeholder first. The shown text
            // "Produktorienterad –" uses a dash character while its stored value is a plain
            // hyphen.
            var asp = new List<Aspekt>{

                new Aspekt{DisplayMember = "Välj...", ValueMember = null},
                new Aspekt{DisplayMember = "Funktionsorienterad =", ValueMember = "="},
                new Aspekt{DisplayMember = "Produktorienterad –", ValueMember = "-"},
                new Aspekt{DisplayMember = "Placeringsorienterad +", ValueMember = "+"}
          };
            ASPEKT.DataSource = asp.ToList();

            ASPEKT.DisplayMember = "DisplayMember";
            ASPEKT.ValueMember = "ValueMember";
            // The database is opened first; the two reads that follow fill the global maps,
            // IxdeRoTELEDataMap for drawing data and CurrentProperties for the panel settings.
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            GblVal.IxdeRoTELEDataMap = IxdeRoTELESettingsBL.getTELESettings();
            GblVal.CurrentProperties = IxdeRoTELESettingsBL.getCurrentSettings();
            kontrolleradbMenuItem.Checked = true;
            // Defaults to the first tab; it stays 0 when nothing is saved or the saved value
            // cannot be parsed.
            int TabControl1SelectedIndex = 0;

            // btnTele is the starting choice. It is replaced below whenever a system key exists,
            // and then becomes null if no control has that name.
            Buttontorestore = btnTele;

            // With no active system key held in GblVal, the tab comes from saved settings;
            // otherwise the value already held in GblVal.TabControl1SelectedIndex is used.
            if (GblVal.activesystemkey == null || GblVal.activesystemkey == string.Empty)
            {
                if (GblVal.CurrentProperties.Keys.Contains(("TabControl1SelectedIndex")))
                {
                    try
                    {
                        // A non-numeric saved string throws and is only logged, leaving index 0. A
                        // null string converts to 0.
                        TabControl1SelectedIndex = Convert.ToInt32(
                            GblVal.CurrentProperties.GetStrParam("TabControl1SelectedIndex"));
                        GblVal.AppendLog(" Line 243 " + TabControl1SelectedIndex.ToString());
                    }
                    catch (Exception ex)
                    {
                        GblVal.AppendLog(ex.Message);
                    }
                }
            }
            else
            {
                TabControl1SelectedIndex = GblVal.TabControl1SelectedIndex;
            }


            // Set true whenever a saved activesystemkey exists, even if no control with that name
            // is found; the branch using GblVal.activesystemkey leaves it false.
            boolCallClickMon = false;
            if (GblVal.CurrentProperties.Keys.Contains(("lastsysteminstallning")))
            {
                // Falls back to "Standard" when no system setting name has ever been saved.
                GblVal.lastsysteminstallning = GblVal.CurrentProperties.GetStrParam("lastsysteminstallning");
            }
            else
            {
                GblVal.lastsysteminstallning = "Standard";
            }

            if (GblVal.activesystemkey == null || GblVal.activesystemkey == string.Empty)
            {
                if (GblVal.CurrentProperties.Keys.Contains(("activesystemkey")))
                {
                    var activesystemkeystr = GblVal.CurrentProperties.GetStrParam("activesystemkey");
                    // Controls.Find with true searches the whole nested control tree by Name, and
                    // the first match is taken. No match leaves Buttontorestore null, and
                    // btnMon_Click then runs at the end instead.
                    Buttontorestore = (Button)Controls
                        .Find(activesystemkeystr, true)
                        .FirstOrDefault();
                    boolCallClickMon = true;
                    if (Buttontorestore != null)
                        GblVal.AppendLog(Buttontorestore.Name);
                }
            }
            else
            {
                var activesystemkeystr = GblVal.activesystemkey;
                Buttontorestore = (Button)Controls
                    .Find(activesystemkeystr, true)
                    .FirstOrDefault();
                if (Buttontorestore != null)
                    GblVal.AppendLog(Buttontorestore.Name);
            }

            savedata = IxdeRoTELESettingsBL.savedata;
            // Saved values go into the attributes container first. The same helper is applied
            // further down to each container with the map that holds its values.
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, attributes.Controls);
            Kopplasidamedfilnamn.Checked = GblVal.CurrentProperties.GetBoolParam("Kopplasidamedfilnamn");
            // Missing keys are seeded with "false" before the reads below, so on a first run both
            // checkboxes have a stored value to read and start unchecked.
            if (!GblVal.CurrentProperties.Keys.Contains(("chkShowRelativePathDC")))
            {
                GblVal.CurrentProperties.SetParam("chkShowRelativePathDC", "false");
            }
            if (!GblVal.CurrentProperties.Keys.Contains(("chkActiveSelection")))
            {
                GblVal.CurrentProperties.SetParam("chkActiveSelection", "false");
            }

            chkShowRelativePathDC.Checked = GblVal.CurrentProperties.GetBoolParam("chkShowRelativePathDC");
            chkActiveSelection.Checked = GblVal.CurrentProperties.GetBoolParam("chkActiveSelection");
            UpdateSIDA();

            // Every line type list is emptied before filling because this method can run twice;
            // AddRange would otherwise add every name a second time.
            systemSettings1.TSysLTR.Items.Clear();
            systemSettings2.TSysLTR.Items.Clear();
            systemSettings3.TSysLTR.Items.Clear();
            systemSettings4.TSysLTR.Items.Clear();
            systemSettings5.TSysLTR.Items.Clear();
            systemSettings6.TSysLTR.Items.Clear();
            systemSettings7.TSysLTR.Items.Clear();
            systemSettings8.TSysLTR.Items.Clear();
            systemSettings9.TSysLTR.Items.Clear();
            systemSettings10.TSysLTR.Items.Clear();

            systemSettings1.TSysLT.Items.Clear();
            systemSettings2.TSysLT.Items.Clear();
            systemSettings3.TSysLT.Items.Clear();
            systemSettings4.TSysLT.Items.Clear();
            systemSettings5.TSysLT.Items.Clear();
            systemSettings6.TSysLT.Items.Clear();
            systemSettings7.TSysLT.Items.Clear();
            systemSettings8.TSysLT.Items.Clear();
            systemSettings9.TSysLT.Items.Clear();
            systemSettings10.TSysLT.Items.Clear();

            systemSettings1.TLayLT.Items.Clear();
            systemSettings2.TLayLT.Items.Clear();
            systemSettings3.TLayLT.Items.Clear();
            systemSettings4.TLayLT.Items.Clear();
            systemSettings5.TLayLT.Items.Clear();
            systemSettings6.TLayLT.Items.Clear();
            systemSettings7.TLayLT.Items.Clear();
            systemSettings8.TLayLT.Items.Clear();
            systemSettings9.TLayLT.Items.Clear();
            systemSettings10.TLayLT.Items.Clear();

            monter1.TMLayLT.Items.Clear();
            monter1.TMSysLT.Items.Clear();
            monter1.TMSysLT1.Items.Clear();

            fSchema1.TFLayLT.Items.Clear();
            fSchema1.TFSysLT.Items.Clear();
            fSchema1.TFSysLT1.Items.Clear();

            kraft1.TLayLT620.Items.Clear();
            kraft1.TSysLT620.Items.Clear();
            kraft1.TSysLTR620.Items.Clear();
            teleText1.TTEXTSTYLE.Items.Clear();
            monter1.TMTEXTSTYLE.Items.Clear();
            fSchema1.TFTEXTSTYLE.Items.Clear();
            // Each text style list has its own try block and its own call to GetTextStyleList, so
            // one failing list does not stop the other two from being filled.
            try
            {
                teleText1.TTEXTSTYLE.Items.AddRange(iutility.DLLWraper.GetTextStyleList().ToArray());
            }
            catch (System.Exception ac)
            {
                MessageBox.Show("Error:TTEXTSTYLE TextStyleList " + ac.Message + " " + ac.StackTrace);
            }
            try
            {
                monter1.TMTEXTSTYLE.Items.AddRange(iutility.DLLWraper.GetTextStyleList().ToArray());
            }
            catch (System.Exception ac)
            {
                MessageBox.Show("Error:monter1 TextStyleList " + ac.Message + " " + ac.StackTrace);
            }

            try
            {
                fSchema1.TFTEXTSTYLE.Items.AddRange(iutility.DLLWraper.GetTextStyleList().ToArray());
            }
            catch (System.Exception ac)
            {
                MessageBox.Show("Error:fSchema1 TextStyleList " + ac.Message + " " + ac.StackTrace);
            }
            try
            {
                // The line type names are read once. Each ToArray call gives a combo box its own
                // array, and the lists filled before the RemoveAll receive every name, including
                // the ByLayer and ByBlock entries.
                List<String> lineTypes = iutility.DLLWraper.GetLineTypeList();
                systemSettings1.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings2.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings3.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings4.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings5.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings6.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings7.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings8.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings9.TSysLTR.Items.AddRange(lineTypes.ToArray());
                systemSettings10.TSysLTR.Items.AddRange(lineTypes.ToArray());

                systemSettings1.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings2.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings3.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings4.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings5.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings6.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings7.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings8.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings9.TSysLT.Items.AddRange(lineTypes.ToArray());
                systemSettings10.TSysLT.Items.AddRange(lineTypes.ToArray());

                monter1.TMSysLT.Items.AddRange(lineTypes.ToArray());
                monter1.TMSysLT1.Items.AddRange(lineTypes.ToArray());

                fSchema1.TFSysLT.Items.AddRange(lineTypes.ToArray());
                fSchema1.TFSysLT1.Items.AddRange(lineTypes.ToArray());

                kraft1.TSysLT620.Items.AddRange(lineTypes.ToArray());
                kraft1.TSysLTR620.Items.AddRange(lineTypes.ToArray());
                // The comparison is on lowercased text, so "ByLayer" or "BYBLOCK" are removed as
                // well. Only the layer line type lists filled after this line get the reduced
                // list. Example: {"ByLayer","ByBlock","Continuous","DASHED"} becomes
                // {"Continuous","DASHED"}. Moving this line up would strip the entries from the
                // earlier lists too.
                lineTypes.RemoveAll(lt => lt.ToLower() == ("bylayer") || lt.ToLower() == ("byblock"));
                systemSettings1.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings2.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings3.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings4.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings5.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings6.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings7.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings8.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings9.TLayLT.Items.AddRange(lineTypes.ToArray());
                systemSettings10.TLayLT.Items.AddRange(lineTypes.ToArray());
                monter1.TMLayLT.Items.AddRange(lineTypes.ToArray());
                fSchema1.TFLayLT.Items.AddRange(lineTypes.ToArray());
                kraft1.TLayLT620.Items.AddRange(lineTypes.ToArray());
            }
            catch (System.Exception ac)
            {
                // An exception partway through leaves the lists after that point empty, because
                // all of them were cleared before this block.
                MessageBox.Show("Error: LineTypeList " + ac.Message + " " + ac.StackTrace);
            }

            // View models are read from viewmodels.xml in the application folder. Whenever the
            // result is null, an empty dictionary is used instead, so GblVal.ViewModels is never
            // null after this step.
            GblVal.ViewModels =
                GblVal.DeserialiseObject<Dictionary<string, MyNamespace.AcadColors>>(iutility.GblVal.AppPath +
                                                                                     "\\viewmodels.xml");

            if (GblVal.ViewModels == null)
            {
                GblVal.ViewModels = new Dictionary<string, MyNamespace.AcadColors>();
            }


            DataMapToCtrls();

            if (GblVal.loadActiveProject)
            {
                // The project path is taken from the saved map, passed through UNCPath, only when
                // loadActiveProject is set; otherwise CurrentProjectPath keeps its current value.
                GblVal.CurrentProjectPath = GblVal.UNCPath(GblVal.IxdeRoTELEDataMap.GetStrParam("CurrentProjectPath"));
            }


            // Seeded the same way as the two checkboxes above, but in the drawing data map rather
            // than CurrentProperties.
            if (!GblVal.IxdeRoTELEDataMap.Keys.Contains(("chkShowRelativePath")))
            {
                GblVal.IxdeRoTELEDataMap.SetParam("chkShowRelativePath", "false");
            }

            chkShowRelativePath.Checked = GblVal.IxdeRoTELEDataMap.GetBoolParam("chkShowRelativePath");
            GblVal.CurrentDWGPath = (GblVal.IxdeRoTELEDataMap.GetStrParam("CurrentDWGPath"));

            // txtPROVP gets "-ProvP" both when the key is missing and when it is stored as null or
            // empty, so the field is not blank after this load.
            if (!GblVal.IxdeRoTELEDataMap.Keys.Contains(("txtPROVP")))
            {
                GblVal.IxdeRoTELEDataMap["txtPROVP"] = "-ProvP";
            }

            if (GblVal.IxdeRoTELEDataMap.Keys.Contains(("txtPROVP")))
            {
                if (GblVal.IxdeRoTELEDataMap["txtPROVP"] == null ||
                    GblVal.IxdeRoTELEDataMap["txtPROVP"] == (string.Empty))
                {
                    GblVal.IxdeRoTELEDataMap["txtPROVP"] = "-ProvP";
                }
            }

            // drawingdata and textoptions are filled from IxdeRoTELEDataMap, while the panels
            // and groups after them use CurrentProperties. Each panel's colour pickers sit in its
            // first child container (index 0); for kraft1 that is groupBoxbrand.
            iutility.DataConverter.DataMapToCtls(GblVal.IxdeRoTELEDataMap, drawingdata.Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.IxdeRoTELEDataMap, textoptions.Controls);
            DataMapToCtls(GblVal.CurrentProperties, teleText1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, monter1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, fSchema1.Controls[0].Controls);
            DataMapToCtls(GblVal.CurrentProperties, kraft1.Controls[0].Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, teleText1.Controls[0].Controls);

            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, SYMBOLTYPE.Controls);

            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupnummer.Controls);

            try
            {
                // LTSCALE is read as text, trimmed, and the current culture's decimal separator is
                // replaced with a dot. Example: "2,5" under a comma culture is stored as "2.5".
                // Convert.ToChar throws when the separator is not exactly one character, and that
                // lands in the catch.
                var ss = Convert.ToString(iutility.DLLWraper
                            .GetSystemVariable("LTSCALE"));
                    var x = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                    ss = ss.ToString().Trim().Replace((x).ToString(), ".");
                    GblVal.CurrentProperties["TLTSCALEFACTOR"] = ss;

            }
            catch (System.Exception r)
            {
                MessageBox.Show("frmMain_Load DLLWraper.GetSystemVariable(\"LTSCALE\") Ln 499 " + r.Message + " " + r.StackTrace);
            }

            // GblVal.Manual is true only while groupscf and groupkoppla are filled, and it is
            // reset right after.
            GblVal.Manual = true;
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupscf.Controls);
            iutility.DataConverter.DataMapToCtls(GblVal.CurrentProperties, groupkoppla.Controls);
            GblVal.Manual = false;
            AfterDataMapToCtrls();

            // The result of RestoreProjectData is ignored; both outcomes continue the same way.
            if (!RestoreProjectData())
            {
            }
            WindowState = FormWindowState.Normal;
            BringToFront();

            // A set project path only adds a log entry here; the saved tab is selected in both
            // cases by the assignment that follows.
            if ((GblVal.CurrentProjectPath) != null && (GblVal.CurrentProjectPath) != string.Empty)
            {
                GblVal.AppendLog(TabControl1SelectedIndex.ToString());
                TabControl1.SelectedIndex = TabControl1SelectedIndex;
            }
            TabControl1.SelectedIndex = TabControl1SelectedIndex;
            // The restored button's handler is looked up by the button's Name and called with null
            // sender and event args. With no button found, the Mon handler runs instead.
            if (Buttontorestore != null)
            {
                var q = GetEventHandlerList();
                q[Buttontorestore.Name].Invoke(null, null);
            }
            else
            {
                GblVal.AppendLog("Buttontorestore not found ");
                btnMon_Click(null, null);
            }




            // Handlers are attached once, in the last pass, after all values are loaded, so no
            // pass's filling raises SysName_TextChanged. Panels 1 to 5 also hook
            // SelectedIndexChanged on their four line type combos; panels 6 to 10 hook TextChanged
            // only.
            if (GblVal.loadActiveProject || formloadcount != 0)
            {
            systemSettings1.TSysName.TextChanged += SysName_TextChanged;
            systemSettings1.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings1.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings1.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings1.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings1.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings1.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings1.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings1.TSysLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings1.TSysLTR.SelectedIndexChanged += SysName_TextChanged;
            systemSettings1.TSysLTW.SelectedIndexChanged += SysName_TextChanged;
            systemSettings1.TLayLT.SelectedIndexChanged += SysName_TextChanged;


            systemSettings2.TSysName.TextChanged += SysName_TextChanged;
            systemSettings2.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings2.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings2.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings2.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings2.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings2.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings2.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings2.TSysLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings2.TSysLTR.SelectedIndexChanged += SysName_TextChanged;
            systemSettings2.TSysLTW.SelectedIndexChanged += SysName_TextChanged;
            systemSettings2.TLayLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings3.TSysName.TextChanged += SysName_TextChanged;
            systemSettings3.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings3.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings3.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings3.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings3.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings3.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings3.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings3.TSysLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings3.TSysLTR.SelectedIndexChanged += SysName_TextChanged;
            systemSettings3.TSysLTW.SelectedIndexChanged += SysName_TextChanged;
            systemSettings3.TLayLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings4.TSysName.TextChanged += SysName_TextChanged;
            systemSettings4.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings4.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings4.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings4.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings4.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings4.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings4.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings4.TSysLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings4.TSysLTR.SelectedIndexChanged += SysName_TextChanged;
            systemSettings4.TSysLTW.SelectedIndexChanged += SysName_TextChanged;
            systemSettings4.TLayLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings5.TSysName.TextChanged += SysName_TextChanged;
            systemSettings5.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings5.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings5.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings5.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings5.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings5.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings5.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings5.TSysLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings5.TSysLTR.SelectedIndexChanged += SysName_TextChanged;
            systemSettings5.TSysLTW.SelectedIndexChanged += SysName_TextChanged;
            systemSettings5.TLayLT.SelectedIndexChanged += SysName_TextChanged;
            systemSettings6.TSysName.TextChanged += SysName_TextChanged;
            systemSettings6.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings6.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings6.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings6.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings6.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings6.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings6.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings7.TSysName.TextChanged += SysName_TextChanged;
            systemSettings7.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings7.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings7.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings7.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings7.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings7.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings7.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings8.TSysName.TextChanged += SysName_TextChanged;
            systemSettings8.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings8.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings8.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings8.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings8.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings8.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings8.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings9.TSysName.TextChanged += SysName_TextChanged;
            systemSettings9.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings9.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings9.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings9.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings9.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings9.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings9.TLayDetD.TextChanged += SysName_TextChanged;
            systemSettings10.TSysName.TextChanged += SysName_TextChanged;
            systemSettings10.TSysCol.TextChanged += SysName_TextChanged;
            systemSettings10.TSysLT.TextChanged += SysName_TextChanged;
            systemSettings10.TSysLTR.TextChanged += SysName_TextChanged;
            systemSettings10.TSysLTW.TextChanged += SysName_TextChanged;
            systemSettings10.TLayCol.TextChanged += SysName_TextChanged;
            systemSettings10.TLayLT.TextChanged += SysName_TextChanged;
            systemSettings10.TLayDetD.TextChanged += SysName_TextChanged;
            }

            EnableFilter();
            ForetagControl();
            // Set only after the filter and company setup calls have run.
            formloaded = true;

            // The blankett list is read only when its file exists in the application folder. A
            // parse failure is logged, and XmlData is assigned only on success, so it otherwise
            // keeps its previous value.
            if (File.Exists(iutility.GblVal.AppPath + "\\" + GblVal.IxdeRoTELE_BlankettList))
            {
                try
                {
                    XmlSerializer serializ = new XmlSerializer(typeof(BLANKETTYPS));
                    using (TextReader reader = new StreamReader(iutility.GblVal.AppPath + "\\" +
                                                         GblVal.IxdeRoTELE_BlankettList))
                    {
                        object obj = serializ.Deserialize(reader);
                        XmlData = (BLANKETTYPS)obj;
                    }
                }
                catch (System.Exception ex12)
                {
                    GblVal.AppendLog("Error: Reading IxdeRoTELE_BlankettList.config " + ex12.Message + " " + ex12.StackTrace);
                }

            }


            // This checks GblVal.IxdeRoReg.Registered, not the registry value read earlier. When
            // it is "true" in any letter case, the editable combo boxes replace the RIT, DATUM and
            // PROJNR fields; otherwise the plain fields are shown.
            if (GblVal.IxdeRoReg.Registered != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.Registered) && GblVal.IxdeRoReg.Registered.ToLower() == "true")
            {
                cmbRIT.Visible = true;
                cmbDATUM.Visible = true;
                cmbPROJNR.Visible = true;
                RIT.Visible = false;
                DATUM.Visible = false;
                PROJNR.Visible = false;
                cmbRIT.Items.Clear();
                cmbDATUM.Items.Clear();
                cmbPROJNR.Items.Clear();
                // Suggestion lists are filled only when the project path is set and the file
                // exists; otherwise the combo boxes stay empty after the Clear calls.
                if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty && File.Exists(GblVal.CurrentProjectPath))
                {
                    var tbl = DataAccess.getProjectDataCurrentUser();
                    if (tbl != null)
                    {

                        // Each row is a name and value pair. Empty values are skipped, names match
                        // regardless of case, and a value already in a list is not added again.
                        // Example: the rows (cmbRIT,"A"), (CMBRIT,"A") and (cmbDATUM,"") give
                        // cmbRIT the single item "A" and cmbDATUM none.
                        foreach (DataRow rw in tbl.Rows)
                        {
                            var t1 = Convert.ToString(rw["pro_sname"]);
                            var t2 = Convert.ToString(rw["pro_svalue"]);
                            if (string.IsNullOrEmpty(t2))
                            {
                                continue;
                            }
                            if (!string.IsNullOrEmpty(t1) && t1.ToLower() == "cmbrit" && !cmbRIT.Items.Contains(t2))
                                cmbRIT.Items.Add(t2);
                            if (!string.IsNullOrEmpty(t1) && t1.ToLower() == "cmbdatum" && !cmbDATUM.Items.Contains(t2))
                                cmbDATUM.Items.Add(t2);
                            if (!string.IsNullOrEmpty(t1) && t1.ToLower() == "cmbprojnr" && !cmbPROJNR.Items.Contains(t2))
                                cmbPROJNR.Items.Add(t2);
                        }
                    }
                    else
                    {
                        // When no table comes back, the three boxes take their text from the CAD
                        // environment values instead of a suggestion list.
                        cmbRIT.Text = iutility.DLLWraper.GetEnvironment("RIT");
                        cmbDATUM.Text = iutility.DLLWraper.GetEnvironment("DATUM");
                        cmbPROJNR.Text = iutility.DLLWraper.GetEnvironment("PROJNR");
                    }

                }

            }
            else
            {
                cmbRIT.Visible = false;
                cmbDATUM.Visible = false;
                cmbPROJNR.Visible = false;
                RIT.Visible = true;
                DATUM.Visible = true;
                PROJNR.Visible = true;
            }

            // The load repeats once, only when no active project is to be loaded. formloadcount is
            // raised before the call, so the nested pass sees 1 and does not start a third pass.
            if (!GblVal.loadActiveProject && formloadcount == 0)
            {
                formloadcount = formloadcount + 1;
                frmMain_Load(sender, e);
            }

            // These closing steps run in both passes, the nested one first, so the window ends
            // active, in normal state and in front.
            GblVal.SliderCompleted = true;
            Activate();
            WindowState = FormWindowState.Normal;
            BringToFront();
            addnewdrawingandclose = false;
        }
    }
}
