/*
 * Tests for frmAddBlanket, its template list file and OpenWorkbook. Each test points the static
 * GblVal.AppPath at a new temp folder, writes the list there with XmlSerializer in the BLANKETTYPS
 * shape, and drives the form by clicking buttons found by name. Run catches modal windows opened
 * during a click by polling from a WinForms timer. For each one it records the message text, lets
 * a callback answer and closes it if still unanswered. XmlData reads the form's private list to
 * compare with what is on disk. Workbook builds a small macro-enabled workbook whose title alone
 * decides IsStycklista.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TelneTor.MacroForensics.Reader;
using Xunit;

namespace ValbeVik.Tests
{
    /// <summary>Own form templates: frmAddBlanket, its list file and OpenWorkbook.</summary>
    [Collection("GblVal")]
    public class FormTemplateTests
    {
        static string NewAppPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // AppPath is static, so the tests share one collection and do not run in parallel.
            iutility.GblVal.AppPath = dir;
            return dir;
        }

        static BLANKETTYP Entry(string name) =>
            new BLANKETTYP { DisplayMember = name, ValueMember = name, Ext = "dwg", IsCustom = true, ParentBlankett = "NÄTKARTA", Id = Guid.NewGuid() };

        static void Write(string file, params BLANKETTYP[] list)
        {
            // StreamWriter overwrites the file, so the list holds exactly the entries given.
            using (var w = new StreamWriter(file)) new XmlSerializer(typeof(BLANKETTYPS)).Serialize(w, new BLANKETTYPS { BLANKETTYPList = list });
        }

        static BLANKETTYP[] Read(string file)
        {
            // XmlSerializer throws on malformed XML, so this is used only on files expected to be
            // valid.
            using (var r = new StreamReader(file)) return ((BLANKETTYPS)new XmlSerializer(typeof(BLANKETTYPS)).Deserialize(r)).BLANKETTYPList;
        }

        /// <summary>Runs act on the shown form; modal windows it opens are handed to answer, then closed. Returns their texts.</summary>
        static List<string> Run(frmAddBlanket form, string button, Action<Form> answer = null) =>
            Run(() => ((Button)form.Controls.Find(button, true)[0]).PerformClick(), answer);

        static List<string> Run(Action act, Action<Form> answer = null)
        {
            var texts = new List<string>();
            var done = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && done.Add(f)).ToList())
                {
                    // The private field msgbox_text is looked up on the window's type; when it is
                    // absent, the window title is recorded instead.
                    var msg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(msg != null ? (string)msg.GetValue(f) : f.Text);
                    answer?.Invoke(f);
                    // A window the callback already answered, such as by clicking OK, has a
                    // DialogResult and is left to close itself.
                    if (f.DialogResult == DialogResult.None) f.Close();
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return texts;
        }

        static object XmlData(frmAddBlanket form) =>
            typeof(frmAddBlanket).GetField("XmlData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        [Fact]
        public void ListFileIsWrittenAndReadInItsShape()
        {
            string file = Path.Combine(NewAppPath(), GblVal.IxdeRoTELE_BlankettList);
            Write(file, Entry("Min"));
            string xml = File.ReadAllText(file);
            Assert.Contains("<BLANKETTYPList>", xml);
            Assert.Contains("<BLANKETTYP>", xml);
            Assert.Contains("<DisplayMember>Min</DisplayMember>", xml);
            Assert.Equal("Min", Read(file).Single().DisplayMember);
        }

        [Fact]
        public void LoadReadsTheTemplateList()
        {
            string dir = NewAppPath();
            Write(Path.Combine(dir, GblVal.IxdeRoTELE_BlankettList), Entry("Min"));
            using (var form = new frmAddBlanket())
            {
                form.Show();
                Assert.Equal("Min", ((BLANKETTYPS)XmlData(form)).BLANKETTYPList.Single().DisplayMember);
                form.Close();
            }
        }

        [Fact]
        public void ImportAddsAnEntryWhoseTemplateIsThere()
        {
            string dir = NewAppPath();
            File.WriteAllText(Path.Combine(dir, "EGEN1.dwg"), "AC1027");
            string import = Path.Combine(dir, "import.config");
            Write(import, Entry("EGEN1"));
            using (var form = new frmAddBlanket())
            {
                form.Show();
                form.Controls.Find("txtImportConfig", true)[0].Text = import;
                Assert.Equal(new[] { "Egen blankett importerad till listan" }, Run(form, "btnImportBlankett"));
                form.Close();
            }
            Assert.Equal("EGEN1", Read(Path.Combine(dir, GblVal.IxdeRoTELE_BlankettList)).Single().DisplayMember);
        }

        [Fact]
        public void AnUnreadableListFileIsReportedAndNotOverwritten()
        {
            string dir = NewAppPath();
            string file = Path.Combine(dir, GblVal.IxdeRoTELE_BlankettList);
            // Cut-off XML that cannot be deserialised.
            File.WriteAllText(file, "<BLANKETTYPS><BLANKETTYPList><BLANKETTYP>");
            File.WriteAllText(Path.Combine(dir, "EGEN1.dwg"), "AC1027");
            string import = Path.Combine(dir, "import.config");
            Write(import, Entry("EGEN1"));
            using (var form = new frmAddBlanket())
            {
                // Loading the unreadable list must show exactly one message.
                Assert.Single(Run(form.Show));
                form.Controls.Find("txtImportConfig", true)[0].Text = import;
                // The import must report the list file by its full path and leave it unchanged, as
                // the last assert checks byte for byte.
                Assert.Equal(new[] { "Felaktigt fil " + dir + "\\" + GblVal.IxdeRoTELE_BlankettList }, Run(form, "btnImportBlankett"));
                form.Close();
            }
            Assert.Equal("<BLANKETTYPS><BLANKETTYPList><BLANKETTYP>", File.ReadAllText(file));
        }

        [Fact]
        public void ExportZipOpensWithItsEntries()
        {
            string dir = NewAppPath();
            string config = Path.Combine(dir, "mina.config"), dwg = Path.Combine(dir, "EGEN1.dwg"), zip = Path.Combine(dir, "mina.zip");
            Write(config, Entry("EGEN1"));
            File.WriteAllText(dwg, "AC1027");
            // Entries are read back at the zip's top level under their file names.
            frmAddBlanket.AddFilesToZip(zip, new List<string> { config, dwg });
            string unpacked = Path.Combine(dir, "ut");
            ZipFile.ExtractToDirectory(zip, unpacked);
            Assert.Equal("EGEN1", Read(Path.Combine(unpacked, "mina.config")).Single().DisplayMember);
            Assert.Equal("AC1027", File.ReadAllText(Path.Combine(unpacked, "EGEN1.dwg")));
        }

        [Fact]
        public void DeleteRemovesTheTickedEntry()
        {
            string dir = NewAppPath();
            string file = Path.Combine(dir, GblVal.IxdeRoTELE_BlankettList);
            Write(file, Entry("A"), Entry("B"));
            using (var form = new frmAddBlanket())
            {
                form.Show();
                var texts = Run(form, "DeleteBlankett", f =>
                {
                    // The first dialog holds the CheckedListBox; the confirmation after it has
                    // none, so it returns early and Run closes it.
                    var list = f.Controls.OfType<CheckedListBox>().FirstOrDefault();
                    if (list == null) return;
                    list.SetItemChecked(list.Items.IndexOf("A"), true);
                    ((Button)f.Controls.Find("okButton", true)[0]).PerformClick();
                });
                // The picker's title comes first, then the confirmation naming the deleted entry.
                Assert.Equal(new[] { "Radera egen blankett", "A Blankett tagits bort" }, texts);
                Assert.Equal("B", ((BLANKETTYPS)XmlData(form)).BLANKETTYPList.Single().DisplayMember);
                form.Close();
            }
            Assert.Equal("B", Read(file).Single().DisplayMember);
        }

        static string Workbook(string dir, string title)
        {
            string path = Path.Combine(dir, Path.GetRandomFileName() + ".xlsm");
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.MacroEnabledWorkbook))
            {
                WorkbookPart wb = doc.AddWorkbookPart();
                // One empty sheet "Blad1" under a workbook with CodeName "ThisWorkbook"; the title
                // goes into the package core properties only when one is given.
                wb.Workbook = new Workbook(new WorkbookProperties { CodeName = "ThisWorkbook" });
                WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
                ws.Worksheet = new Worksheet(new SheetData());
                wb.Workbook.AppendChild(new Sheets(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = "Blad1" }));
                if (title != null) doc.PackageProperties.Title = title;
            }
            return path;
        }

        [Fact]
        public void WorkbookIsAStycklistaByItsTitle()
        {
            string dir = NewAppPath();
            var reader = new OpenWorkbook();
            Assert.True(reader.IsStycklista(Workbook(dir, "Stycklista för IxdeRo TELE")));
            // With no title, the same workbook must not count as a Stycklista.
            Assert.False(reader.IsStycklista(Workbook(dir, null)));
        }
    }
}
