/*
 * Runs the add-in's startup checks against its install folder, the host CAD program and the
 * current user's registry. CheckFilesInCADProgramPath compares the startup folder with a list of
 * required files. When one is missing, it shows a repair dialog and reports the failure through
 * setApplicationStatus, which writes flags into the host's environment. dayDifPutPresent turns the
 * encrypted Install and Use dates under a registry key into the remaining trial days and stamps
 * Use with today. The getEnv helpers read the same values from GblVal.IxdeRoReg, the registry or
 * the <add> entries of GblVal.RegConfiguration. GenerateTotalDays compiles a small class library
 * holding the trial length, which GetAssembly, GetTotalDaysFromDll and GetSubscriptionsFromDll
 * load back by field position, and AddSearchPathInCurrentUser rewrites each host profile's path
 * lists so the add-in folder comes first.
 */
using iutility;
using Microsoft.CSharp;
using Microsoft.Win32;
using SecureApp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml;
using IxdeRoTELEFormatizze;
using System.Xml.XPath;

namespace ValbeVik
{
    public partial class VVSUIClass
    {
        #region // VARIABLES / GLOBALS

        /// <summary>
        /// Returns 0 when every required file is in the host's startup folder and 1 at the first
        /// missing one. IsRegistered only selects the error code shown (U101 when false, R101 when
        /// true) and the status reason sent to the host.
        /// </summary>
        private static int CheckFilesInCADProgramPath(bool IsRegistered)
        {
            // Only the top level of the startup folder is listed, so files in subfolders do not
            // count as present.
            DirectoryInfo di = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
            FileInfo[] rgFiles = di.GetFiles();

            // Assigning a new list on each call keeps the host-specific additions below from
            // piling up in the shared files2check field across repeated checks.
            files2check = new List<string>
                                  {"tiutility.dll", "WPFControlsTELE.dll",
                                  "IxdeRoRegisterTELE.exe", "IxdeRoTELEWizards.dll", "IxdeRoTELEWizard.dll","WPFToolkit.dll",
                                  "IxdeRoTELEFormatizze.dll", "AvalonWizard.dll", "IxdeRoBatchPlot.dll", 
                                  "System.Data.SQLite.dll", "System.Data.SQLite.lib", "ticondlg.dll", "IxdeRoPlugins.txt",
                                  "XML2XML.dll", "LTCForm.dll", "DocumentFormat.OpenXml.dll", "PiaNO.dll", "ValbeVik.dll","ValbeVik.dll.config"
                                  };

            // Host names are compared in lower case. For "icad" and "bcad" their wrapper and
            // interop files are also required, while any other host keeps the base list.
            if (GblVal.ParentModuleName.ToLower() == "icad")
            {
                files2check.Add("TManagedWrapper.dll");
                files2check.Add("Interop.IntelliCAD.dll");
                files2check.Add("IxdeRoTELE_Icon.mnu");
                files2check.Add("SLBTELE.slb");
            }
            else if (GblVal.ParentModuleName.ToLower() == "bcad")
            {
                files2check.Add("Interop.BricscadApp.dll");
                files2check.Add("Interop.BricscadDb.dll");
                files2check.Add("BTManagedWrapper.dll");
                files2check.Add("IxdeRoTELECsBrxMgd.dll");
            }

            // start validation
            foreach (string file in files2check)
            {
                // Names are matched ignoring case, so a file stored as VALBEVIK.DLL still satisfies
                // "ValbeVik.dll".
                var hasfile = rgFiles.Where(f => f.Name.ToLower() == file.ToLower()).FirstOrDefault();
                if (hasfile == null)
                {
                    // In case of Install Wizard Application or un-registered version
                    if (!IsRegistered)
                    {
                        // The message is built the same way in both branches; only the final error
                        // code line differs.
                        StringBuilder strError = new StringBuilder();
                        strError.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                        strError.AppendLine("");
                        strError.AppendLine("Åtgärder:");
                        strError.AppendLine("Stäng CAD Programmet");
                        strError.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        strError.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                        strError.AppendLine("Starta " + GblVal.productcaption);
                        strError.AppendLine("Om Felet kvarstår kontakta. Support@vendor.example");
                        strError.AppendLine("");
                        strError.AppendLine("Error Code: U101");

                        // The dialog is modal, so the check does not return until the user closes
                        // it, and the user's choice does not change the return value.
                        frmYesNoRepair frmYesNo = new frmYesNoRepair(strError.ToString());
                        DialogResult dr = frmYesNo.ShowDialog();
                        // Reporting the failure writes tele_validation_loaded = 0 and this reason
                        // into the host environment before returning 1.
                        setApplicationStatus("files missing U101");
                        return 1;
                    }
                    if (IsRegistered)
                    {
                        StringBuilder strError = new StringBuilder();
                        strError.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                        strError.AppendLine("");
                        strError.AppendLine("Åtgärder:");
                        strError.AppendLine("Stäng CAD Programmet");
                        strError.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        strError.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                        strError.AppendLine("Starta " + GblVal.productcaption);
                        strError.AppendLine("Om Felet kvarstår kontakta. Support@vendor.example");
                        strError.AppendLine("");
                        strError.AppendLine("Error Code: R101");

                        frmYesNoRepair frmYesNo = new frmYesNoRepair(strError.ToString());
                        DialogResult dr = frmYesNo.ShowDialog();
                        setApplicationStatus("files missing R101");

                        return 1;
                    }
                }
            }
            // no problem found
            return 0;
        }

