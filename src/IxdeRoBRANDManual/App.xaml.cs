using System;
using System.Configuration;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml;
using iutility;

namespace IxdeRoBRANDManual
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {        
        object filedia;
        
        protected override void OnStartup(StartupEventArgs e)
        {
            Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
            filedia = DLLWraper.GetSystemVariable("FILEDIA");
            var fileNameToHandle = e.Args.Length > 0 ? e.Args[0] : string.Empty;
            if (e.Args.Length > 0)
            {
                FileInfo fi = new FileInfo(fileNameToHandle);
                fileNameToHandle = fi.FullName;
            }

            if (string.IsNullOrEmpty(fileNameToHandle))
            {
                System.Windows.MessageBox.Show("File not found.");
                Application.Current.Shutdown(-1);
                return;
            }

            if (!System.IO.File.Exists(fileNameToHandle))
            {
                System.IO.FileInfo f = new System.IO.FileInfo(fileNameToHandle);
                System.Windows.MessageBox.Show("Filen " + f.Name + " saknas.");
                Application.Current.Shutdown(-1);
                return;
            }

            FileInfo fi1 = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileInfo fi2 = new FileInfo(System.Windows.Forms.Application.StartupPath + "\\BRANDUI.dll.config");
            if (!fi2.Exists)
            {
                System.Windows.MessageBox.Show(fi2.FullName + " fil är raderad.");
                Application.Current.Shutdown(-1);
            }
            else
            {
                var exeConfigPath = fi1.FullName;                
                Configuration LocalConfiguration = ConfigurationManager.OpenExeConfiguration(exeConfigPath);
                var cadtype = LocalConfiguration.AppSettings.Settings["cadType"].Value;
                UIClass.cadType = cadtype;
                GblVal.AppPath = LocalConfiguration.AppSettings.Settings["configPath"].Value;
                GblVal.SlowSpeedCutOff = LocalConfiguration.AppSettings.Settings["SlowSpeedCutOff"].Value;
                XmlDocument doc = new XmlDocument();                
                doc.Load(GblVal.AppPath + "\\constgcad.xml");
                GblVal.EnableLogging = Boolean.Parse(doc.GetElementsByTagName("key")[0].InnerXml);
                GblVal.EnableUndoRecording = Boolean.Parse(doc.GetElementsByTagName("undo")[0].InnerXml);
                FileInfo fi3 = new FileInfo(GblVal.AppPath + "\\" + UIClass.brandexefilename + ".sys");
                if (!fi3.Exists)
                {
                    System.Windows.MessageBox.Show(fi3.FullName + " fil är raderad.");
                    Application.Current.Shutdown(-1);
                    return;
                }
                FileInfo fi4 = new FileInfo(GblVal.AppPath + "\\" + UIClass.brandexefilename + ".in");

                if (!fi4.Exists)
                {
                    System.Windows.MessageBox.Show(fi4.FullName + " fil är raderad.");
                    Application.Current.Shutdown(-1);
                    return;
                }
                if(cadtype=="BCAD" || cadtype == "ICAD")
                { 
                    if (!DLLWraper.Loadictl())
                     { 
                        System.Windows.MessageBox.Show("ictl.dll kunde inte laddas.");
                        Application.Current.Shutdown(-1);    
                        return;
                     }
                }
                if(cadtype=="ACAD" )
                { 
                    if (!DLLWraper.LoadCustomCode())
                    { 
                        System.Windows.MessageBox.Show("acdbbrand.dll kunde inte laddas.");
                        Application.Current.Shutdown(-1);
                        return;
                    }
                }
                frmManual win = new frmManual();
                var uri = new Uri("/res/brandmanual.png", UriKind.Relative);
                win.obj_iconimage.Source = BitmapFrame.Create(uri);
                win.Show();
                win.txt_filename.Text = fileNameToHandle;

#if (!DEBUG)
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
#endif
            }           
        }

        void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Windows.MessageBox.Show(e.ExceptionObject.ToString(), "Unhandled Exception");
            System.IO.FileInfo fi = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (File.Exists(System.IO.Path.GetDirectoryName(fi.FullName) + "\\acdirektlog.xml")) { File.Delete(System.IO.Path.GetDirectoryName(fi.FullName) + "\\acdirektlog.xml"); }
            if (File.Exists(System.IO.Path.GetDirectoryName(fi.FullName) + "\\TELECAD_BRAND_Error.txt"))
            {
                File.Delete(System.IO.Path.GetDirectoryName(fi.FullName) + "\\TELECAD_BRAND_Error.txt");
            }
            File.AppendAllText(System.IO.Path.GetDirectoryName(fi.FullName) + "\\TELECAD_BRAND_Error.txt", e.ExceptionObject.ToString());
        }
    }
}
