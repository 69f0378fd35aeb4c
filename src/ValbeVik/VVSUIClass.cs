/*
 * Entry points that the CAD host calls to open the add-in's tools and to manage a few environment
 * settings. Each CommandN saves the FILEDIA system variable, calls one Show method, writes FILEDIA
 * back and returns 0. Most Show methods first check that UI.dll.config exists in the host's
 * startup folder. They then reload the executing assembly's configuration and copy its paths and
 * flags into both the local GblVal and iutility.GblVal, which the opened tools read afterwards.
 * Before a tool opens, delegates into DataAccess, DLLWraper and the settings layer are assigned so
 * the tool can call back. ShowPDFfile also branches on the TELECUSTOM environment variable to
 * apply or record settings instead of opening the manual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Security.Cryptography;
using iutility;
using System.Configuration;
using Microsoft.Win32;

namespace ValbeVik
{
    public partial class VVSUIClass
    {
        static string abc;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Reads the configuration without first checking for UI.dll.config. Show returns at once,
        /// so FILEDIA is written back while the wizard is still open.
        /// </summary>
        public static void ShowFileRenameWizard()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            FileInfo fileInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Each key read here must be present in the configuration. A missing key makes
            // Settings[...] return null, and reading Value then throws.
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
            // Both GblVal classes receive the same values, so code that reads either one sees this
            // configuration.
            iutility.GblVal.acadexe = GblVal.acadexe;
            iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
            IxdeRoTELEFormatizze.DemoWizard formatizze = new IxdeRoTELEFormatizze.DemoWizard();
            formatizze.Show();            
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
        }

        /// <summary>
        /// Opens the batch plot wizard only when every required file is present. The files are
        /// checked in this order: UI.dll.config in the startup folder, then the .in, .config,
        /// UI.dll.config and .sys files under configPath. The first missing file is named in an
        /// alert, and nothing else happens.
        /// </summary>
        public static void ShowBatchPlotWizard()
        {
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // This file is checked before any configuration is read, so it is looked for in the
            // host's startup folder and not under configPath.
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;

                // filePath1 is the .sys file. It is checked last, with File.Exists, after the
                // three FileInfo checks below.
                string filePath1 = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";
                FileInfo fi4 = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
                if (!fi4.Exists)
                {
                    frmAlertWPF frmalert = new frmAlertWPF();
                    frmalert.frmAlert(fi4.FullName + " fil är raderad.");
                    frmalert.ShowDialog();
                }
                else
                {
                    // fi4 is reused for each file in turn, so each alert shows the exact path that
                    // failed.
                    fi4 = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");
                    if (!fi4.Exists)
                    {
                        frmAlertWPF frmalert = new frmAlertWPF();
                        frmalert.frmAlert(fi4.FullName + " fil är raderad.");
                        frmalert.ShowDialog();
                    }
                    else
                    {
                        fi4 = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
                        if (!fi4.Exists)
                        {
                            frmAlertWPF frmalert = new frmAlertWPF();
                            frmalert.frmAlert(fi4.FullName + " fil är raderad.");
                            frmalert.ShowDialog();
                        }
                        else if (!File.Exists(filePath1))
                        {
                            frmAlertWPF frmalert = new frmAlertWPF();
                            frmalert.frmAlert(filePath1 + " fil är raderad.");
                            frmalert.ShowDialog();
                        }
                        else
                        {

                            // The settings database sits under configPath and shares the base name
                            // of the other files. The connection is opened before the wizard can
                            // call any of the delegates below.
                            GblVal.ixderotelesettingsfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sqlite";
                            IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
                            // Each delegate hands the batch plot module one callback. Drawing
                            // lists, device, configuration, style-table and paper lists, and
                            // plotting come from DataAccess and DLLWraper. Saving, opening,
                            // listing and deleting plot and selection settings go to the settings
                            // layer. All of them must be assigned before
                            // CallWPFWinForm.ShowBatchPlotWizard, which is the last step.
                            IxdeRoBatchPlot.GblVal.PointerGetDrawingList = new IxdeRoBatchPlot.GetDrawingList(DataAccess.GetDrawingList);
                            IxdeRoBatchPlot.GblVal.PointerGetPlotDeviceNames = new IxdeRoBatchPlot.GetPlotDeviceNames(DLLWraper.GetPlotDeviceNames);
                            IxdeRoBatchPlot.GblVal.PointerGetPlotConfigurationNameList = new IxdeRoBatchPlot.GetPlotConfigurationNameList(DLLWraper.GetPlotConfigurationNameList);
                            IxdeRoBatchPlot.GblVal.PointerGetPlotStyleTableNames = new IxdeRoBatchPlot.GetPlotStyleTableNames(DLLWraper.GetPlotStyleTableNames);
                            IxdeRoBatchPlot.GblVal.InvokePlotDrawingList = new IxdeRoBatchPlot.PlotDrawings(DLLWraper.InvokePlotDrawingList);
                            IxdeRoBatchPlot.GblVal.PointerGetPaperSizeList = new IxdeRoBatchPlot.GetPaperSizeList(DLLWraper.GetPaperList);
                            IxdeRoBatchPlot.GblVal.PointerBulkInsertPlotSettings = new IxdeRoBatchPlot.BulkInsertPlotSettings(IxdeRoTELESettingsBL.BulkInsertPlotSettings);
                            IxdeRoBatchPlot.GblVal.PointerGetPlotSettings = new IxdeRoBatchPlot.GetPlotSettings(IxdeRoTELESettingsBL.GetPlotSettings);
                            IxdeRoBatchPlot.GblVal.PointerSavePlotSettings = new IxdeRoBatchPlot.SavePlotSettings(IxdeRoTELESettingsBL.SavePlotSettings);
                            IxdeRoBatchPlot.GblVal.PointerOpenPlotSettings = new IxdeRoBatchPlot.OpenPlotSettings(IxdeRoTELESettingsBL.OpenPlotSettings);
                            IxdeRoBatchPlot.GblVal.PointerReadColumnSaveNames = new IxdeRoBatchPlot.ReadColumnSaveNames(IxdeRoTELESettingsBL.PlotReadColumnSaveNames);
                            IxdeRoBatchPlot.GblVal.PointerDeletePlotSettings = new IxdeRoBatchPlot.DeletePlotSettings(IxdeRoTELESettingsBL.DeletePlotSettings);
                            IxdeRoBatchPlot.GblVal.PointerSavePlotSelectionSettings = new IxdeRoBatchPlot.SavePlotSelectionSettings(IxdeRoTELESettingsBL.SavePlotSelectionSettings);
                            IxdeRoBatchPlot.GblVal.PointerOpenPlotSelectionSettings = new IxdeRoBatchPlot.OpenPlotSelectionSettings(IxdeRoTELESettingsBL.OpenPlotSelectionSettings);
                            IxdeRoBatchPlot.GblVal.PointerPlotSelectionReadColumnSaveNames = new IxdeRoBatchPlot.PlotSelectionReadColumnSaveNames(IxdeRoTELESettingsBL.PlotSelectionReadColumnSaveNames);
                            IxdeRoBatchPlot.GblVal.PointerDeletePlotSelectionSettings = new IxdeRoBatchPlot.DeletePlotSelectionSettings(IxdeRoTELESettingsBL.DeletePlotSelectionSettings);
                            IxdeRoBatchPlot.GblVal.PointerIsTeleRegProject = new IxdeRoBatchPlot.IsTeleRegProject(IxdeRoTELESettingsBL.IS_DWG_FROM_TELEREG);
                            IxdeRoBatchPlot.GblVal.PointerGetBlankettypeSelectedValue = new IxdeRoBatchPlot.GetBlankettypeSelectedValue(DataAccess.GetBlankettypeSelectedValue);
                            // Log lines appended through iutility are routed to this assembly's
                            // GblVal.AppendLog.
                            iutility.GblVal.AppendLog = new iutility.PointerToAppendLog(GblVal.AppendLog);
                            IxdeRoBatchPlot.CallWPFWinForm.ShowBatchPlotWizard();
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Uses the same configuration check and load as the other tools, then gives the import
        /// wizard its DataAccess delegates for creating and connecting to a database, creating a
        /// table and importing drawings. Show is modeless, so FILEDIA is restored as soon as the
        /// wizard appears.
        /// </summary>
        public static void ShowImportWizard()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                TSWizardDemo.DemoWizard dw = new TSWizardDemo.DemoWizard();
                dw.PointercreateNewDatabase = new TSWizardDemo.createNewDatabase(DataAccess.createNewDatabase);
                // The import takes the drawings' relative paths from the current project, so the
                // database the wizard connects to becomes the current project.
                dw.PointerconnectToDatabase = new TSWizardDemo.connectToDatabase(db => { GblVal.CurrentProjectPath = db; DataAccess.connectToDatabase(db); });
                dw.PointercreateTable = new TSWizardDemo.createTable(DataAccess.createTable);
                dw.PointerImportTeleregDrawings = new TSWizardDemo.ImportTeleregDrawings(DataAccess.ImportTeleregDrawings);
                dw.Show();
                DLLWraper.SetSystemVariable("FILEDIA", filedia);
            }
        }

        /// <summary>
        /// Opens frmLTC modally. ShowDialog blocks, so FILEDIA is restored only after the form
        /// closes.
        /// </summary>
        public static void ShowLTCForm()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                LTCForm.frmLTC win = new LTCForm.frmLTC();
                win.ShowDialog();
                DLLWraper.SetSystemVariable("FILEDIA", filedia);
            }
        }

        /// <summary>
        /// Follows the same pattern as ShowLTCForm, with frmAddBlanket opened modally. When
        /// UI.dll.config is missing, only the alert is shown and FILEDIA is left as it was.
        /// </summary>
        public static void ShowAddBlankett()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                frmAddBlanket win = new frmAddBlanket();
                win.ShowDialog();
                DLLWraper.SetSystemVariable("FILEDIA", filedia);
            }
        }

        public static int Command1()
        {
            return 0;
        }

        /// <summary>
        /// Command2 through Command8 share one shape: remember FILEDIA, run the tool, write the
        /// remembered value back, return 0. Whatever the tool leaves in FILEDIA, the value from
        /// before the command is the one written last.
        /// </summary>
        public static int Command2()
        {   
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowAttributeMapDialog();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }

        public static int Command3()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowImportWizard();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }

        /// <summary>
        /// ShowBatchPlotWizard saves and restores nothing itself, so this wrapper is what puts
        /// FILEDIA back for it.
        /// </summary>
        public static int Command4()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowBatchPlotWizard();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }
        
        /// <summary>
        /// ShowPDFfile may apply or record settings instead of opening the manual, depending on
        /// TELECUSTOM.
        /// </summary>
        public static int Command5()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowPDFfile();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }

        public static int Command6()
        {
            return 0;
        }

        public static int Command7()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowLTCForm();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }

        public static int Command8()
        {
            var filedia = DLLWraper.GetSystemVariable("FILEDIA");
            ShowAddBlankett();
            DLLWraper.SetSystemVariable("FILEDIA", filedia);
            return 0;
        }

        public static int Command9()
        {
            return 0;
        }

        public static int Command10()
        {
            return 0;
        }

        /// <summary>
        /// Copies every VARIABLE element of TELECustomSettings.config under configPath into a CAD
        /// environment variable named by its NAME attribute and set to its VALUE attribute.
        /// sds_setenv is used for icad or bcad and acedSetEnv for acad, compared ignoring case; any
        /// other ParentModuleName sets nothing. Example: an element with NAME A and VALUE 1 sets A
        /// to 1. An element lacking either attribute throws.
        /// </summary>
        private static void SetCustomSetings()
        {
            FileInfo fileInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                XmlDocument doc = new XmlDocument();
                doc.Load(iutility.GblVal.AppPath + "\\TELECustomSettings.config");
                var xname = doc.GetElementsByTagName("VARIABLE");
                foreach (XmlNode a in xname)
                {
                    string myenvname = a.Attributes["NAME"].InnerXml;
                    string myenvvalue = a.Attributes["VALUE"].InnerXml;
                    if (GblVal.ParentModuleName.ToLower() == "icad" || GblVal.ParentModuleName.ToLower() == "bcad")
                    {
                        DLLWraper.Invokesds_setenv(myenvname, myenvvalue);
                    }
                    else if (GblVal.ParentModuleName.ToLower() == "acad")
                    {
                        DLLWraper.InvokeacedSetEnv(myenvname, myenvvalue);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads TELECUSTOM from the host, using acedGetEnv for acad and sds_getenv for bcad or
        /// icad, and branches on its text. Exactly custom applies the custom settings file. Text
        /// starting with set_tele, ignoring case, records a value. get_telesystem, ignoring case,
        /// pushes the stored values back. Anything else opens the manual PDF from configPath once
        /// UI.dll.config is found. For any other ParentModuleName the buffer stays empty, so the
        /// manual is opened.
        /// </summary>
        public static void ShowPDFfile()
        {   
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
            GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
            iutility.GblVal.acadexe = GblVal.acadexe;
            iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
            StringBuilder sb = new StringBuilder();
            if (GblVal.ParentModuleName.ToLower().Equals("acad"))
            {
                iutility.DLLWraper.InvokeacedGetEnv("TELECUSTOM", sb);
            }
            else if (GblVal.ParentModuleName.ToLower().Equals("bcad") || GblVal.ParentModuleName.ToLower().Equals("icad"))
            {
                iutility.DLLWraper.Invokesds_getenv("TELECUSTOM", sb);
            }
            // This comparison is case-sensitive, unlike the two below, so a value such as Custom
            // falls through to opening the manual.
            if (sb.ToString() == "custom")
            {
                SetCustomSetings();
            }
            else if (sb.ToString().ToLower().StartsWith("set_tele"))
            {
                SetLastTELESetings(sb);
            }
            else if (sb.ToString().ToLower() == "get_telesystem")
            {
                GetLastTELESetings();
            }
            else
            {
                string pdfpath = iutility.GblVal.AppPath + "\\IxdeRo_TELE_Manual.pdf";
                FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
                if (!fi2.Exists)
                {
                    frmAlertWPF frmalert = new frmAlertWPF();
                    frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                    frmalert.ShowDialog();
                }
                else
                    OpenManual(pdfpath);
            }
        }

        /// <summary>
        /// When FileAssoc returns no application name for .pdf, offers the programs listed under
        /// the user's OpenWithList key and starts the chosen one with the quoted path. If the list
        /// is empty or the choice is cancelled, nothing opens. Otherwise the PDF path itself is
        /// started, so the shell picks the associated program. Any exception ends in a message box
        /// with its stack trace.
        /// </summary>
        static void OpenManual(string pdfpath)
        {   
            try
            {
                var value = FileAssoc.GetApplicationName(".pdf");
                if (value == null)
                {
                    string keyPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + ".pdf" + @"\OpenWithList";
                    // OpenSubKey returns null when the key is absent, and the next line then
                    // throws into the catch below.
                    RegistryKey openwith = Registry.CurrentUser.OpenSubKey(keyPath);
                    string[] name = openwith.GetValueNames();
                    System.Collections.Generic.List<string> opewithvalues = new System.Collections.Generic.List<string>();
                    foreach (var n in name)
                    {
                        // MRUList only records the order of the other entries. Every other value
                        // is a program name to offer.
                        if (n.ToLower() != "mrulist")
                        {
                            opewithvalues.Add(openwith.GetValue(n).ToString());
                        }
                    }
                    openwith.Close();
                    if (opewithvalues.Count > 0)
                    {
                        using (IxdeRoBRANDManual.frmOpenWith f_with = new IxdeRoBRANDManual.frmOpenWith())
                        {
                            f_with.programs = opewithvalues.ToArray();
                            if (f_with.ShowDialog() == DialogResult.OK)
                            {
                                System.Diagnostics.Process pr = new System.Diagnostics.Process();
                                pr.StartInfo.FileName = f_with.programlist.Text;
                                // The quotes keep a path containing spaces together as one
                                // argument.
                                pr.StartInfo.Arguments = "\"" + pdfpath + "\"";
                                pr.Start();
                            }
                        }
                    }
                }
                else
                {
                    System.Diagnostics.Process pr = new System.Diagnostics.Process();
                    // Starting a document path relies on UseShellExecute, which is true by default
                    // on .NET Framework, to open the file with its associated program.
                    pr.StartInfo.FileName = pdfpath;
                    pr.Start();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Strips the leading dot from the file's extension and reports whether
        /// GetRegisteredApplication finds an open command for it. The names it fills in are
        /// discarded.
        /// </summary>
        static bool IsDefaultApplicationFound(string ParamFileName)
        {
            string AppName = "";
            string ShellAppName = "";
            string FileExtension;

            System.IO.FileInfo fi = new System.IO.FileInfo(ParamFileName);
            FileExtension = fi.Extension.TrimStart('.');
            if (GetRegisteredApplication(ParamFileName, FileExtension, ref AppName, ref ShellAppName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\.ext to get the file type name, then that
        /// type's shell\open\command default value. The program part is the text before " %1" when
        /// that occurs after position 0; otherwise it is the whole command. ShellAppName is the
        /// program part plus the quoted file name. Example: the command app.exe %1 with file a.pdf
        /// gives AppName app.exe and ShellAppName app.exe "a.pdf". Any missing key or value returns
        /// false.
        /// </summary>
        public static bool GetRegisteredApplication(string ParamFileName, string FileExtension, ref string AppName, ref string ShellAppName)
        {
            try
            {
                string regKeyPath;
                string ProgramCommandArgument;
                Microsoft.Win32.RegistryKey RegKeyOfficeAppExeName;

                regKeyPath = "." + FileExtension;

                Microsoft.Win32.RegistryKey rk, sk;
                string dType;

                try
                {
                    rk = Microsoft.Win32.Registry.ClassesRoot; //HKEY_CLASSES_ROOT
                    sk = rk.OpenSubKey(regKeyPath);
                    // GetValue(null) reads the key's default value. A missing subkey or value
                    // throws here and becomes false.
                    dType = sk.GetValue(null).ToString();
                    sk.Close();
                }
                catch
                {
                    return false;
                }

                try
                {
                    RegKeyOfficeAppExeName = rk.OpenSubKey(dType + @"\shell\open\command");
                    ProgramCommandArgument = RegKeyOfficeAppExeName.GetValue(null).ToString();

                    RegKeyOfficeAppExeName.Close();
                }
                catch
                {
                    return false;
                }

                // A command that quotes %1, such as app.exe "%1", has no match here, so the whole
                // command, including "%1", becomes AppName.
                int i = ProgramCommandArgument.IndexOf(" %1");
                if (i > 0)
                {
                    ProgramCommandArgument = ProgramCommandArgument.Substring(0, i);
                    AppName = ProgramCommandArgument;
                    ProgramCommandArgument = ProgramCommandArgument + " " + Convert.ToChar(34) + ParamFileName + Convert.ToChar(34);
                    ShellAppName = ProgramCommandArgument;
                }
                else
                {
                    AppName = ProgramCommandArgument;
                    ShellAppName = ProgramCommandArgument + " " + Convert.ToChar(34) + ParamFileName + Convert.ToChar(34);
                }

                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// For each of the four telesystem keys, finds the single configuration child of
        /// cproperties.config whose ENV attribute matches, ignoring case. Only when
        /// ParentModuleName is icad does it set an environment variable named after the key, with
        /// the underscore replaced by a bar, to that node's VALUE; for example, telesystem_641
        /// becomes telesystem|641. SingleOrDefault throws if two children match. A key with no
        /// match leaves branchNode null, which throws under icad.
        /// </summary>
        private static void GetLastTELESetings()
        {
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            FileInfo fileInfo = new FileInfo(iutility.GblVal.AppPath + "\\cproperties.config");
            XmlDocument doc = new XmlDocument();
            doc.Load(fileInfo.FullName);
            var xnodes = doc.GetElementsByTagName("configuration")[0];
            var vnodesKeys = new string[] { "telesystem_641","telesystem_643","telesystem_644","telesystem_646"};
            foreach (var vnodesKey in vnodesKeys)
            {
                var branchNode = xnodes.ChildNodes.Cast<XmlNode>()
                .Where(n => n.Attributes != null)
                .Where(n => n.Attributes["ENV"] != null && n.Attributes["ENV"].Value.ToLower() == vnodesKey.ToLower())
                .SingleOrDefault();
                if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {                                        
                    iutility.DLLWraper.Invokesds_setenv(vnodesKey.Replace("_", "|"), branchNode.Attributes["VALUE"].Value);
                }
            }
        }

        /// <summary>
        /// Takes the first of the four telesystem keys that the lower-cased TELECUSTOM text
        /// contains, checked in the order 641, 643, 644, 646. Writes the text after the last
        /// underscore into the matching node's VALUE and saves cproperties.config. Example:
        /// set_telesystem_644_7 sets the TELESYSTEM_644 node's VALUE to 7. Text that names none of
        /// the keys leaves vnodesKey empty, finds no node and throws on the null node.
        /// </summary>
        private static void SetLastTELESetings(StringBuilder sb)
        {
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            FileInfo fileInfo = new FileInfo(iutility.GblVal.AppPath + "\\cproperties.config");
            XmlDocument doc = new XmlDocument();
            doc.Load(fileInfo.FullName);
            var xnodes = doc.GetElementsByTagName("configuration")[0];
            var vnodesKey = string.Empty;
            if (sb.ToString().ToLower().Contains("telesystem_641"))
            {
                vnodesKey = "TELESYSTEM_641";
            }
            else if (sb.ToString().ToLower().Contains("telesystem_643"))
            {
                vnodesKey = "TELESYSTEM_643";
            }
            else if (sb.ToString().ToLower().Contains("telesystem_644"))
            {
                vnodesKey = "TELESYSTEM_644";
            }
            else if (sb.ToString().ToLower().Contains("telesystem_646"))
            {
                vnodesKey = "TELESYSTEM_646";
            }
            var branchNode = xnodes.ChildNodes.Cast<XmlNode>()
            .Where(n => n.Attributes != null)
            .Where(n => n.Attributes["ENV"] != null && n.Attributes["ENV"].Value.ToLower() == vnodesKey.ToLower())
            .SingleOrDefault();
            branchNode.Attributes["VALUE"].Value = sb.ToString().Split('_').Last();
            doc.Save(fileInfo.FullName);
        }


        /// <summary>
        /// Searches the machine's uninstall list for a DisplayName containing one of the reader
        /// names in the condition, compared in lower case. Subkeys without a DisplayName throw
        /// inside the try and are skipped. On a 64-bit system, if the first pass found nothing, the
        /// Wow6432Node list, which holds 32-bit programs, is searched too.
        /// </summary>
        public static bool IsAdobeInstalled()
        {
            string displayName;
            string registryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            bool ret = false;

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey))
            {
                foreach (string subkey_name in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                    {
                        try
                        {
                            if ((subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe reader")
                            || subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat reader"))
                            || subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat")
                            )
                            {
                                ret = true;
                                // break leaves the loop over subkeys, so the scan of this list
                                // stops at the first match.
                                break;
                            }
                        }
                        catch (System.Exception) { }
                    }
                }
            }
            if (ret == false)
            { 
                if (GblVal.Is64BitOperatingSystem)
                {
                    registryKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
                    // for 64-bit machine
                    using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey))
                    {
                        foreach (string subkey_name in key.GetSubKeyNames())
                        {
                            using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                            {
                                try
                                {
                                    if ((subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe reader")
                                    || subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat reader"))
                                    || subkey.GetValue("DisplayName").ToString().ToLower().Contains("adobe acrobat")
                                    )
                                    {
                                        ret = true;
                                        break;
                                    }
                                }
                                catch (System.Exception) { }
                            }

                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Points XSLBuilder's CopyAttribute callback at DLLWraper, then opens the XSLMapper
        /// modelessly. The source, target and mapping files the mapper uses are all taken from
        /// configPath.
        /// </summary>
        public static void ShowAttributeMapDialog()
        {
            FileInfo fileInfo1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi2.Exists)
            {
                frmAlertWPF frmalert = new frmAlertWPF();
                frmalert.frmAlert(fi2.FullName + " fil är raderad.");
                frmalert.ShowDialog();
            }
            else
            { 
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fileInfo1.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                XSLBuilder.XSLMapper win = new XSLBuilder.XSLMapper();
                win.SourceXML = iutility.GblVal.AppPath + "\\attribute_source.xml";
                win.TargetXML = iutility.GblVal.AppPath + "\\attribute_target.xml";
                win.MappingFileName = iutility.GblVal.AppPath + "\\mappings.mapg";
                XSLBuilder.GblVal.CopyAttributePointer=new XSLBuilder.GblVal.CopyAttribute(DLLWraper.CopyAttribute);
                win.Show();
            }
        }

        /// <summary>
        /// Runs the action and passes any exception to the handler instead of letting it propagate.
        /// </summary>
        private static void SafeExecute(System.Action test, System.Action<Exception> handler)
        {   
            try
            {
                test();
            }
            catch (Exception ex)
            {
                handler(ex);
            }
        }

        /// <summary>
        /// Shows the exception message and stack trace in a message box.
        /// </summary>
        private static void Handler(Exception exception)
        {   
            System.Windows.Forms.MessageBox.Show(exception.Message + " "+exception.StackTrace);
        }
    }
}