        /// <summary>
        /// Any reason containing "success", in any case, marks validation as loaded; every other
        /// reason marks it as failed and also stores the reason. For "acad" the values go through
        /// InvokeacedSetEnv, for "zwcad", "bcad" and "icad" through Invokesds_setenv, and for any
        /// other ParentModuleName nothing is written.
        /// </summary>
        public static void setApplicationStatus(string reason)
        {
            // The success path writes only the loaded flag, so a failed reason stored by an
            // earlier call stays as it was.
            if (reason.ToLower().Contains("success"))
            {
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    DLLWraper.InvokeacedSetEnv("tele_validation_loaded", "1");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    DLLWraper.Invokesds_setenv("tele_validation_loaded", "1");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    DLLWraper.Invokesds_setenv("tele_validation_loaded", "1");
                }
            }
            else
            {
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    DLLWraper.InvokeacedSetEnv("tele_validation_loaded", "0");
                    DLLWraper.InvokeacedSetEnv("tele_validation_failed_reason", reason);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    DLLWraper.Invokesds_setenv("tele_validation_loaded", "0");
                    DLLWraper.Invokesds_setenv("tele_validation_failed_reason", reason);
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    DLLWraper.Invokesds_setenv("tele_validation_loaded", "0");
                    DLLWraper.Invokesds_setenv("tele_validation_failed_reason", reason);
                }
            }
        }


        /// <summary>
        /// Returns the remaining trial days as a number string, "Expired" or "Error", computed from
        /// the encrypted Install and Use dates under regPath in HKEY_CURRENT_USER. For a 30-day
        /// trial installed 10 days ago, Present is 10 and the result is "20"; on day 30 it is "0",
        /// and on day 31 it is "Expired".
        /// </summary>
        private static string dayDifPutPresent(string regPath)
        {
            DateTime today = System.DateTime.Now;
            // Formatting today and parsing it back drops the time of day, so the subtractions
            // below give whole days that the int casts take without rounding.
            string dtoday = today.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + dtoday);
            DateTime dtToday = DateTime.ParseExact(dtoday, "dd-MM-yyyy", CultureInfo.InvariantCulture);

            Microsoft.Win32.RegistryKey _key = Microsoft.Win32.Registry.CurrentUser;
            // CreateSubKey opens the key, or creates it if absent, with write access, which the
            // SetValue call below needs.
            _key = _key.CreateSubKey(regPath);
            string key1Install = (string)_key.GetValue("Install");
            GblVal.AppendLog("string Install = " + key1Install);
            // Stored dates are decrypted with GblVal.Dycrypt and must then parse as dd-MM-yyyy;
            // any other form makes ParseExact throw FormatException out of this method.
            DateTime dtInstall = DateTime.ParseExact(GblVal.Dycrypt(key1Install), "dd-MM-yyyy", CultureInfo.InvariantCulture);
            TimeSpan ts = dtToday.Subtract(dtInstall);
            int Present = (int)ts.TotalDays;

            string key1Use = (string)_key.GetValue("Use");

            GblVal.AppendLog("string Use = " + key1Use);
            DateTime dtUse = DateTime.ParseExact(GblVal.Dycrypt(key1Use), "dd-MM-yyyy", CultureInfo.InvariantCulture);
            // UsePresent counts the days since the last recorded use; a negative value means the
            // last use lies after today.
            TimeSpan tsTrialDays = dtToday.Subtract(dtUse);
            int UsePresent = (int)tsTrialDays.TotalDays;
           
            // Use is overwritten with today before any check, so both the registry and
            // GblVal.IxdeRoReg are updated even when the result is "Error" or "Expired".
            _key.SetValue("Use", GblVal.Encrypt(dtoday));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(dtoday);
            key1Use = (string)_key.GetValue("Use");
            GblVal.AppendLog("after save use value in registry = " + key1Use + ", value in sysfile = " + GblVal.IxdeRoReg.Use);

            // An empty or null TotalTrialDays falls back to 30; a non-numeric value makes
            // Convert.ToInt32 throw.
            if (GblVal.IxdeRoReg.TotalTrialDays == null || GblVal.IxdeRoReg.TotalTrialDays == String.Empty)
            {
                GblVal.IxdeRoReg.TotalTrialDays = "30"; // Actual trial days, hard coded in previouse code.

            }
            int ilTotalTrialDays = Convert.ToInt32(GblVal.IxdeRoReg.TotalTrialDays);
            // Either stored date lying after today yields "Error" before the trial length is
            // considered.
            if (UsePresent < 0)
                return "Error";

            if (Present < 0)
                return "Error";

            if (Present >= 0 && Present <= ilTotalTrialDays)
                return Convert.ToString(0 + ilTotalTrialDays - Present);

            if (Present > ilTotalTrialDays)
                return "Expired";

            
            return "Error";
        }

        // sometime TotalDay is not available where it was generated.
        // This will make sure that a correct file is loaded from DLL.
        public static string GetTotalDaysFromDll()
        {
            // There are three outcomes: null when the generated DLL does not exist, the TotalDays
            // string when it loads, and "30" when loading or reflection throws.
            try
            {
                Assembly CLs = GetAssembly();
                if (CLs == null)
                {
                    return null;
                    
                }
                // SingleOrDefault throws if more than one class name starts with this prefix, and
                // a null type makes GetFields throw; the catch then returns "30".
                const string ValidateClassName = "IxdeRo.IxdeRoCls";
                var type = CLs.GetTypes()
                  .AsEnumerable().Cast<Type>()
                  .Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower()))
                  .SingleOrDefault();
                Type DotnetType = type;
                FieldInfo[] fieldInfo = DotnetType.GetFields();

                // Index 0 is read as TotalDays, the field GenerateTotalDays declares first.
                // GetValue(null) works because the field is static, and a non-string value leaves
                // TotalDayString null.
                var value = fieldInfo[0].GetValue(null);
                var TotalDayString = value as String;

                return TotalDayString;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog(ex.Message + " " + ex.StackTrace);
                return "30";
            }
        }

        /// <summary>
        /// Loads the library that GenerateTotalDays writes, using the same path built from
        /// GblVal.AppPath and GblVal.eldirektfilename, or returns null when that file does not
        /// exist.
        /// </summary>
        private static Assembly GetAssembly()
        {
            AppDomainSetup domaininfo = new AppDomainSetup();
            domaininfo.ShadowCopyFiles = "true";
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            AppDomain sandbox = AppDomain.CurrentDomain;
            string dllPath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "Cls.dll";

            Assembly assemblyInfo = Assembly.GetExecutingAssembly();

            if (File.Exists(dllPath))
            {
                // Loading from a byte array rather than from the path leaves the file unlocked, so
                // GenerateTotalDays can overwrite it later in the same session. Each call loads a
                // fresh copy into the current AppDomain.
                byte[] stuff = loadFile(dllPath);
                Assembly CLs = sandbox.Load(stuff);
                return CLs;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the whole file into memory. FileMode.Open throws if the file is missing, which
        /// GetAssembly avoids by checking File.Exists first.
        /// </summary>
        public static byte[] loadFile(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open);
            byte[] buffer = new byte[(int)fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            fs = null;
            return buffer;
        }

        //see the class values
        public static void GenerateTotalDays(string totaldays)
        {
            // Backslashes are doubled before quotes are escaped, so the value stays one valid C#
            // string literal; escaping quotes first would then double the backslashes that step
            // adds. For example, ab"c is emitted as ab\"c, and null becomes an empty string.
            string safeTotalDays = (totaldays ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
            // The class declares TotalDays, Sd_Ids and Sd_Ids_Version in this order, matching the
            // field indexes GetTotalDaysFromDll (0) and GetSubscriptionsFromDll (1) read. Both
            // arrays are always emitted empty here.
            string ValidateClassValues = "using System;" +
                                               "namespace IxdeRo" +
                                               "{" +
                                               "public static class IxdeRoCls" +
                                               "{" +
                                               "     public static string TotalDays = \"" + safeTotalDays + "\";" +
                                               "     public static int[] Sd_Ids = new int[] { };" +
                                               "     public static string[] Sd_Ids_Version = new string[] { };" +
                                               "}" +
                                               "}";


            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters parameters = new CompilerParameters();
            // The assembly is written to disk at the path GetAssembly reads, replacing any earlier
            // copy; after compiling with "45", GetTotalDaysFromDll returns "45".
            parameters.GenerateInMemory = false;
            parameters.GenerateExecutable = false;
            parameters.OutputAssembly = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "Cls.dll";
            CompilerResults results =
                provider.CompileAssemblyFromSource(parameters, new string[] { ValidateClassValues });
            // All compiler errors are gathered into one message and thrown as
            // InvalidOperationException, so callers learn why no DLL was produced.
            if (results.Errors.HasErrors)
            {
                StringBuilder sb = new StringBuilder();

                foreach (CompilerError error in results.Errors)
                {
                    sb.AppendLine(String.Format("Error ({0}): {1}", error.ErrorNumber, error.ErrorText));
                }

                throw new InvalidOperationException(sb.ToString());
            }
        }

        // Reads the subscription ids from the generated class library
        public static string[] GetSubscriptionsFromDll()
        {
            // Returns null when the DLL is absent and an empty array when loading or reflection
            // fails; otherwise it returns the Sd_Ids values as strings.
            try
            {
                Assembly CLs = GetAssembly();
                if (CLs == null)
                {
                    return null;
                }
                
                const string ValidateClassName = "IxdeRo.IxdeRoCls";
                var type = CLs.GetTypes()
                  .AsEnumerable().Cast<Type>()
                  .Where(t => t.IsClass && t.FullName.ToLower().StartsWith(ValidateClassName.ToLower())).SingleOrDefault();
                Type DotnetType = type;
                FieldInfo[] fieldInfo = DotnetType.GetFields();

                // Index 1 is Sd_Ids in the class GenerateTotalDays writes. Because that code
                // always emits an empty array, a DLL it produced yields an empty result.
                var value = fieldInfo[1].GetValue(null);
                var value2 = value as int[];
                var Sd_IdsString = value2.Select(v => v.ToString()).ToArray();

                return Sd_IdsString;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog(ex.Message + " " + ex.StackTrace);
                return new string[0];
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when the user answers Yes in FrmDateInterrupt and then closes Form1,
        /// built from appPassword and reg, with OK. Any other answer returns false without opening
        /// Form1.
        /// </summary>
        private static bool showJANE(string appPassword, string reg)
        {
            DialogResult dr = DialogResult.No;
            // The using block disposes the first form before the second one is shown.
            using (FrmDateInterrupt frmci = new FrmDateInterrupt())
            {
                dr = frmci.ShowDialog();
            }
            
            if (dr == DialogResult.Yes)
            {
                Form1 frm = new Form1(appPassword, reg);
                DialogResult dialogResult = frm.ShowDialog();
                if (dialogResult == DialogResult.OK)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads the first &lt;add&gt; entry of GblVal.RegConfiguration whose key is "exported" in
        /// any case and returns its value in lower case. An &lt;add&gt; without a key attribute, or
        /// no matching entry, makes the call throw NullReferenceException.
        /// </summary>
        private static string getEnvIsExported()
        {
            XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "exported").FirstOrDefault();
            return node1.Attributes["value"].Value.ToLower();
        }

        /// <summary>
        /// Works like getEnvIsExported for the "password" key; the value is lowercased, so any
        /// comparison against it has to use lower case too.
        /// </summary>
        private static string getEnvPassword()
        {
            XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "password").FirstOrDefault();
            return node1.Attributes["value"].Value.ToLower();
        }

        //under CurrentUser\Software\IxdeRoTELEICON19.0\Reg
        // SOFTWARE\IxdeRoTELEICON19.0\Reg
        private static string getEnvUse(string abc)
        {
            // A loaded GblVal.IxdeRoReg takes priority, and dayDifPutPresent keeps its Use value
            // in step with the registry. Only when it is null is HKEY_CURRENT_USER read, followed
            // by the configuration's "use" entry.
            if (GblVal.IxdeRoReg == null)
            {

                Microsoft.Win32.RegistryKey _key = Microsoft.Win32.Registry.CurrentUser; // you have to update reg in current user
                // CreateSubKey creates the key when missing, so the read below never fails for
                // lack of the key.
                _key = _key.CreateSubKey(abc);

                var val = _key.GetValue("Use");
                // A registry value is returned unchanged, while the configuration fallback is
                // returned in lower case.
                if (val == null)
                {
                    XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
                    XmlNode node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
                    return node1.Attributes["value"].Value.ToLower();
                }
                else
                {
                    return (string)val;
                }
            }
            else
            {
                return GblVal.IxdeRoReg.Use;
            }
        }

        // under CurrentUser\Software\IxdeRoTELEICON19.0\Reg
        // SOFTWARE\IxdeRoTELEICON19.0\Reg
        private static string getEnvInstall(string abc)
        {
            // Uses the same lookup order as getEnvUse, applied to the Install value:
            // GblVal.IxdeRoReg, then the registry key abc under HKEY_CURRENT_USER, then the
            // configuration's "install" entry in lower case.
            if (GblVal.IxdeRoReg == null)
            {
                Microsoft.Win32.RegistryKey _key = Microsoft.Win32.Registry.CurrentUser;
                _key = _key.CreateSubKey(abc);

                var val = _key.GetValue("Install");
                if (val == null)
                {
                    XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
                    XmlNode node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
                    return node1.Attributes["value"].Value.ToLower();
                }
                else
                {
                    return (string)val;
                }
            }
            else
            {
                return GblVal.IxdeRoReg.Install;
            }
        }

        /// <summary>
        /// The result depends only on the configuration's "registered" entry: true when its value
        /// is "true" in any case, false for any other value, and an exception when the entry is
        /// absent.
        /// </summary>
        private static bool getEnvRegistered(string regpath)
        {
            XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            XmlNode node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
            return node1.Attributes["value"].Value.ToLower() == "true" ? true : false;
        }

        private static Microsoft.Win32.RegistryKey Form1_Load()
        {
            return null;
        }

        /// <summary>
        /// For every profile under keyName\Profiles in HKEY_CURRENT_USER, rewrites path lists so
        /// GblVal.AppPath comes first and earlier entries containing productcaption are dropped,
        /// which keeps repeated runs from adding duplicates. For a list A;B where B contains the
        /// caption, the result is AppPath;A. Errors on each value are swallowed, so one bad profile
        /// does not stop the rest.
        /// </summary>
        private static void AddSearchPathInCurrentUser(string keyName)
        {
            string[] array = RFunct.ReadSubKeys(Microsoft.Win32.Registry.CurrentUser, keyName + "\\Profiles");
            // With no Profiles subkeys there is nothing to update.
            if (array == null)
                return;
            string str;
            string valueName = "";

            foreach (string subkenName in array)
            {
                string keyName1 = keyName + "\\Profiles\\" + subkenName + "\\General";

                // Keys whose name contains "progecad" keep their paths in five values under
                // Config; all other keys use the single ACAD value under General.
                if (keyName.ToLower().Contains("progecad")) // progeCAD
                {
                    keyName1 = keyName + "\\Profiles\\" + subkenName + "\\Config";
                    string[] lstCADValueName = new string[] { "Blocks", "Menu", "SRCHPATH", "BLOCKSPATH", "MENUPATH" };
                    foreach (string item in lstCADValueName)
                    {
                        valueName = item;
                        try
                        {
                            str = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, keyName1, valueName);
                            // A null read value would make Split throw, and the empty catch then
                            // leaves that value unwritten.
                            string[] strCADPathArr = str.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string strNew = "";
                            foreach (string item1 in strCADPathArr)
                            {
                                if (!item1.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                                {
                                    strNew += ";" + item1;
                                }
                            }
                            strNew = iutility.GblVal.AppPath + strNew;
                            // strNew starts with a separator only when GblVal.AppPath is empty, so
                            // this trim keeps the list from opening with an empty entry.
                            if (strNew.StartsWith(";"))
                                strNew = strNew.Substring(1);
                            RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, keyName1, valueName, strNew);
                        }
                        catch
                        {
                        }
                    }
                }
                else //AutoCAD
                {
                    valueName = "ACAD";
                    try
                    {
                        str = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, keyName1, valueName);
                        string[] strCADPathArr = str.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string strNew = "";
                        string tmpStr = "";
                        foreach (string item1 in strCADPathArr)
                        {
                            tmpStr = item1;
                            // The match is case-sensitive, so only entries spelling "appdata" in
                            // lower case are rewritten. The part from \appdata\ onward is kept
                            // behind %USERPROFILE%, which makes the entry independent of the user
                            // folder name. If "appdata" appears without surrounding backslashes,
                            // IndexOf returns -1 and Substring throws, so the catch leaves this
                            // profile's ACAD value unchanged.
                            if (tmpStr.Contains("appdata"))
                            {
                                tmpStr = "%USERPROFILE%" + tmpStr.Substring(tmpStr.IndexOf("\\appdata\\"));
                            }
                            // The caption test runs on the rewritten entry, so only the part kept
                            // after %USERPROFILE% decides whether it is dropped.
                            if (!tmpStr.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                            {
                                strNew += ";" + tmpStr;
                            }
                        }
                        strNew = iutility.GblVal.AppPath + strNew;
                        if (strNew.StartsWith(";"))
                            strNew = strNew.Substring(1);
                        RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, keyName1, valueName, strNew);
                    }
                    catch
                    {
                    }

                    // Added trusted path for BricsCAD V19.1 onwards.
                    if (keyName.ToLower().Contains("r19.1"))
                    {
                        //stored in key : Software\Bricsys\Bricscad\19.1\Profiles\<Profilename>\Variables
                        //Variable name : TRUSTEDPATHS
                        keyName1 = keyName + "\\Profiles\\" + subkenName + "\\Variables";
                        // This step runs only for keys containing "r19.1", and it runs whether or
                        // not the ACAD update above succeeded.
                        try
                        {
                            str = RFunct.ReadValue(Microsoft.Win32.Registry.CurrentUser, keyName1, "TRUSTEDPATHS");
                            // A missing TRUSTEDPATHS value is created holding only GblVal.AppPath;
                            // an existing one is rebuilt the same way as the ACAD list.
                            if (str == null)
                            {
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, keyName1, "TRUSTEDPATHS", iutility.GblVal.AppPath);
                            }
                            else
                            {
                                string[] strCADPathArr = str.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                string strNew = "";
                                string tmpStr = "";
                                foreach (string item1 in strCADPathArr)
                                {
                                    tmpStr = item1;
                                    // When we register BricsCAD V19.1.12 then by default TRUSTEDPATHS variable has values which contains 
                                    // "IxdeRoTELE 19.0 Icon" and path with AppData ... so doing below operations.
                                    if (tmpStr.Contains("appdata"))
                                    {
                                        tmpStr = "%USERPROFILE%" + tmpStr.Substring(tmpStr.IndexOf("\\appdata\\"));
                                    }
                                    // IxdeRoTELE 19.0 Icon should be in TRUSTEDPATHS when IxdeRo is registered
                                    if (!tmpStr.ToUpper().Contains(GblVal.productcaption.ToUpper()))
                                    {
                                        strNew += ";" + tmpStr;
                                    }
                                }
                                
                                // The application path is put first,
                                // so that by default IxdeRoTELE will be listed on top in Options Dialog of BricsCAD v19.1
                                strNew = iutility.GblVal.AppPath + strNew;
                                if (strNew.StartsWith(";"))
                                    strNew = strNew.Substring(1);
                                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, keyName1, "TRUSTEDPATHS", strNew);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }
    }
}
