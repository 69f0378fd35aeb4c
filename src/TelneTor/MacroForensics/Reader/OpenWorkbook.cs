/*
 * Decides whether a workbook is one of two list kinds. It opens the workbook read-only in a hidden
 * Excel instance, reads the file's shell Title property, then walks the components of the
 * workbook's macro project. Both methods follow the same steps and differ only in the title text
 * they accept. A workbook passes if any component's code module has the fixed name and exactly
 * four lines, or if the title matches while the component loop runs. Each call starts and quits
 * its own Excel instance. An error while reading the macro project is shown in a message box and
 * ends the scan with whatever result had been reached.
 */
using Microsoft.Vbe.Interop;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using E = Microsoft.Office.Interop.Excel;
namespace TelneTor.MacroForensics.Reader
{
    public class OpenWorkbook
    {
        public bool IsStycklista(string fileName)
        {
            var excelApp = new E.Application();
            var missingValue = System.Reflection.Missing.Value;
            // These arguments open the file read-only, without updating links, ignoring any
            // read-only recommendation, without notification and without adding it to the
            // recent-files list.
            var workbook = excelApp.Workbooks.Open(fileName, false, true, missingValue, missingValue,
                missingValue, true, missingValue, missingValue, false,
                false, missingValue, false, true, missingValue);
            var titlestring=string.Empty;
            // The title comes from the Windows property system for the full path, not from Excel.
            // A file with no title leaves the text empty, so it can match only through the module
            // check.
            using (ShellObject shell = ShellObject.FromParsingName(new FileInfo(fileName).FullName))
            {
                object title = shell.Properties.GetProperty(Microsoft.WindowsAPICodePack.Shell.PropertySystem.SystemProperties.System.Title).ValueAsObject;
                if (title != null)
                {
                    titlestring = title.ToString();
                }
            }
            var isstyckllista=false;
            try
            {
                // Reading VBProject throws when Excel does not allow programmatic access to macro
                // projects. That exception goes to the catch below, so the method then returns
                // false.
                VBProject project = workbook.VBProject;
                string name = project.Name;
                object typeString = vbext_ProcKind.vbext_pk_Proc;
                foreach (VBComponent component in project.VBComponents)
                {
                    VBComponent c = component as VBComponent;
                    if (c != null)
                    {
                        string str1 = c.Name;
                        CodeModule code = c.CodeModule;
                        int countOfLines = code.CountOfLines;
                        string str2 = countOfLines > 0 ? code.get_ProcOfLine(1, out vbext_ProcKind pkind) : null;
                        // Lower-casing makes the name comparison case-insensitive. A module with
                        // this name but any other line count, say 5, does not qualify.
                        if (code.Name.ToLower() == "ixderotele" && countOfLines == 4)
                        {
                            isstyckllista = true;
                        }
                        // The title test sits inside the loop, so it counts only when the project
                        // has at least one component. It compares the whole title, ignoring case.
                        if (titlestring.ToLower() == "stycklista för ixdero tele")
                        {
                            isstyckllista = true;
                        }
                    }
                }
            }catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Closing without saving and quitting run even after an error, so the Excel
                // process started above is shut down and the file stays unchanged.
                workbook.Close(false);
                excelApp.Quit();
            }

            return isstyckllista;

        }

        /// <summary>
        /// Same steps as IsStycklista except for the accepted title text. The module rule is
        /// identical, so a workbook carrying that module passes both checks.
        /// </summary>
        public bool IsApparalista(string fileName)
        {
            var excelApp = new E.Application();
            var missingValue = System.Reflection.Missing.Value;
            var workbook = excelApp.Workbooks.Open(fileName, false, true, missingValue, missingValue,
                missingValue, true, missingValue, missingValue, false,
                false, missingValue, false, true, missingValue);
            var isstyckllista = false;
            var titlestring = string.Empty;
            using (ShellObject shell = ShellObject.FromParsingName(new FileInfo(fileName).FullName))
            {
                object title = shell.Properties.GetProperty(Microsoft.WindowsAPICodePack.Shell.PropertySystem.SystemProperties.System.Title).ValueAsObject;
                if (title != null)
                {
                    titlestring = title.ToString();
                }
            }
            try
            {
                VBProject project = workbook.VBProject;
                string name = project.Name;
                object typeString = vbext_ProcKind.vbext_pk_Proc;
                foreach (VBComponent component in project.VBComponents)
                {
                    VBComponent c = component as VBComponent;
                    if (c != null)
                    {
                        string str1 = c.Name;
                        CodeModule code = c.CodeModule;
                        int countOfLines = code.CountOfLines;
                        string str2 = countOfLines > 0 ? code.get_ProcOfLine(1, out vbext_ProcKind pkind) : null;
                        if (code.Name.ToLower() == "ixderotele" && countOfLines == 4)
                        {
                            isstyckllista = true;
                        }
                        if (titlestring.ToLower() == "apparatlista för ixdero tele")
                        {
                            isstyckllista = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                workbook.Close(false);
                excelApp.Quit();
            }

            return isstyckllista;
        }

    }
}
