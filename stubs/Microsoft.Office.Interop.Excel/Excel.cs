/*
 * Stand-in for Microsoft.Office.Interop.Excel, the automation interface of Excel (a host program
 * that is not rebuilt here). It holds only what OpenWorkbook calls: an application whose Workbooks
 * open a file, the workbook's macro project, Close and Quit. A workbook is read with
 * DocumentFormat.OpenXml, read-only: nothing is ever written back.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>Closes, without saving, every workbook still open.</summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Open_.ToList())
            {
                workbook.Close(false);
            }
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Open_ = new List<Workbook>();

        /// <summary>
        /// Opens the file. Of the arguments only the file name counts: the stand-in always opens
        /// read-only, with no links, prompts or recent-file list to honour.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook workbook = new Workbook(this, SpreadsheetDocument.Open(Filename, false));
            Open_.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private SpreadsheetDocument document;

        internal Workbook(Workbooks owner, SpreadsheetDocument document)
        {
            this.owner = owner;
            this.document = document;
        }

        /// <summary>
        /// The macro project with the workbook's document modules: ThisWorkbook, then one per
        /// sheet in workbook order, each under its code name. A sheet without a code name gets
        /// "Sheet" and its position, as Excel names new sheets' modules.
        /// </summary>
        public Microsoft.Vbe.Interop.VBProject VBProject
        {
            get
            {
                WorkbookPart workbookPart = document.WorkbookPart;
                List<string> names = new List<string>();
                WorkbookProperties properties = workbookPart.Workbook.WorkbookProperties;
                names.Add(properties != null && properties.CodeName != null && !string.IsNullOrEmpty(properties.CodeName.Value)
                    ? properties.CodeName.Value : "ThisWorkbook");
                int index = 0;
                Sheets sheets = workbookPart.Workbook.Sheets;
                foreach (Sheet sheet in sheets == null ? Enumerable.Empty<Sheet>() : sheets.Elements<Sheet>())
                {
                    index++;
                    string codeName = null;
                    WorksheetPart worksheetPart = sheet.Id == null ? null : workbookPart.GetPartById(sheet.Id.Value) as WorksheetPart;
                    if (worksheetPart != null && worksheetPart.Worksheet.SheetProperties != null && worksheetPart.Worksheet.SheetProperties.CodeName != null)
                    {
                        codeName = worksheetPart.Worksheet.SheetProperties.CodeName.Value;
                    }
                    names.Add(string.IsNullOrEmpty(codeName) ? "Sheet" + index : codeName);
                }
                return new Microsoft.Vbe.Interop.VBProject("VBAProject", names);
            }
        }

        /// <summary>Closes the file. Nothing is saved, whatever SaveChanges says.</summary>
        public void Close(object SaveChanges)
        {
            if (document != null)
            {
                document.Dispose();
                document = null;
            }
            owner.Open_.Remove(this);
        }
    }
}
