/*
 * Tests the main window's logic: two-way sync of title block values between a drawing and a
 * project SQLite database, pushing one system slot's settings into the host environment, and
 * wildcard matching. Each test gets its own temporary folder from TestFolder, and the shared
 * collection stops these tests running in parallel over GblVal's global state.
 */
using System.IO;
using System.Windows.Forms;
using CadHost;
using iutility;
using Xunit;

namespace ValbeVik.Tests
{
    /// <summary>The logic under the main window's jobs: drawing sync, settings push, search.</summary>
    [Collection("GblVal")]
    public class FrmMainLogicTests : TestFolder
    {
        [Fact]
        public void SyncCarriesTitleBlockValuesBothWays()
        {
            string db = Path.Combine(dir, "P1.sqlite");
            DataAccess.createNewDatabase(db);
            DataAccess.connectToDatabase(db);
            DataAccess.createTable();
            GblVal.CurrentProjectPath = db;
            GblVal.ErrorFilesLog = Path.Combine(dir, "ErrorFilesLog.txt");
            GblVal.MainFormControls = new Panel().Controls;
            string dwg = Path.Combine(dir, "A1.dwg");
            // The drawing starts with the same values that are stored next, so any later change
            // comes from the sync.
            File.WriteAllLines(dwg, new[] { "AC1027", "LAYER\ttele", "RIT=AA", "REVD=2020-01-01" });
            DataMap stored = new DataMap();
            stored["RIT"] = "AA";
            stored["RevDate"] = "2020-01-01";
            DataAccess.updateDrawingData(stored, dwg);
            int key = DataAccess.getDrawinglkey(dwg);

            DataMap edit = new DataMap();
            edit["RIT"] = "BB";
            edit["RevDate"] = "2021-02-02";
            // This edit goes in by the drawing's key, not its path.
            DataAccess.updateDrawingData(edit, key);
            DatabaseDrawingSyncBL.Synkdatafromdatabase(DataAccess.GetDrawingList());
            Assert.Equal("BB", Host.ReadDrawing(dwg)["RIT"]);
            // The database field RevDate appears in the drawing as REVD.
            Assert.Equal("2021-02-02", Host.ReadDrawing(dwg)["REVD"]);

            // The drawing is rewritten with new values, so the next sync must carry them back into
            // the database.
            File.WriteAllLines(dwg, new[] { "AC1027", "LAYER\ttele", "RIT=CC", "REVD=2022-03-03" });
            DatabaseDrawingSyncBL.Synkdatabasefromdwg(DataAccess.GetDrawingList());
            DataMap back = DataAccess.getDrawingDatafromtab3(key);
            Assert.Equal("CC", back.GetStrParam("RIT"));
            Assert.Equal("2022-03-03", back.GetStrParam("RevDate"));
            // No error log should be written when every drawing syncs.
            Assert.False(File.Exists(GblVal.ErrorFilesLog));
        }

        [Fact]
        public void SetSystemPutsTheChosenSlotIntoTheHost()
        {
            GblVal.ParentModuleName = "acad";
            // Slot 3 is chosen for system 641, so the test expects the TSysName6413 and
            // TSysLTR6413 values to reach the host.
            DLLWraper.InvokeacedSetEnv("telesystem|641", "3");
            GblVal.CurrentProperties = new DataMap();
            GblVal.CurrentProperties["TSysName6411"] = "Tele";
            GblVal.CurrentProperties["TSysName6413"] = "Larm";
            GblVal.CurrentProperties["TSysLTR6413"] = "Dashed";

            // TSysName6411 belongs to slot 1 and must not be picked.
            new SetEnvBL().setSystem();

            Assert.Equal("Larm", DLLWraper.GetEnvironment("TSysName641"));
            Assert.Equal("Dashed", DLLWraper.GetEnvironment("TSysLT641R"));
        }

        [Fact]
        public void IsLikeMatchesTheSearchPatterns()
        {
            // A star matches any run of characters, a hash matches one digit, and a question mark
            // matches one character.
            Assert.True("e64-10-001".IsLike("e64*"));
            Assert.True("e64-10-001".IsLike("*-###"));
            Assert.True("2020-05-14".IsLike("2020-05-??"));
            Assert.False("a1.dwg".IsLike("e64*"));
            // Matching is case-sensitive.
            Assert.False("E64-10-001".IsLike("e64*"));
        }
    }
}
