/*
 * Stores the add-in's settings as name and value rows in SQLite files and sends selected values to
 * the host CAD program. A static connection opened by connectToDatabase serves the environment and
 * property reads, while most save, work-set, column and plot methods open their own short-lived
 * connection to the file they are given or to GblVal.ixderotelesettingsfilename. Environment
 * settings come out of tenvproperties through getCurrentSettings, which renames line-type keys and
 * builds the per-system savedata table. They go back in through saveCurrentSettings, which
 * converts text height, scale and style first, sends each key to the host by
 * GblVal.ParentModuleName and reverses the renaming before updating rows. Column, filter, work-set
 * and plot data are grouped by a save name, and each save deletes the earlier rows of its group
 * before inserting the new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;
using iutility;
namespace ValbeVik
{
    /// <summary>
    /// Holds only static members, so every caller shares m_dbConnection and savedata. The host
    /// branches compare the lowercased GblVal.ParentModuleName with "acad", "icad", "zwcad" and
    /// "bcad", and any other module name sends nothing to the host.
    /// </summary>
    public class IxdeRoTELESettingsBL
    {
        /// <summary>
        /// Shared connection set by connectToDatabase and used as is by getTELESettings,
        /// getCurrentSettings, saveChkMenuitemSettings, the first two statements of
        /// saveTELESettings and the Read methods for columns and filters. connectToDatabase must
        /// run before any of these, and each new call replaces the field with a freshly opened
        /// connection.
        /// </summary>
        static SQLiteConnection m_dbConnection;
        /// <summary>
        /// Opens m_dbConnection on the given file. When the file does not exist yet, it first
        /// builds a new database with both property tables and the environment defaults.
        /// </summary>
        public static void connectToDatabase(string dbfullfilename)
        {
            // Clears read-only attributes on the folder and the file first, so that the open
            // below, or the file creation in the new-file branch, can write.
            removeReadOnly(dbfullfilename);
            if (!File.Exists(dbfullfilename))
            {
                // The order matters in this branch: the empty file is created, the shared
                // connection is opened on it, and only then does createTable run, because
                // createTable issues its create statements through m_dbConnection.
                createNewDatabase(dbfullfilename);
                m_dbConnection = new SQLiteConnection("Data Source=" + dbfullfilename + ";Version=3;");
                m_dbConnection.Open();
                createTable(dbfullfilename);
            }
            else
            {
                // An existing file is opened as it stands, and nothing here checks that its tables
                // are present.
                m_dbConnection = new SQLiteConnection("Data Source=" + dbfullfilename + ";Version=3;");
                m_dbConnection.Open();
            }
        }
        /// <summary>
        /// Creates an empty SQLite file at the path through SQLiteConnection.CreateFile. In this
        /// class it is reached only after File.Exists has returned false.
        /// </summary>
        public static void createNewDatabase(string dbfullfilename)
        {
            removeReadOnly(dbfullfilename);
            SQLiteConnection.CreateFile(dbfullfilename);
        }
        // --------------------------------------------------create properties table in database
        public static void createTable(string dbfullfilename)
        {
            // Any exception ends the method without a message, so the caller cannot tell whether
            // the tables or the default rows were written.
            try
            {
                removeReadOnly(dbfullfilename);
                // The create statements run on m_dbConnection, so connectToDatabase must already
                // have opened it on this same file. tixderoteleproperties stays empty here and
                // gets its rows later from saveTELESettings.
                string sql = "create table tixderoteleproperties (tele_lkey integer primary key autoincrement, tele_sname varchar(250), tele_svalue varchar(250))";
                SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();

                sql = "create table tenvproperties (env_lkey integer primary key autoincrement, env_sname varchar(250), env_svalue varchar(250))";
                command = new SQLiteCommand(sql, m_dbConnection);
                command.ExecuteNonQuery();
                // Defaults for a new database, each key becoming one row of tenvproperties. Every
                // value is stored as text, so flags are the strings "true" and "false", and
                // numbers such as the scale factor "1" are parsed later by whoever reads them.
                DataMap data = new DataMap();
                data.SetParam("TPROFILE", "Standard system");
                data.SetParam("TTEXTSTYLE", "Standard");
                data.SetParam("TLAYSTANDARD", "Standard");
                data.SetParam("TSCALEFACTOR", "1");
                data.SetParam("TLTSCALEFACTOR", "1");
                data.SetParam("TTEXTHOJD", "Texthöjd 2,5 mm");
                data.SetParam("ThdText", "1.8");
                data.SetParam("TCOLTXT", "4");
                data.SetParam("TCOLTXTL", "1");
                data.SetParam("TLENDNINGNUMMER", "6");
                data.SetParam("avstang", "false");
                data.SetParam("kommandorad", "false");
                data.SetParam("dialogruta", "true");
                data.SetParam("radioSwelamNYA", "true");
                data.SetParam("radioSwelamGamla", "false");
                data.SetParam("Kopplasidamedfilnamn", "true");
                data.SetParam("chkShowRelativePathDC", "false");
                data.SetParam("chkActiveSelection", "false");
                data.SetParam("txtPROVP", "-ProvP");
                data.SetParam("chkkontrolleradb", "true");
                // The tab and discipline shown last, which saveselectedtab updates.
                data.SetParam("TabControl1SelectedIndex", "0");
                data.SetParam("activesystemkey", "btnTele");
                data.SetParam("lastsysteminstallning", "Standard");
                data.Append(TDsystem.getKraft());
                data.Append(TDsystem.getLineTypesR());
                // The TDsystem entries are appended after the fixed defaults, so both are inserted
                // in the same transaction below.
                data.Append(TDsystem.getTDsystem());
                // The inserts use a second connection on the same file. The transaction commits
                // all defaults together, so if an insert throws before Commit, the using block
                // disposes the transaction uncommitted and no default row is kept.
                using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + dbfullfilename + ";Version=3;"))
                {
                    cnn.Open();
                    using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                    {
                        using (SQLiteTransaction trans = cnn.BeginTransaction())
                        {
                            foreach (string sname in data.GetKeys())
                            {
                                // The single command object is reused for every row, so its
                                // parameters are cleared on each pass before the new pair is
                                // added.
                                sqlcom.CommandText = "insert into tenvproperties (env_sname, env_svalue) values(@sname, @svalue)";
                                sqlcom.Parameters.Clear();
                                sqlcom.Parameters.AddWithValue("@sname", sname);
                                sqlcom.Parameters.AddWithValue("@svalue", data.GetStrParam(sname));
                                sqlcom.ExecuteNonQuery();
                            }
                            trans.Commit();
                        }
                    }
                    cnn.Close();
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// saves the current settings in datamap to database from IxdeRopropertyform
        /// </summary>
        /// <param name="savedm"></param>
        public static void saveTELESettings(DataMap savedm)
        {
            // The create-if-missing lets this run on databases built before the table existed. The
            // delete then removes every earlier row, so no key left out of savedm survives.
            string sql = "create table if not exists tixderoteleproperties (tele_lkey integer primary key autoincrement, tele_sname varchar(250), tele_svalue varchar(250))";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
            // The delete runs on m_dbConnection and commits at once, before the inserts below, so
            // if an insert fails the table is left empty.
            sql = "delete from tixderoteleproperties";
            command = new SQLiteCommand(sql, m_dbConnection);
            command.ExecuteNonQuery();
            // The inserts use a separate connection on GblVal.ixderotelesettingsfilename, so
            // that file and the one m_dbConnection was opened on must be the same for the replace
            // to be complete.
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + GblVal.ixderotelesettingsfilename + ";Version=3;"))
            {
                cnn.Open();
                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in savedm.GetKeys())
                        {
                            sqlcom.CommandText = "insert into tixderoteleproperties (tele_sname, tele_svalue) values(@sname, @svalue)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@sname", sname);
                            sqlcom.Parameters.AddWithValue("@svalue", savedm.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }
        /// <summary>
        /// Returns the saved settings to datamap from IxdeRopropertyform
        /// </summary>
        /// <returns></returns>
        public static DataMap getTELESettings()
        {
            string sql = "select tele_sname, tele_svalue from tixderoteleproperties";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            DataMap data = new DataMap(table);
            return data;
        }
        /// <summary>
        /// Replaced on every getCurrentSettings call. It maps a system label plus slot, such as
        /// "Tele 6411", to a DataMap holding the nine settings of that slot.
        /// </summary>
        public static Hashtable savedata { get; set; }
        /// <summary>
        /// Retrieves the current selection from four tables for the colors use to layer
        /// </summary>
        /// <returns></returns>
        ///
        public static DataMap getCurrentSettings()
        {
            // The read goes through m_dbConnection, so connectToDatabase must already have opened
            // the settings database.
            string sql = "select env_sname, env_svalue from tenvproperties";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            DataMap data = new DataMap(table);
            // A database without the key TSysName6416 gets the map from TDsystem.getSystem6To10
            // appended in memory only; nothing is written back to the table here.
            if (!data.Keys.Contains("TSysName6416"))
            {
                data.Append(TDsystem.getSystem6To10());
            }

            // Values of keys containing tsysltw, in any case, lose their "mm" unit and are
            // lowercased and trimmed. For example, "0.35 mm" becomes "0.35", while a value without
            // "mm" keeps its original case.
            foreach (string key in data.Keys)
            {
                if (key.ToLower().Contains("tsysltw"))
                {
                    if (data.GetStrParam(key).ToLower().Contains("mm"))
                    {
                        data[key] = data.GetStrParam(key).ToLower().Replace("mm", string.Empty).Trim();
                    }
                }
            }

            // Copies every key into newdata and moves the trailing R of line-type keys to the
            // front, so "TSysLT6411R" becomes "TSysLTR6411". saveCurrentSettings reverses this
            // before writing, so the two mappings must stay in step.
            DataMap newdata = new DataMap();
            foreach (string key in data.Keys)
            {
                // saveCurrentSettings and DataAccess.BulkInsert store T_ keys as T-; they come
                // back under their control names.
                string nekey = Convert.ToString(key).Replace("T-", "T_");
                if (nekey.StartsWith("TSysLT") && nekey.EndsWith("R"))
                {
                    // Replace("R", ...) drops every capital R left after the prefix is cut. For
                    // the system keys built below the middle part is digits only, so just the
                    // number remains.
                    nekey = "TSysLTR" + nekey.Replace("TSysLT", string.Empty).Replace("R", string.Empty);
                    newdata[nekey] = data.GetStrParam(key);
                }
                else
                {
                    newdata[nekey] = data.GetStrParam(key);
                }
            }
            //SysN dict - start
            StringBuilder val = new StringBuilder(1000);
            // StyleList is set to an empty array, and nothing in this method fills it.
            List<string> stylelist = new List<string>();
            newdata["StyleList"] = stylelist.ToArray();
            // savedata gets a new Hashtable rather than being cleared, so a reference taken from
            // an earlier call keeps the old groups.
            savedata = new Hashtable();

            // Four systems times ten slots give forty groups. The system number is the second word
            // of each label: for "Data 643" and slot "10", matchenv is "64310", giving keys such
            // as "TSysName64310" and the savedata key "Data 64310".
            string[] sysmatchlist = new string[] { "Tele 641", "Data 643", "Säkerhet 644", "Brand 646" };
            string[] sysindex = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };


            for (int i = 0; i < sysmatchlist.Length; i++)
            {
                string sysname = sysmatchlist[i];
                for (int j = 0; j < sysindex.Length; j++)
                {
                    string matchenv = sysname.Split(' ')[1] + sysindex[j];
                    // The nine setting families kept per slot. A family with no row in the
                    // database is still added to both maps, with whatever GetStrParam returns for
                    // an absent key.
                    string[] envlist = new string[]  { "TSysName" + matchenv ,
                    "TLayCol" + matchenv ,
                    "TSysCol" + matchenv ,
                    "TLayLT" + matchenv ,
                    "TSysLT"+ matchenv ,
                    "TSysLT" + matchenv + "R" ,
                    "TSysLTW" + matchenv ,
                    "TLayDetD" + matchenv ,
                    "TLayColD" + matchenv  
                    };

                    DataMap dm = new DataMap();
                    foreach (string key in envlist)
                    {
                        string nekey = Convert.ToString(key);
                        // The same R move as in the loop above, so newdata and the slot group both
                        // carry the TSysLTR form of the key.
                        if (nekey.StartsWith("TSysLT") && nekey.EndsWith("R"))
                        {
                            nekey = "TSysLTR" + nekey.Replace("TSysLT", string.Empty).Replace("R", string.Empty);
                            newdata[nekey] = data.GetStrParam(key);
                            dm[nekey] = data.GetStrParam(key);
                        }
                        else
                        {
                            newdata[nekey] = data.GetStrParam(key);
                            dm[nekey] = data.GetStrParam(key);
                        }
                    }
                   
                    savedata[sysname + sysindex[j]] = dm;
                }
            }

            //SysN dict - end


            return newdata;
        }
        /// <summary>
        /// save the acad fileoption settings to  settings file
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void saveChkMenuitemSettings(string key, string value)
        {
            string sql = "update tenvproperties set env_svalue= @svalue where env_sname=@sname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@svalue", value);
            command.Parameters.AddWithValue("@sname", key);
            command.ExecuteNonQuery();
            GblVal.CurrentProperties = getCurrentSettings();
        }
        /// <summary>
        /// Saves the changes in datagridview to sqlite database and at the same time update the current env file
        /// </summary>
        /// <param name="cdataMap"></param>
        public static void saveCurrentSettings(DataMap cdataMap)
        {
            // Each helper runs in its own try, so a failure in one shows a message box and the
            // rest of the save still goes ahead.
            try
            {
                SetParentModule();
            }
            catch (Exception exx) { MessageBox.Show("Error SetParentModule Ln 285 " + exx.Message + " " + exx.StackTrace); }
            try
            {
                SetBLTScaleFactor(cdataMap);
            }
            catch (Exception exx) { MessageBox.Show("Error SetBLTScaleFactor Ln 295 " + exx.Message + " " + exx.StackTrace); }
            try
            {
                SetTEXTHOJD(cdataMap);
                SetTEXTHOJD_MONT(cdataMap);
                SetTEXTHOJD_FS(cdataMap);
            }
            catch (Exception exx) { MessageBox.Show("Error SetTEXTHOJD Ln 304 " + exx.Message + " " + exx.StackTrace); }
            // This first reload reads the rows as they stand before the save. The reload at the
            // end picks up the values committed below.
            GblVal.CurrentProperties = getCurrentSettings();
            // Project data is merged into the map so its keys are saved and sent along with the
            // settings. Unless GblVal.IxdeRoReg.Registered is the text "true" in any case, the
            // RIT, DATUM and PROJNR values are first copied to cmbRIT, cmbDATUM and cmbPROJNR.
            DataMap donaData = DataAccess.getProjectData();
            if (GblVal.IxdeRoReg.Registered != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.Registered) && GblVal.IxdeRoReg.Registered.ToLower() == "true") { }
            else
            {
                donaData["cmbRIT"] = donaData["RIT"];
                donaData["cmbDATUM"] = donaData["DATUM"];
                donaData["cmbPROJNR"] = donaData["PROJNR"];
            }
            cdataMap.Append(donaData);
            // The updates use a new connection on GblVal.ixderotelesettingsfilename, while
            // getCurrentSettings reads through m_dbConnection. Both must name the same file for
            // the final reload to see these changes.
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + GblVal.ixderotelesettingsfilename + ";Version=3;"))
            {
                cnn.Open();
                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        // For each key in turn: restore the stored name, pick the value, update
                        // the row unless AppInit is set, then send the pair to the host.
                        foreach (string sname in cdataMap.GetKeys())
                        {
                            // Counts the keys handled so far; ThreadCompleted at the end marks the
                            // whole save as done.
                            GblVal.ThreadIndex++;
                            string nsname = sname;
                            // Undoes the renaming done in getCurrentSettings, so "TSysLTR6411" is
                            // written back as "TSysLT6411R".
                            if (nsname.StartsWith("TSysLTR"))
                            {
                                nsname = "TSysLT" + sname.Replace("TSysLTR", string.Empty) + "R";
                            }
                            // Every "T_" in the name becomes "T-", and the changed name is used
                            // both for the row update and for the host key.
                            if (nsname.Contains("T_"))
                            {
                                nsname = nsname.Replace("T_", "T-");
                            }
                            string nvalue = cdataMap.GetStrParam(sname);
                            // When TKOPPLA is "true" in any case, each LayColD key takes the value
                            // of its LayCol key. For example, "TLayColD6411" is saved with the
                            // value of "TLayCol6411".
                            if (nsname.Contains("LayColD"))
                            {
                                if (Convert.ToString(cdataMap["TKOPPLA"]).ToLower() == "true")
                                {
                                    nvalue = (string)cdataMap[nsname.Replace("LayColD", "LayCol")];
                                }
                            }
                            
                            // While GblVal.AppInit is true, rows are left untouched and values
                            // only go to the host. An update for a name without a row changes
                            // nothing.
                            if (!GblVal.AppInit)
                            {
                                string sql = "update tenvproperties set env_svalue= @svalue where env_sname=@sname";
                                sqlcom.CommandText = sql;
                                sqlcom.Parameters.Clear();
                                sqlcom.Parameters.AddWithValue("@svalue", nvalue);
                                sqlcom.Parameters.AddWithValue("@sname", nsname);
                                sqlcom.ExecuteNonQuery();
                            }
                            // The acad branch uses InvokeacedSetEnv, while icad, zwcad and bcad
                            // share Invokesds_setenv. Any other module name skips the host step
                            // for that key.
                            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                            {
                                DLLWraper.InvokeacedSetEnv(nsname, nvalue);
                            }
                            else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                            {
                                DLLWraper.Invokesds_setenv(nsname, nvalue);
                            }
                        }
                        // The commit covers only the row updates on cnn. Host environment calls
                        // were already made inside the loop and are not undone if the commit
                        // fails.
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
            // This reload rebuilds CurrentProperties and savedata from the updated rows, and only
            // then is ThreadCompleted set.
            GblVal.CurrentProperties = getCurrentSettings();
            GblVal.ThreadCompleted = true;
        }// --end of saved method

        /// <summary>
        /// Sends TLTSCALEFACTOR unchanged to the host environment and keeps it in
        /// Properties.TLTSCALEFACTORVALUE. A null or empty value leaves both the host and the
        /// property as they were.
        /// </summary>
        private static void SetBLTScaleFactor(DataMap data)
        {
            string ltScalefactor = data.GetStrParam("TLTSCALEFACTOR");
            if (ltScalefactor == null || ltScalefactor == string.Empty) return;
            StringBuilder lts = new StringBuilder();
            lts.Append(ltScalefactor);
            // The host step follows the same module-name branches as the other helpers, but the
            // property below is set for any module name.
            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
            {
                DLLWraper.InvokeacedSetEnv("TLTSCALEFACTOR", ltScalefactor);
            }
            else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
            {
                DLLWraper.Invokesds_setenv("TLTSCALEFACTOR", ltScalefactor);
            }
            Properties.TLTSCALEFACTORVALUE = ltScalefactor;
        }

        /// <summary>
        /// Stores the lowercased module name in the host environment under ParentModuleName. Errors
        /// are shown in a message box here and not rethrown, so the caller's catch around this call
        /// does not see them.
        /// </summary>
        private static void SetParentModule()
        {
            try
            {
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    DLLWraper.InvokeacedSetEnv("ParentModuleName", GblVal.ParentModuleName.ToLower());
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    DLLWraper.Invokesds_setenv("ParentModuleName", GblVal.ParentModuleName.ToLower());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error 154 " + ex.Message + " " + ex.StackTrace, GblVal.productname);
            }
        }
        /// <summary>
        /// Turns the TMTEXTHOJD label into a number string, sends it to the host as TMhdText and
        /// stores it in data under the same key. "Texthöjd 3,0 mm" yields "3"; a label not in the
        /// list yields an empty string, which is still sent and stored.
        /// </summary>
        private static void SetTEXTHOJD_MONT(DataMap data)
        {
            string sVal = string.Empty;
            string tCurrhd = string.Empty;
            try
            {
                tCurrhd = data.GetStrParam("TMTEXTHOJD");
            }
            catch (Exception textEx)
            {
                MessageBox.Show("TMTEXTHOJD " + textEx.Message + " " + textEx.StackTrace);
            }
            try
            {
                // The labels must match exactly, including the comma and spacing. The same seven
                // labels appear in SetTEXTHOJD_FS and SetTEXTHOJD, so a new height has to be added
                // to all three switches.
                switch (tCurrhd)
                {
                    case "Texthöjd 1,8 mm":
                        sVal = "1.8";
                        break;
                    case "Texthöjd 2,5 mm":
                        sVal = "2.5";
                        break;
                    case "Texthöjd 3,0 mm":
                        sVal = "3";
                        break;
                    case "Texthöjd 3,5 mm":
                        sVal = "3.5";
                        break;
                    case "Texthöjd 5,0 mm":
                        sVal = "5";
                        break;
                    case "Texthöjd 7,0 mm":
                        sVal = "7";
                        break;
                    case "Texthöjd 10,0 mm":
                        sVal = "10";
                        break;
                }
            }
            catch (Exception texyEx)
            {
                MessageBox.Show("SETTMTEXTHOJD switch " + texyEx.Message + " " + texyEx.StackTrace);
            }
            // Only the acad call has its own try. An exception from the sds call goes up to the
            // caller's catch, and data["TMhdText"] is then left unset.
            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
            {
                try
                {
                    DLLWraper.InvokeacedSetEnv("TMhdText", sVal);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message + " " + exx.StackTrace);
                }

            }
            else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
            {
                DLLWraper.Invokesds_setenv("TMhdText", sVal);
            }
            data["TMhdText"] = sVal;
        }
        /// <summary>
        /// Same conversion as SetTEXTHOJD_MONT, but it reads TFTEXTHOJD and writes TFhdText. For
        /// example, "Texthöjd 7,0 mm" gives "7", and an unknown label gives an empty string.
        /// </summary>
        private static void SetTEXTHOJD_FS(DataMap data)
        {
            string sVal = string.Empty;
            string tCurrhd = string.Empty;
            try
            {
                tCurrhd = data.GetStrParam("TFTEXTHOJD");
            }
            catch (Exception textEx)
            {
                MessageBox.Show("TFTEXTHOJD " + textEx.Message + " " + textEx.StackTrace);
            }
            try
            {
                switch (tCurrhd)
                {
                    case "Texthöjd 1,8 mm":
                        sVal = "1.8";
                        break;
                    case "Texthöjd 2,5 mm":
                        sVal = "2.5";
                        break;
                    case "Texthöjd 3,0 mm":
                        sVal = "3";
                        break;
                    case "Texthöjd 3,5 mm":
                        sVal = "3.5";
                        break;
                    case "Texthöjd 5,0 mm":
                        sVal = "5";
                        break;
                    case "Texthöjd 7,0 mm":
                        sVal = "7";
                        break;
                    case "Texthöjd 10,0 mm":
                        sVal = "10";
                        break;
                }
            }
            catch (Exception texyEx)
            {
                MessageBox.Show("SET TFTEXTHOJD switch " + texyEx.Message + " " + texyEx.StackTrace);
            }
            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
            {
                try
                {
                    DLLWraper.InvokeacedSetEnv("TFhdText", sVal);
                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message + " " + exx.StackTrace);
                }

            }
            else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
            {
                DLLWraper.Invokesds_setenv("TFhdText", sVal);
            }
            data["TFhdText"] = sVal;
        }
        /// <summary>
        /// Converts the main height label into Properties.THDTEXTVALUE and derives the host
        /// TEXTSIZE from it and the line-type scale factor. It then writes THDTEXT and TTEXTHOJD
        /// back into data and finishes by applying the text style.
        /// </summary>
        private static void SetTEXTHOJD(DataMap data)
        {
            string tCurrhd = string.Empty;
            try
            {
                tCurrhd = data.GetStrParam("TTEXTHOJD");
            }
            catch (Exception textEx)
            {
                MessageBox.Show("TTEXTHOJD " + textEx.Message + " " + textEx.StackTrace);
            }
            try
            {
                // Unlike the other two helpers, an unknown label leaves Properties.THDTEXTVALUE at
                // whatever it held before. That earlier value is still used for the size and
                // stored below.
                switch (tCurrhd)
                {
                    case "Texthöjd 1,8 mm":
                        Properties.THDTEXTVALUE = "1.8";
                        break;
                    case "Texthöjd 2,5 mm":
                        Properties.THDTEXTVALUE = "2.5";
                        break;
                    case "Texthöjd 3,0 mm":
                        Properties.THDTEXTVALUE = "3";
                        break;
                    case "Texthöjd 3,5 mm":
                        Properties.THDTEXTVALUE = "3.5";
                        break;
                    case "Texthöjd 5,0 mm":
                        Properties.THDTEXTVALUE = "5";
                        break;
                    case "Texthöjd 7,0 mm":
                        Properties.THDTEXTVALUE = "7";
                        break;
                    case "Texthöjd 10,0 mm":
                        Properties.THDTEXTVALUE = "10";
                        break;
                }
                
            }
            catch (Exception texyEx)
            {
                MessageBox.Show("SETTEXTHOJD switch " + texyEx.Message + " " + texyEx.StackTrace);
            }

            // TEXTSIZE is the scale factor times the height. For example, TLTSCALEFACTOR "2" with
            // "Texthöjd 2,5 mm" gives 2 × 2.5 = 5.
            double currTxtsize = 0.0;
            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
            {
                try
                {
                    StringBuilder sbx = new StringBuilder(1000);
                    sbx.Append(data.GetStrParam("TLTSCALEFACTOR"));

                    // In this branch the factor stays 1.0 when the conversion throws, so the size
                    // falls back to the plain height.
                    double lknumberValue = 1.0;
                    try
                    {
                        double outvalue = 1.0;
                        lknumberValue = GblVal.ConvertToDouble(sbx.ToString().Trim());
                    }
                    catch (Exception exx)
                    {
                        MessageBox.Show("InvokeacedGetVar " + exx.Message + " sb : " + sbx.ToString(), GblVal.productname);
                    }


                    try
                    {
                        double outvalue = 1.0;
                        // TryParse uses the current culture. When it fails, GblVal.ConvertToDouble
                        // gets a second attempt, and if that throws too, the size stays 0.0 and a
                        // message box reports it.
                        if (double.TryParse(Properties.THDTEXTVALUE.Trim(), out outvalue))
                        {
                            currTxtsize = (lknumberValue * outvalue);
                        }
                        else
                        {
                            currTxtsize = (lknumberValue * GblVal.ConvertToDouble(Properties.THDTEXTVALUE.Trim()));
                        }

                    }
                    catch (Exception exx)
                    {
                        MessageBox.Show(exx.Message + " " + exx.StackTrace);
                    }

                    // The size is sent even when it stayed 0.0 after a failed conversion.
                    DLLWraper.InvokeacedSetVar("TEXTSIZE", currTxtsize);
                    DLLWraper.InvokeacedSetEnv("THDTEXT", Properties.THDTEXTVALUE);
                    DLLWraper.InvokeacedSetEnv("TTEXTHOJD", tCurrhd);

                }
                catch (Exception exx)
                {
                    MessageBox.Show(exx.Message + " " + exx.StackTrace);
                }

            }
            else if (GblVal.ParentModuleName.ToLower().Equals("icad") || GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
            {
                StringBuilder sbx = new StringBuilder(1000);

                sbx.Append(data.GetStrParam("TLTSCALEFACTOR"));

                // Here the factor starts at 0.0, so a scale factor that cannot be converted makes
                // the size 0 rather than the plain height.
                double lknumberValue = 0.0;
                try
                {

                    lknumberValue = GblVal.ConvertToDouble(sbx.ToString().Trim());
                }
                catch (Exception exx) { MessageBox.Show("Set LTS " + exx.Message + " sb : " + sbx.ToString(), GblVal.productname); }


                try
                {
                    currTxtsize = (lknumberValue * GblVal.ConvertToDouble(Properties.THDTEXTVALUE.Trim()));
                }
                catch (Exception exx) { MessageBox.Show("Set textsize " + exx.Message + " lts : " + lknumberValue.ToString() + " hdtext " + Properties.THDTEXTVALUE, GblVal.productname); }

                // For zwcad the TEXTSIZE variable is not set; the size goes to the environment key
                // TTEMPTEXTSIZE instead, formatted by ToString in the current culture.
                if (!GblVal.ParentModuleName.ToLower().Equals("zwcad"))
                {
                    DLLWraper.Invokesds_SetVar("TEXTSIZE", currTxtsize);            
                }
                else
                {
                    DLLWraper.Invokesds_setenv("TTEMPTEXTSIZE", currTxtsize.ToString());
                }

                DLLWraper.Invokesds_setenv("THDTEXT", Properties.THDTEXTVALUE);
                DLLWraper.Invokesds_setenv("TTEXTHOJD", tCurrhd);
            }
            // Writing THDTEXT and TTEXTHOJD back into data lets the main loop of
            // saveCurrentSettings save them. SetTextStyle runs last on the same map.
            Properties.TTEXTHOJDVALUE = tCurrhd;
            data["THDTEXT"] = Properties.THDTEXTVALUE;
            data["TTEXTHOJD"] = Properties.TTEXTHOJDVALUE;
            SetTextStyle(data);
        }
        /// <summary>
        /// Applies TTEXTSTYLE as the host's current text style when the host lists a style of that
        /// name, ignoring case. Otherwise, or if the list cannot be read, "Standard" is applied.
        /// Properties.TTEXTSTYLEVALUE always receives the requested name, and so does the
        /// environment key TTEXTSTYLE unless the host call before it throws. A style the drawing
        /// lacks thus sets TEXTSTYLE to Standard while TTEXTSTYLE keeps the requested name.
        /// </summary>
        private static void SetTextStyle(DataMap data)
        {
            string TTEXTSTYLE = string.Empty;
            try
            {
                TTEXTSTYLE = data.GetStrParam("TTEXTSTYLE");
            }
            catch (Exception textEx)
            {
                MessageBox.Show("SetTextStyle " + textEx.Message + " " + textEx.StackTrace);
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(TTEXTSTYLE);
            string[] currStyleList = new string[0];
            try
            {
                currStyleList = DLLWraper.GetTextStyleList().Where(t => t.ToLower() == sb.ToString().ToLower()).ToArray();
                if (currStyleList.Length == 0)
                {
                    sb = new StringBuilder();
                    sb.Append("Standard");
                }

            }
            catch (Exception ex) { sb = new StringBuilder(); sb.Append("Standard"); }

            try
            {
                // Each host gets its own call: acad and icad pass the StringBuilder, while zwcad
                // and bcad set the TEXTSTYLE system variable from a string.
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    DLLWraper.Invokeads_SetTextStyle("TEXTSTYLE", sb);
                    DLLWraper.InvokeacedSetEnv("TTEXTSTYLE", TTEXTSTYLE);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    
                    GblVal.AppendLog("b4 set textstye");
                    DLLWraper.Invokesds_SetTextStyle("TEXTSTYLE", sb);

                    GblVal.AppendLog("after set textstye");

                    DLLWraper.Invokesds_setenv("TTEXTSTYLE", TTEXTSTYLE);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    DLLWraper.SetSystemVariable("TEXTSTYLE", sb.ToString());
                    DLLWraper.Invokesds_setenv("TTEXTSTYLE", TTEXTSTYLE);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("IxdeRoTELESettings error setting TEXTSTYLE " + ex.Message, GblVal.productname);
            }
            Properties.TTEXTSTYLEVALUE = TTEXTSTYLE;
        }
        /// <summary>
        /// Insert all column/headings into sqlite database One row one column/heading
        /// </summary>
        /// <param name="projectname"> Displayed in project combobox e.g Projektinformation</param>
        /// <param name="cenvs">Current environmental setting of datagridview</param>
        /// <param name="sqlitedbfilename">Database file name</param>
        /// <param name="fsname">e.g c:\windows\PROFILE "Standard system"</param>
        public static void BulkInsert(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                // col_svalue is declared varchar(50), but SQLite does not enforce declared
                // lengths, so longer values are stored in full.
                string sql = "create table if not exists tcolumndisplay (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_sname varchar(250), col_svalue varchar(50))";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tcolumndisplay where col_fsname=@fsname and col_psname=@psname";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                command.Parameters.AddWithValue("@psname", projectname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;
                            sqlcom.CommandText = "insert into tcolumndisplay (col_psname,col_fsname, col_sname, col_svalue) values(@psname, @fsname, @sname, @svalue)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@psname", projectname);
                            sqlcom.Parameters.AddWithValue("@fsname", fsname);
                            sqlcom.Parameters.AddWithValue("@sname", nsname);
                            sqlcom.Parameters.AddWithValue("@svalue", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Same replace pattern for tfiltersettings, except that the delete matches on fsname
        /// alone. Save names are therefore shared across projects: saving a name for one project
        /// removes rows saved under that name for any other. projectname is still stored in each
        /// row.
        /// </summary>
        public static void BulkInsertFilter(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tfiltersettings (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_sname varchar(250), col_svalue varchar(50))";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tfiltersettings where col_fsname=@fsname ";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;
                            sqlcom.CommandText = "insert into tfiltersettings (col_psname,col_fsname, col_sname, col_svalue) values(@psname, @fsname, @sname, @svalue)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@psname", projectname);
                            sqlcom.Parameters.AddWithValue("@fsname", fsname);
                            sqlcom.Parameters.AddWithValue("@sname", nsname);
                            sqlcom.Parameters.AddWithValue("@svalue", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }
        /// <summary>
        /// Deletes a work set: finds the tworksetdef row for the project and save name, then
        /// removes it and every tworksetsettings row whose col_wid holds its key. Both tables are
        /// created first if missing, so the select does not fail on a new file. When no set
        /// matches, nothing is deleted.
        /// </summary>
        public static void DeleteWorkSet(string projectname, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                int cretbl = command.ExecuteNonQuery();
                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);
                cretbl = command.ExecuteNonQuery();

                string selectsql = "select col_lkey from tworksetdef where col_fsname=@fsname and col_psname=@psname";
                SQLiteCommand selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);

                int freelkey = 0;
                if (table.Rows.Count != 0)
                {
                    // Only the first matching definition is used; if several share the pair, the
                    // others and their drawings stay.
                    freelkey = Convert.ToInt32(table.Rows[0][0]);

                    //delete old
                    sql = "delete from tworksetdef where col_lkey = " + freelkey.ToString();
                    command = new SQLiteCommand(sql, cnn);
                    cretbl = command.ExecuteNonQuery();


                    //delete old
                    sql = "delete from tworksetsettings where col_wid = " + freelkey.ToString();
                    command = new SQLiteCommand(sql, cnn);
                    cretbl = command.ExecuteNonQuery();

                }
                cnn.Close();
            }

        }
        /// <summary>
        /// Adds drawings to a work set and creates its tworksetdef row on first use. Each value of
        /// cenvs, not its key, is stored as a drawing key. Nothing checks whether a drawing is
        /// already in the set, so adding it twice gives two member rows.
        /// </summary>
        public static void BulkInsertWorkSet(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();

                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);

                cretbl = command.ExecuteNonQuery();

                string selectsql = "select col_lkey from tworksetdef where col_fsname=@fsname and col_psname=@psname";
                SQLiteCommand selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);

                if (table.Rows.Count == 0)
                {
                    sql = "insert into tworksetdef (col_psname, col_fsname) values(@psname, @fsname)";
                    command = new SQLiteCommand(sql, cnn);
                    command.Parameters.AddWithValue("@psname", projectname);
                    command.Parameters.AddWithValue("@fsname", fsname);
                    cretbl = command.ExecuteNonQuery();
                }
                // The key is read again whether the definition was just inserted or already
                // existed, so one path serves both cases; the autoincrement value is only known
                // from the table.
                selectsql = "select col_lkey from tworksetdef where col_fsname=@fsname and col_psname=@psname";
                selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                adapter = new SQLiteDataAdapter(selectcommand);
                table = new DataTable();
                adapter.Fill(table);
                int freelkey = 0;
                if (table.Rows.Count != 0)
                {
                    freelkey = Convert.ToInt32(table.Rows[0][0]);
                }

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;
                            // The set key is an int and is built into the SQL text, while the
                            // drawing key is passed as a parameter.
                            sqlcom.CommandText = "insert into tworksetsettings (col_wid, col_dwg_lkey) values(" + freelkey.ToString() + ", @dwglkey)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@dwglkey", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }
        /// <summary>
        /// Removes from the set every member row whose drawing key equals a value of cenvs. If the
        /// set does not exist, the key stays 0, which matches no member row because autoincrement
        /// keys start at 1, so nothing is removed.
        /// </summary>
        public static void RemoveDwgFromWorkSet(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                int cretbl = command.ExecuteNonQuery();
                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);
                cretbl = command.ExecuteNonQuery();

                //get current lkey
                string selectsql = "select col_lkey from tworksetdef where col_fsname=@fsname and col_psname=@psname";
                SQLiteCommand selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);
                int freelkey = 0;
                if (table.Rows.Count != 0)
                {
                    freelkey = Convert.ToInt32(table.Rows[0][0]);
                }

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;

                            sqlcom.CommandText = "delete from tworksetsettings where (col_wid = " + freelkey.ToString() + " and col_dwg_lkey = @dwglkey)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@dwglkey", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Adds the drawing at fsname to the project's active work set. The drawing key is looked
        /// up in tdrawinglist by the path as given or by its form from GblVal.UNCPath. When neither
        /// matches, the key stays 0 and a member row with drawing key 0 is still inserted.
        /// </summary>
        public static void BulkInsert2ActiveWorkSet(string projectname, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                // tdrawinglist is queried before the create statements and is never created here,
                // so the file must already hold it.
                string selectsql = "select dwg_lkey from tdrawinglist where dwg_sfilename =@fsname or dwg_sfilename =@uncfsname ";
                SQLiteCommand selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@uncfsname", GblVal.UNCPath(fsname));
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);
                int currentdwglkey = 0;
                if (table.Rows.Count > 0)
                {
                    currentdwglkey = Convert.ToInt32(table.Rows[0][0]);
                }

                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();

                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);

                cretbl = command.ExecuteNonQuery();

                // The active set is the first tworksetdef row of the project with col_isactive 1,
                // the flag ShowDwgFromWorkSet sets. With no active set the method returns before
                // inserting anything.
                string selectsql1 = "select col_lkey from tworksetdef where col_isactive=1 and col_psname=@psname";
                SQLiteCommand selectcommand1 = new SQLiteCommand(selectsql1, cnn);
                selectcommand1.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter1 = new SQLiteDataAdapter(selectcommand1);
                DataTable table1 = new DataTable();
                adapter1.Fill(table1);
                if (table1.Rows.Count == 0) return;

                int freelkey = 0;
                if (table1.Rows.Count != 0)
                {
                    freelkey = Convert.ToInt32(table1.Rows[0][0]);
                }

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        // Both keys are ints, so they are built straight into the insert text.
                        sqlcom.CommandText = "insert into tworksetsettings (col_wid, col_dwg_lkey) values(" + freelkey.ToString() + "," + currentdwglkey.ToString() + ")";
                        sqlcom.ExecuteNonQuery();
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Clears the active flag on every work set in the file, for all projects, since
        /// projectname is not used. It returns at once when tworksetdef is absent.
        /// </summary>
        public static void ShowAllFromWorkSet(string projectname, FileInfo sqlitedbfilename)
        {
            if (!TableExists("tworksetdef", sqlitedbfilename)) return;

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                string selupdate = "update tworksetdef set col_isactive=0 ";
                SQLiteCommand updcommand = new SQLiteCommand(selupdate, cnn);
                int rtn = updcommand.ExecuteNonQuery();

                cnn.Close();
            }
        }

        /// <summary>
        /// Makes the named set the only active one and returns its drawing keys as strings. The
        /// deactivating update has no project condition, so activating a set also clears the flag
        /// on other projects' sets. An unknown set leaves all flags unchanged, queries col_wid 0
        /// and so returns an empty array.
        /// </summary>
        public static string[] ShowDwgFromWorkSet(string projectname, FileInfo sqlitedbfilename, string fsname)
        {
            if (!TableExists("tworksetdef", sqlitedbfilename)) return new string[0];

            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string selectsql = "select col_lkey from tworksetdef where col_fsname=@fsname and col_psname=@psname";
                SQLiteCommand selectcommand = new SQLiteCommand(selectsql, cnn);
                selectcommand.Parameters.AddWithValue("@fsname", fsname);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);
                int freelkey = 0;
                if (table.Rows.Count != 0)
                {
                    freelkey = Convert.ToInt32(table.Rows[0][0]);
                    // The two flag updates run without a transaction, so each one commits on its
                    // own.
                    string selupdate = "update tworksetdef set col_isactive=0 where col_lkey <> " + freelkey.ToString();
                    SQLiteCommand updcommand = new SQLiteCommand(selupdate, cnn);
                    int rtn = updcommand.ExecuteNonQuery();

                    string selupdate1 = "update tworksetdef set col_isactive=1 where col_lkey = " + freelkey.ToString();
                    SQLiteCommand updcommand1 = new SQLiteCommand(selupdate1, cnn);
                    int rtn1 = updcommand1.ExecuteNonQuery();
                }


                // Members are read after the flag updates. freelkey is 0 here when no definition
                // matched.
                selectsql = "select col_dwg_lkey from tworksetsettings where (col_wid = " + freelkey.ToString() + ")";
                selectcommand = new SQLiteCommand(selectsql, cnn);
                adapter = new SQLiteDataAdapter(selectcommand);
                table = new DataTable();
                adapter.Fill(table);

                cnn.Close();

                if (table.Rows.Count == 0) return new string[0];

                return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => Convert.ToString(row[0])).ToArray();


            }
        }
        /// <summary>
        /// Replaces the column widths stored for one project and save name in tcolumnwidth, using
        /// the same delete-then-insert order as BulkInsert.
        /// </summary>
        public static void BulkInsertWidth(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tcolumnwidth (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_sname varchar(250), col_svalue varchar(50))";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tcolumnwidth where col_fsname=@fsname and col_psname=@psname";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                command.Parameters.AddWithValue("@psname", projectname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;
                            sqlcom.CommandText = "insert into tcolumnwidth (col_psname, col_fsname, col_sname, col_svalue) values(@psname, @fsname, @sname, @svalue)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@psname", projectname);
                            sqlcom.Parameters.AddWithValue("@fsname", fsname);
                            sqlcom.Parameters.AddWithValue("@sname", nsname);
                            sqlcom.Parameters.AddWithValue("@svalue", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }
        /// <summary>
        /// Same replace pattern for column order in tcolumndisplayindex. col_svalue is declared
        /// integer here, so SQLite's type affinity stores text such as "3" as the number 3, while
        /// non-numeric text stays text.
        /// </summary>
        public static void BulkInsertDisplayIndex(string projectname, DataMap cenvs, FileInfo sqlitedbfilename, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tcolumndisplayindex (col_lkey integer primary key autoincrement,col_psname varchar(250), col_fsname varchar(250), col_sname varchar(250), col_svalue integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tcolumndisplayindex where col_fsname=@fsname and col_psname=@psname";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                command.Parameters.AddWithValue("@psname", projectname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in cenvs.GetKeys())
                        {
                            string nsname = sname;
                            sqlcom.CommandText = "insert into tcolumndisplayindex (col_psname, col_fsname, col_sname, col_svalue) values(@psname, @fsname, @sname, @svalue)";
                            sqlcom.Parameters.Clear();
                            sqlcom.Parameters.AddWithValue("@psname", projectname);
                            sqlcom.Parameters.AddWithValue("@fsname", fsname);
                            sqlcom.Parameters.AddWithValue("@sname", nsname);
                            sqlcom.Parameters.AddWithValue("@svalue", cenvs.GetStrParam(sname));
                            sqlcom.ExecuteNonQuery();
                        }
                        trans.Commit();
                    }
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns the column-display rows for one project and save name, or null when the table is
        /// missing or no row matches. TableExists checks the file passed in while the select runs
        /// on m_dbConnection, so both must refer to the same database.
        /// </summary>
        public static DataMap ReadColumnDisplay(string projectname, FileInfo fileInfo, string fsname)
        {
            if (!TableExists("tcolumndisplay", fileInfo)) return null;
            string sql = "select col_sname, col_svalue from tcolumndisplay where col_fsname=@fsname and col_psname=@psname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@fsname", fsname);
            command.Parameters.AddWithValue("@psname", projectname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataMap data = new DataMap(table);
            return data;
        }


        /// <summary>
        /// Reads filter rows by save name alone, matching how BulkInsertFilter stores them;
        /// projectname is not used in the query. Returns null when the table is absent or nothing
        /// matches.
        /// </summary>
        public static DataMap ReadFilterSettings(string projectname, FileInfo fileInfo, string fsname)
        {
            if (!TableExists("tfiltersettings", fileInfo)) return null;
            string sql = "select col_sname, col_svalue from tfiltersettings where col_fsname=@fsname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@fsname", fsname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataMap data = new DataMap(table);
            return data;
        }
        /// <summary>
        /// Width counterpart of ReadColumnDisplay, with the same null cases and the same need for
        /// m_dbConnection to be open on fileInfo's database.
        /// </summary>
        public static DataMap ReadColumnWidth(string projectname, FileInfo fileInfo, string fsname)
        {
            if (!TableExists("tcolumnwidth", fileInfo)) return null;
            string sql = "select col_sname, col_svalue from tcolumnwidth where col_fsname=@fsname and col_psname=@psname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@fsname", fsname);
            command.Parameters.AddWithValue("@psname", projectname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);

            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataMap data = new DataMap(table);
            return data;
        }
        /// <summary>
        /// Reads the saved column order. Values come back as stored, which means numbers where the
        /// integer column of BulkInsertDisplayIndex converted them.
        /// </summary>
        public static DataMap ReadColumnDisplayIndex(string projectname, FileInfo fileInfo, string fsname)
        {
            if (!TableExists("tcolumndisplayindex", fileInfo)) return null;
            string sql = "select col_sname, col_svalue from tcolumndisplayindex where col_fsname=@fsname and col_psname=@psname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@fsname", fsname);
            command.Parameters.AddWithValue("@psname", projectname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);

            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataMap data = new DataMap(table);
            return data;
        }
        /// <summary>
        /// Lists the distinct save names of one project in the given table, which must have
        /// col_fsname and col_psname. The table name is placed into the SQL text and the query runs
        /// on m_dbConnection. An absent table or no rows give an empty array.
        /// </summary>
        public static string[] ReadColumnSaveNames(string projectname, FileInfo fileInfo, string tablename)
        {
            if (!TableExists(tablename, fileInfo)) return new string[0];
            string sql = "select distinct(col_fsname) from " + tablename + " where col_psname=@psname";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            command.Parameters.AddWithValue("@psname", projectname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);

            if (table.Rows.Count == 0)
            {
                return new string[0];
            }
            return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
        }
        /// <summary>
        /// Lists every distinct save name in the table for all projects, in line with the
        /// project-less filter storage; projectname is not used.
        /// </summary>
        public static string[] ReadFilterSaveNames(string projectname, FileInfo fileInfo, string tablename)
        {
            if (!TableExists(tablename, fileInfo)) return new string[0];
            string sql = "select distinct(col_fsname) from " + tablename + " ";
            SQLiteCommand command = new SQLiteCommand(sql, m_dbConnection);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);

            if (table.Rows.Count == 0)
            {
                return new string[0];
            }
            return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
        }
        /// <summary>
        /// Returns the save names of the project's active work sets, normally at most one, since
        /// ShowDwgFromWorkSet keeps a single flag set.
        /// </summary>
        public static string[] ReadActiveWorkSetSaveName(string projectname, FileInfo fileInfo, string tablename)
        {
            // TableExists runs before the create statements, so an absent tablename gives an empty
            // array before the work-set tables get a chance to be created.
            if (!TableExists(tablename, fileInfo)) return new string[0];
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + fileInfo.FullName + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();

                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);

                cretbl = command.ExecuteNonQuery();

                // Brings older tworksetdef tables up to date by adding col_isactive. When the
                // column already exists, SQLite rejects the statement and the exception is
                // ignored, so repeating the step changes nothing.
                sql = "alter table tworksetdef add column col_isactive integer default 0";
                command = new SQLiteCommand(sql, cnn);

                try
                {
                    cretbl = command.ExecuteNonQuery();
                }
                catch (Exception ex)
                { }

                // The query filters on col_psname and col_isactive, so tablename must name a table
                // with both columns, such as tworksetdef.
                sql = "select distinct(col_fsname) from " + tablename + " where col_psname =@psname and col_isactive=1";
                SQLiteCommand selectcommand = new SQLiteCommand(sql, cnn);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);
                cnn.Close();

                if (table.Rows.Count == 0)
                {
                    return new string[0];
                }
                return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
            }

        }
        /// <summary>
        /// Lists all work-set save names of the project, active or not. The create statements
        /// mirror the other work-set methods but only run once TableExists has found tablename.
        /// </summary>
        public static string[] ReadWorkSetSaveNames(string projectname, FileInfo fileInfo, string tablename)
        {
            if (!TableExists(tablename, fileInfo)) return new string[0];
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + fileInfo.FullName + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tworksetsettings (col_lkey integer primary key autoincrement, col_wid integer, col_dwg_lkey integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();

                sql = "create table if not exists tworksetdef (col_lkey integer primary key autoincrement, col_psname varchar(250), col_fsname varchar(250), col_isactive integer default 0)";
                command = new SQLiteCommand(sql, cnn);

                cretbl = command.ExecuteNonQuery();

                sql = "select distinct(col_fsname) from " + tablename + " where col_psname =@psname ";
                SQLiteCommand selectcommand = new SQLiteCommand(sql, cnn);
                selectcommand.Parameters.AddWithValue("@psname", projectname);
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
                DataTable table = new DataTable();
                adapter.Fill(table);
                cnn.Close();

                if (table.Rows.Count == 0)
                {
                    return new string[0];
                }
                return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
            }

        }
        /// <summary>
        /// Deletes one save of a project from any table with col_fsname and col_psname, such as
        /// tcolumndisplay, tcolumnwidth or tcolumndisplayindex. The table name goes into the SQL
        /// text, and a missing table makes the statement throw.
        /// </summary>
        public static void DeleteColumnSetting(string projectname, string tableName, string fsname, FileInfo sqlitedbfilename)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                string sql = "delete from " + tableName + " where col_fsname=@fsname and col_psname=@psname";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                command.Parameters.AddWithValue("@psname", projectname);

                int cretbl = command.ExecuteNonQuery();

                cnn.Close();
            }
        }
        /// <summary>
        /// Deletes a filter save by name across all projects, matching how BulkInsertFilter
        /// replaces it.
        /// </summary>
        public static void DeleteFilterSetting(string projectname, string tableName, string fsname, FileInfo sqlitedbfilename)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                string sql = "delete from " + tableName + " where col_fsname=@fsname ";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);

                int cretbl = command.ExecuteNonQuery();

                cnn.Close();
            }
        }

        /// <summary>
        /// Looks in sqlite_master for a table of the given name, on a connection of its own. The =
        /// comparison is case-sensitive, so the name must be spelled in the case the table was
        /// created with.
        /// </summary>
        public static Boolean TableExists(string tableName, FileInfo sqlitedbfilename)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = cnn;
                    command.CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name";
                    command.Parameters.AddWithValue("@name", tableName);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // One matching row is enough for true. The using blocks dispose the
                        // reader, command and connection on either return.
                        if (reader.Read())
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
        }
        //plot

        /// <summary>
        /// Saves the configuration of the plot dialog to the tplotsettings table of the given database,
        /// replacing the rows stored before
        /// </summary>
        /// <param name="sqlitedbfilename"></param>
        /// <param name="data"></param>
        public static void BulkInsertPlotSettings(FileInfo sqlitedbfilename, DataMap data)
        {
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
                {
                    cnn.Open();
                    string sql = "create table if not exists tplotsettings (tplt_lkey integer primary key autoincrement, tplt_sname varchar(250), tplt_svalue varchar(50))";
                    SQLiteCommand command = new SQLiteCommand(sql, cnn);
                    int cretbl = command.ExecuteNonQuery();
                    //delete old
                    sql = "delete from tplotsettings";
                    command = new SQLiteCommand(sql, cnn);
                    cretbl = command.ExecuteNonQuery();

                    using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                    {
                        using (SQLiteTransaction trans = cnn.BeginTransaction())
                        {
                            foreach (string sname in data.GetKeys())
                            {
                                string nsname = sname;

                                sqlcom.CommandText = "insert into tplotsettings (tplt_sname, tplt_svalue) values(@sname, @svalue)";
                                sqlcom.Parameters.Clear();
                                sqlcom.Parameters.AddWithValue("@sname", nsname);
                                sqlcom.Parameters.AddWithValue("@svalue", data.GetStrParam(sname));
                                sqlcom.ExecuteNonQuery();
                            }
                            trans.Commit();
                        }

                    }
                    cnn.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

        }


        /// <summary>
        /// Reads back what BulkInsertPlotSettings stored, or returns null when the table is absent
        /// or empty. The select names the tplt_ columns, so it needs that layout of tplotsettings.
        /// </summary>
        public static DataMap GetPlotSettings(FileInfo sqlitedbfilename)
        {
            if (!TableExists("tplotsettings", sqlitedbfilename)) return null;
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = cnn;
                    command.CommandText = "SELECT tplt_sname, tplt_svalue FROM tplotsettings";

                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);

                    DataTable table = new DataTable();
                    adapter.Fill(table);

                    if (table.Rows.Count == 0)
                    {
                        return null;

                    }

                    DataMap data = new DataMap(table);

                    return data;

                }
            }
        }

        /// <summary>
        /// Stores a named plot profile in the settings file at GblVal.ixderotelesettingsfilename
        /// and replaces the earlier rows of that name. col_psname is always written as an empty
        /// string.
        /// </summary>
        public static void SavePlotSettings(DataMap data, string fsname)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + GblVal.ixderotelesettingsfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tplotsettings (col_lkey integer primary key autoincrement,col_psname varchar(250), col_fsname varchar(250), col_sname varchar(250), col_svalue varchar(250))";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tplotsettings where col_fsname=@fsname";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in data.GetKeys())
                        {
                            string nsname = sname;
                            // A failing row shows a message and the loop goes on. The commit after
                            // the loop keeps the rows that did insert.
                            try
                            {
                                sqlcom.CommandText = "insert into tplotsettings (col_psname, col_fsname, col_sname, col_svalue) values('', @fsname, @sname, @svalue)";
                                sqlcom.Parameters.Clear();
                                sqlcom.Parameters.AddWithValue("@fsname", fsname);
                                sqlcom.Parameters.AddWithValue("@sname", nsname);
                                sqlcom.Parameters.AddWithValue("@svalue", data.GetStrParam(sname));
                                sqlcom.ExecuteNonQuery();
                            }
                            catch (Exception ex) { MessageBox.Show(ex.Message + " " + ex.StackTrace); }
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns the rows of one plot profile from the settings file, or null when the table is
        /// missing or the name has no rows.
        /// </summary>
        public static DataMap OpenPlotSettings(string fsname)
        {
            FileInfo sqlitedbfilename = new FileInfo(GblVal.ixderotelesettingsfilename);
            if (!TableExists("tplotsettings", sqlitedbfilename)) return null;
            string selectsql = "select col_sname, col_svalue from tplotsettings where col_fsname=@fsname";
            string SourceConstr = "Data Source=" + sqlitedbfilename.FullName + ";Version=3;";
            SQLiteConnection excCon = new SQLiteConnection(SourceConstr);
            excCon.Open();
            SQLiteCommand selectcommand = new SQLiteCommand(selectsql, excCon);
            selectcommand.Parameters.AddWithValue("@fsname", fsname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
            DataTable table = new DataTable();
            adapter.Fill(table);
            excCon.Close();
            if (table.Rows.Count == 0)
            {
                return null;

            }

            DataMap data = new DataMap(table);

            return data;
            
        }

        /// <summary>
        /// Deletes a plot profile by name from the given table in the settings file. The table name
        /// is placed into the SQL text and must have a col_fsname column.
        /// </summary>
        public static void DeletePlotSettings(string tableName, string fsname)
        {
            FileInfo sqlitedbfilename = new FileInfo(GblVal.ixderotelesettingsfilename);
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                string sql = "delete from " + tableName + " where col_fsname=@fsname";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);

                int cretbl = command.ExecuteNonQuery();

                cnn.Close();
            }
        }


        /// <summary>
        /// this methods save the dwg selection settings for plot dialog
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fsname"></param>
        /// <param name="projectfilename"></param>
        public static void SavePlotSelectionSettings(DataMap data, string fsname, string projectfilename)
        {
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + projectfilename + ";Version=3;"))
            {
                cnn.Open();
                string sql = "create table if not exists tplotselectionsettings (col_lkey integer primary key autoincrement, col_fsname varchar(250), col_dwg_lkey integer, col_svalue integer)";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);

                int cretbl = command.ExecuteNonQuery();
                //delete old
                sql = "delete from tplotselectionsettings where col_fsname=@fsname";
                command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);
                cretbl = command.ExecuteNonQuery();

                using (SQLiteCommand sqlcom = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction trans = cnn.BeginTransaction())
                    {
                        foreach (string sname in data.GetKeys())
                        {
                            string nsname = sname;
                            try
                            {
                                sqlcom.CommandText = "insert into tplotselectionsettings (col_fsname, col_dwg_lkey, col_svalue) values(@fsname, @dwglkey, @svalue)";
                                sqlcom.Parameters.Clear();
                                sqlcom.Parameters.AddWithValue("@fsname", fsname);
                                sqlcom.Parameters.AddWithValue("@dwglkey", nsname);
                                sqlcom.Parameters.AddWithValue("@svalue", data.GetIntParam(sname));
                                sqlcom.ExecuteNonQuery();
                            }
                            catch (Exception ex) { MessageBox.Show(ex.Message + " " + ex.StackTrace); }
                        }
                        trans.Commit();
                    }

                }
                cnn.Close();
            }
        }

        /// <summary>
        /// get the dwg selection settings for plot dialog
        /// </summary>
        /// <param name="fsname"></param>
        /// <returns></returns>
        public static DataMap OpenPlotSelectionSettings(string fsname, string projectfilename)
        {
            FileInfo sqlitedbfilename = new FileInfo(projectfilename);
            if (!TableExists("tplotselectionsettings", sqlitedbfilename)) return null;
            string selectsql = "select col_dwg_lkey, col_svalue from tplotselectionsettings where col_fsname=@fsname";
            string SourceConstr = "Data Source=" + sqlitedbfilename.FullName + ";Version=3;";
            SQLiteConnection excCon = new SQLiteConnection(SourceConstr);
            excCon.Open();
            SQLiteCommand selectcommand = new SQLiteCommand(selectsql, excCon);
            selectcommand.Parameters.AddWithValue("@fsname", fsname);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
            DataTable table = new DataTable();
            adapter.Fill(table);
            excCon.Close();
            if (table.Rows.Count == 0)
            {
                return null;

            }

            DataMap data = new DataMap(table);

            return data;

        }
        /// <summary>
        /// Delete the dwg selection settings for plot dialog from the config database file
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fsname"></param>
        public static void DeletePlotSelectionSettings(string tableName, string fsname, string projectfilename)
        {
            FileInfo sqlitedbfilename = new FileInfo(projectfilename);
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + sqlitedbfilename + ";Version=3;"))
            {
                cnn.Open();

                string sql = "delete from " + tableName + " where col_fsname=@fsname";
                SQLiteCommand command = new SQLiteCommand(sql, cnn);
                command.Parameters.AddWithValue("@fsname", fsname);

                int cretbl = command.ExecuteNonQuery();

                cnn.Close();
            }
        }

        /// <summary>
        /// Reads the saved names for plot dialog dwg selection from the project database
        /// returns empty array if the table doesn't exist
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="projectfilename"></param>
        /// <returns></returns>
        public static string[] PlotSelectionReadColumnSaveNames(string tablename, string projectfilename)
        {
            FileInfo sqlitedbfilename = new FileInfo(projectfilename);
            if (!TableExists(tablename, sqlitedbfilename)) return new string[0];
            string sql = "select distinct(col_fsname) from " + tablename;
            string SourceConstr = "Data Source=" + sqlitedbfilename.FullName + ";Version=3;";
            SQLiteConnection excCon = new SQLiteConnection(SourceConstr);
            excCon.Open();
            SQLiteCommand command = new SQLiteCommand(sql, excCon);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            excCon.Close();

            if (table.Rows.Count == 0)
            {
                return new string[0];
            }
            return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
        }

        /// <summary>
        /// returns true if dwg is registered with telereg.dll dwgregister() notation
        /// </summary>
        /// <param name="sqlitedbfilename"></param>
        /// <returns></returns>
        public static Boolean IS_DWG_FROM_TELEREG(string sqlitedbfilename)
        {
            string SourceConstr = "Data Source=" + sqlitedbfilename + ";Version=3;";
            SQLiteConnection excCon = new SQLiteConnection(SourceConstr);
            string selsql = "select dwp_sname, dwp_svalue from tdrawingproperties where dwp_sname='DWG_FROM_TELEREG'";
            excCon.Open();
            SQLiteCommand selectcommand = new SQLiteCommand(selsql, excCon);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectcommand);
            DataTable table = new DataTable();
            adapter.Fill(table);
            excCon.Close();
            DataRow[] datarows = table.Rows.Cast<DataRow>().Where<DataRow>(r => Convert.ToString(r["dwp_svalue"]).ToLower() == "yes").ToArray();
            if (datarows != null && datarows.FirstOrDefault() != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The same save-name listing as PlotSelectionReadColumnSaveNames, but run on the settings
        /// file at GblVal.ixderotelesettingsfilename.
        /// </summary>
        public static string[] PlotReadColumnSaveNames(string tablename)
        {
            FileInfo sqlitedbfilename = new FileInfo(GblVal.ixderotelesettingsfilename);
            if (!TableExists(tablename, sqlitedbfilename)) return new string[0];
            string sql = "select distinct(col_fsname) from " + tablename;
            string SourceConstr = "Data Source=" + sqlitedbfilename.FullName + ";Version=3;";
            SQLiteConnection excCon = new SQLiteConnection(SourceConstr);
            excCon.Open();
            SQLiteCommand command = new SQLiteCommand(sql, excCon);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            excCon.Close();

            if (table.Rows.Count == 0)
            {
                return new string[0];
            }
            return table.Rows.Cast<DataRow>().Select<DataRow, string>(row => row[0].ToString()).ToArray();
        }
        /// <summary>
        /// Clears the read-only attribute first on the folder, then on the file, keeping other
        /// attributes through a bitwise and with the inverted flag. If the folder does not exist,
        /// the whole method returns before the file step; a missing file only skips the second
        /// step. Exceptions from either step are ignored.
        /// </summary>
        public static void removeReadOnly(string filepath)
        {
            FileInfo fileinfo = new FileInfo(filepath);
            try
            {
                if (!fileinfo.Directory.Exists) return;
                fileinfo.Directory.Attributes &= ~FileAttributes.ReadOnly;
            }
            catch (Exception exx)
            {
                //is forbidden to write to this this directory
            }
            try
            {
                if (!fileinfo.Exists) return;
                fileinfo.Attributes &= ~FileAttributes.ReadOnly;
            }
            catch (Exception exx)
            {
                //is forbidden to write to this this directory
            }
        }

    }
}
