/*
 * Stand-in for Ookii.Dialogs.WinForms (VistaFolderBrowserDialog), a third-party library that no
 * package registry here serves. Only what the add-in calls: SelectedPath and ShowDialog, handed on
 * to the Windows Forms folder dialog.
 */
using System.Windows.Forms;

namespace Ookii.Dialogs.WinForms
{
    public class VistaFolderBrowserDialog
    {
        /// <summary>The folder shown first; after OK, the folder chosen.</summary>
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath ?? string.Empty;
                dialog.ShowNewFolderButton = true;
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
