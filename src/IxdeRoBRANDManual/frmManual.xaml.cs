using System;
using System.Windows;

namespace IxdeRoBRANDManual
{
    /// <summary>
    /// Shows the manual picture and the file name. App runs with ShutdownMode.OnExplicitShutdown, so
    /// closing the window ends the program.
    /// </summary>
    public partial class frmManual : Window
    {
        public frmManual()
        {
            InitializeComponent();
        }

        void Window_Closed(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
