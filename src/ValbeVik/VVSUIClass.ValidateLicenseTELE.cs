/*
 * Decides at start-up whether the add-on may load, and returns 0 only on the two success paths and
 * 1 everywhere else. The method first checks that the required files exist, loads settings into
 * GblVal and resets the CAD environment flags to "0". It then reads the licence state from the
 * .sys file (cadreg), the .config XML, HKCU under abc and an HKLM uninstall key. Three outcomes
 * follow: backdating or expiry is recorded and blacklisted, any mismatch sets isReregistration and
 * shows a repair dialog, or Secure.Algorithm runs. The shared state (GblVal.IxdeRoReg, the
 * .config file and the registry) is written as it goes, so the order of the steps matters.
 */
using IxdeRoTELE;
using Microsoft.Win32;
using SecureApp;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ValbeVik
{
    public partial class VVSUIClass
    {
        public static Int32 ValidateLicenseTELE(Boolean isPcad)
        {
            Int32 returnValue = 1;

            try
            {
                // The location of the executing assembly is used for two things:
                // OpenExeConfiguration below reads its .config, and the interop DLL checks use its
                // folder.
                FileInfo parentAssembly = new FileInfo(Assembly.GetExecutingAssembly().Location);

                // Application.StartupPath is the host program's folder, not this assembly's, so
                // the UI.dll.config file must also be present next to the CAD executable.
                var launcherModule = new FileInfo(Application.StartupPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
                if (!launcherModule.Exists)
                {
                    frmAlertWPF frm = new frmAlertWPF();
                    frm.frmAlert(launcherModule.FullName + " fil är raderad.");
                    frm.ShowDialog();
                    returnValue = 1;
                    return returnValue;
                }

                // A missing "ParentModuleName" or "configPath" key makes .Value throw. The outer
                // catch then shows the message and execution carries on past the try, with
                // whatever GblVal already holds.
                GblVal.LocalConfiguration = System.Configuration.ConfigurationManager.OpenExeConfiguration(parentAssembly.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;

                // Every later file path (.in, .config, .sys, Log.txt and the file list) is built
                // from AppPath, so it has to be set before any of them are read.
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.CreateLogFile();
                GblVal.AppendLog("set AppPath ");

                try
                {
                    // FileMode.Create truncates, so Log.txt holds only the current start. The
                    // doubled backslash still gives a valid Windows path. A failure here is
                    // swallowed so that logging never blocks validation.
                    using (System.IO.FileStream fs = new System.IO.FileStream(iutility.GblVal.AppPath + "\\\\" + "Log.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, Encoding.UTF8))
                        {
                            w.WriteLine(System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " " + "Validation Starts here");
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                // Each of the .in, .config and .sys files is required: if one is missing, a
                // Swedish "file deleted" alert names it and the method returns 1. Only the .config
                // and .sys cases also record an application status.
                var configFile = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
                if (!configFile.Exists)
                {
                    frmAlertWPF frm = new frmAlertWPF();
                    frm.frmAlert(configFile.FullName + " fil är raderad.");
                    frm.ShowDialog();
                    returnValue = 1;
                    return returnValue;
                }

                var ixderoconfigFile = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");
                if (!ixderoconfigFile.Exists)
                {
                    frmAlertWPF frm = new frmAlertWPF();
                    frm.frmAlert(ixderoconfigFile.FullName + " fil är raderad.");
                    frm.ShowDialog();
                    setApplicationStatus("ixderotele.config missing");
                    returnValue = 1;
                    return returnValue;
                }

                var ixderosysFile = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys");
                if (!ixderosysFile.Exists)
                {
                    frmAlertWPF frm = new frmAlertWPF();
                    frm.frmAlert(ixderosysFile.FullName + " fil är raderad.");
                    frm.ShowDialog();
                    setApplicationStatus("ixderotele.sys missing");
                    returnValue = 1;
                    return returnValue;
                }

                // Unlike the checks above, a missing UI.dll.config under AppPath only shows the
                // alert, and validation continues.
                var settingsFile = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
                if (!settingsFile.Exists)
                {
                    frmAlertWPF frm = new frmAlertWPF();
                    frm.frmAlert(settingsFile.FullName + " fil är raderad.");
                    frm.ShowDialog();
                }

                // Both flags are reset to "0" here and are only set back to "1" near the end. A
                // run that returns early therefore leaves them at "0". AutoCAD uses acedSetEnv,
                // while the other hosts use sds_setenv.
                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    iutility.DLLWraper.InvokeacedSetEnv("tele_searchpath_loaded", "0");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    iutility.DLLWraper.Invokesds_setenv("tele_searchpath_loaded", "0");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    iutility.DLLWraper.Invokesds_setenv("tele_searchpath_loaded", "0");
                }

                if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                {
                    iutility.DLLWraper.InvokeacedSetEnv("tele_ui_loaded", "0");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                {
                    iutility.DLLWraper.Invokesds_setenv("tele_ui_loaded", "0");
                }
                else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    iutility.DLLWraper.Invokesds_setenv("tele_ui_loaded", "0");
                }

                // These settings are copied into both GblVal and iutility.GblVal, because the
                // wrapper calls and the checks below read the iutility copy.
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.AppendLog("set SlowSpeedCutOff ");

                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                GblVal.AppendLog("set GblVal.acadexe ");

                iutility.GblVal.acadexe = GblVal.acadexe;
                GblVal.AppendLog("set iutility.GblVal.acadexe ");

                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                GblVal.AppendLog("set iutility.GblVal.ParentModuleName ");

                // A missing interop assembly is only logged here and does not fail validation. The
                // "acad" branch checks nothing.
                if (iutility.GblVal.ParentModuleName.ToLower() == "acad")
                {
                }
                else if (iutility.GblVal.ParentModuleName.ToLower() == "icad")
                {
                    if (!File.Exists(parentAssembly.Directory.FullName + "\\Interop.IntelliCAD.dll"))
                    {
                        GblVal.AppendLog("Interop.IntelliCAD.dll not found in " + parentAssembly.Directory.FullName);
                    }
                }
                else if (iutility.GblVal.ParentModuleName.ToLower() == "bcad")
                {
                    if (!File.Exists(parentAssembly.Directory.FullName + "\\Interop.BricscadApp.dll"))
                    {
                        GblVal.AppendLog("Interop.BricscadApp.dll not found in " + parentAssembly.Directory.FullName);
                    }

                    if (!File.Exists(parentAssembly.Directory.FullName + "\\Interop.BricscadDb.dll"))
                    {
                        GblVal.AppendLog("Interop.BricscadDb.dll not found in " + parentAssembly.Directory.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }

            // globalPath receives the same abc subkey path that the registry reads below use under
            // HKEY_CURRENT_USER, so Secure and this method look at the same values.
            var utilSecure = new Secure();
            GblVal.AppendLog("after Secure " + abc);
            utilSecure.globalPath = abc;
            GblVal.AppendLog("after globalPath " + abc);
            var sysfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";
            GblVal.AppendLog("after sysfilename " + sysfilename);

            bool isReregistration = false;

            IxdeRoRegistry cadreg = null;
            try
            {
                // If the .sys file cannot be read, cadreg stays null. That later forces
                // isReregistration, which also skips the final validation branch that dereferences
                // the object.
                cadreg = GblVal.DeserialiseObject<IxdeRoRegistry>(sysfilename);
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in DeserialiseObject " + ex.Message + " " + ex.StackTrace);
            }

            GblVal.IxdeRoReg = cadreg;
            GblVal.AppendLog("DeserialiseObject completed");

            XmlDocument doc = new XmlDocument();

            // RegConfiguration keeps the copy loaded at this point. The edits that follow go
            // through xml0 and doc, which are separate documents loaded from the same path.
            GblVal.RegConfiguration = new XmlDocument();
            GblVal.RegConfiguration.Load(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");

            XmlDocument xml0 = new XmlDocument();
            xml0.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");
            XmlNodeList xnList0 = xml0.GetElementsByTagName("add");

            try
            {
                // If there is no "tnewinstall" entry, xnn is null and the next line throws. Two
                // matching entries make SingleOrDefault throw. Either way the catch only logs the
                // error and TMENULOAD is not set on this start.
                XmlNode xnn = xnList0.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "tnewinstall").SingleOrDefault();
                // "0" marks the first start: TMENULOAD is set to "0" and the entry is flipped to
                // "1" (except under icad), so every later start takes the else branch and sets
                // "1".
                if (xnn.Attributes["value"].Value == "0")
                {
                    if (isPcad || GblVal.ParentModuleName.ToLower() == "bcad")
                    {
                        iutility.DLLWraper.Invokesds_setenv("TMENULOAD", "0");
                    }
                    else
                    {
                        iutility.DLLWraper.InvokeacedSetEnv("TMENULOAD", "0");
                    }

                    if (GblVal.ParentModuleName.ToLower() != "icad")
                    {
                        xnn.Attributes["value"].Value = "1";
                    }

                    xml0.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");
                }
                else
                {
                    if (isPcad || GblVal.ParentModuleName.ToLower() == "bcad")
                    {
                        iutility.DLLWraper.Invokesds_setenv("TMENULOAD", "1");
                    }
                    else
                    {
                        iutility.DLLWraper.InvokeacedSetEnv("TMENULOAD", "1");
                    }
                }
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in setenv TMENULOAD " + ex.Message + " " + ex.StackTrace);
            }

            // Each getter below has its own try, so one failing read only leaves that value at its
            // default (false or empty) and does not stop the others.
            Boolean regregistered = false;
            try
            {
                regregistered = getEnvRegistered(abc);
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in getEnvRegistered " + ex.Message + " " + ex.StackTrace);
            }

            String installvalueReg = string.Empty, usevalueReg = string.Empty, passwordvalueReg = string.Empty;

            try
            {
                installvalueReg = getEnvInstall(abc);
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in getEnvInstall " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                usevalueReg = getEnvUse(abc);
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in getEnvUse " + ex.Message + " " + ex.StackTrace);
            }

            Boolean IsExported = false;
            passwordvalueReg = string.Empty;

            try
            {
                passwordvalueReg = getEnvPassword();
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in getEnvPassword " + ex.Message + " " + ex.StackTrace);
            }

            // A stored password on a machine that is not registered is treated as exported.
            if (passwordvalueReg != "" && !regregistered)
            {
                IsExported = true;
            }

            try
            {
                // When getEnvIsExported returns without throwing, its answer replaces the flag set
                // above; the password test only stands if this call throws. Any text other than
                // "true" (case-insensitive) gives false.
                IsExported = getEnvIsExported().ToLower() == "true" ? true : false;
            }
            catch (Exception ex)
            {
                GblVal.AppendLog("Error in getEnvIsExported " + ex.Message + " " + ex.StackTrace);
            }

            // OpenSubKey returns a read-only key, or null when the abc subkey does not exist. That
            // null is one of the conditions for the backdate test below.
            RegistryKey regKey = Registry.CurrentUser;
            regKey = regKey.OpenSubKey(abc);

            GblVal.AppendLog("b4 dayDifPutPresent1");
            // Registry.GetValue returns null when the key is missing and "Not Exist" when only the
            // value is missing. Convert.ToString turns null into an empty string, so a missing key
            // yields "".
            string installvalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Install", "Not Exist"));
            GblVal.AppendLog("b4 dayDifPutPresent2");
            string usevalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Use", "Not Exist"));
            GblVal.AppendLog("b4 dayDifPutPresent3");
            // The backdate test applies only to an unregistered (trial) install that has both
            // registry values and a loaded .sys object. Registered installs go to the expiry check
            // further down instead.
            if ((regKey != null) && (installvalue != null) && (usevalue != null) && (cadreg != null) && (GblVal.IxdeRoReg != null)
                && (installvalue != "Not Exist") && (usevalue != "Not Exist") && !regregistered)
            {
                // dayDifPutPresent is called before the condition below, so whatever it does to
                // the stored dates happens even when no backdating is found.
                String result = dayDifPutPresent(abc);

                XmlNode xnResult = xnList0.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "backdate").FirstOrDefault();

                // Backdating counts as found when the config already has "backdate" = "true" (a
                // flag that persists across starts) or when this run's date check returns "error",
                // and only for a non-exported trial.
                if (((xnResult != null && xnResult.Attributes["value"].Value.ToLower() == "true") && !regregistered && !IsExported)
                    || (result.ToLower() == "error" && !regregistered && !IsExported))
                {
                    // The backdate mark is written to three places (config file, .sys object and
                    // HKCU) so that a later start sees it whichever source it reads. CreateSubKey
                    // opens the key for writing and creates it if absent.
                    if (xnResult != null) xnResult.Attributes["value"].Value = "true";

                    xml0.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");

                    if (GblVal.IxdeRoReg != null) GblVal.IxdeRoReg.BackDate = "true";

                    RegistryKey regLocalMachineKey = Registry.CurrentUser;
                    regLocalMachineKey = regLocalMachineKey.CreateSubKey(abc);
                    regLocalMachineKey.SetValue("BackDate", "true");

                    utilSecure.blackList();

                    // After blacklisting, showJANE decides the outcome. It is given the password
                    // that Secure reads from abc. True returns 0 (success) and false returns 1.
                    Boolean showJanee = showJANE(utilSecure.GetPassword(abc), abc);

                    if (GblVal.IxdeRoReg != null)
                    {
                        GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                        GblVal.SerialiseObject(GblVal.IxdeRoReg, sysfilename);
                    }

                    if (showJanee)
                    {
                        setApplicationStatus("success");
                        returnValue = 0;
                        return returnValue;
                    }
                    else
                    {
                        setApplicationStatus("password mismatch");
                        returnValue = 1;
                        return returnValue;
                    }
                }
            }
            else
            {
                GblVal.AppendLog("if dayDifPutPresent, regkeydayDif is null");
            }

            // A .sys file that was missing or could not be read always forces re-registration, so
            // the success branch never runs with cadreg null.
            if (cadreg == null)
            {
                isReregistration = true;
                GblVal.AppendLog("IxdeRoReg is null ");
            }

            // The expiry check runs only for registered installs that have a .sys object.
            // "expired" writes "true" and any other answer except "error" writes "false". "error"
            // leaves all three stores unchanged.
            if ((GblVal.IxdeRoReg != null) & regregistered)
            {
                CopySysFileToReg(abc);

                var utilSecureaa = new Secure();
                utilSecureaa.globalPath = abc;


                String datecheck = utilSecureaa.dayDifPutPresent_3year();

                if (datecheck.ToLower() == "expired")
                {
                    GblVal.IxdeRoReg.Expired = "true";
                    RFunct.WriteValue(Registry.CurrentUser, abc, "Expired", "true");


                    // The config is reloaded from disk instead of reusing xml0, so the write
                    // starts from the file as saved by the earlier steps.
                    xml0 = new XmlDocument();
                    xml0.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");

                    xnList0 = xml0.GetElementsByTagName("add");

                    XmlNode xn = xnList0.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
                    if (xn != null) xn.Attributes["value"].Value = "true";

                    xml0.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");
                }
                else if (datecheck.ToLower() != "error")
                {
                    GblVal.IxdeRoReg.Expired = "false";

                    RFunct.WriteValue(Registry.CurrentUser, abc, "Expired", "false");


                    xml0 = new XmlDocument();
                    xml0.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");

                    xnList0 = xml0.GetElementsByTagName("add");

                    XmlNode xn = xnList0.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
                    if (xn != null) xn.Attributes["value"].Value = "false";

                    xml0.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");
                }
            }

            // When the .sys file was last stamped under a different Windows account,
            // CopySysFileToReg runs before the HKCU comparisons below. A failure is only logged.
            if (GblVal.IxdeRoReg != null)
            {
                if (GblVal.IxdeRoReg.WindowsUserName != Environment.UserDomainName + "\\" + Environment.UserName)
                {
                    try
                    {
                        CopySysFileToReg(abc);
                        GblVal.AppendLog("CopySysFileToReg done, OpenSubKey ");
                    }
                    catch (Exception ex)
                    {
                        GblVal.AppendLog("Error CopySysFileToReg " + ex.Message);
                    }
                }
            }

            // The HKLM path actually opened is the wow6432node one. The 64-bit test only writes to
            // the log and does not choose the path. A missing key from either hive forces
            // re-registration.
            RegistryKey regLocalMachineKey1 = Registry.CurrentUser.OpenSubKey(abc);
            String regLocalMachineKeyWin1 = "Software\\microsoft\\windows\\currentversion\\uninstall\\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
            regLocalMachineKeyWin1 = "Software\\wow6432node\\microsoft\\windows\\currentversion\\uninstall\\{CAD5DC22-0AB5-476E-8BF6-2B650824600C}";
            if (GblVal.Is64BitOperatingSystem)
            {
                GblVal.AppendLog("x64");
            }
            RegistryKey regLocalMachineKeyWin = Registry.LocalMachine.OpenSubKey(regLocalMachineKeyWin1);

            if ((regLocalMachineKey1 == null) || (regLocalMachineKeyWin == null))
            {
                isReregistration = true;
                GblVal.AppendLog("regKey == null || regKeywinunintall == null ");
            }

            // Install and Use are read again here so that any writes to HKCU made since the first
            // read are seen. Empty, "Not Exist" or a missing key all force re-registration.
            installvalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Install", "Not Exist"));
            if (installvalue == null || installvalue == string.Empty || installvalue == "Not Exist")
            {
                isReregistration = true;
                GblVal.AppendLog("installvalue == null || installvalue == string.Empty || installvalue == \"Not Exist\" ");
            }
            usevalue = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\" + abc, "Use", "Not Exist"));
            if (usevalue == null || usevalue == string.Empty || usevalue == "Not Exist")
            {
                isReregistration = true;
                GblVal.AppendLog("usevalue == null || usevalue == string.Empty || usevalue == \"Not Exist\" ");
            }

            // The .sys copy has to match HKCU exactly. For example, registry Install "A" and
            // cadreg.Install "B" sets isReregistration, and both values go to the log.
            if (cadreg != null)
            {
                if (installvalue != cadreg.Install)
                {
                    isReregistration = true;
                    GblVal.AppendLog("(installvalue != cadreg.Install) ");
                    GblVal.AppendLog("(installvalue != cadreg.Install) " + installvalue + " " + cadreg.Install);
                }
                if (usevalue != cadreg.Use)
                {
                    isReregistration = true;
                    GblVal.AppendLog("(usevalue != cadreg.Use) ");
                    GblVal.AppendLog("(usevalue != cadreg.Use) " + usevalue + " " + cadreg.Use);
                }
                GblVal.AppendLog("cadreg != null ");
            }

            // The uninstall key must hold both values. Only Install is compared with HKCU; Use is
            // checked for presence alone.
            if ((regLocalMachineKeyWin != null))
            {
                String installvaluewin = Convert.ToString(Registry.GetValue("HKEY_LOCAL_MACHINE\\" + regLocalMachineKeyWin1, "Install", "Not Exist"));
                String usevaluewin = Convert.ToString(Registry.GetValue("HKEY_LOCAL_MACHINE\\" + regLocalMachineKeyWin1, "Use", "Not Exist"));

                if (installvaluewin == null || usevaluewin == null || installvaluewin == string.Empty || usevaluewin == string.Empty || installvaluewin == "Not Exist" || usevaluewin == "Not Exist")
                {
                    isReregistration = true;
                    GblVal.AppendLog("installwinvalue == \"Not Exist\" || usewinvalue == \"Not Exist\" ");
                }

                if (installvalue != installvaluewin)
                {
                    isReregistration = true;
                    GblVal.AppendLog("installvalue != installwinvalue ");
                    GblVal.AppendLog("installvalue != installwinvalue " + installvalue + " " + installvaluewin);
                }
            }

            // A "Black" value in HKCU while the .sys object has an empty Black means the two
            // stores disagree, which forces re-registration unless the install is exported.
            if (regLocalMachineKey1 != null && GblVal.IxdeRoReg != null)
            {
                if (GblVal.IxdeRoReg.Black == "" && regLocalMachineKey1.GetValue("Black") != null)
                {
                    if (!IsExported)
                    {
                        isReregistration = true;
                        GblVal.AppendLog("!IsExported and regKey.GetValue(\"Black\") != null");
                    }
                }
            }

            // An "Exported" value of "true" in any case reopens the key writable, because the
            // handle above is read-only. It then clears the registration and password and sets
            // Black in HKCU.
            object exportedinfo = null;
            if (regLocalMachineKey1 != null)
                exportedinfo = regLocalMachineKey1.GetValue("Exported");

            if (exportedinfo != null && ((String)exportedinfo).ToLower() == "true")
            {
                if (regLocalMachineKey1 != null)
                {
                    regLocalMachineKey1 = Registry.CurrentUser.OpenSubKey(abc, true);
                    regLocalMachineKey1.SetValue("Registered", "false");
                    regLocalMachineKey1.SetValue("Password", String.Empty);
                    regLocalMachineKey1.SetValue("Black", "True");
                    regLocalMachineKey1.SetValue("Exported", "True");
                }
                IsExported = true;
            }

            // Exported installs are blacklisted here and in memory. The changed .sys object is
            // saved only in the final validation branch.
            if (IsExported)
            {
                if (GblVal.IxdeRoReg != null)
                {
                    GblVal.IxdeRoReg.Registered = "false";
                    GblVal.IxdeRoReg.Black = "true";
                    GblVal.IxdeRoReg.Password = string.Empty;
                }
                utilSecure.blackList();
            }

            Boolean badInstall = false;

            // If either properties file is missing, badInstall is set. badInstall also skips the
            // blacklisting at the re-registration step.
            if (!System.IO.File.Exists(iutility.GblVal.AppPath + "\\properties.config") ||
                !System.IO.File.Exists(iutility.GblVal.AppPath + "\\cproperties.config"))
            {
                isReregistration = true;
                badInstall = true;
            }

            // The folder listing is taken once and each required name is matched against it
            // case-insensitively. For a parent name other than icad, acad or bcad, files2check is
            // not changed here.
            FileInfo[] dir = new DirectoryInfo(iutility.GblVal.AppPath).GetFiles();

            if (GblVal.ParentModuleName.ToLower() == "icad")
            {
                files2check = files2check_icad_ixdero;
            }
            else if (GblVal.ParentModuleName.ToLower() == "acad")
            {
                files2check = files2check_acad_ixdero;
            }
            else if (GblVal.ParentModuleName.ToLower() == "bcad")
            {
                files2check = files2check_bcad_ixdero;
            }

            // The first missing file ends validation with a repair dialog and returns 1. The two
            // branches differ only in their code: U101 when unregistered and R101 when registered.
            foreach (String file in files2check)
            {
                var myFile = dir.Where(f => f.Name.ToLower() == file.ToLower()).FirstOrDefault();
                if (myFile == null)
                {
                    if (!regregistered)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                        sb.AppendLine("");
                        sb.AppendLine("Åtgärder:");
                        sb.AppendLine("Stäng CAD Programmet");
                        sb.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        sb.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                        sb.AppendLine("Starta " + GblVal.productcaption);
                        sb.AppendLine("Om Felet kvarstår kontakta. Support@IxdeRo.se");
                        sb.AppendLine("");
                        sb.AppendLine("Error Code: U101");
                        frmYesNoRepair frmyesno = new frmYesNoRepair(sb.ToString());
                        DialogResult dr = frmyesno.ShowDialog();
                        setApplicationStatus("files missing U101");
                        returnValue = 1;
                        return returnValue;
                    }

                    if (regregistered)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(GblVal.productcaption + " Fil(er) saknas i mappen för installations / CAD Program.");
                        sb.AppendLine("");
                        sb.AppendLine("Åtgärder:");
                        sb.AppendLine("Stäng CAD Programmet");
                        sb.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        sb.AppendLine("Klicka på alternativ 3. Reparation! Applikationen kommer att återinstalleras i sin helhet.");
                        sb.AppendLine("Starta " + GblVal.productcaption);
                        sb.AppendLine("Om Felet kvarstår kontakta. Support@IxdeRo.se");
                        sb.AppendLine("");
                        sb.AppendLine("Error Code: R101");
                        frmYesNoRepair frmyesno = new frmYesNoRepair(sb.ToString());
                        DialogResult dr = frmyesno.ShowDialog();
                        setApplicationStatus("files missing R101");
                        returnValue = 1;
                        return returnValue;
                    }
                }
            }

            // A result of 1 is returned as it is, with no dialog from this method. Any other
            // result continues to the re-registration or validation step.
            Int32 checkfilesreturn = CheckFilesInCADProgramPath(regregistered);

            if (checkfilesreturn == 1)
                returnValue = checkfilesreturn;
            else
            {
                // Because regregistered is either true or false, one of the two dialogs below
                // always returns 1. The final return at the end of the method is therefore reached
                // only when CheckFilesInCADProgramPath returned 1.
                if (isReregistration)
                {
                    if (!badInstall)
                    {
                        GblVal.AppendLog("UIClass.cs Black");
                        if (GblVal.IxdeRoReg != null)
                        {
                            GblVal.IxdeRoReg.Registered = "false";
                            GblVal.IxdeRoReg.Black = "true";
                        }
                        utilSecure.blackList();
                    }

                    if (!regregistered)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("Ett problem uppstått har uppstått i utvärderingslicensen.");
                        sb.AppendLine("Stäng ner CAD programmet");
                        sb.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        sb.AppendLine("");
                        sb.AppendLine("Klicka tredje alternativet. Reparation! Applikationen återinstalleras i sin helhet.");
                        sb.AppendLine("");
                        sb.AppendLine("Starta " + GblVal.productcaption);
                        sb.AppendLine("");
                        sb.AppendLine("Avhjälper inte detta felet kontakta Support@IxdeRo.se");
                        sb.AppendLine("");
                        sb.AppendLine("Error Code: U101");

                        frmYesNoRepair frmyesno = new frmYesNoRepair(sb.ToString());
                        DialogResult dr = frmyesno.ShowDialog();

                        setApplicationStatus("date error U101");
                        returnValue = 1;
                        return returnValue;
                    }
                    if (regregistered)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("Licens information är ändrad eller saknas för " + GblVal.productcaption + ".");
                        sb.AppendLine("Stäng ner CAD programmet");
                        sb.AppendLine("Starta " + GblVal.productcaption + " Verktyg.");
                        sb.AppendLine("");
                        sb.AppendLine("Klicka tredje alternativet. Reparation! Applikationen återinstalleras i sin helhet.");
                        sb.AppendLine("");
                        sb.AppendLine("Starta " + GblVal.productcaption);
                        sb.AppendLine("");
                        sb.AppendLine("Avhjälper inte detta felet kontakta Support@IxdeRo.se");
                        sb.AppendLine("");
                        sb.AppendLine("Error Code: R101");

                        frmYesNoRepair frmyesno = new frmYesNoRepair(sb.ToString());
                        DialogResult dr = frmyesno.ShowDialog();

                        setApplicationStatus("date error R101");
                        returnValue = 1;
                        return returnValue;
                    }
                }
                else
                {
                    // cadreg cannot be null here, because a null value set isReregistration
                    // earlier. This makes the WindowsUserName assignment below safe to run.
                    GblVal.IxdeRoReg = cadreg;
                    Boolean Validationsuccess = false;
                    try
                    {
                        // An exception from Algorithm is logged and treated the same as a failed
                        // validation (false).
                        Validationsuccess = utilSecure.Algorithm(utilSecure.GetPassword(abc), abc);
                    }
                    catch (Exception ex)
                    {
                        GblVal.AppendLog("Error in Product validation algorithm " + ex.Message + " " + ex.StackTrace);
                    }

                    GblVal.AppendLog("Validation completed");

                    // The user stamp is saved with the .sys file, and the next start compares it
                    // in the user-name check.
                    GblVal.IxdeRoReg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;

                    try
                    {
                        GblVal.SerialiseObject(GblVal.IxdeRoReg, sysfilename);
                    }
                    catch (Exception ex)
                    {
                        GblVal.AppendLog("Error in SerialiseObject " + ex.Message + " " + ex.StackTrace);
                    }

                    GblVal.AppendLog("SerialiseObject completed");

                    try
                    {
                        // Install, Use and DaysLeft are copied from the .sys object into the
                        // config. A key that is absent is skipped, and any failure is only logged.
                        doc.Load(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");

                        var xnList = doc.GetElementsByTagName("add");

                        XmlNode xn = xnList.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
                        if (xn != null) xn.Attributes["value"].Value = GblVal.IxdeRoReg.Install;

                        XmlNode xn1 = xnList.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
                        if (xn1 != null) xn1.Attributes["value"].Value = GblVal.IxdeRoReg.Use;

                        XmlNode xn2 = xnList.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "daysleft").FirstOrDefault();
                        if (xn2 != null) xn2.Attributes["value"].Value = GblVal.IxdeRoReg.DaysLeft;

                        doc.Save(iutility.GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + ".config");
                    }
                    catch (Exception ex)
                    {
                        GblVal.AppendLog("Error in save config file " + ex.Message + " " + ex.StackTrace);
                    }

                    // tele_ui_loaded is set to "1" before Validationsuccess is tested, so it is
                    // "1" even when validation failed and 1 is returned.
                    if (GblVal.ParentModuleName.ToLower().Equals("acad"))
                    {
                        iutility.DLLWraper.InvokeacedSetEnv("tele_ui_loaded", "1");
                    }
                    else if (GblVal.ParentModuleName.ToLower().Equals("zwcad") || GblVal.ParentModuleName.ToLower().Equals("bcad"))
                    {
                        iutility.DLLWraper.Invokesds_setenv("tele_ui_loaded", "1");
                    }
                    else if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                    {
                        iutility.DLLWraper.Invokesds_setenv("tele_ui_loaded", "1");
                    }

                    // On success the CAD support path must also be added. If AddSupportPath
                    // returns false or throws (its own catch leaves false), the status is "add
                    // search path" and 1 is returned.
                    if (Validationsuccess)
                    {
                        try
                        {
                            var isSearchPathAdded = false;

                            try
                            {
                                isSearchPathAdded = iutility.DLLWraper.AddSupportPath();
                            }
                            catch (Exception ex)
                            {
                                GblVal.AppendLog("Error in Adding search path" + ex.Message + " " + ex.StackTrace);
                            }

                            if (isSearchPathAdded)
                            {
                                GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() success");
                            }
                            else
                            {
                                GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() failed");
                                setApplicationStatus("add search path");
                                returnValue = 1;
                                return returnValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            GblVal.AppendLog("Validateion success! and DLLWraper.AddSupportPath() failed " + ex.Message + " " + ex.StackTrace);
                        }

                        // Reached only when validation succeeded and the support path was added.
                        // The status is "success" and the method returns 0.
                        setApplicationStatus("success");
                        returnValue = 0;
                    }
                    else
                    {
                        // Failed validation returns 1 without setting an application status.
                        returnValue = 1;
                    }

                    return returnValue;
                }
            }

            return returnValue;
        }
    }
}
