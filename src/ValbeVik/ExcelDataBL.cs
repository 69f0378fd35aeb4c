/*
 * Moves title-block fields between a field map and fixed cells in column C of the form's start
 * sheet. One table links each field name to its cell, and both the write path and the read path
 * walk that table, so adding a field there adds it to both. Writing first rewrites some values,
 * then collects them keyed by cell address and hands them to a single call that saves the sheet
 * once. Reading fills the caller's map in place and returns it.
 */
using iutility;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;


namespace ValbeVik
{
    public  class ExcelDataBL
    {

        public static DataMap getMappedDM()
        {
            // Keys are field names and values are cell addresses on the start sheet. Rows 29, 30
            // and 32 are skipped, so the cells do not form one contiguous range.
            DataMap propertiesmap = new DataMap();

            propertiesmap["BLANKETTYP"] = "C17";
            propertiesmap["OBJEKT1"] = "C18";
            propertiesmap["OBJEKT2"] = "C19";
            propertiesmap["STATUS"] = "C20";
            propertiesmap["REV"] = "C21";
            propertiesmap["DOKBET1"] = "C22";
            propertiesmap["SIDA"] = "C23";
            propertiesmap["FORTS"] = "C24";
            propertiesmap["FOR1"] = "C25";
            propertiesmap["FOR2"] = "C26";
            propertiesmap["FOR3"] = "C27";
            propertiesmap["FOR4"] = "C28";
            propertiesmap["RIT"] = "C31";
            propertiesmap["DATUM"] = "C33";
            propertiesmap["PROJNR"] = "C34";
            propertiesmap["ANM1"] = "C35";
            propertiesmap["ANM2"] = "C36";
            propertiesmap["ANM3"] = "C37";
            propertiesmap["ANM4"] = "C38";
            propertiesmap["ANM5"] = "C39";
            propertiesmap["INNH1"] = "C40";
            propertiesmap["INNH2"] = "C41";
            propertiesmap["INNH3"] = "C42";
            propertiesmap["INNH4"] = "C43";
            propertiesmap["INNH5"] = "C44";
            propertiesmap["DOKBET2"] = "C45";
            propertiesmap["REVD"] = "C46";
            return propertiesmap;
        }
        public static DataMap getTypesDM()
        {
            // Gives a type label for each field name in the cell table: DATUM and REVD are marked
            // as dates and every other field as text.
            DataMap propertiesmap = new DataMap();
            propertiesmap["BLANKETTYP"] = "string";
            propertiesmap["OBJEKT1"] = "string";
            propertiesmap["OBJEKT2"] = "string";
            propertiesmap["STATUS"] = "string";
            propertiesmap["REV"] = "string";
            propertiesmap["DOKBET1"] = "string";
            propertiesmap["SIDA"] = "string";
            propertiesmap["FORTS"] = "string";
            propertiesmap["FOR1"] = "string";
            propertiesmap["FOR2"] = "string";
            propertiesmap["FOR3"] = "string";
            propertiesmap["FOR4"] = "string";
            propertiesmap["RIT"] = "string";
            propertiesmap["DATUM"] = "date";
            propertiesmap["PROJNR"] = "string";
            propertiesmap["ANM1"] = "string";
            propertiesmap["ANM2"] = "string";
            propertiesmap["ANM3"] = "string";
            propertiesmap["ANM4"] = "string";
            propertiesmap["ANM5"] = "string";
            propertiesmap["INNH1"] = "string";
            propertiesmap["INNH2"] = "string";
            propertiesmap["INNH3"] = "string";
            propertiesmap["INNH4"] = "string";
            propertiesmap["INNH5"] = "string";
            propertiesmap["DOKBET2"] = "string";
            propertiesmap["REVD"] = "date";
            return propertiesmap;
        }

