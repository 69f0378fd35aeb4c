/*
 * Keeps the project database and the title blocks of its files in step, either way. A .dwg is
 * read and written through DLLWraper; any other listed file (an .xlsm form) through the Startsida
 * cells that ExcelDataBL maps. A file that is missing or can't be opened is skipped and written to
 * GblVal.ErrorFilesLog, which the callers open afterwards.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iutility;

namespace ValbeVik
{
    public static class DatabaseDrawingSyncBL
    {
        /// <summary>Writes the database values of the selected drawings into their title blocks.</summary>
        public static void SynDrawingFromDatabase(DataGridViewSelectedRowCollection rows)
        {
            foreach (DataGridViewRow row in rows)
            {
                DrawingFromDatabase(Convert.ToInt32(row.Cells["dwg_lkey"].Value), Convert.ToString(row.Cells["dwg_sfilename"].Value));
            }
        }

        /// <summary>Writes the database values of every drawing in the list into its title block.</summary>
        public static void Synkdatafromdatabase(DataTable drawings)
        {
            foreach (DataRow row in drawings.Rows)
            {
                DrawingFromDatabase(Convert.ToInt32(row["dwg_lkey"]), Convert.ToString(row["dwg_sfilename"]));
            }
        }

        /// <summary>
        /// Reads the title blocks of the selected drawings into the database and records their
        /// keys in GblVal.syncDbFromDwgtoolStripMenuItem1_selectedrawings, so the caller can
        /// select them again after reloading the list.
        /// </summary>
        public static void SyncDatabaseFromDrawing(DataGridViewSelectedRowCollection rows)
        {
            foreach (DataGridViewRow row in rows)
            {
                int dwg_lkey = Convert.ToInt32(row.Cells["dwg_lkey"].Value);
                DatabaseFromDrawing(dwg_lkey, Convert.ToString(row.Cells["dwg_sfilename"].Value));
                GblVal.syncDbFromDwgtoolStripMenuItem1_selectedrawings.Add(dwg_lkey);
            }
        }

        /// <summary>Reads the title block of every drawing in the list into the database.</summary>
        public static void Synkdatabasefromdwg(DataTable drawings)
        {
            foreach (DataRow row in drawings.Rows)
            {
                DatabaseFromDrawing(Convert.ToInt32(row["dwg_lkey"]), Convert.ToString(row["dwg_sfilename"]));
            }
        }

        private static bool IsDrawing(string filename)
        {
            return filename.ToLower().EndsWith(".dwg");
        }

        private static void DrawingFromDatabase(int dwg_lkey, string filename)
        {
            if (!File.Exists(filename))
            {
                GblVal.AppendLogInvalidFiles(filename + "\t\tError: Fil saknas");
                return;
            }
            // The drawing's properties with the project's appended; the title block keeps the
            // revision date under REVD.
            DataMap data = DataAccess.getDrawingData(dwg_lkey);
            data["REVD"] = data["RevDate"];
            try
            {
                if (IsDrawing(filename))
                {
                    iutility.GblVal.CloseNewDrawing = true;
                    DLLWraper.UpdateDrawing(filename, data, iutility.CADBL.OpenMode.Write);
                    if (data.Keys.Contains("openerror"))
                    {
                        GblVal.AppendLogInvalidFiles(filename + "\t\tError: Ogiltig fil");
                    }
                }
                else
                {
                    ExcelDataBL.UpdateExcelData(filename, data);
                }
            }
            catch (Exception)
            {
                GblVal.AppendLogInvalidFiles(filename + "\t\tError: Ogiltig fil");
            }
        }

        private static void DatabaseFromDrawing(int dwg_lkey, string filename)
        {
            if (!File.Exists(filename))
            {
                GblVal.AppendLogInvalidFiles(filename + "\t\tError: Fil saknas");
                return;
            }
            DataMap data;
            try
            {
                if (IsDrawing(filename))
                {
                    // An empty map writes nothing and brings back every attribute.
                    DataMap request = new DataMap();
                    iutility.GblVal.CloseNewDrawing = true;
                    data = DLLWraper.UpdateDrawing(filename, request, iutility.CADBL.OpenMode.Read);
                    if (request.Keys.Contains("openerror"))
                    {
                        GblVal.AppendLogInvalidFiles(filename + "\t\tError: Ogiltig fil");
                        return;
                    }
                }
                else
                {
                    data = ExcelDataBL.ReadExcelData(filename, new DataMap());
                }
            }
            catch (Exception)
            {
                GblVal.AppendLogInvalidFiles(filename + "\t\tError: Ogiltig fil");
                return;
            }
            // The database keeps the revision date as RevDate; properties the drawing holds
            // replace the stored ones, others are left as they are.
            if (data.Keys.Contains("REVD"))
            {
                data["RevDate"] = data["REVD"];
            }
            DataAccess.updateDrawingData(data, dwg_lkey);
        }
    }
}
