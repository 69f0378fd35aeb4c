/*
 * The batch plot tool's actions that IMyCustomLayerControlExtraClass hands on to COM clients, over
 * the tool's state held here: the grid of the open project's drawings (each with a Plot tick), the
 * plot device, style table and paper, the grid's column layout and the sheet-set view switch.
 * Named column layouts are kept in the settings file through the same IxdeRoTELESettingsBL calls
 * that Command4 gives the batch plot wizard; drawings come from DataAccess and plotting goes to the
 * CAD program through DLLWraper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using iutility;
using ValbeVik;
using GblVal = ValbeVik.GblVal;

namespace ValbeVikBatchPlot
{
    public static class BatchPlot
    {
        /// <summary>The settings table that holds the named column layouts.</summary>
        public const string ColumnSettingsTable = "tplotsettings";

        static string layoutsProject;

        /// <summary>The grid: one row per drawing of the open project and a Plot column.</summary>
        public static DataTable Layouts;
        /// <summary>The grid's columns by name, each "True" when shown: what a column layout holds.</summary>
        public static DataMap Columns;
        /// <summary>The column layout last opened or added.</summary>
        public static string ColumnLayout;
        public static string Device;
        public static string StyleTable;
        public static string PaperSize;
        public static bool SheetSetView;
        /// <summary>The worker that plots the ticked drawings in the background.</summary>
        public static BackgroundWorker Worker;

        /// <summary>
        /// Reads the grid from the open project (GblVal.CurrentProjectPath) the first time and after
        /// another project has been opened; then every column is shown and the CAD program's first
        /// device, style table and paper are chosen.
        /// </summary>
        static void Load()
        {
            if (Layouts != null && layoutsProject == GblVal.CurrentProjectPath)
            {
                return;
            }
            layoutsProject = GblVal.CurrentProjectPath;
            Layouts = DataAccess.GetDrawingList(layoutsProject) ?? new DataTable();
            Layouts.Columns.Add(new DataColumn("Plot", typeof(bool)) { DefaultValue = false });
            Columns = new DataMap();
            foreach (DataColumn column in Layouts.Columns)
            {
                Columns.SetParam(column.ColumnName, "True");
            }
            Device = DLLWraper.GetPlotDeviceNames().Cast<string>().FirstOrDefault();
            StyleTable = DLLWraper.GetPlotStyleTableNames().Cast<string>().FirstOrDefault();
            PaperSize = DLLWraper.GetPaperList().Cast<string>().FirstOrDefault();
        }

        /// <summary>The column layouts saved in the settings file.</summary>
        public static string[] ColumnLayouts
        {
            get
            {
                UseSettingsFile();
                return IxdeRoTELESettingsBL.PlotReadColumnSaveNames(ColumnSettingsTable);
            }
        }

        /// <summary>The settings file that Command4 uses: AppPath\IxdeRoTELE.sqlite.</summary>
        static void UseSettingsFile()
        {
            GblVal.ixderotelesettingsfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sqlite";
        }

        /// <summary>Starts a new worker that plots the ticked drawings with the chosen device, style table and paper.</summary>
        public static void create_new_background_plot_worker()
        {
            Load();
            List<string> drawings = Layouts.Rows.Cast<DataRow>().Where(r => (bool)r["Plot"]).Select(r => Convert.ToString(r["dwg_sfilename"])).ToList();
            Worker = new BackgroundWorker();
            Worker.DoWork += (sender, e) => DLLWraper.InvokePlotDrawingList(drawings, Device, StyleTable, PaperSize);
            Worker.RunWorkerAsync();
        }

        /// <summary>Ticks every drawing in the grid for plotting.</summary>
        public static void check_every_layout()
        {
            Load();
            foreach (DataRow row in Layouts.Rows)
            {
                row["Plot"] = true;
            }
        }

        /// <summary>Shows the grid's columns as the named layout stored them; an unknown name changes nothing.</summary>
        public static void open_column_settings(string setting)
        {
            Load();
            UseSettingsFile();
            DataMap stored = IxdeRoTELESettingsBL.OpenPlotSettings(setting);
            if (stored != null)
            {
                Columns = stored;
                ColumnLayout = setting;
            }
        }

        /// <summary>Saves the grid's columns as a column layout under the name, replacing one of the same name.</summary>
        public static void addColumnLayout(string name)
        {
            Load();
            UseSettingsFile();
            IxdeRoTELESettingsBL.SavePlotSettings(Columns, name);
            ColumnLayout = name;
        }

        /// <summary>Deletes the grid's column layout (the one last opened or added) from the settings file; without one nothing happens.</summary>
        public static void deleteAllLayoutsInGrid()
        {
            if (ColumnLayout == null)
            {
                return;
            }
            UseSettingsFile();
            IxdeRoTELESettingsBL.DeletePlotSettings(ColumnSettingsTable, ColumnLayout);
            ColumnLayout = null;
        }

        /// <summary>
        /// The BATCHPLOT lists of ComboLists.config: for each key, the entries of its
        /// comma-separated value (the first is the one chosen by default).
        /// </summary>
        public static Dictionary<string, List<string>> get_combobox_items()
        {
            Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, string> list in DataAccess.getComboLists("BATCHPLOT"))
            {
                items[list.Key] = list.Value.Split(',').ToList();
            }
            return items;
        }

        /// <summary>Switches the grid between the drawing view and the sheet-set view.</summary>
        public static void toggle_sheetset_view()
        {
            SheetSetView = !SheetSetView;
        }
    }
}
