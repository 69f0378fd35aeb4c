/*
 * Adds a lookup to the shared partial DataAccess class that reads the default form-type value from
 * the BATCHPLOT combo list. Also declares VariableAssignment, a plain holder for file, path and
 * column names, and extends a typed dataset table with an empty partial. Only
 * GetBlankettypeSelectedValue reads data. The holder class does no checking and keeps whatever is
 * assigned to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using System.Windows;
using System.Data.Odbc;
using System.Collections;
using iutility;
using System.Xml.XPath;

namespace ValbeVik
{    
    public static partial class DataAccess
    {
        public static ArrayList GetPlotDeviceNames()
        {
            return null;
        }

        public static ArrayList GetPlotConfigurationNameList()
        {
            return null;
        }

        public static ArrayList GetPlotStyleTableNames()
        {
            return null;
        }

        public static ArrayList GetPaperList()
        {
            return null;
        }

        /// <summary>
        /// Filters the BATCHPLOT combo list to entries whose key equals blankettype, ignoring case.
        /// Returns the text before the first comma of the first match's value; the loop returns on
        /// its first pass, so later matches are ignored. The selection argument plays no part.
        /// Example: a value of "X,Y" gives "X", a value without a comma is returned whole, and no
        /// matching entry gives an empty string.
        /// </summary>
        public static string GetBlankettypeSelectedValue(string selection)
        {
            var xlist = from n in DataAccess.getComboLists("BATCHPLOT") where n.Key.ToLower() == "blankettype" select n.Value;
            foreach (var n in xlist)
            {
                // Split always yields at least one element, so s[0] exists even when the value is
                // empty.
                string[] s = n.ToString().Split(',');
                return s[0];
            }
            return string.Empty;
        }

        /// <summary>
        /// The entries of one list in ComboLists.config in the configuration folder: each
        /// &lt;add key value/&gt; under the element named listname, in file order.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> getComboLists(string listname)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(iutility.GblVal.AppPath + "\\ComboLists.config");
            return doc.GetElementsByTagName(listname).Cast<System.Xml.XmlNode>().SelectMany(l => l.ChildNodes.Cast<System.Xml.XmlNode>())
                .Where(n => n.Name == "add")
                .Select(n => new System.Collections.Generic.KeyValuePair<string, string>(n.Attributes["key"].Value, n.Attributes["value"].Value)).ToList();
        }
    }
    /// <summary>
    /// Plain property bag with one backing string per property and no validation. Every property
    /// stays null until it is set, and setting one never affects another.
    /// </summary>
    class VariableAssignment
    {
        private string _file;
        private string _convertfile; // convert file
        private string _reformatfile;
        private string _formatcodecolumn;
        private string _mappingfile;
        private string _logfilename;
        private string _outputtype;
        private string _outputpath;
        private string _fileinfo;
        private string _inputpath;
        private string _flastupdated;
        private string _idkodcolumn;
        private string _inputPathParam;
        

        public string File
        {
            get { return _file; }
            set
            {
                _file = value;
            }
        }
        public string ConvertFile
        {
            get { return _convertfile; }
            set
            {
                _convertfile = value;
            }
        }
        public string ReformatFile
        {
            get { return _reformatfile; }
            set
            {
                _reformatfile = value;
            }
        }
        public string FormatCodeColumn
        {
            get { return _formatcodecolumn; }
            set
            {
                _formatcodecolumn = value;
            }
        }
        public string MappingFile
        {
            get { return _mappingfile; }
            set
            {
                _mappingfile = value;
            }
        }
        public string LogFilename
        {
            get { return _logfilename; }
            set
            {
                _logfilename = value;
            }
        }
        public string OutputType
        {
            get { return _outputtype; }
            set
            {
                _outputtype = value;
            }
        }
        public string OutputPath
        {
            get { return _outputpath; }
            set
            {
                _outputpath = value;
            }
        }

        public string FileInfo
        {
            get { return _fileinfo; }
            set
            {
                _fileinfo = value;
            }
        }
        public string InputPath
        {
            get { return _inputpath; }
            set
            {
                _inputpath = value;
            }
        }
        public string FLastUpdated
        {
            get { return _flastupdated; }
            set
            {
                _flastupdated = value;
            }
        }
        public string IDKodColumn
        {
            get { return _idkodcolumn; }
            set
            {
                _idkodcolumn = value;
            }
        }
        public string InputPathParam
        {
            get { return _inputPathParam; }
            set
            {
                _inputPathParam = value;
            }
        }

    }

    public partial class IxdeRoDataSet
    {

        partial class uppdro_elnaetDataTable
        {
        }
    }
}
