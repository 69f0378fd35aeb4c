/*
 * Exercises the add-in's data layer on real SQLite files in the test folder dir. It covers drawing
 * and project rows in a project database through DataAccess, and the settings file through
 * IxdeRoTELESettingsBL: settings, column layouts, filters, work lists and plot settings. It also
 * covers title-block fields in shipped workbook and drawing templates, and calls on a missing
 * database, an unknown drawing or a field with no property row. The constructor puts GblVal into
 * the state of a session past its first warning and start-up, and Dispose clears the serial key
 * one test sets. Helpers build a project as frmMain does, drawing paths, DataMaps from pairs and
 * groups of named controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using CadHost;
using iutility;
using Microsoft.Win32;
using Xunit;

namespace ValbeVik.Tests
{
    // DataAccess, IxdeRoTELESettingsBL, GblVal and the CAD stand-in hold static state, so every
    // data-layer test lives in this one class, which xunit runs one test at a time.
    public class DataLayerTests : TestFolder
    {
        public DataLayerTests()
        {
            // As after the session's first missing-database warning: later misses show no box.
            GblVal.displaycount = 1;
            GblVal.ParentModuleName = "acad";
            // As after the main window's OK: SetDefaultSettings' start-up push is over.
            GblVal.AppInit = false;
            // Keeps the settings file inside dir, named eldirektfilename with a .sqlite extension.
            GblVal.ixderotelesettingsfilename = Path.Combine(dir, GblVal.eldirektfilename + ".sqlite");
        }

        public override void Dispose()
        {
            // ProjectPropertiesFromFormControls sets this static key; without the reset it would
            // still be set in the tests that run after it.
            GblVal.IxdeRoReg.SerialKey = null;
            base.Dispose();
        }

        // A new project as frmMain makes it: file, connection, schema, current path.
        private string NewProject()
        {
            string db = Path.Combine(dir, "Projekt.sqlite");
            // DataAccess keeps one shared connection, so the file is created and connected before
            // createTable, which builds the schema on whatever connection is open. The path is
            // stored in CurrentProjectPath last.
            DataAccess.createNewDatabase(db);
            DataAccess.connectToDatabase(db);
            DataAccess.createTable();
            GblVal.CurrentProjectPath = db;
            return db;
        }

        private string Drawing(string name)
        {
            // CreateDirectory returns the existing folder when it is already there, so the helper
            // can be called many times. The drawing therefore sits in dir\ritningar while the
            // project sits in dir, which gives the relative search path "ritningar\" checked
            // later.
            string folder = Directory.CreateDirectory(Path.Combine(dir, "ritningar")).FullName;
            return Path.Combine(folder, name);
        }

        private static DataMap Map(params string[] pairs)
        {
            DataMap map = new DataMap();
            // Even indexes are keys and odd indexes their values: Map("a", "1", "b", "2") gives
            // a=1 and b=2. An odd count throws at pairs[i + 1].
            for (int i = 0; i < pairs.Length; i += 2)
            {
                map[pairs[i]] = pairs[i + 1];
            }
            return map;
        }

        // A file the add-in ships in its config folder: templates, settings.
        private static string Shipped(string name)
        {
            // CodeBase is a file URI of the add-in's assembly, and LocalPath turns it into a path,
            // so the config folder is the one beside that assembly.
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(VVSUIClass).Assembly.CodeBase).LocalPath), "config", name);
        }

        // The keys frmMain's discipline panels and system slots, TKOPPLA and saveselectedtab read
        // from the settings file, named as getCurrentSettings gives them.
        private static IEnumerable<string> MainWindowKeys()
        {
            // Each key is a family, a system and a slot: "TSysLTR" + "641" + 1 gives TSysLTR6411,
            // and slot 10 gives keys such as TLayCol64610. This yields 360 slot keys (4 × 10 × 9),
            // 9 for system 620, 8 T_ layer keys, 22 panel keys (2 × 11) and 8 single keys, 407 in
            // all.
            string[] line = { "TSysName", "TLayCol", "TSysCol", "TLayLT", "TSysLT", "TSysLTR", "TSysLTW", "TLayDetD", "TLayColD" };
            foreach (string system in new[] { "641", "643", "644", "646" })
                for (int slot = 1; slot <= 10; slot++)
                    foreach (string family in line) yield return family + system + slot;
            foreach (string family in line) yield return family + "620";
            foreach (string layer in new[] { "62020", "62043", "62051", "62052", "62081", "62082", "62088", "62000V" }) yield return "T_" + layer;
            foreach (string panel in new[] { "TM", "TF" })
                foreach (string family in new[] { "LSysName", "SysName", "LayCol", "SysCol", "LayLT", "SysLT", "SysLT1", "LayDetD", "LayColD", "TEXTHOJD", "TEXTSTYLE" })
                    yield return panel + family;
            foreach (string key in new[] { "TTEXTSTYLE", "TTEXTHOJD", "TCOLTXT", "TCOLTXTL", "TKOPPLA", "TabControl1SelectedIndex", "activesystemkey", "lastsysteminstallning" })
                yield return key;
        }

        /// <summary>
        /// getSQLupdateProjectProperties takes the form's values from groups of named controls, so
        /// each test group holds controls named as the form's.
        /// </summary>
        private static GroupBox Group(params Control[] controls)
        {
            GroupBox box = new GroupBox();
            box.Controls.AddRange(controls);
            return box;
        }

        [Fact]
        public void DrawingWrittenToNewProjectIsListedAndReadBack()
        {
            NewProject();
            string dwg = Drawing("A-01.dwg");
            DataAccess.updateDrawingData(Map("BLANKETTYP", "A3 PLAN", "INNH1", "Kontor", "DATUM", "2024-05-01", "RevDate", "2024-06-01", "REVD", "x", "RUM", "101"), dwg);
            // A second write of the same file updates its row instead of adding one.
            DataAccess.updateDrawingData(Map("BLANKETTYP", "A3 PLAN", "INNH1", "Lager", "DATUM", "2024-05-01", "RevDate", "2024-06-01", "RUM", "102"), dwg);
            // The second write above must have updated the one row, so this key is the only one
            // the file has.
            int key = DataAccess.getDrawinglkey(dwg);

            GblVal.MainFormControls = new Form().Controls;
            // Single() fails if the second write added a row instead of updating the first.
            DataRow row = DataAccess.GetDrawingList().Rows.Cast<DataRow>().Single();
            Assert.Equal(key, Convert.ToInt32(row["dwg_lkey"]));
            Assert.Equal("A-01", row["DrawingName"]);
            // "A3 PLAN" is listed as "A3", and DATUM is shown under the column Date.
            Assert.Equal("A3", row["BLANKETTYP"]);
            Assert.Equal("Lager", row["INNH1"]);
            Assert.Equal("2024-05-01", row["Date"]);
            Assert.Equal("102", row["RUM"]);
            // The search path is relative to the project in dir: the drawing's folder ritningar,
            // with a trailing backslash.
            Assert.Equal("ritningar\\", row["dwg_RSearchPath"]);

            DataMap data = DataAccess.getDrawingData(key);
            Assert.Equal("Lager", data.GetStrParam("INNH1"));
            Assert.Equal("2024-06-01", data.GetStrParam("RevDate"));
            Assert.Equal("102", data.GetStrParam("RUM"));
            // RevDate, carried by both writes, reads back; REVD, carried only by the first, does
            // not.
            Assert.DoesNotContain("REVD", data.Keys);
        }

        [Fact]
        public void ActiveListCanBeShownAgainWithoutAddingPropertyRows()
        {
            string db = NewProject();
            GblVal.MainFormControls = new Form().Controls;
            string dwg = Drawing("A-01.dwg");
            DataAccess.updateDrawingData(new DataMap(), dwg);
            DataAccess.updateDrawingDataActiveList("1", DataAccess.getDrawinglkey(dwg));

            // The first result is discarded: it is the second showing that must not add another
            // dwg_RSearchPath property row.
            DataAccess.GetActiveDrawingList();
            Assert.Equal(1, DataAccess.GetActiveDrawingList().Rows.Count);
            // A separate connection counts the rows straight from the file, outside DataAccess's
            // shared connection.
            using (var conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                Assert.Equal(1L, new SQLiteCommand("select count(*) from tdrawingproperties where dwp_sname = 'dwg_RSearchPath'", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void NewDrawingOnAMappedDriveGetsItsPropertiesFromTab3()
        {
            NewProject();
            // Windows records a mapped drive under HKCU\Network\<letter> with its RemotePath, so
            // this makes Q: look mapped to a network share. The finally block removes the key
            // again, and passing false keeps DeleteSubKeyTree from throwing if it is already gone.
            using (RegistryKey drive = Registry.CurrentUser.CreateSubKey(@"Network\Q")) drive.SetValue("RemotePath", @"\\srv\ritningar");
            try
            {
                DataAccess.updateDrawingDatafromtab3(Map("INNH1", "Kontor", "RUM", "101"), @"Q:\B-02.dwg");
                // The drawing is looked up by the same Q: path it was written under.
                Assert.Equal("101", DataAccess.getDrawingData(DataAccess.getDrawinglkey(@"Q:\B-02.dwg")).GetStrParam("RUM"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Network\Q", false);
            }
        }

        [Fact]
        public void ProjectPropertiesFromFormControlsAreSavedWithOneHistoryRowPerValue()
        {
            NewProject();
            // Any non-null serial key differs from the null that Dispose restores.
            GblVal.IxdeRoReg.SerialKey = "registrerad";
            GroupBox projectdata = Group(new TextBox { Name = "PROJECT_NAME", Text = "Kv. Eken" }, new ComboBox { Name = "cmbPROJNR", Text = "P-100" });
            GroupBox standards = Group(new ComboBox { Name = "cmbRIT", Text = "AB" }, new ComboBox { Name = "cmbDATUM", Text = "2024-05-01" });
            GroupBox logodata = Group(new CheckBox { Name = "chkLogo", Checked = true });

            // The same groups are saved twice, and the third group is passed as null.
            DataAccess.updateDrawingDataMSql(DataAccess.getSQLupdateProjectProperties(projectdata, standards, null, logodata));
            DataAccess.updateDrawingDataMSql(DataAccess.getSQLupdateProjectProperties(projectdata, standards, null, logodata));

            DataMap project = DataAccess.getProjectData();
            Assert.Equal("Kv. Eken", project.GetStrParam("PROJECT_NAME"));
            Assert.Equal("P-100", project.GetStrParam("cmbPROJNR"));
            Assert.Equal("AB", project.GetStrParam("cmbRIT"));
            // A checked CheckBox is stored as the text "True".
            Assert.Equal("True", project.GetStrParam("chkLogo"));
            DataRow[] history = DataAccess.getProjectDataCurrentUser().Rows.Cast<DataRow>().ToArray();
            // cmbRIT=AB appears once although it was saved twice, so an unchanged value gets no
            // second history row; the names are compared in lower case.
            Assert.Single(history, r => r["pro_sname"].ToString().ToLower() == "cmbrit" && r["pro_svalue"].ToString() == "AB");
            Assert.Equal(3, history.Length);
        }

        [Fact]
        public void SettingsFileIsSeededAndSavedValuesReachTheCadProgram()
        {
            // A settings file that does not exist yet gets default values on its first read, as
            // the asserts after getCurrentSettings show.
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            DataMap settings = IxdeRoTELESettingsBL.getCurrentSettings();
            Assert.Equal("Texthöjd 2,5 mm", settings.GetStrParam("TTEXTHOJD"));
            Assert.Equal("Continuous", settings.GetStrParam("TSysLTR6411"));
            // Every key the main window reads must have a non-empty value in the defaults.
            Assert.DoesNotContain(MainWindowKeys(), key => settings.GetStrParam(key) == string.Empty);
            // A colour picker the settings leave alone still hands frmMain a colour of its list.
            var picker = new MyNamespace.ColorViewModel();
            Assert.Contains(picker.MyAcadColors, c => c.Name == picker.ColorString);

            settings["TLTSCALEFACTOR"] = "2";
            settings["TTEXTHOJD"] = "Texthöjd 3,5 mm";
            settings["TCOLTXT"] = "5";
            settings["TLayCol6411"] = "3";
            settings["TLayCol64610"] = "2";
            settings["T_62020"] = "K-CENTRAL";
            settings["activesystemkey"] = "btnMon";
            settings["TKOPPLA"] = "true";
            // Set false before saving, so the true checked at the end shows the save set it.
            GblVal.ThreadCompleted = false;
            IxdeRoTELESettingsBL.saveCurrentSettings(settings);

            // A text height of 3,5 mm times a TLTSCALEFACTOR of 2 gives a TEXTSIZE of 7.
            Assert.Equal("7", DLLWraper.GetSystemVariable("TEXTSIZE"));
            Assert.Equal("Texthöjd 3,5 mm", DLLWraper.GetEnvironment("TTEXTHOJD"));
            Assert.Equal("5", DLLWraper.GetEnvironment("TCOLTXT"));
            // The settings key TSysLTR6411 reaches the CAD environment as TSysLT6411R, with the R
            // moved to the end.
            Assert.Equal("Continuous", DLLWraper.GetEnvironment("TSysLT6411R"));
            DataMap saved = IxdeRoTELESettingsBL.getCurrentSettings();
            Assert.Equal("5", saved.GetStrParam("TCOLTXT"));
            // With TKOPPLA the detail layer colour follows the layer colour.
            Assert.Equal("3", saved.GetStrParam("TLayColD6411"));
            // Slot 10 of system 646 follows TKOPPLA as well, not only slot 1.
            Assert.Equal("2", saved.GetStrParam("TLayColD64610"));
            Assert.Equal("K-CENTRAL", saved.GetStrParam("T_62020"));
            Assert.Equal("btnMon", saved.GetStrParam("activesystemkey"));
            Assert.True(GblVal.ThreadCompleted);
        }

        [Fact]
        public void ExportedLayerSettingsComeBackUnderTheirControlNames()
        {
            string layer = Path.Combine(dir, "Export.layer");
            // An export of the whole settings, as Exportera writes it.
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            DataMap exported = IxdeRoTELESettingsBL.getCurrentSettings();
            // T_62001 and a changed R line type for slot 6411 are added to the exported settings,
            // to be looked for after the import.
            exported.Append(Map("T_62001", "Röd", "TSysLTR6411", "Dashed"));
            DataAccess.BulkInsert(exported, new FileInfo(layer), true);

            // The settings connection now points at the .layer file; it must be switched back
            // before saving.
            IxdeRoTELESettingsBL.connectToDatabase(layer);
            DataMap settings = IxdeRoTELESettingsBL.getCurrentSettings();

            Assert.Equal("Röd", settings.GetStrParam("T_62001"));
            // The layer comes back under the underscore key T_62001 and not under the hyphenated
            // T-62001.
            Assert.DoesNotContain("T-62001", settings.Keys);
            Assert.Equal("Dashed", settings.GetStrParam("TSysLTR6411"));

            // Importera adds the defaults the file lacks; the slot's R line type is not one of them.
            DataMap tdsystem = TDsystem.getTDsystem();
            // Only keys the imported settings lack are filled from TDsystem, so TSysLTR6411 keeps
            // its exported Dashed.
            foreach (string key in tdsystem.Keys.Where(k => !settings.Keys.Contains(k)))
            {
                settings.SetParam(key, tdsystem.GetStrParam(key));
            }
            Assert.Equal("Dashed", settings.GetStrParam("TSysLTR6411"));
            // The environment form of the name, TSysLT6411R, must not slip into the settings keys.
            Assert.DoesNotContain("TSysLT6411R", settings.Keys);
            // Verkställ, back on the settings file.
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            IxdeRoTELESettingsBL.saveCurrentSettings(settings);
            Assert.Equal("Dashed", DLLWraper.GetEnvironment("TSysLT6411R"));
            Assert.Equal("Dashed", IxdeRoTELESettingsBL.getCurrentSettings().GetStrParam("TSysLTR6411"));
        }

        [Fact]
        public void ColumnLayoutsAndFiltersAreSavedReadAndDeletedInTheSettingsFile()
        {
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            FileInfo set = new FileInfo(GblVal.ixderotelesettingsfilename);

            IxdeRoTELESettingsBL.BulkInsert("Kv. Eken", Map("INNH1", "True", "RUM", "False"), set, "Min vy");
            Assert.Equal("False", IxdeRoTELESettingsBL.ReadColumnDisplay("Kv. Eken", set, "Min vy").GetStrParam("RUM"));
            Assert.Equal(new[] { "Min vy" }, IxdeRoTELESettingsBL.ReadColumnSaveNames("Kv. Eken", set, "tcolumndisplay"));
            // Column layouts are kept per project: another project name lists none.
            Assert.Empty(IxdeRoTELESettingsBL.ReadColumnSaveNames("Kv. Björken", set, "tcolumndisplay"));
            IxdeRoTELESettingsBL.DeleteColumnSetting("Kv. Eken", "tcolumndisplay", "Min vy", set);
            // After the delete, the layout reads back as null, not as an empty map.
            Assert.Null(IxdeRoTELESettingsBL.ReadColumnDisplay("Kv. Eken", set, "Min vy"));

            // Filters are shared by all projects.
            IxdeRoTELESettingsBL.BulkInsertFilter("Kv. Eken", Map("INNH1", "Kontor"), set, "Kontor");
            // A filter saved under one project is read under another.
            Assert.Equal("Kontor", IxdeRoTELESettingsBL.ReadFilterSettings("Kv. Björken", set, "Kontor").GetStrParam("INNH1"));
            Assert.Equal(new[] { "Kontor" }, IxdeRoTELESettingsBL.ReadFilterSaveNames("Kv. Björken", set, "tfiltersettings"));
            IxdeRoTELESettingsBL.DeleteFilterSetting("Kv. Eken", "tfiltersettings", "Kontor", set);
            Assert.Null(IxdeRoTELESettingsBL.ReadFilterSettings("Kv. Eken", set, "Kontor"));
        }

        [Fact]
        public void WorkListsAreSavedShownAndDeletedInTheProjectFile()
        {
            FileInfo project = new FileInfo(NewProject());

            IxdeRoTELESettingsBL.BulkInsertWorkSet("Kv. Eken", Map("a", "1", "b", "2"), project, "Etapp 1");
            Assert.Equal(new[] { "Etapp 1" }, IxdeRoTELESettingsBL.ReadWorkSetSaveNames("Kv. Eken", project, "tworksetdef"));
            // The work set gives back the values of its map, 1 and 2, in that order.
            Assert.Equal(new[] { "1", "2" }, IxdeRoTELESettingsBL.ShowDwgFromWorkSet("Kv. Eken", project, "Etapp 1"));
            Assert.Equal(new[] { "Etapp 1" }, IxdeRoTELESettingsBL.ReadActiveWorkSetSaveName("Kv. Eken", project, "tworksetdef"));

            IxdeRoTELESettingsBL.DeleteWorkSet("Kv. Eken", project, "Etapp 1");
            Assert.Empty(IxdeRoTELESettingsBL.ReadWorkSetSaveNames("Kv. Eken", project, "tworksetdef"));
            // After the delete, the work set's drawings are gone as well as its name.
            Assert.Empty(IxdeRoTELESettingsBL.ShowDwgFromWorkSet("Kv. Eken", project, "Etapp 1"));
        }

        [Fact]
        public void PlotAndPlotSelectionSettingsAreSavedOpenedListedAndDeleted()
        {
            // Plot settings are kept in the settings file connected here, while plot selections
            // are kept in the project file whose path is passed to each call.
            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
            string project = NewProject();

            IxdeRoTELESettingsBL.SavePlotSettings(Map("device", "DWG To PDF.pc3", "paper", "ISO A3"), "PDF A3");
            Assert.Equal("ISO A3", IxdeRoTELESettingsBL.OpenPlotSettings("PDF A3").GetStrParam("paper"));
            Assert.Equal(new[] { "PDF A3" }, IxdeRoTELESettingsBL.PlotReadColumnSaveNames("tplotsettings"));
            IxdeRoTELESettingsBL.DeletePlotSettings("tplotsettings", "PDF A3");
            Assert.Null(IxdeRoTELESettingsBL.OpenPlotSettings("PDF A3"));
            Assert.Empty(IxdeRoTELESettingsBL.PlotReadColumnSaveNames("tplotsettings"));

            IxdeRoTELESettingsBL.SavePlotSelectionSettings(Map("1", "1", "2", "0"), "Urval", project);
            DataMap selection = IxdeRoTELESettingsBL.OpenPlotSelectionSettings("Urval", project);
            Assert.Equal("1", selection.GetStrParam("1"));
            Assert.Equal("0", selection.GetStrParam("2"));
            Assert.Equal(new[] { "Urval" }, IxdeRoTELESettingsBL.PlotSelectionReadColumnSaveNames("tplotselectionsettings", project));
            IxdeRoTELESettingsBL.DeletePlotSelectionSettings("tplotselectionsettings", "Urval", project);
            Assert.Null(IxdeRoTELESettingsBL.OpenPlotSelectionSettings("Urval", project));
        }

        [Fact]
        public void TitleBlockFieldsAreWrittenToAndReadFromTheStartSheet()
        {
            // As the workbook job makes it: a copy of the form type's template.
            string xlsx = Path.Combine(dir, "Blankett.xlsm");
            File.Copy(Shipped("STYCKLISTA.xlsm"), xlsx);
            // ReadExcelData is private static, so it is reached through reflection, with a null
            // instance.
            MethodInfo read = typeof(ExcelDataBL).GetMethod("ReadExcelData", BindingFlags.Static | BindingFlags.NonPublic);
            // The template holds every mapped cell: reading one it lacks throws.
            Assert.Equal(27, ((DataMap)read.Invoke(null, new object[] { xlsx, new DataMap() })).Count);

            ExcelDataBL.UpdateExcelData(xlsx, Map("BLANKETTYP", "KABELLISTA A3", "RIT", "AB", "INNH1", "Plan 1", "INNH3", "Rum <1> & 2"));

            DataMap data = (DataMap)read.Invoke(null, new object[] { xlsx, new DataMap() });
            // "KABELLISTA A3" is read back as "KABELLISTA".
            Assert.Equal("KABELLISTA", data.GetStrParam("BLANKETTYP"));
            Assert.Equal("AB", data.GetStrParam("RIT"));
            Assert.Equal("Plan 1", data.GetStrParam("INNH1"));
            // INNH2, which was not written, reads back as empty rather than missing.
            Assert.Equal(string.Empty, data.GetStrParam("INNH2"));
            // Angle brackets and the ampersand come back unchanged.
            Assert.Equal("Rum <1> & 2", data.GetStrParam("INNH3"));
            // Writing leaves the same 27 mapped cells.
            Assert.Equal(27, data.Count);
        }

        [Fact]
        public void DrawingTitleBlockIsUpdatedAndAMissingDrawingReportsAnOpenError()
        {
            // As the create job makes a drawing: a copy of the form type's template.
            string dwg = Drawing("B-01.dwg");
            File.Copy(Shipped("BLANKETT4.dwg"), dwg);
            // The copied template must pass as a TELE drawing before the title block is written.
            Assert.Equal(iutility.CADBL.DrawingType.TELE, frmMain.ValidateTeleDrawing(dwg, false));

            DataMap written = DLLWraper.UpdateDrawing(dwg, Map("RIT", "AB", "DATUM", "2020-01-01", "FilNamn", "ritningar\\B-01.dwg", "OKAND", "x"), iutility.CADBL.OpenMode.Write);
            Assert.Equal("AB", written.GetStrParam("RIT"));
            // DATUM is checked in the file itself through Host.ReadDrawing, not only in the
            // returned map.
            Assert.Equal("2020-01-01", Host.ReadDrawing(dwg)["DATUM"]);
            Assert.Equal("ritningar\\B-01.dwg", written.GetStrParam("FilNamn"));
            Assert.Equal(string.Empty, written.GetStrParam("INNH1"));
            // A field the title block does not map, OKAND, is dropped from the result, while the
            // mapped INNH1 that was not given comes back empty.
            Assert.DoesNotContain("OKAND", written.Keys);
            Assert.Equal("AB", DLLWraper.ImportDrawing(dwg, new DataMap(), iutility.CADBL.OpenMode.Read).GetStrParam("RIT"));
            // The import asks for the title block with empty values (TB) and must not blank it.
            Assert.Equal("AB", DLLWraper.UpdateDrawing(dwg, Map("RIT", ""), iutility.CADBL.OpenMode.TB).GetStrParam("RIT"));
            Assert.Equal("AB", Host.ReadDrawing(dwg)["RIT"]);

            DataMap request = Map("RIT", "AB");
            // For a drawing that does not exist, the returned map is empty, and the error text is
            // written into the map that was passed in.
            Assert.Equal(0, DLLWraper.UpdateDrawing(Drawing("saknas.dwg"), request, iutility.CADBL.OpenMode.Write).Count);
            Assert.NotEmpty(request.GetStrParam("openerror"));
        }

        [Fact]
        public void MissingDatabaseKeepsTheOpenProjectAndUnknownDrawingHasKeyZero()
        {
            string project = NewProject();
            string missing = Path.Combine(dir, "saknas.sqlite");

            Assert.False(DataAccess.validateDBFileExists(missing));
            // Connecting to a missing file does not create it, and it leaves the earlier
            // connection in place.
            DataAccess.connectToDatabase(missing);
            Assert.False(File.Exists(missing));
            // The shared connection still serves the project opened before.
            Assert.True(DataAccess.TableExists("tdrawinglist"));
            // GetDrawingList on the missing path gives null.
            Assert.Null(DataAccess.GetDrawingList(missing));
            // A drawing with no row gets the key 0.
            Assert.Equal(0, DataAccess.getDrawinglkey(Drawing("okand.dwg")));
        }

        [Fact]
        public void TeleregBatchWithAFieldWithoutPropertyRowStillLands()
        {
            NewProject();
            string dwg = Drawing("T-01.dwg");
            // The drawing is stored as one coming from Telereg, with rows for RIT and INNH1 only.
            DataAccess.updateDrawingData(Map("DWG_FROM_TELEREG", "yes", "RIT", "AB", "INNH1", "Kontor"), dwg);
            int key = DataAccess.getDrawinglkey(dwg);

            // ANM1 is a mapped field this drawing has no row for.
            var queries = DataAccess.updateDrawingDataOneSql(Map("RIT", "CD", "ANM1", "ny", "INNH1", "Lager"), key);
            // Spaces are removed first, so "dwp_lkey = ;" is caught as well: no query may carry an
            // empty dwp_lkey for the field that has no row.
            Assert.DoesNotContain(queries, q => q.Replace(" ", "").Contains("dwp_lkey=;"));
            DataAccess.updateDrawingDataMSql(queries);

            DataMap data = DataAccess.getDrawingData(key);
            Assert.Equal("CD", data.GetStrParam("RIT"));
            // The fields that had rows take their new values after the batch runs.
            Assert.Equal("Lager", data.GetStrParam("INNH1"));
        }
    }
}
