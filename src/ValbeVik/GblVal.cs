/*
 * The add-in's shared state. Members that iutility.GblVal also holds (AppPath, ParentModuleName,
 * acadexe, SlowSpeedCutOff, CloseNewDrawing) hand on to it, so each value is stored once.
 * Log lines go to Log.txt in the configuration folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using iutility;
using Microsoft.Win32;

namespace ValbeVik
{
    public static partial class GblVal
    {
        public const string eldirektfilename = "IxdeRoTELE";
        public const string productname = "IxdeRoTELE";
        public const string productcaption = "IxdeRo TELE";
        public const string HKEY_CURRENT_USER_SETTINGS = @"Software\IxdeRoTELEICON19.0\Reg";
        public const string IxdeRoTELE_BlankettList = "IxdeRoTELE_BlankettList.config";
        /// <summary>Shown where selected drawings hold different values.</summary>
        public const string VARIES = "*VARIERAR*";
        /// <summary>The OBJEKT list entry that opens the dialog for a new object.</summary>
        public const string AddOBJEKT = "<Lägg till...>";

        public static string AppPath { get { return iutility.GblVal.AppPath; } set { iutility.GblVal.AppPath = value; } }
        public static string ParentModuleName { get { return iutility.GblVal.ParentModuleName; } set { iutility.GblVal.ParentModuleName = value; } }
        public static string acadexe { get { return iutility.GblVal.acadexe; } set { iutility.GblVal.acadexe = value; } }
        public static string SlowSpeedCutOff { get { return iutility.GblVal.SlowSpeedCutOff; } set { iutility.GblVal.SlowSpeedCutOff = value; } }
        public static bool CloseNewDrawing { get { return iutility.GblVal.CloseNewDrawing; } set { iutility.GblVal.CloseNewDrawing = value; } }
        public static bool Is64BitOperatingSystem { get { return Environment.Is64BitOperatingSystem; } }

        public static Configuration LocalConfiguration;
        public static XmlDocument RegConfiguration;
        public static IxdeRoRegistry IxdeRoReg = new IxdeRoRegistry();
        public static string ixderotelesettingsfilename;
        public static string CurrentProjectPath;
        public static string CurrentDWGPath;
        public static string CurrentDWGabsolutePath;
        public static string baseurl;
        public static string version;
        public static string brand;
        public static string klass;
        public static string ExpiryDate;
        public static DataMap CurrentProperties = new DataMap();
        public static DataMap IxdeRoTELEDataMap = new DataMap();
        public static DataMap GridHeaderWidths;
        public static DataMap GridVisibleHeaders;
        public static Control.ControlCollection MainFormControls;
        public static string ErrorFilesLog;
        public static string MissingFilesLog;
        public static string ChangeSearchPathLog;
        public static string lastsysteminstallning;
        public static string ColumnDisplaySettingsName;
        public static string FilterSettingsName;
        public static string activesystemkey;
        public static string TextOptions;
        public static string OBJEKT1Prefix = string.Empty;
        public static List<int> syncDbFromDwgtoolStripMenuItem1_selectedrawings = new List<int>();
        public static int displaycount;
        public static int ThreadIndex;
        public static int MainTabIndex;
        public static int TabControl1SelectedIndex;
        public static bool IsCreateDrawing;
        public static bool AppInit;
        public static bool ThreadCompleted;
        public static bool SliderCompleted;
        public static bool Manual;
        public static bool TKOPPLAChecked;
        public static bool loadActiveProject;
        public static bool radioTidigare;
        public static bool radioGallande;
        public static bool FontMissingEnabled;
        public static bool EnableLogging { get { return iutility.GblVal.EnableLogging; } set { iutility.GblVal.EnableLogging = value; } }
        public static bool EnableUndoRecording { get { return iutility.GblVal.EnableUndoRecording; } set { iutility.GblVal.EnableUndoRecording = value; } }

        /// <summary>Database field → title-block tag; the fields bear their tags' names.</summary>
        public static DataMap GetMappedDM
        {
            get
            {
                DataMap map = new DataMap();
                foreach (string name in ExcelDataBL.getMappedDM().GetKeys())
                {
                    map[name] = name;
                }
                return map;
            }
        }

        private static void WriteLog(string file, string message)
        {
            try
            {
                File.AppendAllText(Path.Combine(AppPath ?? string.Empty, file), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
            catch (Exception)
            {
                // Logging never stops the work it reports on.
            }
        }

        public static void AppendLog(string message) { WriteLog("Log.txt", message); }
        public static void AppendLogC(string message) { WriteLog("Log.txt", "C " + message); }
        public static void AppendLogS(string message) { WriteLog("Log.txt", "S " + message); }
        public static void AppendLogV(string message) { WriteLog("Log.txt", "V " + message); }

        public static void AppendLogInvalidFiles(string message)
        {
            File.AppendAllText(ErrorFilesLog, message + Environment.NewLine);
        }

        /// <summary>Starts an empty Log.txt in the configuration folder.</summary>
        public static void CreateLogFile()
        {
            File.WriteAllText(Path.Combine(AppPath, "Log.txt"), string.Empty);
        }

        /// <summary>A path on a mapped network drive in its \\server\share form; others as they are.</summary>
        public static string UNCPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
            {
                return path;
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Network\" + path[0]))
            {
                string remote = key == null ? null : Convert.ToString(key.GetValue("RemotePath"));
                return string.IsNullOrEmpty(remote) ? path : remote + path.Substring(2);
            }
        }

        /// <summary>targetPath relative to the folder basePath (which ends in a backslash).</summary>
        public static string GetRelativePath(string basePath, string targetPath)
        {
            Uri from = new Uri(basePath.Replace('\\', '/').Replace("//", "/").Insert(0, basePath.StartsWith("/") ? "file://" : "file:///"));
            Uri to = new Uri(targetPath.Replace('\\', '/').Replace("//", "/").Insert(0, targetPath.StartsWith("/") ? "file://" : "file:///"));
            return Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString()).Replace('/', '\\');
        }

        public static string GetAbsolutePath(string basePath, string relativePath)
        {
            return Path.GetFullPath(Path.Combine(basePath, relativePath));
        }

        public static string getWindowsCurrentUserName()
        {
            return Environment.UserName;
        }

        /// <summary>A number written with a decimal comma or point.</summary>
        public static double ConvertToDouble(string value)
        {
            return double.Parse(value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The object in an XML file, or null where it can't be read.</summary>
        public static T DeserialiseObject<T>(string filename) where T : class
        {
            try
            {
                using (var reader = new StreamReader(filename))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SerialiseObject(IxdeRoRegistry registry, string filename)
        {
            using (var writer = new StreamWriter(filename))
            {
                new XmlSerializer(typeof(IxdeRoRegistry)).Serialize(writer, registry);
            }
        }

        /// <summary>The licence cipher is the product's own hidden code and is not part of this build.</summary>
        public static string Encrypt(string value)
        {
            throw new NotSupportedException("Licenskrypteringen saknas i denna version.");
        }

        public static string Dycrypt(string value)
        {
            throw new NotSupportedException("Licenskrypteringen saknas i denna version.");
        }

        /// <summary>The licence service's address: appSetting WebServiceBaseUrl of ValbeVik.dll.config.</summary>
        public static string WebServiceBaseUrl()
        {
            return ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).AppSettings.Settings["WebServiceBaseUrl"].Value;
        }
    }

    /// <summary>The registration record kept in the .sys file.</summary>
    [Serializable]
    public class IxdeRoRegistry
    {
        public string Address { get; set; }
        public string CADProgram { get; set; }
        public string CompanyName { get; set; }
        public string DaysLeft { get; set; }
        public string Email { get; set; }
        public string Install { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Registered { get; set; }
        public string SerialKey { get; set; }
        public string Use { get; set; }
        public string UserName { get; set; }
        public string RegisteredDate { get; set; }
        public string TotalDays { get; set; }
        public string TotalTrialDays { get; set; }
        public string BackDate { get; set; }
        public string Black { get; set; }
        public string Expired { get; set; }
        public string WindowsUserName { get; set; }
    }
}
