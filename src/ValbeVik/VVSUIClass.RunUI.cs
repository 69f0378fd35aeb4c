/*
 * Startup logic of the add-in. RunUI reads app settings from the executing assembly's
 * configuration into the shared GblVal globals, checks that three support files exist, starts a
 * splash form on its own message-loop thread, validates the licence and, on a zero result, opens
 * the main form at a position chosen by a host environment variable. CopySysFileToReg copies
 * registration values from the already loaded RegConfiguration XML into GblVal.IxdeRoReg,
 * refreshes the subscription day count over the network when allowed, saves a changed count back
 * to the config file and then mirrors every value under a current-user registry key.
 * SetDefaultSettings repeats the configuration read and loads or saves the current properties
 * through the SQLite settings file. The two exception handlers are hooked only while RunUI runs;
 * they log each failure and turn recognised network errors into one fixed message.
 */
using iutility;
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using IxdeRoTELE;
using IxdeRoTELEFormatizze;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Security.Principal;
using System.Windows.Media.Animation;
using System.Resources;

namespace ValbeVik
{
    public partial class VVSUIClass
    {
        /// <summary>
        /// abc is the subkey path created under HKEY_CURRENT_USER. Precondition:
        /// GblVal.RegConfiguration is already loaded, and it holds an add element with key and
        /// value attributes for every key read below. Each lookup result is dereferenced directly,
        /// so an absent key ends the method with an exception before anything reaches the registry.
        /// </summary>
        private static void CopySysFileToReg(string abc)
        {
            XmlNodeList nodes = GblVal.RegConfiguration.GetElementsByTagName("add");
            // Keys are compared after lower-casing, so "Registered" and "REGISTERED" both match.
            // When a key appears twice, the first element in document order wins.
            XmlNode xreg = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registered").FirstOrDefault();
            GblVal.IxdeRoReg.Registered = xreg.Attributes["value"].Value;

            XmlNode xpassword = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "password").FirstOrDefault();
            GblVal.IxdeRoReg.Password = xpassword.Attributes["value"].Value;

            XmlNode xusername = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "username").FirstOrDefault();
            GblVal.IxdeRoReg.UserName = xusername.Attributes["value"].Value;

            XmlNode xserial = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();
            GblVal.IxdeRoReg.SerialKey = xserial.Attributes["value"].Value;

