/*
 * Stands in for Wizard.wizardPage, the page type of the wizard library the product's file rename
 * wizard (IxdeRoTELEFormatizze) is built on: one page of a wizard.
 */
using System.Windows.Forms;

namespace Wizard
{
    public class wizardPage : UserControl
    {
    }
}
