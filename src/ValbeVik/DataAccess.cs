/*
 * Keeps a CAD project's drawing register in SQLite, mostly through one static connection that
 * connectToDatabase opens and the other methods share; a few methods open their own connection to
 * a given file. Each drawing has one tdrawinglist row with its paths and headline fields, plus
 * name/value rows in tdrawingproperties keyed by dwp_dwg_lkey. Project settings and per-user field
 * history are name/value rows too. Import methods read drawing attributes, rename them through
 * GblVal.GetMappedDM and pass them to updateDrawingData, which upserts the list row and rewrites
 * its properties. Readers pivot the properties into wide DataTables. createNewDatabase,
 * connectToDatabase and createTable must run in that order before anything else.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Diagnostics;

namespace ValbeVik
{
    /// <summary>
    /// All members are static, so the whole add-in works through the single connection held in
    /// m_dbConnection. A call made before connectToDatabase has succeeded uses whatever that field
    /// holds at that moment, which is null until the first successful connect.
    /// </summary>
    public static partial class DataAccess
    {
        /// <summary>
        /// The shared connection. Only connectToDatabase assigns it, and TableExists reopens it
        /// when it is closed.
        /// </summary>
        private static SQLiteConnection m_dbConnection;
        /// <summary>
        /// Caption for the message boxes raised by deleteDrawing and deleteDrawingFromList;
        /// validateDBFileExists uses GblVal.productcaption instead.
        /// </summary>
        private static string productcaption = "IxdeRo TELE";

        /// <summary>
        /// Doubles every single quote so that a value can sit inside a single-quoted SQL literal:
        /// rack's becomes rack''s. Null passes through as null, and string concatenation then turns
        /// it into an empty literal ''. Text from callers and from drawings goes through here
        /// before it is built into SQL.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only the entries that int.TryParse accepts and joins them with commas for an IN
        /// (...) list. For example, {"3","x","12"} gives "3,12". If nothing survives, the list is
        /// empty and the query matches no rows.
        /// </summary>
        private static string SqlKeys(string[] keys)
        {
            return string.Join(",", keys.Where(k => { int n; return int.TryParse(k, out n); }).ToArray());
        }

        #region delete tables
        /// <summary>
        /// Empties the project tables one after another on the shared connection, with no
        /// transaction, so a failure partway through leaves the earlier tables already empty.
        /// tworksetsettings, tworksetdef and tenvproperties are not touched.
        /// </summary>
        public static void deletetables()
        {
            string sql = "delete from tproject";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tprojectdata";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tplotsettings";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tobjekt";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tdrawingproperties";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tdrawinglist";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "delete from tprojectproperties";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
        }
        #endregion

        #region public static Bool ValidateDBFileExists(FileName)
        /// <summary>
        /// Returns whether the database file exists, after first clearing its read-only flag so
        /// that later writes to it do not fail. The Swedish warning appears only while
        /// GblVal.displaycount is 0. The first miss raises the count to 1, so every later miss in
        /// the same session returns false without a message.
        /// </summary>
        public static bool validateDBFileExists(string filename)
        {
            IxdeRoTELESettingsBL.removeReadOnly(filename);
            if (File.Exists(filename))
            {
                return true;
            }
            else
            {
                if (GblVal.displaycount > 0) { return false; }
                GblVal.displaycount++;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Föregående aktivt projektdatabas och filer är hittas inte. Databasen kan inte laddas.");
                sb.AppendLine("IxdeRo TELE kommer att startas utan databas.");
                sb.AppendLine("För att åter aktivera detta projekt. Måste projektet laddas. I Projektkontrollen klicka på Öppna projekt.");
                sb.AppendLine("Visa projektets mapp och klicka på projektdatabasen.");
                MessageBox.Show(new Form() {TopMost = true}, sb.ToString(), GblVal.productcaption);
                return false;
            }
        }
        #endregion

        #region public static void connectToDatabase(string dbfullfilename)
        /// <summary>
        /// Opens the shared connection to an existing file. When the file is missing, it returns
        /// without touching m_dbConnection, so callers cannot assume afterwards that a usable
        /// connection exists.
        /// </summary>
        public static void connectToDatabase(string dbfullfilename)
        {
            if (!validateDBFileExists(dbfullfilename)) { return; }
            // Version=3 is the System.Data.SQLite connection-string key for the SQLite 3 file
            // format.
            m_dbConnection = new SQLiteConnection("Data Source=" + dbfullfilename + ";Version=3;");
            m_dbConnection.Open();
        }
        #endregion

        #region public static void CreateNewDatabase(string dbfullfilename)
        /// <summary>
        /// Writes an empty file at the path, replacing any file already there, after clearing a
        /// read-only flag that would otherwise block the overwrite. SQLite turns the empty file
        /// into a database when it is first opened. Call connectToDatabase and createTable next.
        /// </summary>
        public static void createNewDatabase(string dbfullfilename)
        {
            IxdeRoTELESettingsBL.removeReadOnly(dbfullfilename);
            SQLiteConnection.CreateFile(dbfullfilename);
        }
        #endregion

        #region public static void CreateTable()
        /// <summary>
        /// Builds the schema on the shared connection, so connectToDatabase must already point at
        /// the new file. The first five statements have no "if not exists". On a database that
        /// already has those tables they throw and stop before the rest; the last three statements
        /// can be run again. tdrawinglist holds one row per drawing with its paths and INNH1,
        /// INNH2, Date and RevDate. Every attribute is also stored as a name/value row in
        /// tdrawingproperties, whose dwp_dwg_lkey points at dwg_lkey.
        /// </summary>
        public static void createTable()
        {
            // Every table keys its rows with INTEGER PRIMARY KEY AUTOINCREMENT, so keys start at 1
            // and are never reused after a delete. getDrawinglkey relies on 0 meaning "no row".
            string sql = "create table tproject (prj_lkey integer primary key autoincrement, prj_sname varchar(250), prj_spath varchar(250))";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // Project settings as name/value pairs. The inserts in this class fill only pro_sname
            // and pro_svalue, so pro_prj_lkey stays null.
            sql = "create table tprojectproperties (pro_lkey integer primary key autoincrement, pro_prj_lkey integer, pro_sname varchar(250), pro_svalue varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // dwg_sfilename holds the full path and is the lookup key used by the update methods;
            // dwg_SearchPath is its folder and dwg_FileName the bare name. dwg_CreationDate is
            // written as text in yyyy-MM-dd HH:mm:ss form.
            sql = "create table tdrawinglist (dwg_lkey integer primary key autoincrement, dwg_sfilename varchar(250), dwg_SearchPath varchar(1000), dwg_FileName varchar(250), dwg_CreationDate datetime, BLANKETTYP varchar(250), " +
                "DrawingName varchar(250), INNH1 varchar(250),INNH2 varchar(250), Date varchar(250), RevDate varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // One row per drawing and attribute name. Nothing in the schema makes (dwp_dwg_lkey,
            // dwp_sname) unique, so the writers delete before they insert to keep one row per
            // name.
            sql = "create table tdrawingproperties (dwp_lkey integer primary key autoincrement, dwp_dwg_lkey integer, dwp_sname varchar(250), dwp_svalue varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // Code/description pairs, read by GetObjekt and added by AddObjekt.
            sql = "create table tobjekt (obj_lkey integer primary key autoincrement, obj_scode varchar(250), obj_sdesc varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // Per-user history of chosen values, one row per user, field and value. The
            // project-property writers also create this table on demand before they write history
            // rows.
            sql = "create table if not exists tprojectdata (pjd_lkey integer primary key autoincrement, pro_username varchar(250), pro_sname varchar(250), pro_svalue varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            
            sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
            SQLiteCommand cmd = new SQLiteCommand(sql, m_dbConnection);
            int result = cmd.ExecuteNonQuery();

            sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
            cmd = new SQLiteCommand(sql, m_dbConnection);
            result = cmd.ExecuteNonQuery();
            
        }
        #endregion

        #region public static string ImportTeleDrawings()
        /// <summary>
        /// Picks the import route from the host name. acad uses the ImportDrawing reader; icad,
        /// zwcad and bcad use the UpdateDrawing reader. Any other host imports nothing and still
        /// reports success. Returns the literal string "true", or the exception message with its
        /// stack trace. Drawings stored before an exception stay stored.
        /// </summary>
        public static string ImportTeleDrawings(List<string> drawinglist)
        {
            try
            {
                // ToLower is applied to each comparison, so host names match in any case, such as
                // ACAD or ZwCad.
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    CallImportTeleDrawingsDotNET(drawinglist);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    CallImportTeleDrawings(drawinglist);
                }
              
               
            }
            catch (System.Exception ex)
            {
                // The failure reaches the caller as text rather than as an exception, so callers
                // must compare the result with "true".
                return ex.Message + " " + ex.StackTrace;
            }
            return "true";
        }
        #region public static void CallImportTeleDrawingsDotNET(List<string> drawinglist)
        /// <summary>
        /// Reads each existing drawing read-only, renames its attribute values to the database
        /// field names and stores them with updateDrawingData. Missing files are logged and echoed
        /// to the CAD command line, and the loop goes on to the next path. The imported-project
        /// markers are written once after the loop, even for an empty list.
        /// </summary>
        public static void CallImportTeleDrawingsDotNET(List<string> drawinglist)
        {
            // Passed to ImportDrawing empty, unlike the telereg variants, which list the tags they
            // want back.
            iutility.DataMap drawinginfo = new iutility.DataMap();
            for (int i = 0; i < drawinglist.Count; i++)
            {
                string d = drawinglist[i];
                if (File.Exists(d))
                {
                    iutility.GblVal.CloseNewDrawing = true;
                    // The drawing is opened only for reading. Attribute values come back in
                    // paramo, keyed by their tag names in the drawing.
                    iutility.DataMap paramo = iutility.DLLWraper.ImportDrawing(d, drawinginfo, iutility.CADBL.OpenMode.OpenForRead);
                    iutility.DataMap mapDm = GblVal.GetMappedDM;
                    iutility.DataMap neww = new iutility.DataMap();
                    // An empty result skips the drawing without touching the database.
                    if (paramo.Count != 0)
                    {
                        foreach (string item in mapDm.GetKeys())
                        {
                            // Each key of mapDm is a database field name and its value is the
                            // drawing tag that field comes from. For a pair K → T, neww[K]
                            // receives paramo's value for tag T.
                            neww.SetParam(item, paramo.GetStrParam(mapDm.GetStrParam(item)));
                        }
                        // The revision date arrives as REVD but is stored as RevDate.
                        // updateDrawingData removes REVD, so it must be copied here first.
                        neww["RevDate"] = neww["REVD"];
                        updateDrawingData(neww, d);
                    }
                }
                else
                {
                    // The missing path is both logged and written to the CAD command line.
                    GblVal.AppendLog("Error: Synkdatabasefromdwg file not found" + d);
                    iutility.DLLWraper.WriteMessage("Error: Synkdatabasefromdwg file not found" + d);
                }
            }
            // Runs once for the whole list, so a batch of any size writes the three markers only
            // once.
            UpdateProjectPropertiesImported();
        }
        #endregion

        #region public static void CallImportTeleDrawings(List<string> drawinglist)s
        /// <summary>
        /// Same flow as CallImportTeleDrawingsDotNET, but it reads through DLLWraper.UpdateDrawing,
        /// which is the route taken for icad, zwcad and bcad hosts.
        /// </summary>
        public static void CallImportTeleDrawings(List<string> drawinglist)
        {
            iutility.DataMap drawinginfo = new iutility.DataMap();
            for (int i = 0; i < drawinglist.Count; i++)
            {
                string d = drawinglist[i];
                if (File.Exists(d))
                {
                    iutility.GblVal.CloseNewDrawing = true;
                    iutility.DataMap paramo = iutility.DLLWraper.UpdateDrawing(d, drawinginfo, iutility.CADBL.OpenMode.OpenForRead);
                    iutility.DataMap mapDm = GblVal.GetMappedDM;
                    iutility.DataMap neww = new iutility.DataMap();
                    if (paramo.Count != 0)
                    {
                        foreach (string item in mapDm.GetKeys())
                        {
                            neww.SetParam(item, paramo.GetStrParam(mapDm.GetStrParam(item)));
                        }
                        neww["RevDate"] = neww["REVD"];
                        updateDrawingData(neww, d);
                    }
                }
                else
                {
                    GblVal.AppendLog("Error: Synkdatabasefromdwg file not found" + d);
                    iutility.DLLWraper.WriteMessage("Error: Synkdatabasefromdwg file not found" + d);
                }
            }
            UpdateProjectPropertiesImported();
        }
        #endregion
        #endregion


        #region ImportTeleregDrawings
        /// <summary>
        /// Import from tab 1 user has chanced radioTelereg and activated telereg in lisp, change the dm
        /// </summary>
        public static string ImportTeleregDrawings(List<string> drawinglist)
        {
            // Same host dispatch and string result as ImportTeleDrawings, but routed to the
            // telereg readers, which also store the raw tags under their own names.
            try
            {
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    CallImportTeleregDrawingsDotNET(drawinglist);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    CallImportTeleregDrawings(drawinglist);
                }
            }
            catch (System.Exception ex)
            {
                return ex.Message + " " + ex.StackTrace;
            }
            return "true";
        }

        #region public static void CallImportTeleregDrawingsDotNET(List<string> drawinglist)
        /// <summary>
        /// Requests a fixed set of raw tags by listing them with empty values in drawinginfo. It
        /// then stores both the mapped fields and those raw tags. DWG_FROM_TELEREG is sent as YES,
        /// and IS_DWG_FROM_TELEREG later looks for that property across the whole database.
        /// </summary>
        public static void CallImportTeleregDrawingsDotNET(List<string> drawinglist)
        {
            iutility.DataMap drawinginfo = new iutility.DataMap();
            //Emty map to bring back info about all fields
            drawinginfo.SetParam("RAD1", "");
            drawinginfo.SetParam("RAD2", "");
            drawinginfo.SetParam("RAD3", "");
            drawinginfo.SetParam("RAD4", "");
            drawinginfo.SetParam("DOK_TYP", "");
            drawinginfo.SetParam("DOK_NR", "");
            drawinginfo.SetParam("REVINDERING", "");
            drawinginfo.SetParam("ORT", "");
            drawinginfo.SetParam("TELE", "");
            drawinginfo.SetParam("RIT", "");
            drawinginfo.SetParam("DATUM", "");
            drawinginfo.SetParam("GRANSK", "");
            drawinginfo.SetParam("ARB.NR.", "");
            drawinginfo.SetParam("REV", "");
            drawinginfo.SetParam("DWG-FIL", "");
            drawinginfo.SetParam("PLOTTAD", "");
            drawinginfo.SetParam("RAD1", "");
            drawinginfo.SetParam("STÄLL", "");
            drawinginfo.SetParam("FÄLT", "");
            drawinginfo.SetParam("PLINT", "");
            drawinginfo.SetParam("ANL.TYP", "");
            drawinginfo.SetParam("DWG_FROM_TELEREG", "YES");
            for (int i = 0; i < drawinglist.Count; i++)
            {
                string d = drawinglist[i];
                if (File.Exists(d))
                {
                    iutility.GblVal.CloseNewDrawing = true;
                    iutility.DataMap paramo = iutility.DLLWraper.ImportDrawing(d, drawinginfo, iutility.CADBL.OpenMode.OpenForRead);
                    iutility.DataMap mapDm = GblVal.GetMappedDM;
                    iutility.DataMap neww = new iutility.DataMap();
                    if (paramo.Count != 0)
                    {
                        foreach (string item in mapDm.GetKeys())
                        {
                            neww.SetParam(item, paramo.GetStrParam(mapDm.GetStrParam(item)));
                        }
                        // Runs after the mapped copy, so a raw tag that shares its name with a
                        // mapped field overwrites the mapped value.
                        foreach (string item in drawinginfo.GetKeys())
                        {
                            // The value comes from paramo under the tag's own name, so the stored
                            // DWG_FROM_TELEREG is whatever the reader returned, not the YES placed
                            // in the request.
                            neww.SetParam(item, paramo.GetStrParam(item));
                        }
                        neww["RevDate"] = neww["REVD"];
                        updateDrawingData(neww, d);
                    }
                }
                else
                {
                    GblVal.AppendLog("Error: Synkdatabasefromdwg file not found" + d);
                    iutility.DLLWraper.WriteMessage("Error: Synkdatabasefromdwg file not found" + d);
                }
            }
            UpdateProjectPropertiesImported();
        }
        #endregion

        #region public static void CallImportTeleregDrawings(List<string> drawinglist)s
        /// <summary>
        /// Same as CallImportTeleregDrawingsDotNET but for the UpdateDrawing route. TDEKB is added
        /// to the request, so a TDEKB value read from the drawing is also stored as a raw tag.
        /// </summary>
        public static void CallImportTeleregDrawings(List<string> drawinglist)
        {
            iutility.DataMap drawinginfo = new iutility.DataMap();
            //Emty map to bring back info about all fields
            drawinginfo.SetParam("RAD1", "");
            drawinginfo.SetParam("RAD2", "");
            drawinginfo.SetParam("RAD3", "");
            drawinginfo.SetParam("RAD4", "");
            drawinginfo.SetParam("DOK_TYP", "");
            drawinginfo.SetParam("DOK_NR", "");
            drawinginfo.SetParam("REVINDERING", "");
            drawinginfo.SetParam("ORT", "");
            drawinginfo.SetParam("TELE", "");
            drawinginfo.SetParam("RIT", "");
            drawinginfo.SetParam("DATUM", "");
            drawinginfo.SetParam("GRANSK", "");
            drawinginfo.SetParam("ARB.NR.", "");
            drawinginfo.SetParam("REV", "");
            drawinginfo.SetParam("DWG-FIL", "");
            drawinginfo.SetParam("PLOTTAD", "");
            drawinginfo.SetParam("RAD1", "");
            drawinginfo.SetParam("STÄLL", "");
            drawinginfo.SetParam("FÄLT", "");
            drawinginfo.SetParam("PLINT", "");
            drawinginfo.SetParam("ANL.TYP", "");
            drawinginfo.SetParam("DWG_FROM_TELEREG", "YES");
            drawinginfo.SetParam("TDEKB", "TDEKBG"); 
            for (int i = 0; i < drawinglist.Count; i++)
            {
                string d = drawinglist[i];
                if (File.Exists(d))
                {
                    iutility.GblVal.CloseNewDrawing = true;
                    // Same UpdateDrawing reader as CallImportTeleDrawings, but given the larger
                    // request map.
                    iutility.DataMap paramo = iutility.DLLWraper.UpdateDrawing(d, drawinginfo, iutility.CADBL.OpenMode.OpenForRead);
                    iutility.DataMap mapDm = GblVal.GetMappedDM;
                    iutility.DataMap neww = new iutility.DataMap();
                    if (paramo.Count != 0)
                    {
                        foreach (string item in mapDm.GetKeys())
                        {
                            neww.SetParam(item, paramo.GetStrParam(mapDm.GetStrParam(item)));
                        }
                        foreach (string item in drawinginfo.GetKeys())
                        {
                            neww.SetParam(item, paramo.GetStrParam(item));
                        }
                        neww["RevDate"] = neww["REVD"];
                        updateDrawingData(neww, d);
                    }
                }
                else
                {
                    GblVal.AppendLog("Error: Synkdatabasefromdwg file not found" + d);
                    iutility.DLLWraper.WriteMessage("Error: Synkdatabasefromdwg file not found" + d);
                }
            }
            UpdateProjectPropertiesImported();
        }
        #endregion

        /// <summary>
        /// Sets three project properties after any import: TDEKB to TDEKBG, radioTidigare to True
        /// and radioGallande to False. updateImportedProjectProperties deletes rows with these
        /// names before inserting, so each property keeps a single row.
        /// </summary>
        private static void UpdateProjectPropertiesImported()
        {
            iutility.DataMap dm = new iutility.DataMap();
            dm.SetParam("TDEKB", "TDEKBG");
            dm.SetParam("radioTidigare", "True");
            dm.SetParam("radioGallande", "False");
            updateImportedProjectProperties(dm);
        }
        #endregion

        #region public static void updateDrawingData(iutility.DataMap dm, string filename)

        /// <summary>
        /// Upserts one drawing from an imported attribute map, then replaces all of its property
        /// rows. An existing row gets INNH1, INNH2, Date (taken from DATUM) and RevDate, plus a
        /// fresh dwg_CreationDate when GblVal.IsCreateDrawing is set. A missing row is inserted
        /// with UNC paths and its key is read back. The map is changed in place: REVD is removed,
        /// dwg_RSearchPath is added and BLANKETTYP is trimmed.
        /// </summary>
        public static void updateDrawingData(iutility.DataMap dm, string filename)
        {
            // REVD never reaches the database through this method; the import callers copy it to
            // RevDate before calling.
            dm.Remove("REVD");
            // Relative path from the folder that holds the project database to the drawing's
            // folder, each given with a trailing backslash. The bulk insert below stores it as the
            // dwg_RSearchPath property.
            string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new FileInfo(filename).Directory.FullName + "\\");
            dm.SetParam("dwg_RSearchPath", dwg_RSearchPath);
            // Matches either the path as given or its UNC form. Rows inserted by this class store
            // the UNC form, so callers may pass either one.
            string sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            int currentdwglkey = 0;
            //update the drawing with Date and RevDate
            //Insert drawingproperties all attribute and values
            if (dt.Rows.Count > 0)
            {
                // If the same file appears in more than one row, only the first match is used.
                currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                string sqlInnh = string.Empty;
                // IsCreateDrawing decides whether an existing entry's creation date is reset to
                // the current time.
                if (GblVal.IsCreateDrawing)
                {
                    sqlInnh = "update tdrawinglist set INNH1='" + SqlText(dm.GetStrParam("INNH1")) + "', INNH2='" + SqlText(dm.GetStrParam("INNH2")) + "', Date ='" + SqlText(dm.GetStrParam("DATUM")) + "', RevDate='" + SqlText(dm.GetStrParam("RevDate")) 
                        + "', dwg_CreationDate='"+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"' where dwg_lkey= " + currentdwglkey.ToString();
                }
                else
                {
                    sqlInnh = "update tdrawinglist set INNH1='" + SqlText(dm.GetStrParam("INNH1")) + "', INNH2='" + SqlText(dm.GetStrParam("INNH2")) + "', Date ='" + SqlText(dm.GetStrParam("DATUM")) + "', RevDate='" + SqlText(dm.GetStrParam("RevDate")) + "' where dwg_lkey= " + currentdwglkey.ToString();
                }
                SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                cmd.ExecuteNonQuery();
            }
            else // in case the file is not in the table already
            {
                // dwg_SearchPath gets the UNC folder and dwg_FileName the bare name, both taken
                // from this one FileInfo.
                FileInfo fi = new FileInfo(GblVal.UNCPath(filename));
                // BLANKETTYP keeps its full text when it contains BLANKETT or DRIFT in any case.
                // Otherwise only the part before the first space is kept, so A3 PLAN is stored as
                // A3. An empty value stays empty.
                string blankettyp = (dm.GetStrParam("BLANKETTYP").ToUpper().Contains("BLANKETT") || dm.GetStrParam("BLANKETTYP").ToUpper().Contains("DRIFT")) ? dm.GetStrParam("BLANKETTYP") : dm.GetStrParam("BLANKETTYP").Split(' ').First();
                sql = "insert into tdrawinglist (dwg_sfilename,dwg_SearchPath,dwg_FileName,dwg_CreationDate,BLANKETTYP,DrawingName,INNH1,INNH2,Date,RevDate) " +
                                " values('" + SqlText(GblVal.UNCPath(filename)) + "','" +
                                SqlText(GblVal.UNCPath(fi.Directory.FullName)) + "','" +
                                SqlText(fi.Name) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" +
                                SqlText(blankettyp) + "','" +
                                SqlText(dm.GetStrParam("DrawingName")) + "','" +
                                SqlText(dm.GetStrParam("INNH1")) + "','" +
                                SqlText(dm.GetStrParam("INNH2")) + "','" +
                                SqlText(dm.GetStrParam("DATUM")) + "','" +
                                SqlText(dm.GetStrParam("RevDate")) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                // The key is read back with the same two-form match, so it comes from whichever
                // row matches first.
                sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                sda = new SQLiteDataAdapter(command);
                dt = new DataTable();
                sda.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                }
                else
                {
                    // If the row still cannot be found, no property rows are written and the
                    // method returns after printing a message on the CAD command line.
                    iutility.GblVal.CADApp.WriteMessage(Environment.NewLine + "Error getting drawing lkey " + filename);
                    return;
                }
            }
            //uppdate the drawingproperties
            sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + currentdwglkey.ToString();
            // All old property rows are removed before the bulk insert, so properties that are
            // absent from the new map disappear instead of keeping old values.
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // The inserts run on their own connection and transaction, after the delete above has
            // already run on the shared connection.
            updateDrawingDataBulk(dm, filename, currentdwglkey);
        }
        #endregion

        #region public static void updateDrawingDatafromtab3(iutility.DataMap dm, string filename)
        /// <summary>
        /// Just updates or inserts
        /// Used from tab3
        /// </summary>

        public static void updateDrawingDatafromtab3(iutility.DataMap dm, string filename)
        {
            // Same upsert-and-replace as updateDrawingData, except that no dwg_RSearchPath is
            // computed. The property is written only when the caller's map already holds it, and
            // the bulk insert turns an empty value into .\.
            dm.Remove("REVD");
            string sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            int currentdwglkey = 0;
            //update the drawing with Date and RevDate
            //Insert drawingproperties all attribute and values
            if (dt.Rows.Count > 0)
            {
                currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                string sqlInnh = string.Empty;
                if (GblVal.IsCreateDrawing)
                {
                    sqlInnh = "update tdrawinglist set INNH1='" + SqlText(dm.GetStrParam("INNH1")) + "', INNH2='" + SqlText(dm.GetStrParam("INNH2")) + "', Date ='" + SqlText(dm.GetStrParam("DATUM")) + "', RevDate='" + SqlText(dm.GetStrParam("RevDate"))
                        + "', dwg_CreationDate='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where dwg_lkey= " + currentdwglkey.ToString();
                }
                else
                {
                    sqlInnh = "update tdrawinglist set INNH1='" + SqlText(dm.GetStrParam("INNH1")) + "', INNH2='" + SqlText(dm.GetStrParam("INNH2")) + "', Date ='" + SqlText(dm.GetStrParam("DATUM")) + "', RevDate='" + SqlText(dm.GetStrParam("RevDate")) + "' where dwg_lkey= " + currentdwglkey.ToString();
                }
                SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                cmd.ExecuteNonQuery();
            }
            else // in case the file is not in the table already
            {
                FileInfo fi = new FileInfo(GblVal.UNCPath(filename));
                string blankettyp = (dm.GetStrParam("BLANKETTYP").ToUpper().Contains("BLANKETT") || dm.GetStrParam("BLANKETTYP").ToUpper().Contains("DRIFT")) ? dm.GetStrParam("BLANKETTYP") : dm.GetStrParam("BLANKETTYP").Split(' ').First();
                sql = "insert into tdrawinglist (dwg_sfilename,dwg_SearchPath,dwg_FileName,dwg_CreationDate,BLANKETTYP,DrawingName,INNH1,INNH2,Date,RevDate) " +
                                " values('" + SqlText(GblVal.UNCPath(filename)) + "','" +
                                SqlText(GblVal.UNCPath(fi.Directory.FullName)) + "','" +
                                SqlText(fi.Name) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" +
                                SqlText(blankettyp) + "','" +
                                SqlText(dm.GetStrParam("DrawingName")) + "','" +
                                SqlText(dm.GetStrParam("INNH1")) + "','" +
                                SqlText(dm.GetStrParam("INNH2")) + "','" +
                                SqlText(dm.GetStrParam("DATUM")) + "','" +
                                SqlText(dm.GetStrParam("RevDate")) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                sda = new SQLiteDataAdapter(command);
                dt = new DataTable();
                sda.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                }
                else
                {
                    iutility.GblVal.CADApp.WriteMessage(Environment.NewLine + "Error getting drawing lkey " + filename);
                    return;
                }
            }
            //uppdate the drawingproperties
            sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + currentdwglkey.ToString();
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            updateDrawingDataBulk(dm, filename, currentdwglkey);
        }
        #endregion

        /// <summary>
        /// Writes every key of dm as a property row of the given drawing, in one transaction on a
        /// fresh connection. If an insert throws, the transaction is disposed without Commit and
        /// none of the rows persist. BLANKETTYP is cut to its first word unless it mentions
        /// BLANKETT or DRIFT, and the result is written back into dm.
        /// </summary>
        public static void updateDrawingDataBulk(iutility.DataMap dm, string filename, int currentdwglkey)
        {
            // This connection opens GblVal.CurrentProjectPath rather than using m_dbConnection, so
            // both must name the same file for the rows to land beside their drawing.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + GblVal.CurrentProjectPath + ";Version=3;"))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // With a single transaction, SQLite commits all the rows together instead of
                    // committing each insert separately.
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    {
                        foreach (string k in dm.GetKeys())
                        {
                            if (k.ToLower() == "blankettyp" && !dm.GetStrParam(k).ToUpper().Contains("BLANKETT") && !dm.GetStrParam("BLANKETTYP").ToUpper().Contains("DRIFT"))
                            {
                                dm.SetParam(k, dm.GetStrParam(k).Split(' ').First());
                            }
                            if (k.ToLower() == "dwg_rsearchpath")
                            {
                                if (string.IsNullOrEmpty(dm.GetStrParam(k)))
                                {
                                    // An empty relative path is stored as .\, the current-folder
                                    // form.
                                    dm.SetParam(k, ".\\");
                                }
                            }
                            cmd.CommandText = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + currentdwglkey.ToString() + ",'" + SqlText(k) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                            cmd.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                }

                conn.Close();
            }
        }

        #region"saveas"public static void updateDrawingDatasaveas(iutility.DataMap dm, string filename)
        /// <summary>
        /// Save-as variant of updateDrawingData. An existing row always gets a new
        /// dwg_CreationDate, whatever GblVal.IsCreateDrawing holds. The property rows are inserted
        /// one command at a time on the shared connection, with no transaction.
        /// </summary>
        public static void updateDrawingDatasaveas(iutility.DataMap dm, string filename)
        {
            string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new FileInfo(filename).Directory.FullName + "\\");
            dm.SetParam("dwg_RSearchPath", dwg_RSearchPath);


            dm.Remove("REVD");
            string sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            int currentdwglkey = 0;
            //update the drawing with Date and RevDate
            if (dt.Rows.Count > 0)
            {
                currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                string sqlInnh = "update tdrawinglist set INNH1 ='" + SqlText(dm.GetStrParam("INNH1"))
                    + "', INNH2 ='" + SqlText(dm.GetStrParam("INNH2")) + "', Date ='" + SqlText(dm.GetStrParam("DATUM")) + "', RevDate='" + SqlText(dm.GetStrParam("RevDate")) + "',  dwg_CreationDate='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where dwg_lkey = " + currentdwglkey.ToString();

                SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                cmd.ExecuteNonQuery();
            }
            else // in case the file is not in the table already
            {
                FileInfo fi = new FileInfo(GblVal.UNCPath(filename));
                string blankettyp = (dm.GetStrParam("BLANKETTYP").ToUpper().Contains("BLANKETT") || dm.GetStrParam("BLANKETTYP").ToUpper().Contains("DRIFT")) ? dm.GetStrParam("BLANKETTYP") : dm.GetStrParam("BLANKETTYP").Split(' ').First();
                sql = "insert into tdrawinglist (dwg_sfilename,dwg_SearchPath,dwg_FileName,dwg_CreationDate,BLANKETTYP,DrawingName,INNH1,INNH2,Date,RevDate) " +
                    " values('" + SqlText(GblVal.UNCPath(filename)) + "','" +
                    SqlText(GblVal.UNCPath(fi.Directory.FullName)) + "','" +
                    SqlText(fi.Name) + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" +
                    SqlText(blankettyp) + "','" +
                    SqlText(dm.GetStrParam("DrawingName")) + "','" +
                    SqlText(dm.GetStrParam("INNH1")) + "','" +
                    SqlText(dm.GetStrParam("INNH2")) + "','" +
                    SqlText(dm.GetStrParam("DATUM")) + "','" +
                    SqlText(dm.GetStrParam("RevDate")) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                sda = new SQLiteDataAdapter(command);
                dt = new DataTable();
                sda.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    currentdwglkey = Convert.ToInt32(dt.Rows[0][0]);
                }
                else
                {
                    iutility.GblVal.CADApp.WriteMessage(Environment.NewLine + "Error getting drawing lkey " + filename);
                    return;
                }
            }
            //uppdate the drawingproperties
            sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + currentdwglkey.ToString();
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
            // Each insert commits on its own, so an exception partway through leaves the drawing
            // with only the properties written so far.
            foreach (string k in dm.GetKeys())
            {
                if (k.ToLower() == "blankettyp" && !dm.GetStrParam(k).ToUpper().Contains("BLANKETT") && !dm.GetStrParam(k).ToUpper().Contains("DRIFT"))
                {
                    dm.SetParam(k, dm.GetStrParam(k).Split(' ').First());
                }
                if (k.ToLower() == "dwg_rsearchpath")
                {
                    if (string.IsNullOrEmpty(dm.GetStrParam(k)))
                    {
                        dm.SetParam(k, ".\\");
                    }
                }
                sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + currentdwglkey.ToString() + ",'" + SqlText(k) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
        }
        #endregion

        #region public static bool updateDrawingDataActiveList(string property,string value, int dwg_lkey)
        /// <summary>
        /// Used when updating contentpanel as user mark drawing in TD
        /// It could be 0 or 1 thats the only time we call this method
        /// It does a delete insert 
        /// </summary>
        public static bool updateDrawingDataActiveList(string value, int dwg_lkey)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                string sql = "";
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                // Delete-then-insert keeps exactly one activelist row per drawing.
                // GetActiveDrawingList picks the drawings whose row holds 1.
                sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString() + " and dwp_sname ='activelist'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + dwg_lkey.ToString() + ",'activelist','" + SqlText(value) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();

            }
            catch (System.Exception ex)
            {
                // Any failure returns false, and the timing entry is logged only on success.
                return false;
            }
            GblVal.AppendLogC("updateDrawingDataActiveList " + sw.ElapsedMilliseconds);
            return true;
        }
        #endregion

        #region public static bool updateDrawingData(iutility.DataMap drawingdata, int dwg_lkey)
        /// <summary>
        /// Update all internal telefields in database
        /// </summary>
        public static bool updateDrawingData(iutility.DataMap drawingdata, int dwg_lkey)
        {
            // Elapsed milliseconds for the whole edit go to GblVal.AppendLogC, but only when no
            // exception escaped.
            Stopwatch sw = Stopwatch.StartNew();
            iutility.DataMap dmMap = GblVal.GetMappedDM;
            drawingdata.Remove("REVD");
            try
            {
                // Only property rows that already exist are updated; no insert is issued, so a key
                // with no row for this drawing changes nothing. There is no transaction, so a
                // failure returns false and keeps the updates made before it.
                foreach (string k in drawingdata.GetKeys())
                {
                    // Keys whose value equals GblVal.VARIES are left untouched in the database.
                    if (drawingdata.GetStrParam(k) == GblVal.VARIES)
                    {
                        continue;
                    }

                    if (k.ToLower() == "blankettyp" && !drawingdata.GetStrParam(k).ToUpper().Contains("BLANKETT") && !drawingdata.GetStrParam(k).ToUpper().Contains("DRIFT"))
                    {
                        drawingdata.SetParam(k, drawingdata.GetStrParam(k).Split(' ').First());
                    }
                    // Matches on the drawing key and the exact property name. SQLite compares text
                    // case-sensitively by default, so a key spelled in another case updates
                    // nothing.
                    string sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(drawingdata.GetStrParam(k)) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='" + SqlText(k) + "'";
                    
                    SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                    command.ExecuteNonQuery();

                    // When any drawing in the database came from telereg and k is a mapped field,
                    // the row named by k's mapped tag is set to the same value, so both names stay
                    // in step. Errors from this step are swallowed, so they do not cancel the main
                    // update.
                    try
                    {
                        //if the telefield from texternal telereg exist in map, update it as well
                        if (dmMap.Keys.Contains(k) && IS_DWG_FROM_TELEREG())
                        {
                            // For a mapped pair K → T, the row named T receives K's value.
                            sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(drawingdata.GetStrParam(k)) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='" + SqlText(dmMap.GetStrParam(k)) + "'";
                            command = new SQLiteCommand(sql, m_dbConnection);
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                }
                // INNH1, INNH2, DATUM and RevDate are also copied into their tdrawinglist columns,
                // which the list queries read directly; DATUM goes to the Date column.
                if (drawingdata.Keys.Contains("INNH1") && drawingdata.GetStrParam("INNH1") != GblVal.VARIES)
                {
                    string sqlInnh = "update tdrawinglist set INNH1 ='" + SqlText(drawingdata.GetStrParam("INNH1")) + "'  where dwg_lkey = " + dwg_lkey.ToString();
                    SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                    cmd.ExecuteNonQuery();
                }
                if (drawingdata.Keys.Contains("INNH2") && drawingdata.GetStrParam("INNH2") != GblVal.VARIES)
                {
                    string sqlInnh = "update tdrawinglist set INNH2 ='" + SqlText(drawingdata.GetStrParam("INNH2")) + "'  where dwg_lkey = " + dwg_lkey.ToString();
                    SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                    cmd.ExecuteNonQuery();
                }
                if (drawingdata.Keys.Contains("DATUM") && drawingdata.GetStrParam("DATUM") != GblVal.VARIES)
                {
                    string sqlInnh = "update tdrawinglist set Date ='" + SqlText(drawingdata.GetStrParam("DATUM")) + "'  where dwg_lkey = " + dwg_lkey.ToString();
                    SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                    cmd.ExecuteNonQuery();
                }
                if (drawingdata.Keys.Contains("RevDate") && drawingdata.GetStrParam("RevDate") != GblVal.VARIES)
                {
                    string sqlInnh = "update tdrawinglist set RevDate ='" + SqlText(drawingdata.GetStrParam("RevDate")) + "'  where dwg_lkey = " + dwg_lkey.ToString();
                    SQLiteCommand cmd = new SQLiteCommand(sqlInnh, m_dbConnection);
                    cmd.ExecuteNonQuery();
                }

            }
            catch (System.Exception ex)
            {
                return false;
            }
            GblVal.AppendLogC("updateDrawingData " + sw.ElapsedMilliseconds);
            return true;
        }
        #endregion

        #region public static void createIndex()
        /// <summary>
        /// Indexes the columns that the property lookups filter on (name and drawing key) and the
        /// list key. IF NOT EXISTS lets the method run again on a database that already has them.
        /// </summary>
        public static void createIndex()
        {
            string sql = "CREATE INDEX IF NOT EXISTS idx_tdrawingproperties ON tdrawingproperties (dwp_sname)";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "CREATE INDEX IF NOT EXISTS idx_dwp_dwg_lkey ON tdrawingproperties (dwp_dwg_lkey)";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "CREATE INDEX IF NOT EXISTS idx_tdrawinglist ON tdrawinglist (dwg_lkey)";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// Deferred form of updateDrawingData: it returns SQL statements for updateDrawingDataMSql
        /// to run in one transaction, instead of running them. Like the direct form, it skips
        /// VARIES values and never inserts missing properties. If an exception occurs, the
        /// statements gathered so far are returned.
        /// </summary>
        public static List<string> updateDrawingDataOneSql(iutility.DataMap drawingdata, int dwg_lkey)
        {
            List<string> queries = new List<string>();
            Stopwatch sw = Stopwatch.StartNew();
            // One query fetches every property name of the drawing together with its row key, so
            // each update below targets a single row by primary key.
            string sql = "select dwp_sname, dwp_lkey from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            // Built from the name and dwp_lkey columns, so GetStrParam(name) returns the row key
            // used in the WHERE clauses below.
            iutility.DataMap drawingpropkeys = new iutility.DataMap(dt);
            iutility.DataMap dmMap = GblVal.GetMappedDM;
            drawingdata.Remove("REVD");
            try
            {
                string q = string.Empty;
                foreach (string k in drawingdata.GetKeys())
                {
                    if (drawingdata.GetStrParam(k) == GblVal.VARIES)
                    {
                        continue;
                    }
                    if (k.ToLower() == "blankettyp" && !drawingdata.GetStrParam(k).ToUpper().Contains("BLANKETT") && !drawingdata.GetStrParam(k).ToUpper().Contains("DRIFT"))
                    {
                        drawingdata.SetParam(k, drawingdata.GetStrParam(k).Split(' ').First());
                    }
                    // A key with no property row for this drawing gets no statement from this
                    // branch.
                    if (drawingpropkeys.Keys.Contains(k))
                    {
                        // Each statement ends with a semicolon and updates one row by dwp_lkey.
                        queries.Add("update tdrawingproperties set dwp_svalue ='" + SqlText(drawingdata.GetStrParam(k)) + "' where dwp_lkey = " + drawingpropkeys.GetStrParam(k) + "; ");
                    }
                    try
                    {
                        //if the telefield from texternal telereg exist in map, update it as well
                        if (dmMap.Keys.Contains(k) && IS_DWG_FROM_TELEREG())
                        {
                            // For a mapped pair K → T, the row named T receives K's value.
                            queries.Add("update tdrawingproperties set dwp_svalue ='" + SqlText(drawingdata.GetStrParam(k)) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='" + SqlText(dmMap.GetStrParam(k)) + "';");
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }
                }
                if (drawingdata.Keys.Contains("INNH1") && drawingdata.GetStrParam("INNH1") != GblVal.VARIES)
                {
                    queries.Add("update tdrawinglist set INNH1 ='" + SqlText(drawingdata.GetStrParam("INNH1")) + "'  where dwg_lkey = " + dwg_lkey.ToString() + ";");
                }
                if (drawingdata.Keys.Contains("INNH2") && drawingdata.GetStrParam("INNH2") != GblVal.VARIES)
                {
                    queries.Add("update tdrawinglist set INNH2 ='" + SqlText(drawingdata.GetStrParam("INNH2")) + "' where dwg_lkey = " + dwg_lkey.ToString() + ";");
                }
                if (drawingdata.Keys.Contains("DATUM") && drawingdata.GetStrParam("DATUM") != GblVal.VARIES)
                {
                    queries.Add("update tdrawinglist set Date ='" + SqlText(drawingdata.GetStrParam("DATUM")) + "' where dwg_lkey = " + dwg_lkey.ToString() + ";");
                }
                if (drawingdata.Keys.Contains("RevDate") && drawingdata.GetStrParam("RevDate") != GblVal.VARIES)
                {
                    queries.Add("update tdrawinglist set RevDate ='" + SqlText(drawingdata.GetStrParam("RevDate")) + "' where dwg_lkey = " + dwg_lkey.ToString() + ";");
                }

            }
            catch (System.Exception ex)
            {
                return queries;
            }
            return queries;
        }

        /// <summary>
        /// Runs the statements in list order inside one transaction on the shared connection.
        /// SQLite transactions apply to the whole connection, so the command takes part without
        /// being given the transaction. If any statement throws, the error is logged, Commit is
        /// skipped and none of the statements persist; nothing is returned to the caller.
        /// </summary>
        public static void updateDrawingDataMSql(List<string> queries)
        {
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(m_dbConnection))
                {
                    using (SQLiteTransaction transaction = m_dbConnection.BeginTransaction())
                    {

                        foreach (string item in queries)
                        {
                            cmd.CommandText = item;
                            cmd.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                GblVal.AppendLog("error in bulk execution " + ex.Message + " " + ex.StackTrace);
            }
        }

        #region public static int getDrawinglkey(string filename)
        /// <summary>
        /// Finds a drawing's key by the path as given or by its UNC form. When nothing matches, it
        /// prints an error on the CAD command line and returns 0, a value AUTOINCREMENT never
        /// assigns.
        /// </summary>
        public static int getDrawinglkey(string filename)
        {
            string sql = "select dwg_lkey from tdrawinglist where dwg_sfilename ='" + SqlText(filename) + "' or dwg_sfilename ='" + SqlText(GblVal.UNCPath(filename)) + "' ";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            else
            {
                iutility.GblVal.CADApp.WriteMessage(Environment.NewLine + "Error getting drawing lkey " + filename);
                return 0;
            }
        } 
        #endregion

        #region public static List<string> getSQLupdateProjectProperties(GroupBox projectdata, GroupBox standards, GroupBox textoptions, GroupBox logodata)
        /// <summary>
        /// Deferred form of updateProjectProperties: it gathers the control values from the group
        /// boxes and returns the statements instead of running them. textoptions may be null, in
        /// which case it is skipped. The list starts with a delete of all rows having the gathered
        /// names, so each setting keeps one row.
        /// </summary>
        public static List<string> getSQLupdateProjectProperties(GroupBox projectdata, GroupBox standards, GroupBox textoptions, GroupBox logodata)
        {
            List<string> queries = new List<string>();
            iutility.DataMap dm = iutility.DataConverter.CtlsToDataMap(projectdata.Controls);
            dm.Append(iutility.DataConverter.CtlsToDataMap(standards.Controls));
            dm.Append(iutility.DataConverter.CtlsToDataMap(logodata.Controls));
            if (textoptions != null)
            {
                dm.Append(iutility.DataConverter.CtlsToDataMap(textoptions.Controls));
            }
            // Names are quoted and joined with commas for the IN list, so keys A and B give
            // 'A','B'.
            string names = string.Join(",", dm.Keys.Select(k => "'" + SqlText(k) + "'").ToArray());
            // With an empty map the IN list is empty and the delete matches nothing.
            string sql = "delete from tprojectproperties where pro_sname in (" + names + ");";
            queries.Add(sql);
            foreach (string k in dm.GetKeys())
            {
                sql = "insert into tprojectproperties (pro_sname, pro_svalue) values('" + SqlText(k) + "','" + SqlText(dm.GetStrParam(k)) + "');";
                queries.Add(sql);
            }

            // Makes sure the history table exists before the history statements that follow it in
            // the list.
            sql = "create table if not exists tprojectdata (pjd_lkey integer primary key autoincrement, pro_username varchar(250), pro_sname varchar(250), pro_svalue varchar(250));";
            queries.Add(sql);

            //Om GblVal.IxdeRoReg.SerialKey får vara null hindrar hela programmet for chekcing
            if (GblVal.IxdeRoReg.SerialKey != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.SerialKey))
            {
                // History is kept only when a serial key is set. For cmbRIT, cmbDATUM and
                // cmbPROJNR, rows whose name is the lower-case field name and whose value equals
                // the current value are deleted for every user. The current user's values are then
                // inserted under the same lower-case names, so the next save replaces them.
                sql = "delete from tprojectdata where pro_sname ='cmbrit' and pro_svalue='" + SqlText(dm.GetStrParam("cmbRIT")) + "';";
                queries.Add(sql);
                sql = "delete from tprojectdata where pro_sname ='cmbdatum' and pro_svalue='" + SqlText(dm.GetStrParam("cmbDATUM")) + "'; ";
                queries.Add(sql);
                sql = "delete from tprojectdata where pro_sname ='cmbprojnr' and pro_svalue='" + SqlText(dm.GetStrParam("cmbPROJNR")) + "'; ";
                queries.Add(sql);
                foreach (string k in dm.GetKeys())
                {
                    if (k.ToLower() == "cmbrit" || k.ToLower() == "cmbdatum" || k.ToLower() == "cmbprojnr")
                    {
                        // Empty values are not recorded, so clearing a field does not add a blank
                        // entry to the history.
                        if (string.IsNullOrEmpty(dm.GetStrParam(k)))
                        {
                            continue;
                        }
                        // Each history row carries the Windows user name from
                        // GblVal.getWindowsCurrentUserName.
                        sql = "insert into tprojectdata (pro_username, pro_sname, pro_svalue) values('" + SqlText(GblVal.getWindowsCurrentUserName()) + "','" + SqlText(k.ToLower()) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                        queries.Add(sql);
                    }
                }
            }
            return queries;
        }
        #endregion

        #region public static void updateProjectProperties(GroupBox projectdata,  GroupBox standards, GroupBox textoptions, GroupBox logodata)
        /// <summary>
        /// Immediate form of getSQLupdateProjectProperties. It runs the same deletes and inserts,
        /// each as its own command on the shared connection, with no transaction.
        /// </summary>
        public static void updateProjectProperties(GroupBox projectdata,  GroupBox standards, GroupBox textoptions, GroupBox logodata)
        {
            iutility.DataMap dm = iutility.DataConverter.CtlsToDataMap(projectdata.Controls);
            dm.Append(iutility.DataConverter.CtlsToDataMap(standards.Controls));
            dm.Append(iutility.DataConverter.CtlsToDataMap(logodata.Controls));
            if (textoptions != null)
            {
                dm.Append(iutility.DataConverter.CtlsToDataMap(textoptions.Controls));
            }

            string names = string.Join(",", dm.Keys.Select(k => "'" + SqlText(k) + "'").ToArray());

            string sql = "delete from tprojectproperties where pro_sname in (" + names + ")";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            foreach (string k in dm.GetKeys())
            {
                sql = "insert into tprojectproperties (pro_sname, pro_svalue) values('" + SqlText(k) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }

            sql = "create table if not exists tprojectdata (pjd_lkey integer primary key autoincrement, pro_username varchar(250), pro_sname varchar(250), pro_svalue varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            //Om GblVal.IxdeRoReg.SerialKey får vara null hindrar hela programmet for chekcing
            if (GblVal.IxdeRoReg.SerialKey != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.SerialKey))
            {
                sql = "delete from tprojectdata where pro_sname ='cmbrit' and pro_svalue='" + SqlText(dm.GetStrParam("cmbRIT")) + "'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tprojectdata where pro_sname ='cmbdatum' and pro_svalue='" + SqlText(dm.GetStrParam("cmbDATUM")) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tprojectdata where pro_sname ='cmbprojnr' and pro_svalue='" + SqlText(dm.GetStrParam("cmbPROJNR")) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                foreach (string k in dm.GetKeys())
                {
                    if (k.ToLower() == "cmbrit" || k.ToLower() == "cmbdatum" || k.ToLower() == "cmbprojnr")
                    {
                        if (string.IsNullOrEmpty(dm.GetStrParam(k)))
                        {
                            continue;
                        }
                        sql = "insert into tprojectdata (pro_username, pro_sname, pro_svalue) values('" + SqlText(GblVal.getWindowsCurrentUserName()) + "','" + SqlText(k.ToLower()) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                        command = new SQLiteCommand(sql, m_dbConnection);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
        #endregion

        #region public static void updateImportedProjectProperties(iutility.DataMap dm)
        /// <summary>
        /// Writes the given map as project properties, replacing rows with the same names. History
        /// is handled as in updateProjectProperties, except that empty values are inserted too.
        /// UpdateProjectPropertiesImported calls it with the three import markers.
        /// </summary>
        public static void updateImportedProjectProperties(iutility.DataMap dm)
        {

            string names = string.Join(",", dm.Keys.Select(k => "'" + SqlText(k) + "'").ToArray());

            string sql = "delete from tprojectproperties where pro_sname in (" + names + ")";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            foreach (string k in dm.GetKeys())
            {
                sql = "insert into tprojectproperties (pro_sname, pro_svalue) values('" + SqlText(k) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }

            sql = "create table if not exists tprojectdata (pjd_lkey integer primary key autoincrement, pro_username varchar(250), pro_sname varchar(250), pro_svalue varchar(250))";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            //Om GblVal.IxdeRoReg.SerialKey får vara null hindrar hela programmet for chekcing
            if (GblVal.IxdeRoReg.SerialKey != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.SerialKey))
            {
                sql = "delete from tprojectdata where pro_sname ='cmbrit' and pro_svalue='" + SqlText(dm.GetStrParam("cmbRIT")) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tprojectdata where pro_sname ='cmbdatum' and pro_svalue='" + SqlText(dm.GetStrParam("cmbDATUM")) + "' ";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tprojectdata where pro_sname ='cmbprojnr' and pro_svalue='" + SqlText(dm.GetStrParam("cmbPROJNR")) + "'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                foreach (string k in dm.GetKeys())
                {
                    if (k.ToLower() == "cmbrit" || k.ToLower() == "cmbdatum" || k.ToLower() == "cmbprojnr")
                    {
                        // Unlike the other two writers, this one does not skip empty history
                        // values.
                        sql = "insert into tprojectdata (pro_username, pro_sname, pro_svalue) values('" + SqlText(GblVal.getWindowsCurrentUserName()) + "','" + SqlText(k.ToLower()) + "','" + SqlText(dm.GetStrParam(k)) + "')";
                        command = new SQLiteCommand(sql, m_dbConnection);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
        #endregion


        #region public static iutility.DataMap GetBlankettypeSelectedValue(string filename, int dwg_lkey)
        /// <summary>
        /// Reads one drawing's BLANKETTYPListSelectedValue from a database file given by path,
        /// through its own connection rather than the shared one. Returns null when the file is
        /// missing, and an empty map when the drawing has no such row.
        /// </summary>
        public static iutility.DataMap GetBlankettypeSelectedValue(string filename, int dwg_lkey)
        {

            if (!validateDBFileExists(filename)) { return null; }
            SQLiteConnection Dbcon = new SQLiteConnection("Data Source=" + filename + ";Version=3;");
            Dbcon.Open();
            // The drawing key is an int and the property name is fixed, so both are concatenated
            // directly.
            string sql = "select dwp_sname, dwp_svalue from tdrawingproperties where dwp_sname='BLANKETTYPListSelectedValue' and dwp_dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, Dbcon);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            iutility.DataMap dw = new iutility.DataMap(dt);
            
            return dw;
        }
        #endregion
        #region public static DataTable GetDrawingList()

        /// <summary>
        /// Builds the full drawing list for display. Each drawing gets one row with its
        /// tdrawinglist columns, plus one column per property name that is not a main-form control,
        /// filled from tdrawingproperties. A drawing without a dwg_RSearchPath row gets one
        /// computed and inserted, so this read also writes. Each stage shows its errors in a
        /// message box and the partly built table is still returned.
        /// </summary>
        public static DataTable GetDrawingList()
        {
            // DrawingName is derived from the file name with .dwg removed. SQLite's replace is
            // case-sensitive, so a .DWG ending stays. The other columns are aliased SearchPath,
            // FileName and CreationDate.
            string sql = "select dwg_lkey,dwg_sfilename,dwg_SearchPath SearchPath, dwg_FileName FileName, dwg_CreationDate CreationDate, BLANKETTYP, replace(dwg_FileName,'.dwg','') DrawingName, INNH1,INNH2, Date, RevDate from tdrawinglist order by dwg_lkey";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dtA = new DataTable();
            sda.Fill(dtA);

            DataTable dtP = new DataTable();
            try
            {
                // All property rows of all drawings are loaded at once and matched to their
                // drawings in memory below.
                sql = "select dwp_lkey, dwp_dwg_lkey, dwp_sname, dwp_svalue from tdrawingproperties order by dwp_lkey";
                SQLiteCommand command2 = new SQLiteCommand(sql, m_dbConnection);
                SQLiteDataAdapter sda2 = new SQLiteDataAdapter(command2);
                sda2.Fill(dtP);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 795 " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                //No need to have these pseudo tagnames as columns
                string[] avoidPseudoTags = { "blankettyp", "drawingname", "innh1", "innh2", "date", "revd", "dwg_from_telereg",
        "objektdisplaymember", "objektstandard","objektvaluemember","objekthiddendisplaymember","filnamn","blankettyplistselectedvalue","stycklista","system.data.datatable"
                };
                // Distinct property names across all drawings; each one is a column candidate.
                // Names are compared with avoidPseudoTags in lower case, so that list must stay
                // lower case.
                DataRow[] drTags = dtP.DefaultView.ToTable(true, "dwp_sname").Rows.OfType<DataRow>().ToArray();
                try
                {
                    //Add all external fields if not telereg
                    if (!IS_DWG_FROM_TELEREG())
                    {
                        //This fields are really the same but different names
                        string[] telereg = { "BLANKETTYP", "OBJEKT1", "OBJEKT2", "DOKBET1", "DOKBET2", "INNH1", "INNH2", "INNH3", "INNH4", "INNH5", "SIDA",
                    "FORTS","STATUS","REV", "RevDate", "UTSKRIVEN","ANM1","ANM2","ANM3","ANM4","ANM5","PROJNR", "RIT" };
                        // In non-telereg databases these field names are added as columns even
                        // when no drawing has them yet. BLANKETTYP, INNH1 and INNH2 drop out
                        // through the pseudo-tag list, and RevDate because the query already
                        // returns it.
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (dtA.Columns.Contains(item))
                                continue;
                            dtA.Columns.Add(item);
                        }
                    }
                    else
                    {
                        // Telereg databases add only PROJNR and RIT here; other fields appear only
                        // through the property scan below.
                        string[] telereg = { "PROJNR", "RIT" };
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (dtA.Columns.Contains(item))
                                continue;
                            dtA.Columns.Add(item);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Error: 835 " + ex.Message + " " + ex.StackTrace);
                }
                // The names skipped here still exist as property rows; they are just not given
                // columns.
                for (int i = 0; i < drTags.Length; i++)
                {
                    if (drTags[i]["dwp_sname"] == null)
                        continue;
                    if (drTags[i]["dwp_sname"] == DBNull.Value)
                        continue;
                    string tag = Convert.ToString(drTags[i]["dwp_sname"]);
                    if (tag == string.Empty)
                        continue;
                    if (avoidPseudoTags.Contains(tag.ToLower()))
                        continue;
                    //If the drawing attribut does not exist in the current mainform controls then add it as column
                    try
                    {
                        // Control.ControlCollection.Find with true searches all nested controls by
                        // name. A property named like a main-form control gets no column.
                        // DataColumnCollection.Contains ignores case, so names that differ only in
                        // case share one column.
                        if (GblVal.MainFormControls.Find(tag, true).ToArray().Length == 0)
                        {
                            if (dtA.Columns.Contains(tag))
                                continue;
                            try
                            {
                                dtA.Columns.Add(tag);
                            }
                            catch (System.Exception ex)
                            {
                                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 813 " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                bool hasSearchPath = false;
                List<bool> rebuildSearchPath = new List<bool>();
                // Pivot step: each drawing's property rows are copied into the columns of the same
                // name. Rows arrive in dwp_lkey order, so when a name is repeated, the newest row
                // wins. Properties without a column are ignored.
                for (int i = 0; i < dtA.Rows.Count; i++)
                {
                    // DataTable.Select filters the in-memory property rows by drawing key, once
                    // per drawing.
                    DataRow[] drr = dtP.Select("dwp_dwg_lkey=" + dtA.Rows[i]["dwg_lkey"].ToString());
                    hasSearchPath = false;
                    string dwg_fullsearchpath = dtA.Rows[i]["SearchPath"].ToString();
                    for (int k = 0; k < drr.Length; k++)
                    {
                        if (dtA.Columns.Contains(drr[k]["dwp_sname"].ToString()))
                        {
                            // The column indexer also ignores case, so a property named revdate
                            // fills the RevDate column.
                            dtA.Rows[i][drr[k]["dwp_sname"].ToString()] = drr[k]["dwp_svalue"].ToString();
                        }
                        if (drr[k]["dwp_sname"].ToString().ToLower() == "dwg_rsearchpath")
                        {
                            hasSearchPath = true;
                        }
                    }
                    rebuildSearchPath.Add(hasSearchPath);
                    // A drawing with no dwg_RSearchPath row gets one now, computed from its stored
                    // SearchPath relative to the database folder; an empty result becomes .\. The
                    // insert runs at once on the shared connection, so the next call finds the
                    // row.
                    if (!hasSearchPath)
                    {
                        //missmatch in tdrawing list searchpath and tdrawingprop dwg_rsearchpath
                        //the lisp used search path from current app but the internal temp path is the working folder path so both works fine
                        string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new DirectoryInfo(dwg_fullsearchpath).FullName + "\\");
                        if (string.IsNullOrEmpty(dwg_RSearchPath))
                        {
                            dwg_RSearchPath = ".\\";
                        }
                        sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + dtA.Rows[i]["dwg_lkey"].ToString() + ",'dwg_RSearchPath','" + SqlText(dwg_RSearchPath) + "')";
                        command = new SQLiteCommand(sql, m_dbConnection);
                        command.ExecuteNonQuery();
                        if (!dtA.Columns.Contains("dwg_RSearchPath"))
                        {
                            dtA.Columns.Add("dwg_RSearchPath");
                        }
                        dtA.Rows[i]["dwg_RSearchPath"] = dwg_RSearchPath;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 830 " + ex.Message + " " + ex.StackTrace);
            }
            return dtA;
        } 
        #endregion

        #region public static DataTable GetDrawingListFiltered(string[] dwg_lkeys)
        /// <summary>
        /// Same as GetDrawingList but limited to the given keys. SqlKeys drops entries that are not
        /// integers, and if none remain the result is an empty table.
        /// </summary>
        public static DataTable GetDrawingListFiltered(string[] dwg_lkeys)
        {
            // The same SqlKeys list also filters the property query below, so both queries cover
            // the same drawings.
            string sql = "select dwg_lkey,dwg_sfilename,dwg_SearchPath SearchPath, dwg_FileName FileName, dwg_CreationDate CreationDate, BLANKETTYP, replace(dwg_FileName,'.dwg','') DrawingName, INNH1,INNH2, Date, RevDate from tdrawinglist where dwg_lkey in (" + SqlKeys(dwg_lkeys) + ") order by dwg_lkey";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dtA = new DataTable();
            sda.Fill(dtA);

            DataTable dtP = new DataTable();
            try
            {
                sql = "select dwp_lkey, dwp_dwg_lkey, dwp_sname, dwp_svalue from tdrawingproperties where dwp_dwg_lkey in (" + SqlKeys(dwg_lkeys) + ") order by dwp_lkey";
                SQLiteCommand command2 = new SQLiteCommand(sql, m_dbConnection);
                SQLiteDataAdapter sda2 = new SQLiteDataAdapter(command2);
                sda2.Fill(dtP);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 795 " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                //No need to have these pseudo tagnames as columns
                string[] avoidPseudoTags = { "blankettyp", "drawingname", "innh1", "innh2", "date", "revd", "dwg_from_telereg",
        "objektdisplaymember", "objektstandard","objektvaluemember","objekthiddendisplaymember","filnamn","blankettyplistselectedvalue","stycklista","system.data.datatable"
                };
                DataRow[] drTags = dtP.DefaultView.ToTable(true, "dwp_sname").Rows.OfType<DataRow>().ToArray();
                try
                {
                    //Add all external fields if not telereg
                    if (!IS_DWG_FROM_TELEREG())
                    {
                        //This fields are really the same but different names
                        string[] telereg = { "BLANKETTYP", "OBJEKT1", "OBJEKT2", "DOKBET1", "DOKBET2", "INNH1", "INNH2", "INNH3", "INNH4", "INNH5", "SIDA",
                    "FORTS","STATUS","REV", "RevDate", "UTSKRIVEN","ANM1","ANM2","ANM3","ANM4","ANM5","PROJNR", "RIT" };
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (dtA.Columns.Contains(item))
                                continue;
                            dtA.Columns.Add(item);
                        }
                    }
                    else
                    {
                        string[] telereg = { "PROJNR", "RIT" };
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (dtA.Columns.Contains(item))
                                continue;
                            dtA.Columns.Add(item);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Error: 835 " + ex.Message + " " + ex.StackTrace);
                }
                for (int i = 0; i < drTags.Length; i++)
                {
                    if (drTags[i]["dwp_sname"] == null)
                        continue;
                    if (drTags[i]["dwp_sname"] == DBNull.Value)
                        continue;
                    string tag = Convert.ToString(drTags[i]["dwp_sname"]);
                    if (tag == string.Empty)
                        continue;
                    if (avoidPseudoTags.Contains(tag.ToLower()))
                        continue;
                    //If the drawing attribut does not exist in the current mainform controls then add it as column
                    try
                    {
                        if (GblVal.MainFormControls.Find(tag, true).ToArray().Length == 0)
                        {
                            if (dtA.Columns.Contains(tag))
                                continue;
                            try
                            {
                                dtA.Columns.Add(tag);
                            }
                            catch (System.Exception ex)
                            {
                                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 813 " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                bool hasSearchPath = false;
                List<bool> rebuildSearchPath = new List<bool>();
                for (int i = 0; i < dtA.Rows.Count; i++)
                {
                    DataRow[] drr = dtP.Select("dwp_dwg_lkey=" + dtA.Rows[i]["dwg_lkey"].ToString());
                    hasSearchPath = false;
                    string dwg_fullsearchpath = dtA.Rows[i]["SearchPath"].ToString();
                    for (int k = 0; k < drr.Length; k++)
                    {
                        if (dtA.Columns.Contains(drr[k]["dwp_sname"].ToString()))
                        {
                            dtA.Rows[i][drr[k]["dwp_sname"].ToString()] = drr[k]["dwp_svalue"].ToString();
                        }
                        if (drr[k]["dwp_sname"].ToString().ToLower() == "dwg_rsearchpath")
                        {
                            hasSearchPath = true;
                        }
                    }
                    rebuildSearchPath.Add(hasSearchPath);
                    if (!hasSearchPath)
                    {
                        //missmatch in tdrawing list searchpath and tdrawingprop dwg_rsearchpath
                        //the lisp used search path from current app but the internal temp path is the working folder path so both works fine
                        string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new DirectoryInfo(dwg_fullsearchpath).FullName + "\\");
                        if (string.IsNullOrEmpty(dwg_RSearchPath))
                        {
                            dwg_RSearchPath = ".\\";
                        }
                        sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + dtA.Rows[i]["dwg_lkey"].ToString() + ",'dwg_RSearchPath','" + SqlText(dwg_RSearchPath) + "')";
                        command = new SQLiteCommand(sql, m_dbConnection);
                        command.ExecuteNonQuery();
                        if (!dtA.Columns.Contains("dwg_RSearchPath"))
                        {
                            dtA.Columns.Add("dwg_RSearchPath");
                        }
                        dtA.Rows[i]["dwg_RSearchPath"] = dwg_RSearchPath;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 830 " + ex.Message + " " + ex.StackTrace);
            }
            return dtA;
        } 
        #endregion

        /// <summary>
        /// Lists the drawings whose activelist property is 1. The only property rows read are these
        /// drawings' activelist and dwg_RSearchPath rows, and they alone feed the tag columns and
        /// the pivot below, so other properties of these drawings are not filled in here.
        /// </summary>
        public static DataTable GetActiveDrawingList()
        {
            DataTable drdt = new DataTable();
            try
            {
                // Only rows whose value is exactly the text 1 count; updateDrawingDataActiveList
                // stores the value as it is given. The stored relative paths come along, so a
                // drawing that has one does not get another below.
                string sql = "select dwp_lkey, dwp_dwg_lkey, dwp_sname, dwp_svalue from tdrawingproperties where dwp_dwg_lkey in (select dwp_dwg_lkey from tdrawingproperties where dwp_sname = 'activelist' and dwp_svalue='1') and ((dwp_sname = 'activelist' and dwp_svalue='1') or lower(dwp_sname) = 'dwg_rsearchpath') order by dwp_lkey";
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
                sda.Fill(drdt);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 795 " + ex.Message + " " + ex.StackTrace);
            }

            // The keys come from the integer dwp_dwg_lkey column and are joined without SqlKeys.
            // With no active drawings, the IN list is empty and the table has no rows.
            string[] dwg_LKeys = drdt.Rows.OfType<DataRow>().Select(r => Convert.ToString(r["dwp_dwg_lkey"])).Distinct().ToArray();
            string sql2 = "select dwg_lkey,dwg_sfilename,dwg_SearchPath SearchPath, dwg_FileName FileName, dwg_CreationDate CreationDate, BLANKETTYP, replace(dwg_FileName,'.dwg','') DrawingName, INNH1,INNH2, Date, RevDate from tdrawinglist where dwg_lkey in (" + string.Join(",", dwg_LKeys) + ") order by dwg_lkey";
            SQLiteCommand command2 = new SQLiteCommand(sql2, m_dbConnection);
            SQLiteDataAdapter sda2 = new SQLiteDataAdapter(command2);

            DataTable drwdt = new DataTable();
            sda2.Fill(drwdt);

            try
            {
                //No need to have these pseudo tagnames as columns
                string[] avoidPseudoTags = { "blankettyp", "drawingname", "innh1", "innh2", "date", "revd", "dwg_from_telereg",
        "objektdisplaymember", "objektstandard","objektvaluemember","objekthiddendisplaymember","filnamn","blankettyplistselectedvalue","stycklista","system.data.datatable"
                };
                DataRow[] drTags = drdt.DefaultView.ToTable(true, "dwp_sname").Rows.OfType<DataRow>().ToArray();
                try
                {
                    //Add all external fields if not telereg
                    if (!IS_DWG_FROM_TELEREG())
                    {
                        //This fields are really the same but different names
                        string[] telereg = { "BLANKETTYP", "OBJEKT1", "OBJEKT2", "DOKBET1", "DOKBET2", "INNH1", "INNH2", "INNH3", "INNH4", "INNH5", "SIDA",
                    "FORTS","STATUS","REV", "RevDate", "UTSKRIVEN","ANM1","ANM2","ANM3","ANM4","ANM5","PROJNR", "RIT" };
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (drwdt.Columns.Contains(item))
                                continue;
                            drwdt.Columns.Add(item);
                        }
                    }
                    else
                    {
                        string[] telereg = { "PROJNR", "RIT" };
                        foreach (string item in telereg)
                        {
                            if (item == null)
                                continue;
                            if (item == string.Empty)
                                continue;
                            if (avoidPseudoTags.Contains(item.ToLower()))
                                continue;
                            if (drwdt.Columns.Contains(item))
                                continue;
                            drwdt.Columns.Add(item);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Error: 835 " + ex.Message + " " + ex.StackTrace);
                }
                for (int i = 0; i < drTags.Length; i++)
                {
                    if (drTags[i]["dwp_sname"] == null)
                        continue;
                    if (drTags[i]["dwp_sname"] == DBNull.Value)
                        continue;
                    string tag = Convert.ToString(drTags[i]["dwp_sname"]);
                    if (tag == string.Empty)
                        continue;
                    if (avoidPseudoTags.Contains(tag.ToLower()))
                        continue;
                    //If the drawing attribut does not exist in the current mainform controls then add it as column
                    try
                    {
                        if (GblVal.MainFormControls.Find(tag, true).ToArray().Length == 0)
                        {
                            if (drwdt.Columns.Contains(tag))
                                continue;
                            try
                            {
                                drwdt.Columns.Add(tag);
                            }
                            catch (System.Exception ex)
                            {
                                MessageBox.Show(ex.Message + " " + ex.StackTrace);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 813 " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                bool hasSearchPath = false;
                List<bool> rebuildSearchPath = new List<bool>();
                for (int i = 0; i < drwdt.Rows.Count; i++)
                {
                    DataRow[] drr = drdt.Select("dwp_dwg_lkey=" + drwdt.Rows[i]["dwg_lkey"].ToString());
                    hasSearchPath = false;
                    string dwg_fullsearchpath = drwdt.Rows[i]["SearchPath"].ToString();
                    for (int k = 0; k < drr.Length; k++)
                    {
                        if (drwdt.Columns.Contains(drr[k]["dwp_sname"].ToString()))
                        {
                            drwdt.Rows[i][drr[k]["dwp_sname"].ToString()] = drr[k]["dwp_svalue"].ToString();
                        }
                        if (drr[k]["dwp_sname"].ToString().ToLower() == "dwg_rsearchpath")
                        {
                            hasSearchPath = true;
                        }
                    }
                    rebuildSearchPath.Add(hasSearchPath);
                    if (!hasSearchPath)
                    {
                        //missmatch in tdrawing list searchpath and tdrawingprop dwg_rsearchpath
                        //the lisp used search path from current app but the internal temp path is the working folder path so both works fine
                        string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new DirectoryInfo(dwg_fullsearchpath).FullName + "\\");
                        if (string.IsNullOrEmpty(dwg_RSearchPath))
                        {
                            dwg_RSearchPath = ".\\";
                        }
                        string sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + drwdt.Rows[i]["dwg_lkey"].ToString() + ",'dwg_RSearchPath','" + SqlText(dwg_RSearchPath) + "')";
                        SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                        command.ExecuteNonQuery();
                        if (!drwdt.Columns.Contains("dwg_RSearchPath"))
                        {
                            drwdt.Columns.Add("dwg_RSearchPath");
                        }
                        drwdt.Rows[i]["dwg_RSearchPath"] = dwg_RSearchPath;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error Ln 830 " + ex.Message + " " + ex.StackTrace);
            }
            return drwdt;
        }

        /// <summary>
        /// Reads the drawing list of another database file through its own connection, without the
        /// property pivot. Returns null when the file is missing.
        /// </summary>
        public static DataTable GetDrawingList(string dbfullfilename)
        {
            if (!validateDBFileExists(dbfullfilename))
            {
                return null;
            }
            SQLiteConnection Dbcon = new SQLiteConnection("Data Source=" + dbfullfilename + ";Version=3;");
            Dbcon.Open();
            // Correlated subquery: for each list row it returns that drawing's dwg_RSearchPath
            // value, or null when there is none. If there are several such rows, SQLite uses the
            // first one it finds.
            string joinedtable = ", (select dwp_svalue from tdrawingproperties where dwp_dwg_lkey = dwg_lkey and dwp_sname = 'dwg_RSearchPath') dwg_RSearchPath ";
            string sql = "select dwg_lkey,dwg_sfilename,dwg_SearchPath SearchPath, dwg_FileName FileName, dwg_CreationDate CreationDate, BLANKETTYP, replace(dwg_FileName,'.dwg','') DrawingName, INNH1,INNH2, Date, RevDate " + joinedtable + " from tdrawinglist order by dwg_lkey";
            SQLiteCommand command = new SQLiteCommand(sql,Dbcon);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            foreach (DataRow item in dt.Rows)
            {
                // A null or empty value is replaced by .\ only in the returned DataTable; nothing
                // is written back to the database.
                if (item["dwg_RSearchPath"] == DBNull.Value || string.IsNullOrEmpty(Convert.ToString(item["dwg_RSearchPath"])))
                {
                    string path = GblVal.GetRelativePath(new FileInfo(dbfullfilename).Directory.FullName + "\\", new DirectoryInfo(Convert.ToString(item["SearchPath"])).FullName + "\\");
                    item["dwg_RSearchPath"] = ".\\";
                }
            }
            return dt;
        }

        /// <summary>
        /// Single-drawing form of GetDrawingList(string), run on the shared connection. It returns
        /// the same columns and uses the same .\ default for a missing dwg_RSearchPath, with
        /// nothing written back.
        /// </summary>
        public static DataTable GetDrawingDataRow(int dwg_lkey)
        {
            string joinedtable = ", (select dwp_svalue from tdrawingproperties where dwp_dwg_lkey = dwg_lkey and dwp_sname = 'dwg_RSearchPath') dwg_RSearchPath ";
            string sql = "select dwg_lkey,dwg_sfilename,dwg_SearchPath SearchPath, dwg_FileName FileName, dwg_CreationDate CreationDate, BLANKETTYP, replace(dwg_FileName,'.dwg','') DrawingName, INNH1,INNH2, Date, RevDate " + joinedtable + " from tdrawinglist where dwg_lkey=" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            foreach (DataRow item in dt.Rows)
            {
                if (item["dwg_RSearchPath"] == DBNull.Value || string.IsNullOrEmpty(Convert.ToString(item["dwg_RSearchPath"])))
                {
                    string path = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", new DirectoryInfo(Convert.ToString(item["SearchPath"])).FullName + "\\");
                    item["dwg_RSearchPath"] = ".\\";
                }
            }
            return dt;
        }

        /// <summary>
        /// Returns all project properties as a name/value map, with DOKBET2 removed. Any exception
        /// is swallowed and the map built so far is returned, which is empty if the query failed.
        /// </summary>
        public static iutility.DataMap getProjectData()
        {
            iutility.DataMap proj = new iutility.DataMap();
            try
            {
                string sql = "select pro_sname, pro_svalue from tprojectproperties";
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
                DataTable dt = new DataTable();
                sda.Fill(dt);

                proj = new iutility.DataMap(dt);
                proj.Remove("DOKBET2");
            }
            catch (System.Exception ex)
            {
            }
            return proj;
        }

        /// <summary>
        /// Returns every row of tprojectdata, the history of all users included, with pro_username
        /// left for the caller to filter. Returns null when no project path is set, its file is
        /// missing or the table does not exist. TableExists may reopen the shared connection along
        /// the way.
        /// </summary>
        public static DataTable getProjectDataCurrentUser()
        {
            if (GblVal.CurrentProjectPath != null && File.Exists(GblVal.CurrentProjectPath))
            {
                if (TableExists("tprojectdata"))
                {
                    string sql = "select * from tprojectdata ";
                    SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                    SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
                    DataTable dt = new DataTable();
                    sda.Fill(dt);
                    return dt;
                }
            }
            return null;
        }

        /// <summary>
        /// Merges one drawing's properties with its INNH1, INNH2 and RevDate list columns, which
        /// replace any properties of the same names, and then appends the project properties. If
        /// the list does not hold exactly one row for the key, a message box is shown and the
        /// properties are used alone.
        /// </summary>
        public static iutility.DataMap getDrawingData(int dwg_lkey)
        {
            string sql = "select dwp_sname, dwp_svalue from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            iutility.DataMap dw = new iutility.DataMap(dt);
            //must include those fields table tdrawinglist
            sql = "select INNH1, INNH2, RevDate from tdrawinglist where dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command2 = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda2 = new SQLiteDataAdapter(command2);
            DataTable dt2 = new DataTable();
            sda2.Fill(dt2);
            // dwg_lkey is the primary key, so a known key yields one row; an unknown or deleted
            // key yields none and takes the message path.
            if (dt2.Rows.Count == 1)
            {
                dw.SetParam("INNH1", dt2.Rows[0]["INNH1"]);
                dw.SetParam("INNH2", dt2.Rows[0]["INNH2"]);
                dw.SetParam("RevDate", dt2.Rows[0]["RevDate"]);
            }
            else
            {
                MessageBox.Show("Error " + sql + " returns more than " + dt2.Rows.Count.ToString() + " row");
            }
            dw.Append(DataAccess.getProjectData());
            return dw;
        }

        /// <summary>
        /// Same as getDrawingData, but without appending the project properties.
        /// </summary>
        public static iutility.DataMap getDrawingDatafromtab3(int dwg_lkey)
        {
            string sql = "select dwp_sname, dwp_svalue from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            iutility.DataMap dw = new iutility.DataMap(dt);
            //must include those fields table tdrawinglist
            sql = "select INNH1, INNH2, RevDate from tdrawinglist where dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command2 = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda2 = new SQLiteDataAdapter(command2);
            DataTable dt2 = new DataTable();
            sda2.Fill(dt2);
            if (dt2.Rows.Count == 1)
            {
                dw.SetParam("INNH1", dt2.Rows[0]["INNH1"]);
                dw.SetParam("INNH2", dt2.Rows[0]["INNH2"]);
                dw.SetParam("RevDate", dt2.Rows[0]["RevDate"]);
            }
            else
            {
                MessageBox.Show("Error " + sql + " returns more than " + dt2.Rows.Count.ToString() + " row");
            }
            return dw;
        }

        #region public static bool IS_DWG_FROM_TELEREG()
        /// <summary>
        /// Database-wide check: returns true when any drawing has a DWG_FROM_TELEREG property whose
        /// value is yes in any case. Each call runs a query, and the update methods call it once
        /// per key.
        /// </summary>
        public static bool IS_DWG_FROM_TELEREG()
        {
            string sql = "select dwp_sname, dwp_svalue from tdrawingproperties where dwp_sname='DWG_FROM_TELEREG'";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            // Convert.ToString turns a null value into an empty string, so null rows simply do not
            // match.
            DataRow dr = dt.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["dwp_svalue"]).ToLower() == "yes").FirstOrDefault();
            if (dr != null)
            {
                return true;
            }
            return false;
        }
	#endregion
        /// <summary>
        /// Deletes the drawing file first and its database rows after. Any failure to delete the
        /// file shows the file-is-open message and returns before the database is touched, so the
        /// entry stays in the list.
        /// </summary>
        public static void deleteDrawing(int dwg_lkey, string dwgfullfilename)
        {
            try
            {
                // A file already gone from disk is not an error: the deletion is skipped and the
                // rows are still removed.
                if (File.Exists(dwgfullfilename))
                    File.Delete(dwgfullfilename);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Filen är öppen. Stäng filen för att radera filen från databasen och hårddisken.", productcaption);
                return;
            }
            try
            {
                string sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tdrawinglist where dwg_lkey =" + dwg_lkey.ToString();
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Fel uppstått! Raderar fil från databasen." + ex.Message + " " + ex.StackTrace, productcaption);
            }
        }

        /// <summary>
        /// Removes the drawing's property rows and its list row, but leaves the file on disk.
        /// </summary>
        public static void deleteDrawingFromList(int dwg_lkey, string dwgfullfilename)
        {
            try
            {
                string sql = "delete from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "delete from tdrawinglist where dwg_lkey =" + dwg_lkey.ToString();
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Fel uppstått! Raderar fil från databasen." + ex.Message + " " + ex.StackTrace, productcaption);
            }
        }

        /// <summary>
        /// Returns the code/description pairs from tobjekt as OBJEKT items, creating the table
        /// first when the database lacks it. An empty table gives an empty array, not null.
        /// </summary>
        public static OBJEKT[] GetObjekt()
        {
            string sql = "SELECT name FROM sqlite_master WHERE type='table' AND name='tobjekt'";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            // sqlite_master holds one row per table, so no rows here means tobjekt is missing.
            if (dt.Rows.Count == 0)
            {
                sql = "create table if not exists tobjekt (obj_lkey integer primary key autoincrement, obj_scode varchar(250), obj_sdesc varchar(250))";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }


            sql = "select obj_scode ValueMember, obj_sdesc DisplayMember from tobjekt";
            command = new SQLiteCommand(sql, m_dbConnection);
            sda = new SQLiteDataAdapter(command);
            dt = new DataTable();
            sda.Fill(dt);
            OBJEKT[] objekt = new OBJEKT[0];
            if (dt.Rows.Count != 0)
            {
                // The query's column aliases match OBJEKT's properties: ValueMember for the code
                // and DisplayMember for the description.
                objekt = dt.Rows.Cast<DataRow>().Select(r => new OBJEKT() { DisplayMember = Convert.ToString(r["DisplayMember"]), ValueMember = Convert.ToString(r["ValueMember"]) }).ToArray();
            }
            return objekt;
        }

        #region public static void AddObjekt(OBJEKT objekt)
        /// <summary>
        /// Adds one code/description pair to tobjekt through its own connection to the current
        /// project file, creating the table if needed. Any error is shown together with the project
        /// path.
        /// </summary>
        public static void AddObjekt(OBJEKT objekt)
        {
            try
            {
                // Checked before opening, because opening a SQLite connection to a missing path
                // would create a new empty file there.
                if (!validateDBFileExists(GblVal.CurrentProjectPath)) { return; }
                using (SQLiteConnection Dbcon = new SQLiteConnection("Data Source=" + GblVal.CurrentProjectPath + ";Version=3;"))
                {
                    Dbcon.Open();
                    string sql = "SELECT name FROM sqlite_master WHERE type='table' AND name='tobjekt'";
                    SQLiteCommand command = new SQLiteCommand(sql, Dbcon);
                    SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
                    DataTable dt = new DataTable();
                    sda.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        sql = "create table if not exists tobjekt (obj_lkey integer primary key autoincrement, obj_scode varchar(250), obj_sdesc varchar(250))";
                        command = new SQLiteCommand(sql, Dbcon);
                        command.ExecuteNonQuery();
                    }
                    using (SQLiteCommand cmd = new SQLiteCommand(Dbcon))
                    {
                        using (SQLiteTransaction transaction = Dbcon.BeginTransaction())
                        {
                            cmd.CommandText = "insert into tobjekt (obj_scode, obj_sdesc) values('" + SqlText(objekt.ValueMember) + "','" + SqlText(objekt.DisplayMember) + "')";
                            cmd.ExecuteNonQuery();
                            transaction.Commit();
                        }
                    }
                    Dbcon.Close();
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("ERROR LN 854 " + ex.Message + " " + ex.StackTrace + " " + GblVal.CurrentProjectPath);
            }
        }
        #endregion


        /// <summary>
        /// Replaces the tenvproperties table in the given database file with the names and values
        /// from cenvs. The table is dropped and recreated, so only this call's entries remain, and
        /// all the inserts share one transaction.
        /// </summary>
        public static void BulkInsert(iutility.DataMap cenvs, FileInfo sqlitedbfilename, bool isSaveLayer)
        {
            using (SQLiteConnection Dbcon = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                Dbcon.Open();
                // Dropping the table first also discards any earlier column layout.
                string sql = "drop table if exists tenvproperties";
                SQLiteCommand command = new SQLiteCommand(sql, Dbcon);
                int result = command.ExecuteNonQuery();
                sql = "create table tenvproperties (env_lkey integer primary key autoincrement, env_sname varchar(250), env_svalue varchar(250))";
                command = new SQLiteCommand(sql, Dbcon);
                result = command.ExecuteNonQuery();

                using (SQLiteCommand cmd = new SQLiteCommand(Dbcon))
                {
                    using (SQLiteTransaction transaction = Dbcon.BeginTransaction())
                    {
                        foreach (string name in cenvs.GetKeys())
                        {
                            //T_
                            string sname = name;
                            // A TSysLTR prefix has its R moved to the end: TSysLTR12 becomes
                            // TSysLT12R.
                            if (sname.StartsWith("TSysLTR"))
                            {
                                sname = "TSysLT" + name.Replace("TSysLTR", string.Empty) + "R";
                            }
                            // Every T_ becomes T-, so T_ABC becomes T-ABC. This step runs after
                            // the prefix rewrite.
                            if (sname.Contains("T_"))
                            {
                                sname = sname.Replace("T_", "T-");
                            }
                            cmd.CommandText = "insert into tenvproperties (env_sname, env_svalue) values('" + SqlText(sname) + "','" + SqlText(cenvs.GetStrParam(name))  + "')";
                            cmd.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }


                }

                Dbcon.Close();
            }
        }


        #region public static void RenameDrawing(FileInfo newdrawingfilename, int dwg_lkey)
        /// <summary>
        /// Points the drawing's list row at a new file name: the UNC full path, the UNC folder and
        /// the bare name. Property rows, including dwg_RSearchPath, are left as they are.
        /// </summary>
        public static void RenameDrawing(FileInfo newdrawingfilename, int dwg_lkey)
        {
            string sql = "update tdrawinglist set  dwg_sfilename='" + SqlText(GblVal.UNCPath(newdrawingfilename.FullName)) + "', dwg_SearchPath='" + SqlText(GblVal.UNCPath(newdrawingfilename.Directory.FullName)) + "', dwg_FileName='" + SqlText(newdrawingfilename.Name) + "' where dwg_lkey = " + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
        }
        #endregion
        #region public static void UpdateDrawingPath(FileInfo newdrawingfilename, int dwg_lkey)
        /// <summary>
        /// Moves a drawing entry to a new path. It updates the list row and any dwg_SearchPath and
        /// dwg_sfilename property rows, then updates or inserts dwg_RSearchPath relative to the
        /// database folder.
        /// </summary>
        public static void UpdateDrawingPath(FileInfo newdrawingfilename, int dwg_lkey)
        {
            string sql = "update tdrawinglist set  dwg_sfilename='" + SqlText(GblVal.UNCPath(newdrawingfilename.FullName)) + "', dwg_SearchPath='" + SqlText(GblVal.UNCPath(newdrawingfilename.Directory.FullName)) + "' where dwg_lkey = " + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // An UPDATE that matches no row does nothing, so drawings without these property
            // copies stay without them.
            sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(GblVal.UNCPath(newdrawingfilename.Directory.FullName)) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='dwg_SearchPath'";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(GblVal.UNCPath(newdrawingfilename.FullName)) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='dwg_sfilename'";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();

            // Computed from the UNC folder, whereas updateDrawingData uses the folder as it is
            // given.
            string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", GblVal.UNCPath(newdrawingfilename.Directory.FullName) + "\\");

            // getDrawingData is used only to see whether dwg_RSearchPath exists. It also loads the
            // project properties and may show its own message box.
            iutility.DataMap lDrawingData = DataAccess.getDrawingData(dwg_lkey);
            if (lDrawingData.Keys.Contains("dwg_RSearchPath"))
            {
                sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(dwg_RSearchPath) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='dwg_RSearchPath'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
            else
            {
                sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + dwg_lkey.ToString() + ",'dwg_RSearchPath','" + SqlText(dwg_RSearchPath) + "')";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
        }
        #endregion
        /// <summary>
        /// Deferred form of UpdateDrawingPath: it returns the list update and the dwg_RSearchPath
        /// update or insert for updateDrawingDataMSql. The choice between update and insert is made
        /// now, from the rows present at call time. The dwg_SearchPath and dwg_sfilename property
        /// rows are not touched.
        /// </summary>
        public static List<string> getSQLUpdateDrawingPath(FileInfo newdrawingfilename, int dwg_lkey)
        {
            List<string> queries = new List<string>();
            string sql = "select dwp_sname, dwp_lkey from tdrawingproperties where dwp_dwg_lkey =" + dwg_lkey.ToString();
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter sda = new SQLiteDataAdapter(command);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            iutility.DataMap drawingpropkeys = new iutility.DataMap(dt);
            sql = "update tdrawinglist set  dwg_sfilename='" + SqlText(GblVal.UNCPath(newdrawingfilename.FullName)) + "', dwg_SearchPath='" + SqlText(GblVal.UNCPath(newdrawingfilename.Directory.FullName)) + "' where dwg_lkey = " + dwg_lkey.ToString()+";";
            queries.Add(sql);
            string dwg_RSearchPath = GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + "\\", GblVal.UNCPath(newdrawingfilename.Directory.FullName) + "\\");
            iutility.DataMap lDrawingData = DataAccess.getDrawingData(dwg_lkey);
            if (lDrawingData.Keys.Contains("dwg_RSearchPath"))
            {
                sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(dwg_RSearchPath) + "' where dwp_dwg_lkey = " + dwg_lkey.ToString() + " and dwp_sname ='dwg_RSearchPath'";
            }
            else
            {
                sql = "insert into tdrawingproperties (dwp_dwg_lkey, dwp_sname, dwp_svalue) values(" + dwg_lkey.ToString() + ",'dwg_RSearchPath','" + SqlText(dwg_RSearchPath) + "')";
            }
            queries.Add(sql);
            return queries;
          
        }

        /// <summary>
        /// Applies project-wide values to every drawing: the Date column of all list rows, and all
        /// DATUM, RIT and PROJNR property rows, get the values from dm. Errors are shown in a
        /// message box, and the statements that already ran stay applied.
        /// </summary>
        public static void updateAllDrawingData(iutility.DataMap dm)
        {
            try
            {
                // There is no WHERE clause, so every drawing in the list is changed.
                string sql = "update tdrawinglist set Date ='" + SqlText(dm.GetStrParam("DATUM")) + "'";
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(dm.GetStrParam("DATUM")) + "' where dwp_sname='DATUM'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(dm.GetStrParam("RIT")) + "' where dwp_sname='RIT'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                sql = "update tdrawingproperties set dwp_svalue ='" + SqlText(dm.GetStrParam("PROJNR")) + "' where dwp_sname='PROJNR'";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks sqlite_master for a table with the given name on the shared connection, opening
        /// it first when it is closed. If that check or open throws, as reading State does when no
        /// connection exists yet, it reconnects to GblVal.CurrentProjectPath and opens again.
        /// </summary>
        public static bool TableExists(string tableName)
        {
            try
            {
                if (m_dbConnection.State == ConnectionState.Closed)
                {
                    m_dbConnection.Open();
                }
            }
            catch (System.Exception ex)
            {
                DataAccess.connectToDatabase(GblVal.CurrentProjectPath);
                if (m_dbConnection.State == ConnectionState.Closed)
                {
                    m_dbConnection.Open();
                }
            }
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.Connection = m_dbConnection;
                cmd.CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name";
                // The name is passed as a parameter, so it is matched as plain text.
                cmd.Parameters.AddWithValue("@name", tableName);
                using (SQLiteDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.Read())
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
    }
}
