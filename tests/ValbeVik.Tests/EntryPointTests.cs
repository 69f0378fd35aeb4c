/*
 * Tests that drive the add-in's static entry points on VVSUIClass against a private temp copy of
 * the config folder, which the constructor builds and points the add-in's .config file at. Each
 * test starts with "acad" as ParentModuleName and an empty GblVal.CurrentProperties. Dispose puts
 * back the add-in config text read when the instance was built and removes the HKCU settings key.
 * Dialogs runs a call while a WinForms timer polls Application.OpenForms; it records each modal
 * window's type and text, lets an optional callback act on it, then closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CadHost;
using iutility;
using Microsoft.Win32;
using Xunit;

namespace ValbeVik.Tests
{
    /// <summary>
    /// The entry points as the CAD program starts them. Each test gets its own copy of the config
    /// folder, named by configPath in ValbeVik.dll.config beside the add-in; dialogs a call shows
    /// are closed (and their text kept) by a timer on the test's thread.
    /// </summary>
    [Collection("ValbeVik.dll.config")]
    public class EntryPointTests : TestFolder
    {
        /// <summary>
        /// UseHost overwrites this file, so its earlier text is kept in savedAddinConfig and
        /// written back by Dispose.
        /// </summary>
        private static readonly string AddinConfig = typeof(VVSUIClass).Assembly.Location + ".config";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random folder.
        /// </summary>
        private readonly string cfg = Path.Combine(Path.GetTempPath(), "vvs-" + Path.GetRandomFileName());
        /// <summary>
        /// Field initialisers run before the constructor body calls UseHost, so this holds the text
        /// from before the test; null if the file did not exist, and then Dispose writes nothing
        /// back.
        /// </summary>
        private readonly string savedAddinConfig = File.Exists(AddinConfig) ? File.ReadAllText(AddinConfig) : null;

        public EntryPointTests()
        {
            // CodeBase: the build folder, also where a shadow copy runs the add-in from elsewhere.
            string source = Path.Combine(Path.GetDirectoryName(new Uri(typeof(VVSUIClass).Assembly.CodeBase).LocalPath), "config");
            // Only top-level files are copied, not subfolders; File.Copy without overwrite cannot
            // clash because cfg is new.
            Directory.CreateDirectory(cfg);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(cfg, Path.GetFileName(file)));
            }
            // The host's own folder holds the UI config too (the commands look for it there).
            string host = Path.Combine(Application.StartupPath, GblVal.eldirektfilename + "UI.dll.config");
            // Copied only when missing, so an existing file in the host folder is left unchanged.
            if (!File.Exists(host))
            {
                File.Copy(Path.Combine(source, GblVal.eldirektfilename + "UI.dll.config"), host);
            }
            UseHost("acad");
            // CurrentProperties is static, so a fresh DataMap keeps one test's values out of the
            // next.
            GblVal.CurrentProperties = new DataMap();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (savedAddinConfig != null)
            {
                File.WriteAllText(AddinConfig, savedAddinConfig);
            }
            // throwOnMissingSubKey is false, so a key that is already gone raises nothing.
            Registry.CurrentUser.DeleteSubKeyTree(GblVal.HKEY_CURRENT_USER_SETTINGS, false);
        }

        private void UseHost(string host)
        {
            // Rewrites the whole file each time, so switching host (as the Command5 test does)
            // also keeps configPath on cfg.
            File.WriteAllText(AddinConfig, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"ParentModuleName\" value=\"" + host + "\"/><add key=\"configPath\" value=\"" + cfg + "\"/>" +
                "<add key=\"SlowSpeedCutOff\" value=\"5000\"/><add key=\"acadexe\" value=\"acad.exe\"/>" +
                "<add key=\"WebServiceBaseUrl\" value=\"http://127.0.0.1:9\"/></appSettings></configuration>");
        }

        /// <summary>Runs the call; each window it opens modally is handed to handle, then closed.</summary>
        private static List<string> Dialogs(Action call, Action<Form> handle = null)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            // A Windows Forms timer ticks only while the thread pumps messages, for example inside
            // a modal dialog's loop, so the forms are checked and closed while call is still
            // blocked.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // handled.Add returns false for a form seen before, so each form is reported
                    // once; ToList takes a snapshot because closing forms changes OpenForms during
                    // the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && handled.Add(f)).ToList())
                    {
                        // Entries read "TypeName: text"; tests match them with StartsWith or by
                        // splitting on ':'.
                        seen.Add(form.GetType().Name + ": " + Text(form));
                        handle?.Invoke(form);
                        form.Close();
                    }
                };
                timer.Start();
                // The timer is disposed when call returns, so a form left open modelessly is not
                // touched.
                call();
            }
            return seen;
        }

        private static string Text(Control control)
        {
            // Depth-first over every child: a form titled "Fel" holding one label "Error Code:
            // U101" gives "Fel Error Code: U101 ".
            return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Text));
        }

        private T OpenForm<T>() where T : Form
        {
            // Last picks the most recently opened form of that type and throws if none is open;
            // used after commands that return with their form still shown.
            return Application.OpenForms.OfType<T>().Last();
        }

        private string Drawing(string name, params string[] attributes)
        {
            string path = Path.Combine(cfg, name);
            // Writes a header line and a tab-separated layer line, then one KEY=value line per
            // attribute.
            File.WriteAllLines(path, new[] { "AC1027", "LAYER\tTELE" }.Concat(attributes));
            return path;
        }

        [Fact]
        public void ValidateLicenseRefusesWithoutRegistrationAndSaysWhy()
        {
            // With the settings key gone there is no registration, and the call must return 1, set
            // the host variables and show the repair dialog with the code.
            Registry.CurrentUser.DeleteSubKeyTree(GblVal.HKEY_CURRENT_USER_SETTINGS, false);
            int result = 0;
            var dialogs = Dialogs(() => result = VVSUIClass.ValidateLicense());
            Assert.Equal(1, result);
            Assert.Equal("0", Host.Get("env", "tele_validation_loaded"));
            Assert.Equal("files missing U101", Host.Get("env", "tele_validation_failed_reason"));
            Assert.Contains(dialogs, d => d.StartsWith("frmYesNoRepair") && d.Contains("Error Code: U101"));
        }

        [Fact]
        public void Command5AppliesRecordsAndPushesTheTELECUSTOMSettings()
        {
            Host.Set("env", "TTEXTHOJD", "9");
            Host.Set("env", "TELECUSTOM", "custom");
            // With TELECUSTOM "custom", the call must raise no dialog and change TTEXTHOJD from 9
            // to 2.5.
            Assert.Empty(Dialogs(() => VVSUIClass.Command5()));
            Assert.Equal("2.5", Host.Get("env", "TTEXTHOJD"));

            Host.Set("env", "TELECUSTOM", "set_telesystem_644_7");
            // "set_telesystem_644_7" must store 7 in cproperties.config under the element whose
            // ENV is TELESYSTEM_644.
            VVSUIClass.Command5();
            var doc = new XmlDocument();
            doc.Load(Path.Combine(cfg, "cproperties.config"));
            Assert.Equal("7", doc.SelectSingleNode("//*[@ENV='TELESYSTEM_644']/@VALUE").Value);

            UseHost("icad");
            Host.Set("env", "TELECUSTOM", "get_telesystem");
            // Under host "icad", "get_telesystem" must read that stored 7 back into the host
            // variable "telesystem|644".
            VVSUIClass.Command5();
            Assert.Equal("7", Host.Get("env", "telesystem|644"));
        }

        [Fact]
        public void Command3WizardImportsTheDrawingsIntoANewDatabase()
        {
            string a = Drawing("A-101.dwg", "RAD1=Plan 1", "INNH1=Plan 1");
            string b = Drawing("A-102.dwg", "RAD1=Plan 2", "INNH1=Plan 2");
            string db = Path.Combine(cfg, "import.sqlite");
            // Command3 returns with the wizard still open, so the test fills and clicks it
            // directly.
            VVSUIClass.Command3();
            using (var wizard = OpenForm<TSWizardDemo.DemoWizard>())
            {
                wizard.txtDatabase.Text = db;
                wizard.btnNext.PerformClick();
                wizard.lstDrawings.Items.AddRange(new object[] { a, b });
                wizard.btnFinish.PerformClick();
            }
            var rows = DataAccess.GetDrawingList(db).Rows.Cast<System.Data.DataRow>();
            // Sorted so the check does not depend on import order.
            Assert.Equal(new[] { "A-101.dwg", "A-102.dwg" }, rows.Select(r => r["FileName"].ToString()).OrderBy(n => n));
        }

        [Fact]
        public void Command4SavedPlotSettingsComeBackByName()
        {
            string saved = null, other = null, reopened = null;
            string[] names = null;
            // The wizard is modal, so every step runs inside the callback before Dialogs closes
            // it.
            Dialogs(() => VVSUIClass.Command4(), form =>
            {
                var wizard = (IxdeRoBatchPlot.BatchPlotWizard)form;
                // Saves the last paper under "A3 PDF", then selects the first paper; opening "A3
                // PDF" must bring the last one back.
                wizard.cmbPaper.SelectedIndex = wizard.cmbPaper.Items.Count - 1;
                saved = wizard.cmbPaper.Text;
                wizard.cmbPlotSettings.Text = "A3 PDF";
                wizard.btnSavePlot.PerformClick();
                wizard.cmbPaper.SelectedIndex = 0;
                other = wizard.cmbPaper.Text;
                wizard.cmbPlotSettings.Text = "A3 PDF";
                wizard.btnOpenPlot.PerformClick();
                reopened = wizard.cmbPaper.Text;
                names = wizard.cmbPlotSettings.Items.Cast<string>().ToArray();
            });
            // Fails if the first and last papers read the same, since then the reopen check would
            // prove nothing.
            Assert.NotEqual(other, saved);
            Assert.Equal(saved, reopened);
            Assert.Contains("A3 PDF", names);
        }

        [Fact]
        public void Command2ApplyCopiesTheMappedAttributeInTheOpenDrawing()
        {
            string drawing = Drawing("B-201.dwg", "RAD1=Kontor", "INNH1=");
            // The drawing is opened first so the mapper lists its attributes; INNH1 starts empty.
            DLLWraper.openDrawing(drawing);
            VVSUIClass.Command2();
            using (var mapper = OpenForm<XSLBuilder.XSLMapper>())
            {
                Assert.Contains("RAD1", mapper.lstSource.Items.Cast<string>());
                Assert.Contains("INNH1", mapper.lstTarget.Items.Cast<string>());
                mapper.btnApply.PerformClick();
            }
            Assert.Equal("Kontor", Host.ReadDrawing(drawing)["INNH1"]);
        }

        [Fact]
        public void Command7ShowsTheRowsOfTheDataFile()
        {
            var shown = new List<string>();
            Dialogs(() => VVSUIClass.Command7(), form =>
            {
                // Single throws unless the form holds exactly one grid.
                var grid = ((LTCForm.frmLTC)form).prima.Controls.OfType<DataGridView>().Single();
                shown.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
            });
            Assert.Equal(new[] { "Projekt", "Ritning", "Utskrift" }, shown);
        }

        [Fact]
        public void SetDefaultSettingsPushesTheStoredSettingsToTheHost()
        {
            // A marker value that must be replaced by the stored setting.
            Host.Set("env", "TSysName6411", "unset");
            Assert.Empty(Dialogs(() => VVSUIClass.SetDefaultSettings()));
            Assert.NotEqual("unset", Host.Get("env", "TSysName6411"));
            Assert.True(File.Exists(Path.Combine(cfg, GblVal.eldirektfilename + ".sqlite")));
        }

        [Fact]
        public void MissingRequiredFileGivesItsAlertAndNoFurtherStep()
        {
            // With this file deleted, RunUI must show only the alert naming it and stop;
            // tele_validation_loaded staying "untouched" shows validation never ran.
            File.Delete(Path.Combine(cfg, GblVal.eldirektfilename + ".in"));
            Host.Set("env", "tele_validation_loaded", "untouched");
            var dialogs = Dialogs(() => VVSUIClass.RunUI());
            Assert.Equal(new[] { "frmAlertWPF" }, dialogs.Select(d => d.Split(':')[0]));
            Assert.Contains(GblVal.eldirektfilename + ".in fil är raderad.", dialogs[0]);
            Assert.Equal("untouched", Host.Get("env", "tele_validation_loaded"));
        }
    }
}
