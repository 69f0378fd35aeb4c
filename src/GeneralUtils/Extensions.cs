/*
 * Extension that shows a form and brings it to the front by minimizing it, restoring it to normal
 * size and raising it above other windows.
 */
using System.Drawing.Printing;

namespace GeneralUtils
{
    public static unsafe class Extensions
    {
        public static void BringToFrontOnTaskBar(this System.Windows.Forms.Form frm)
        {
            frm.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            frm.Show();
            frm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            frm.BringToFront();
        }
    }
}
