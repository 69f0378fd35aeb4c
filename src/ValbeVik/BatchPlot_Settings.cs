/*
 * Static layer between the batch plot tool and the local plot-settings store. Plot settings go
 * through the plot_settings table adapter. Plot selections, column-setting names and their IDs are
 * read and written through DataAccess. All adapters are static fields, created once per process
 * and shared by every call. Bulk insert and save write exceptions to debug output and then
 * pass them on to the caller; the other methods let exceptions through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Converters;

namespace ValbeVik
{
    class BatchPlot_Settings
    {
        static DataSet1 ds = new DataSet1();
        static DataSet1TableAdapters.tablesTableAdapter taTables = new DataSet1TableAdapters.tablesTableAdapter();
        static DataSet1TableAdapters.plotsetting_columsTableAdapter taPlotReadColumnSaveNames=new DataSet1TableAdapters.plotsetting_columsTableAdapter();
        static DataSet1TableAdapters.plot_settingsTableAdapter taPlot_settings = new DataSet1TableAdapters.plot_settingsTableAdapter();

        static DataSet1TableAdapters.plotselection_settingsTableAdapter taPlotSelectionSettings = new DataSet1TableAdapters.plotselection_settingsTableAdapter();
        static DataSet1TableAdapters.open_plotselection_columnsTableAdapter taOpenPlotSelectionColumns = new DataSet1TableAdapters.open_plotselection_columnsTableAdapter();
        static DataSet1TableAdapters.read_column_plotselection_settingsTableAdapter taReadColumnPlotSelectionSettings = new DataSet1TableAdapters.read_column_plotselection_settingsTableAdapter();

        public static void BulkInsertPlotSettings(BatchPlot.SettingsList settingsList)
        {
            try
            {
                taPlot_settings.BulkInsertPlotSettings(settingsList);
            }
            catch(System.Exception err)
            {
                System.Diagnostics.Debug.Write(err.Message + " "+ err.StackTrace);
                throw;
            }
        }
        public static BatchPlot.SettingsList GetPlotSettings()
        {
            return taPlot_settings.GetPlotSettings();
        }
        /// <summary>
        /// The column setting ID is looked up from the same name, is nullable, and is stored
        /// together with the name.
        /// </summary>
        public static void SavePlotSettings(string colsettingname)
        {
            try
            {
                int? colid = DataAccess.getColumnSettingsID(colsettingname);
                taPlot_settings.SavePlotSettings(colsettingname, colid);
                return;
            }
            catch(System.Exception err)
            {
                System.Diagnostics.Debug.Write(err.Message + " " + err.StackTrace);
                throw;
            }
        }
        public static void DeletePlotSettings()
        {
            taPlot_settings.DeletePlotSetting();
            return;
        }
        public static void OpenPlotSettings(string setting)
        {
            taPlot_settings.OpenPlotSettings(setting);
            return;
        }
        public static List<BatchPlot.KeyValuePairString> PlotReadColumnSaveNames()
        {
            return DataAccess.getColumnSettingsNames();
        }
        
        /// <summary>
        /// Stores the main selection row first, because its returned ID ties together everything
        /// saved after it. Each layout is then stored under the GENERAL group as a pair whose key
        /// and value are both the layout name, and each xref pair is stored under XREF. An empty
        /// layout list ends the save after the main row, so no xrefs are stored either. A null xref
        /// list is allowed.
        /// </summary>
        public static void SavePlotSelectionSettings(string main, List<string> layoutsToPlot, List<KeyValuePair<string, string>> xrefs2check)
        {
            int? settingid = taPlotSelectionSettings.SavePlotselectionSetting(main);
            if (layoutsToPlot.Count == 0) return;
            List<BatchPlot.KeyValuePairString> layoutsToPlotList = layoutsToPlot.Select(x => new BatchPlot.KeyValuePairString(x, x)).ToList();
            DataAccess.InsertPlotSelectionSettings(layoutsToPlotList, settingid, "GENERAL");
            if(xrefs2check==null) return;
            if (xrefs2check.Count == 0) return;
            BatchPlot.KeyValuePairList xrefs2checkList = new BatchPlot.KeyValuePairList();            
            foreach (KeyValuePair<string, string> k in xrefs2check)
            {                xrefs2checkList.Add(k.Key, k.Value);            }
            DataAccess.InsertPlotSelectionSettings(xrefs2checkList, settingid, "XREF");
        }

        public static List<BatchPlot.KeyValuePairString> PlotSelectionReadColumnSaveNames()
        {
            return DataAccess.getPlotSelectionSettings();
        }

        public static void OpenPlotSelectionSettings(string setting)
        {
            DataAccess.getPlotSelectionSettingData(setting);
        }

        /// <summary>
        /// Column rows are removed through DataAccess before the selection setting rows themselves.
        /// </summary>
        public static void DeletePlotSelectionSettings()
        {
            DataAccess.deletePlotSelectionSettingsColumns();
            taPlotSelectionSettings.DeletePlotSelectionSettings();
        }

        /// <summary>
        /// The adapter's count result is unboxed to int. A count of 0 gives false; a count of 1 or
        /// more, say 3, gives true.
        /// </summary>
        public static bool IS_DWG_FROM_TELEREG(string projectName)
        {
            DataSet1TableAdapters.teleregProject1TableAdapter ta = new DataSet1TableAdapters.teleregProject1TableAdapter();
            return (int)ta.IS_DWG_FROM_TELEREG(projectName) >= 1 ? true : false;
        }
    }

}
