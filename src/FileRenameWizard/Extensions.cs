/*
 * Extension helpers for Windows Forms forms and wizard pages: one raises a form to the front, and
 * the other two write text to the debug output.
 */
using System.Diagnostics;

namespace FileRenameWizard
{
    public static class Extensions
    {
        /// <summary>
        /// The form goes to Minimized and then to Normal before BringToFront, so it is restored and
        /// then raised above other windows.
        /// </summary>
        public static void BringToFrontOnTaskBar(this System.Windows.Forms.Form frm)
        {
            frm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            frm.Show();
            frm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            frm.BringToFront();
        }
        public static void dbgOutput(this Wizard.wizardPage wp, string message) 
        {
            System.Diagnostics.Debug.Write(message);
        }
        public static void dbgConsole(this Wizard.wizardPage wp, string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }
}
