/*
 * Stands in for the product's batch plot tool IxdeRoBatchPlot (a separate library): the callback
 * types and the static slots the add-in fills before it opens the wizard. Each delegate has the
 * form of the add-in method bound to it (DataAccess, DLLWraper, IxdeRoTELESettingsBL).
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using iutility;

namespace IxdeRoBatchPlot
{
    /// <summary>The drawing list of a project database file.</summary>
    public delegate DataTable GetDrawingList(string projectfilename);
    public delegate ArrayList GetPlotDeviceNames();
    public delegate ArrayList GetPlotConfigurationNameList();
    public delegate ArrayList GetPlotStyleTableNames();
    public delegate ArrayList GetPaperSizeList();
    public delegate void PlotDrawings(List<string> drawings, string device, string styleTable, string paperSize);
    public delegate void BulkInsertPlotSettings(FileInfo projectfile, DataMap data);
    public delegate DataMap GetPlotSettings(FileInfo projectfile);
    public delegate void SavePlotSettings(DataMap data, string name);
    public delegate DataMap OpenPlotSettings(string name);
    public delegate string[] ReadColumnSaveNames(string tablename);
    public delegate void DeletePlotSettings(string tablename, string name);
    public delegate void SavePlotSelectionSettings(DataMap data, string name, string projectfilename);
    public delegate DataMap OpenPlotSelectionSettings(string name, string projectfilename);
    public delegate string[] PlotSelectionReadColumnSaveNames(string tablename, string projectfilename);
    public delegate void DeletePlotSelectionSettings(string tablename, string name, string projectfilename);
    public delegate bool IsTeleRegProject(string projectfilename);
    public delegate string GetBlankettypeSelectedValue(string selection);

    public static class GblVal
    {
        public static GetDrawingList PointerGetDrawingList;
        public static GetPlotDeviceNames PointerGetPlotDeviceNames;
        public static GetPlotConfigurationNameList PointerGetPlotConfigurationNameList;
        public static GetPlotStyleTableNames PointerGetPlotStyleTableNames;
        public static GetPaperSizeList PointerGetPaperSizeList;
        public static PlotDrawings InvokePlotDrawingList;
        public static BulkInsertPlotSettings PointerBulkInsertPlotSettings;
        public static GetPlotSettings PointerGetPlotSettings;
        public static SavePlotSettings PointerSavePlotSettings;
        public static OpenPlotSettings PointerOpenPlotSettings;
        public static ReadColumnSaveNames PointerReadColumnSaveNames;
        public static DeletePlotSettings PointerDeletePlotSettings;
        public static SavePlotSelectionSettings PointerSavePlotSelectionSettings;
        public static OpenPlotSelectionSettings PointerOpenPlotSelectionSettings;
        public static PlotSelectionReadColumnSaveNames PointerPlotSelectionReadColumnSaveNames;
        public static DeletePlotSelectionSettings PointerDeletePlotSelectionSettings;
        public static IsTeleRegProject PointerIsTeleRegProject;
        public static GetBlankettypeSelectedValue PointerGetBlankettypeSelectedValue;
    }

    public static class CallWPFWinForm
    {
        /// <summary>Shows the batch plot wizard until the user closes it.</summary>
        public static void ShowBatchPlotWizard()
        {
            using (BatchPlotWizard wizard = new BatchPlotWizard())
            {
                wizard.ShowDialog();
            }
        }
    }
}
