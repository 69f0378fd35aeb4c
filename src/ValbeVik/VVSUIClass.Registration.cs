/*
 * Handles product registration and the timing of licence checks. The two registration entry points
 * read app settings from the executing assembly's configuration into GblVal, then fill the
 * current-user abc key. They take it from the serialised .sys file or, when that does not load,
 * from the logged-in user's hive under HKEY_USERS. They then reload the .sys file and show the
 * password form. CheckLicense10Days decides whether the online day-count refresh is due, from the
 * date it stamps in LicenseCheckedDate and the days left that dayDifPutPresent computes.
 * dayDifPutPresent also restamps the encrypted Use date in both the registry and GblVal.IxdeRoReg.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using System.Linq;
using iutility;
using System.Configuration;
using IxdeRoTELE;
using System.Diagnostics;
using System.Text;

namespace ValbeVik
{
    public partial class VVSUIClass
    {

        static void CopyRegFromHKUser(FileInfo psluninstFinfo)
        {
            // The .sys file is looked up in the directory of the given file, so the caller's path
            // decides which one is read.
            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(psluninstFinfo.Directory.FullName
                + "\\" + GblVal.eldirektfilename + ".sys");

            // A null result falls back to copying from the logged-in user's hive; the Boolean
            // result of that copy is not used.
            if (GblVal.IxdeRoReg == null)
            {
                // then before msiexec /X program  while uninstalling, access system file from localuser account.
                CopyValueFromRegistry();
            }
            else
            {
                // Each value is written with null turned into an empty string. Only these twelve
                // names are copied, so RegisteredDate, TotalDays, Expired and Black are not
                // written here.
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Address", GblVal.IxdeRoReg.Address == null ? "" : GblVal.IxdeRoReg.Address);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "CADProgram", GblVal.IxdeRoReg.CADProgram == null ? "" : GblVal.IxdeRoReg.CADProgram);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "CompanyName", GblVal.IxdeRoReg.CompanyName == null ? "" : GblVal.IxdeRoReg.CompanyName);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "DaysLeft", GblVal.IxdeRoReg.DaysLeft == null ? "" : GblVal.IxdeRoReg.DaysLeft);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Email", GblVal.IxdeRoReg.Email == null ? "" : GblVal.IxdeRoReg.Email);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Install", GblVal.IxdeRoReg.Install == null ? "" : GblVal.IxdeRoReg.Install);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Password", GblVal.IxdeRoReg.Password == null ? "" : GblVal.IxdeRoReg.Password);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Phone", GblVal.IxdeRoReg.Phone == null ? "" : GblVal.IxdeRoReg.Phone);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Registered", GblVal.IxdeRoReg.Registered == null ? "" : GblVal.IxdeRoReg.Registered);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "SerialKey", GblVal.IxdeRoReg.SerialKey == null ? "" : GblVal.IxdeRoReg.SerialKey);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "Use", GblVal.IxdeRoReg.Use == null ? "" : GblVal.IxdeRoReg.Use);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, "UserName", GblVal.IxdeRoReg.UserName == null ? "" : GblVal.IxdeRoReg.UserName);
            }

        }

        /// <summary>
        /// Returns true when the online refresh is due, and stamps today into LicenseCheckedDate
        /// whenever it returns true.
        /// </summary>
        public static bool CheckLicense10Days()
        {
            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser;

            // CreateSubKey opens or creates the key writable, so the SetValue calls below can
            // store the date.
            reg = reg.CreateSubKey(abc);

            object regObj = reg.GetValue("LicenseCheckedDate");

            if (regObj != null)
            {
                String checkedDate = (string)reg.GetValue("LicenseCheckedDate");

                // The stored date is written below with dd-MMM-yyyy and the current culture, so it
                // is parsed with the same format and culture.
                DateTime lastCheckedDate =
                        DateTime.ParseExact(checkedDate, "dd-MMM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                // Formatting and reparsing now drops the time of day, so dif counts whole days; a
                // stamp on the 3rd and today the 13th give 10.
                DateTime today = DateTime.ParseExact(DateTime.Now.ToString("dd-MM-yyyy"), "dd-MM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                TimeSpan t = today.Subtract(lastCheckedDate);
                int dif = (int)t.TotalDays;

                // dayDifPutPresent restamps Use, so this call changes stored state even when the
                // method returns false.
                string dayDif = dayDifPutPresent();

                // Error comes from a clock earlier than the Use or registration date; it forces a
                // check and restamps the date.
                if (dayDif.ToLower() == "error")
                {
                    reg.SetValue("LicenseCheckedDate", DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                    return true;
                }

                int totalDays = 10;

                // Once the days left go negative, the check is due daily instead of every ten
                // days.
                if (Convert.ToInt32(dayDif) < 0)
                {
                    totalDays = 1;
                }
                else
                {
                    totalDays = 10;
                }

                GblVal.AppendLog(dif.ToString() + ":" + totalDays.ToString() + ":" + dayDif);

                // Example: dif 12 with 25 days left returns true; dif 12 with 40 left returns
                // false and leaves the stored date unchanged.
                if (dif >= totalDays && Convert.ToInt32(dayDif) < 30)
                {
                    reg.SetValue("LicenseCheckedDate", DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A missing date counts as due, and the stamp starts the next interval today.
                reg.SetValue("LicenseCheckedDate", DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                return true;
            }

        }

        /// <summary>
        /// Returns TotalDays minus the days since the registration date, as text, or Error when
        /// today is before the last Use stamp or the registration date. For example, TotalDays 30
        /// and a registration 12 days ago give 18.
        /// </summary>
        public static string dayDifPutPresent()
        {


            DateTime dt = DateTime.Now;
            string today = dt.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + today);
            DateTime td = DateTime.ParseExact(today, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser;

            reg = reg.CreateSubKey(abc);


            // An empty RegisteredDate in memory is taken from the registry. It is stored encrypted
            // and decrypted before it is parsed as dd-MM-yyyy.
            if (GblVal.IxdeRoReg.RegisteredDate == null || GblVal.IxdeRoReg.RegisteredDate == string.Empty)
            {
                GblVal.IxdeRoReg.RegisteredDate = (string)reg.GetValue("RegisteredDate");
            }

            string Install = GblVal.IxdeRoReg.RegisteredDate;
            GblVal.AppendLog("string Install = " + Install);
            DateTime origInstall = DateTime.ParseExact(GblVal.Dycrypt(Install), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan timeSpanInstall = td.Subtract(origInstall);
            int diffInstall = (int)timeSpanInstall.TotalDays;

            // Use is always read from the registry, not from IxdeRoReg, and must decrypt to a
            // dd-MM-yyyy date or ParseExact throws.
            string Use = (string)reg.GetValue("Use");

            GblVal.AppendLog("string Use = " + Use);
            DateTime origUse = DateTime.ParseExact(GblVal.Dycrypt(Use), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan tsUse = td.Subtract(origUse);
            int diffUse = (int)tsUse.TotalDays;



            // diffUse was already taken from the previous stamp, so the restamp does not change
            // this call's result. Registry and IxdeRoReg get the same encrypted value.
            reg.SetValue("Use", GblVal.Encrypt(today));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(today);
            Use = (string)reg.GetValue("Use");

            GblVal.AppendLog("after save use value in registry = " + Use + ", value in sysfile = " + GblVal.IxdeRoReg.Use);

            // TotalDays falls back to the registry the same way; Convert.ToInt32 gives 0 for null
            // and throws on non-numeric text.
            if (GblVal.IxdeRoReg.TotalDays == null || GblVal.IxdeRoReg.TotalDays == string.Empty)
            {
                GblVal.IxdeRoReg.TotalDays = (string)reg.GetValue("TotalDays");
            }

            int TotalDays = Convert.ToInt32(GblVal.IxdeRoReg.TotalDays);

            if (diffUse >= 0)
            {

                if (diffInstall < 0)
                {
                    return "Error";
                }

                if (diffInstall >= 0)
                {
                    // Past the allotted days the result is negative: TotalDays 30 and 35 days
                    // since registration give -5.
                    if (diffInstall > TotalDays)
                    {
                        return Convert.ToString(TotalDays - diffInstall);
                    }
                }

                return Convert.ToString(TotalDays - diffInstall);
            }
            else
            {
                return "Error";
            }

        }

        /// <summary>
        /// Copies every value under abc from the logged-in user's hive into the current user's
        /// hive. The user comes from WMI's Win32_ComputerSystem.UserName and is translated to a
        /// SID, which names that user's key under HKEY_USERS.
        /// </summary>
        static bool CopyValueFromRegistry()
        {

            string currentUserName = null;



            ManagementObjectSearcher win32Comp = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            ManagementObjectCollection moc = win32Comp.Get();

            // First throws when WMI returns no rows, and a null UserName makes the NTAccount
            // constructor throw.
            currentUserName = (string)moc.Cast<ManagementBaseObject>().First()["UserName"];


            NTAccount acct = new NTAccount(currentUserName);
            SecurityIdentifier id = (SecurityIdentifier)acct.Translate(typeof(SecurityIdentifier));
            string sid = id.ToString();

            RegistryKey hkeyLocalMachine = Microsoft.Win32.Registry.Users;



            RegistryKey hkeyCurrUser = null;
            try
            {
                // A key that is missing or cannot be opened returns false without copying
                // anything.
                hkeyCurrUser = hkeyLocalMachine.OpenSubKey(sid + "\\" + abc);
            }
            catch (Exception ex)
            {

            }

            if (hkeyCurrUser == null)
            {
                return false;
            }

            string[] valuenames = hkeyCurrUser.GetValueNames();

            // Each value is re-read through RFunct.ReadValueHKUser and written under the same
            // name. Values that exist only in the current user's key are left in place.
            foreach (string valueName in valuenames)
            {
                string subKey = valueName;
                string subkeyValue = RFunct.ReadValueHKUser(sid, abc, subKey);
                RFunct.WriteValue(Microsoft.Win32.Registry.CurrentUser, abc, subKey, subkeyValue);
            }

            return true;
        }








        /// <summary>
        /// Shows an alert and returns at the first missing file: UI.dll.config beside the startup
        /// path, then the .in, .config, UI.dll.config and .sys files under AppPath.
        /// </summary>
        public static void RegisterProduct()
        {
            FileInfo fi_uninstaller = new FileInfo(Assembly.GetExecutingAssembly().Location);

            FileInfo fi = new FileInfo(Application.StartupPath
                + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi.Exists)
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(fi.FullName + " fil är raderad.");
                frm.ShowDialog();
                return;
            }


            // The configuration opened is the executing assembly's own; a missing setting key
            // makes .Value throw.
            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fi_uninstaller.FullName);

            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;

            Secure sf = new Secure();


            string systemfilepath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";

            fi = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in");
            if (!fi.Exists)
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(fi.FullName + " fil är raderad.");
                frm.ShowDialog();
                return;
            }

            fi = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".config");
            if (!fi.Exists)
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(fi.FullName + " fil är raderad.");
                frm.ShowDialog();
                return;
            }

            fi = new FileInfo(iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi.Exists)
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(fi.FullName + " fil är raderad.");
                frm.ShowDialog();
                return;
            }


            if (!File.Exists(systemfilepath))
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(systemfilepath + " fil är raderad.");
                frm.ShowDialog();
                return;
            }

            // CopyRegFromHKUser loads the .sys file itself, and the file is loaded again here, so
            // IxdeRoReg holds a fresh copy even after the fallback ran.
            CopyRegFromHKUser(new FileInfo(systemfilepath));

            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(systemfilepath);

            if (GblVal.IxdeRoReg != null)
            {

                // The password form is shown only when the .sys file loaded and the form is not
                // already disposed after construction.
                SecureApp.Form1Copy frmPassword = new SecureApp.Form1Copy(sf.GetPassword(GblVal.HKEY_CURRENT_USER_SETTINGS), GblVal.HKEY_CURRENT_USER_SETTINGS);

                if (!frmPassword.IsDisposed)
                {
                    frmPassword.ShowDialog();
                }

            }


        }

        /// <summary>
        /// Same flow as RegisterProduct without the file checks under AppPath, so a missing .sys
        /// file still reaches CopyRegFromHKUser.
        /// </summary>
        public static void RegisterProductStartMenu()
        {
            FileInfo fi_uninstaller = new FileInfo(Assembly.GetExecutingAssembly().Location);

            FileInfo fi = new FileInfo(Application.StartupPath
                + "\\" + GblVal.eldirektfilename + "UI.dll.config");
            if (!fi.Exists)
            {
                frmAlertWPF frm = new frmAlertWPF();

                frm.frmAlert(fi.FullName + " fil är raderad.");
                frm.ShowDialog();
                return;
            }


            GblVal.LocalConfiguration = ConfigurationManager.OpenExeConfiguration(fi_uninstaller.FullName);

            GblVal.ParentModuleName = GblVal.LocalConfiguration.AppSettings.Settings["ParentModuleName"].Value;
            iutility.GblVal.AppPath = GblVal.LocalConfiguration.AppSettings.Settings["configPath"].Value;
            GblVal.SlowSpeedCutOff = GblVal.LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;

            Secure sf = new Secure();


            string systemfilepath = iutility.GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".sys";

            CopyRegFromHKUser(new FileInfo(systemfilepath));

            GblVal.IxdeRoReg = GblVal.DeserialiseObject<IxdeRoRegistry>(systemfilepath);

            if (GblVal.IxdeRoReg != null)
            {

                SecureApp.Form1Copy frmPassword = new SecureApp.Form1Copy(sf.GetPassword(GblVal.HKEY_CURRENT_USER_SETTINGS), GblVal.HKEY_CURRENT_USER_SETTINGS);

                if (!frmPassword.IsDisposed)
                {
                    frmPassword.StartPosition = FormStartPosition.Manual;
                    // The form is centred on the primary screen: a 1920x1080 screen and a 400x300
                    // form give (760, 390).
                    frmPassword.Location =
                        new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - frmPassword.Width / 2
                            , Screen.PrimaryScreen.Bounds.Height / 2 - frmPassword.Height / 2);
                    frmPassword.TopMost = true;
                    frmPassword.ShowDialog();
                }

            }

        }

        /// <summary>
        /// Appends a line in UTF-8 to Log.txt under AppPath. The leading newline puts a blank line
        /// before each entry, and the hh tt format gives a 12-hour time. Any failure, such as a
        /// locked file, is swallowed, so logging never interrupts the caller.
        /// </summary>
        public static void AppendLog(string msg)
        {
            try
            {
                using (FileStream filestream = new FileStream(iutility.GblVal.AppPath + "\\\\Log.txt", FileMode.Append))
                using (StreamWriter sw = new StreamWriter(filestream, Encoding.UTF8))
                {
                    sw.WriteLine("\n" + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + " " + msg);
                }
            }
            catch (Exception ex)
            {

            }
        }

        public static int ValidateLicense_OLD()
        {

            return 0;
        }

        /// <summary>
        /// Runs ValidateLicenseTELE(false). Any exception is shown with its stack trace, passed to
        /// setApplicationStatus when that call does not throw, and turned into 1.
        /// </summary>
        public static int ValidateLicense()
        {
            try
            {
                return ValidateLicenseTELE(false);
            }
            catch (Exception ex)
            {

                MessageBox.Show("Error in ValidateLicense " + ex.Message + " " + ex.StackTrace);
                try
                {
                    setApplicationStatus("Unhandled Error: " + ex.Message);
                }
                catch (Exception exx)
                {
                }
                return 1;
            }
        }
    }
}
