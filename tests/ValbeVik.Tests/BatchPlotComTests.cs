/*
 * Drives one IMyCustomLayerControlExtra object through each of its batch-plot calls against a
 * fresh project database, and checks what each call does to the static BatchPlot state. The calls
 * cover layouts marked for plotting, a background plot that leaves a line in the host log, and
 * column layouts saved, opened and deleted. They also cover combo lists read from
 * ComboLists.config and the sheet-set view toggle. The calls share one project and one BatchPlot,
 * so their order matters: the drawing row must exist before the layouts are checked and plotted,
 * and "Smal" must be saved before it is opened and deleted.
 */
using System.IO;
using System.Linq;
using System.Threading;
using CadHost;
using iutility;
using ValbeVikBatchPlot;
using Xunit;

namespace ValbeVik.Tests
{
    public class BatchPlotComTests : TestFolder
    {
        [Fact]
        public void EachComCallReachesBatchPlot()
        {
            // Written into dir before any call. Its BATCHPLOT list gives the blankettype items
            // checked near the end: the value "A3,A4" comes back split at the comma as A3 and A4.
            File.WriteAllText(Path.Combine(dir, "ComboLists.config"),
                "<combolists><BATCHPLOT><add key=\"blankettype\" value=\"A3,A4\"/></BATCHPLOT></combolists>");
            ValbeVik.GblVal.CurrentProjectPath = Path.Combine(dir, "p.sqlite");
            DataAccess.createNewDatabase(ValbeVik.GblVal.CurrentProjectPath);
            DataAccess.connectToDatabase(ValbeVik.GblVal.CurrentProjectPath);
            DataAccess.createTable();
            // One drawing row with no data is enough to give BatchPlot.Layouts a first row to mark
            // and plot.
            DataAccess.updateDrawingData(new DataMap(), Path.Combine(dir, "a.dwg"));

            IMyCustomLayerControlExtra com = new IMyCustomLayerControlExtraClass();

            com.check_blankett_at_all_plots();
            Assert.True((bool)BatchPlot.Layouts.Rows[0]["Plot"]);

            com.create_new_background_worker();
            // The plot runs on BatchPlot.Worker in the background. SpinUntil waits up to 5000 ms
            // for it to stop being busy, and the test fails if it is still busy after that, before
            // the log is read.
            Assert.True(SpinWait.SpinUntil(() => !BatchPlot.Worker.IsBusy, 5000));
            // The expected log line is "PLOT ", the layout's dwg_sfilename, a tab, then "None".
            Assert.Contains("PLOT " + BatchPlot.Layouts.Rows[0]["dwg_sfilename"] + "\tNone", File.ReadAllText(Host.LogPath));

            // INNH1 is False when the layout is saved and True just before it is opened. So the
            // False read after opening proves that opening restored the saved value rather than
            // leaving the current one.
            BatchPlot.Columns.SetParam("INNH1", "False");
            com.add_column_layout("Smal");
            Assert.Contains("Smal", BatchPlot.ColumnLayouts);
            BatchPlot.Columns.SetParam("INNH1", "True");
            com.open_selected_column_settings("Smal");
            Assert.Equal("False", BatchPlot.Columns.GetStrParam("INNH1"));
            // No name is passed; the assert shows it removes "Smal", the layout opened just
            // before.
            com.delete_column_layout();
            Assert.DoesNotContain("Smal", BatchPlot.ColumnLayouts);

            Assert.Equal(new[] { "A3", "A4" }, com.get_combobox_items()["blankettype"]);

            // The state is read first, so the test holds whichever way the view starts.
            bool view = BatchPlot.SheetSetView;
            com.toggle_sheetset_view();
            Assert.NotEqual(view, BatchPlot.SheetSetView);
        }
    }
}