        /// <summary>
        /// Every field in the cell table is written, whether or not dm supplies it, because the
        /// loop runs over the table's keys rather than over dm.
        /// </summary>
        public static void UpdateExcelData(string excelfile, DataMap dm)
        {
            var edoc = new ExcelDocument(excelfile);
            DataMap mappeddm = getMappedDM();
            DataMap typesdm = getTypesDM();
            DataMap textdM = new DataMap();
            foreach (string attrib in mappeddm.Keys)
            {
                string value = string.Empty;
                // The else branch is taken only for BLANKETTYP when its text contains neither
                // BLANKETT, nor DRIFT, nor the third phrase tested. For example "KABELLISTA A3" is
                // cut to its first word "KABELLISTA", while "DRIFTKORT A3" is written whole.
                if ((!(attrib.ToLower().Trim() == "blankettyp" &&
                   !dm.GetStrParam(attrib).ToUpper().Contains("BLANKETT") && !dm.GetStrParam(attrib).ToUpper().Contains("DRIFT"))) || dm.GetStrParam(attrib).ToUpper().Contains("ANLÄGGNINGSINTYG DATANÄT"))
                {
                    try
                    {
                        if (attrib.ToLower().Trim() != "objekt1")
                        {
                            value = dm.GetStrParam(attrib);
                        }
                        else if (dm.Keys.Where(k => k.ToLower() == "objektdisplaymember" || k.ToLower() == "objektvaluemember").ToArray().Length>0)
                        {
                            GblVal.AppendLog("found objektdisplaymember " + dm.GetStrParam("OBJEKTDisplayMember") + " =" + dm.GetStrParam("OBJEKTValueMember"));

                            if (dm.GetStrParam("OBJEKTStandard") == "new")
                            {
                                // Joins the two parts with a space and an equals sign, so display
                                // "Site A" and value "42" give "Site A =42".
                                value = dm.GetStrParam("OBJEKTDisplayMember") + " =" + dm.GetStrParam("OBJEKTValueMember");
                            }
                            else
                            {
                                value = dm.GetStrParam(attrib);
                            }
                        }
                        else
                        {
                            GblVal.AppendLog("not found objektdisplaymember " + dm.GetStrParam("OBJEKTDisplayMember") + " =" + dm.GetStrParam("OBJEKTValueMember"));
                            value = dm.GetStrParam(attrib);

                        }
                    }catch(Exception ex)
                    {
                        // A failing lookup is logged and not rethrown. The loop goes on, and this
                        // field's cell is still written with the value reached so far, normally an
                        // empty string.
                        GblVal.AppendLog(" LN 692 attribute name "+attrib +" : value = "+dm.GetStrParam(attrib)+ " "+ex.Message +" "+ex.StackTrace);
                        
                    }
                }
                else
                {
                    var values = dm.GetStrParam(attrib);
                    value = values.Split(' ').First();

                }
                // Runs for every field after the branches above and overrides their result. Any
                // value containing this phrase, in any casing, is written in one fixed casing:
                // "stycklista klass b rev 2" becomes "STYCKLISTA Klass B".
                if (dm.GetStrParam(attrib).ToUpper().Contains("STYCKLISTA KLASS B"))
                {
                    value = "STYCKLISTA Klass B";
                }
                // The collected map is keyed by cell address rather than field name, because
                // UpdateCell treats each key as the cell to write.
                textdM.SetParam(mappeddm[attrib].ToString(), value);
            }
            // A single call opens the file once, writes every collected cell and saves once.
            edoc.UpdateCell("Startsida", textdM);
        }

        public static void UpdateExcelDataProvnings(string excelfile, DataMap dm)
        {
          
        }

        internal static void openExcelDocument(string v)
        {
            // Hands the path to the Windows shell, which opens it in the program registered for
            // that file type.
            System.Diagnostics.Process.Start(v);
        }

        /// <summary>
        /// Fills dwgdatadm in place, overwriting entries with the same name, and returns that same
        /// instance. Each field opens the file anew. A missing row or cell on the start sheet
        /// throws, which ends the read.
        /// </summary>
        internal static DataMap ReadExcelData(string excelfile, DataMap dwgdatadm)
        {
            var edoc = new ExcelDocument(excelfile);
            DataMap mappeddm = getMappedDM();

            foreach (string attrib in mappeddm.Keys)
            {
                string excelvalue = edoc.ReadCellValue("Startsida", mappeddm[attrib].ToString());
               
                dwgdatadm[attrib] = excelvalue;
            }
            if (dwgdatadm.GetBoolParam("STYCKLISTA"))
            {

            }
            return dwgdatadm;
        }
    }
}