            XmlNode xemail = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "email").FirstOrDefault();
            GblVal.IxdeRoReg.Email = xemail.Attributes["value"].Value;

            XmlNode xphone = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "phone").FirstOrDefault();
            GblVal.IxdeRoReg.Phone = xphone.Attributes["value"].Value;

            XmlNode xaddress = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "address").FirstOrDefault();
            GblVal.IxdeRoReg.Address = xaddress.Attributes["value"].Value;

            XmlNode xcadprogram = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "cadprogram").FirstOrDefault();
            GblVal.IxdeRoReg.CADProgram = xcadprogram.Attributes["value"].Value;

            XmlNode xcompanyname = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "companyname").FirstOrDefault();
            GblVal.IxdeRoReg.CompanyName = xcompanyname.Attributes["value"].Value;

            XmlNode xInstall = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "install").FirstOrDefault();
            // Install, Use and Expired are taken from the file only while they are still null, so
            // values already held in IxdeRoReg take precedence over the file.
            if (GblVal.IxdeRoReg.Install == null)
                GblVal.IxdeRoReg.Install = xInstall.Attributes["value"].Value;

            XmlNode xUse = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "use").FirstOrDefault();
            if (GblVal.IxdeRoReg.Use == null)
                GblVal.IxdeRoReg.Use = xUse.Attributes["value"].Value;

            XmlNode xExpired = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
            if (GblVal.IxdeRoReg.Expired == null)
                GblVal.IxdeRoReg.Expired = xExpired.Attributes["value"].Value;

            XmlNode xRegisteredDate = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "registereddate").FirstOrDefault();
            GblVal.IxdeRoReg.RegisteredDate = xRegisteredDate.Attributes["value"].Value;

            XmlNode xdays = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "totaldays").FirstOrDefault();
            // ziatotaldays keeps the TotalDays value held before the file overwrites it on the
            // next line. The fallback branches below use it when TotalDays ends up null.
            string ziatotaldays = GblVal.IxdeRoReg.TotalDays;
            GblVal.IxdeRoReg.TotalDays = xdays.Attributes["value"].Value;

            // The day count is refreshed only for registered installs. "true" is matched
            // case-insensitively.
            if (GblVal.IxdeRoReg.Registered.ToLower() == "true")
            {
                GetLicenseBL getpassword = new GetLicenseBL();
                string totaldays = "30";

                // Three paths follow. With no network, or when CheckLicense10Days is false, the
                // current count is kept, with the earlier value as a fallback. If the network is
                // up but IsAddressAvailable fails, the frmIsAddress dialog is shown and whatever
                // TotalDays holds after it closes is taken. Otherwise the count is fetched with
                // the serial key.
                if (getpassword.IsNetworkAvailable())
                {
                    if (CheckLicense10Days())
                    {
                        if (!getpassword.IsAddressAvailable())
                        {
                            frmIsAddress fl = new frmIsAddress();
                            fl.ShowDialog();
                            totaldays = GblVal.IxdeRoReg.TotalDays;
                        }
                        else
                        {
                            totaldays = getpassword.gettotaldays(GblVal.IxdeRoReg.SerialKey);

                            // goahead records whether the fetched count differs from the stored
                            // one before GenerateTotalDays runs. The expiry notice is then shown
                            // only when the count really changed.
                            bool goahead = false;
                            string checktotaldays = GblVal.IxdeRoReg.TotalDays;
                            if (checktotaldays != totaldays)
                            {
                                goahead = true;
                            }

                            GenerateTotalDays(totaldays);
                            GblVal.updateSubscriptions(GblVal.IxdeRoReg.SerialKey);

                            if (goahead)
                            {
                                string RegDate = GblVal.IxdeRoReg.RegisteredDate;
                                // The expiry date is the decrypted RegisteredDate, parsed as
                                // dd-MM-yyyy with the invariant culture, plus totaldays days,
                                // printed as yyyy-MM-dd. For example, 30 days added to the 1st of
                                // a 31-day month gives the 31st of that month. Decrypted text in
                                // any other format throws a FormatException.
                                GblVal.ExpiryDate = DateTime.ParseExact(GblVal.Dycrypt(RegDate), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture).AddDays(Convert.ToDouble(totaldays)).ToString("yyyy-MM-dd");

                                // A new TopMost form is passed as the owner, so the notice appears
                                // above other open windows.
                                MessageBox.Show(new Form { TopMost = true }, "Licensens giltighetstid har uppdaterats.\nNytt Exp. Datum : " + GblVal.ExpiryDate, GblVal.productcaption + " Förläng licenstid", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        totaldays = GblVal.IxdeRoReg.TotalDays;
                        // A null TotalDays is restored from the value held before the file was
                        // read, but only if that value was non-empty. GenerateTotalDays is rerun
                        // with it.
                        if ((totaldays == null) && (ziatotaldays != null) && (ziatotaldays != string.Empty))
                        {
                            GenerateTotalDays(ziatotaldays);
                            totaldays = ziatotaldays;
                        }
                    }
                }
                else
                {
                    totaldays = GblVal.IxdeRoReg.TotalDays;
                    if ((totaldays == null) && (ziatotaldays != null) && (ziatotaldays != string.Empty))
                    {
                        GenerateTotalDays(ziatotaldays);
                        totaldays = ziatotaldays;
                    }
                }

                // The count is persisted only when it changed. Three things are updated: the
                // property, the in-memory XML attribute, and the whole RegConfiguration document,
                // which is saved to AppPath\<eldirektfilename>.config, the same file RunUI
                // requires to exist.
                if (totaldays != GblVal.IxdeRoReg.TotalDays)
                {
                    GblVal.IxdeRoReg.TotalDays = totaldays;
                    xdays.Attributes["value"].Value = GblVal.IxdeRoReg.TotalDays;
                    GblVal.RegConfiguration.Save(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");

                }
            }

            // CreateSubKey opens the key, or creates it if it is absent. RegistryKey.SetValue
            // throws ArgumentNullException for a null value, so every property written here must
            // be non-null. Black is written only when it is exactly "true"; otherwise an existing
            // Black value is left as it was.
            RegistryKey RegKey = Registry.CurrentUser.CreateSubKey(abc);
            RegKey.SetValue("Address", GblVal.IxdeRoReg.Address);
            GblVal.AppendLog("added Address");
            if (GblVal.IxdeRoReg.Black == "true")
                RegKey.SetValue("Black", GblVal.IxdeRoReg.Black);
            GblVal.AppendLog("added Black");
            RegKey.SetValue("CADProgram", GblVal.IxdeRoReg.CADProgram);
            GblVal.AppendLog("added CADProgram");
            RegKey.SetValue("CompanyName", GblVal.IxdeRoReg.CompanyName);
            GblVal.AppendLog("added CompanyName");
            RegKey.SetValue("DaysLeft", GblVal.IxdeRoReg.DaysLeft);
            GblVal.AppendLog("added DaysLeft");
            RegKey.SetValue("Email", GblVal.IxdeRoReg.Email);
            GblVal.AppendLog("added Email");
            RegKey.SetValue("Install", GblVal.IxdeRoReg.Install);
            GblVal.AppendLog("added Install");
            RegKey.SetValue("Password", GblVal.IxdeRoReg.Password);
            GblVal.AppendLog("added Password");
            RegKey.SetValue("Phone", GblVal.IxdeRoReg.Phone);
            GblVal.AppendLog("added Phone");
            RegKey.SetValue("Registered", GblVal.IxdeRoReg.Registered);
            GblVal.AppendLog("added Registered");
            RegKey.SetValue("SerialKey", GblVal.IxdeRoReg.SerialKey);
            GblVal.AppendLog("added SerialKey");
            RegKey.SetValue("Use", GblVal.IxdeRoReg.Use);
            GblVal.AppendLog("added Use");
            RegKey.SetValue("UserName", GblVal.IxdeRoReg.UserName);
            GblVal.AppendLog("added UserName");

            // TotalDays and RegisteredDate are written last and without log entries. TotalDays
            // holds the value settled by the refresh above.
            RegKey.SetValue("TotalDays", GblVal.IxdeRoReg.TotalDays);
            RegKey.SetValue("RegisteredDate", GblVal.IxdeRoReg.RegisteredDate);
        }

        /// <summary>
        /// Reads the same four app settings as RunUI and points the settings database at
        /// AppPath\&lt;eldirektfilename&gt;.sqlite. Properties are loaded from it only when none
        /// are in memory, and are then always saved back. The two steps have separate try blocks,
        /// so a failed load still attempts the save. The .chk file is deleted outside any try, so a
        /// failure there reaches the caller.
        /// </summary>
        public static void SetDefaultSettings()
        {
            try
            {
                FileInfo ixderoTasklist = new FileInfo(Assembly.GetExecutingAssembly().Location);
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(ixderoTasklist.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                GblVal.ixderotelesettingsfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sqlite";

                DLLWraper.GetTextStyleList();
                if ((GblVal.CurrentProperties == null) || (GblVal.CurrentProperties.Count == 0))
                {
                    IxdeRoTELESettingsBL.connectToDatabase(GblVal.ixderotelesettingsfilename);
                    GblVal.CurrentProperties = IxdeRoTELESettingsBL.getCurrentSettings();
                }

                // AppInit and ThreadIndex are set only if every step above succeeded; any
                // exception skips straight to the message box.
                GblVal.AppInit = true;
                GblVal.ThreadIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR " + ex.Message + " " + ex.StackTrace);
            }

            try
            {
                IxdeRoTELESettingsBL.saveCurrentSettings(GblVal.CurrentProperties);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR " + ex.Message + " " + ex.StackTrace);
            }

            FileInfo eldirektChk = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".chk");
            if (eldirektChk.Exists)
                eldirektChk.Delete();
        }

        public static void Showicondlg()
        {
        }

        /// <summary>
        /// Re-reads the same four app settings as RunUI, but does not set the settings file path or
        /// touch the database. Errors are shown in a message box rather than rethrown.
        /// </summary>
        public static void delegateShowicondlg()
        {
            try
            {
                FileInfo ixderoTasklist = new FileInfo(Assembly.GetExecutingAssembly().Location);
                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(ixderoTasklist.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                System.Windows.Forms.MessageBox.Show("m2");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the tab index, brand and klass in GblVal for the main form, then runs the
        /// parameterless flow.
        /// </summary>
        public static void RunUI(int maintindex, string brand, string klass)
        {
            GblVal.MainTabIndex = maintindex;
            GblVal.brand = brand;
            GblVal.klass = klass;
            RunUI();
        }

        public static void RunUI()
        {
            // A null brand or klass is turned into an empty string, so code reading them later
            // always gets a string.
            if (GblVal.brand == null)
                GblVal.brand = string.Empty;

            if (GblVal.klass == null)
                GblVal.klass = string.Empty;

            try
            {
                FileInfo ixderoTasklist = new FileInfo(Assembly.GetExecutingAssembly().Location);

                try
                {
                    // WinForms throws InvalidOperationException from these calls once a window
                    // already exists in the process. The empty catch lets repeated runs inside the
                    // host continue.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                }
                catch { }

                //Hook up the Application.ThreadException
                Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);
                // Both handlers are removed in the finally block, so repeated RunUI calls do not
                // stack duplicate handlers.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(DomainExceptionHandler);

                GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(ixderoTasklist.FullName);
                GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
                iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                GblVal.acadexe = GblVal.LocalConfiguration.AppSettings.Settings["acadexe"].Value;
                iutility.GblVal.acadexe = GblVal.acadexe;
                iutility.GblVal.ParentModuleName = GblVal.ParentModuleName;
                GblVal.ixderotelesettingsfilename = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sqlite";

                FileInfo ixderoinfile = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");

                // The .in, .config and UI.dll.config files are all required. If any is missing, an
                // alert is shown and the method returns before the splash or the licence check,
                // and the finally block still unhooks the handlers.
                if (!ixderoinfile.Exists)
                {
                    frmAlertWPF fr = new frmAlertWPF();
                    fr.frmAlert(ixderoinfile.FullName + " fil är raderad.");
                    fr.ShowDialog();
                    return;
                }

                FileInfo ixderoconfig = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");

                if (!ixderoconfig.Exists)
                {
                    frmAlertWPF fr = new frmAlertWPF();
                    fr.frmAlert(ixderoconfig.FullName + " fil är raderad.");
                    fr.ShowDialog();
                    return;
                }

                string PathToConfigFile = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.dll.config";

                if (!File.Exists(PathToConfigFile))
                {
                    frmAlertWPF fr = new frmAlertWPF();
                    fr.frmAlert(new FileInfo(PathToConfigFile).FullName + " fil är raderad.");
                    fr.ShowDialog();
                    return;
                }

                Application.EnableVisualStyles();

                frmSlider slider = new frmSlider();
                GblVal.slider = slider;
                GblVal.SliderCompleted = false;

                // The splash gets a separate thread whose parameterless Application.Run pumps
                // messages until that loop is exited elsewhere. SliderCompleted is the shared flag
                // that tells the splash side that the work has ended.
                GblVal.sliderThread = new Thread((ThreadStart)(() =>
                {
                    GblVal.slider.Show();
                    System.Windows.Forms.Application.Run();

                    System.Windows.Forms.Application.EnableVisualStyles();
                }));
                GblVal.sliderThread.Start();

                int ziagettele = 0;
                // ValidateLicenseTELE receives true only when ParentModuleName is "icad", compared
                // case-insensitively. A result of 0 lets the main form open.
                if (GblVal.ParentModuleName.ToLower().Equals("icad"))
                {
                    ziagettele = ValidateLicenseTELE(true);
                }
                else
                {
                    ziagettele = ValidateLicenseTELE(false);
                }

                StringBuilder sb = new StringBuilder();
                // TFROMPOPUP is read into sb through sds_getenv for the icad and bcad hosts, and
                // through acedGetEnv for any other host.
                if (GblVal.ParentModuleName.ToLower() == "icad" || GblVal.ParentModuleName.ToLower() == "bcad")
                {
                    DLLWraper.Invokesds_getenv("TFROMPOPUP", sb);
                }
                else
                {
                    DLLWraper.InvokeacedGetEnv("TFROMPOPUP", sb);
                }

                if (ziagettele == 0)
                {
                    GblVal.displaycount = 0;
                    using (frmMain dc = new frmMain())
                    {
                        // A value of "1" restores the saved position from the mainformx and
                        // mainformy keys in UI.dll.config. Any other value, "0" included, centres
                        // the form. Convert.ToInt32 throws a FormatException on non-numeric
                        // coordinates, which the first catch below reports.
                        if (sb.ToString() == "0")
                        {
                            dc.StartPosition = FormStartPosition.CenterScreen;
                        }
                        else if (sb.ToString() == "1")
                        {
                            PathToConfigFile = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.dll.config";
                            XmlDocument XDoc = new XmlDocument();
                            XDoc.Load(PathToConfigFile);

                            XmlNodeList nodes = XDoc.GetElementsByTagName("add");
                            XmlNode xmainformy = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "mainformy").FirstOrDefault();
                            string mainformy = xmainformy.Attributes["value"].Value;
                            XmlNode xmainformx = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "mainformx").FirstOrDefault();
                            string mainformx = xmainformx.Attributes["value"].Value;

                            dc.StartPosition = FormStartPosition.Manual;
                            dc.Location = new Point(Convert.ToInt32(mainformx), Convert.ToInt32(mainformy));
                        }
                        else
                        {
                            dc.StartPosition = FormStartPosition.CenterScreen;
                        }

                        // ShowDialog blocks until the main form closes, and the using block then
                        // disposes it.
                        dc.ShowDialog();
                    }
                }
                else
                {
                    // When the licence check fails, the main form is not shown. Only
                    // SliderCompleted is set, so the splash side can finish.
                    GblVal.SliderCompleted = true;
                }

            }
            catch (FormatException fe)
            {
                // Both catch blocks report the same text: a local timestamp, the message and the
                // stack trace. The text goes to a message box titled with the product name.
                string time = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> " + fe.Message + System.Environment.NewLine + fe.StackTrace + System.Environment.NewLine;

                MessageBox.Show(time, GblVal.productname);
            }
            catch (Exception ex)
            {
                string time = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> " + ex.Message + System.Environment.NewLine + ex.StackTrace + System.Environment.NewLine;

                MessageBox.Show(time, GblVal.productname);
            }
            finally
            {
                // An exception above must not leave the splash open either.
                GblVal.SliderCompleted = true;
                //Unhook the Application.ThreadException
                Application.ThreadException -= new ThreadExceptionEventHandler(ThreadExceptionHandler);
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(DomainExceptionHandler);
            }
        }

        /// <summary>
        /// Receives exceptions from the WinForms UI thread, which the CatchException mode set in
        /// RunUI routes here. It logs a timestamped entry, then tests the lower-cased message for
        /// the Swedish and English network-error texts. A match shows one generic English network
        /// prompt; any other exception shows its raw message.
        /// </summary>
        public static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            string time = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> " + e.Exception.Message + System.Environment.NewLine + e.Exception.StackTrace + System.Environment.NewLine;

            GblVal.AppendLog(time);
            if ((e.Exception.Message.ToLower().Contains("ett oväntat nätverksfel inträffade")) || (e.Exception.Message.ToLower().Contains("an unexpected network error occurred")) || (e.Exception.Message.ToLower().Contains("nätverksvägen hittades inte")) || (e.Exception.Message.ToLower().Contains("network path was not found")))
            {
                MessageBox.Show("An unexpected network error occurred. Please check the network connection.", GblVal.productname);
            }
            else
            {
                MessageBox.Show(e.Exception.Message, GblVal.productname);
            }
        }

        /// <summary>
        /// Receives exceptions that no handler caught on any thread. After it returns, the runtime
        /// still terminates the process, so this handler can only log and inform. ExceptionObject
        /// is cast to Exception, and the network-error test is the same as in
        /// ThreadExceptionHandler.
        /// </summary>
        public static void DomainExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;

            string time = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss") + " >> " + ex.Message + System.Environment.NewLine + ex.StackTrace + System.Environment.NewLine;

            GblVal.AppendLog(time);


            if ((ex.Message.ToLower().Contains("ett oväntat nätverksfel inträffade")) || (ex.Message.ToLower().Contains("an unexpected network error occurred")) || (ex.Message.ToLower().Contains("nätverksvägen hittades inte")) || (ex.Message.ToLower().Contains("network path was not found")))
            {
                MessageBox.Show("An unexpected network error occurred. Please check the network connection.", GblVal.productname);
            }
            else
            {
                MessageBox.Show(ex.Message, GblVal.productname);
            }
        }

    }
}
