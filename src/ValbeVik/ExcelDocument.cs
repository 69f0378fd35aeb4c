/*
 * Reads and writes single cells of an .xlsx file through the Open XML SDK, without starting Excel.
 * Each public call opens the file and closes it again before returning, so no document stays open
 * between calls and the class holds only the path. Writes find or create the target row and cell,
 * store the value as text and flag the workbook for full recalculation on its next open. Reads
 * locate an existing cell and resolve shared-string indexes to their text.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace ValbeVik
{
    public class ExcelDocument : IExcelDocument
    {
        private readonly string _filePath;
        
        public ExcelDocument(string filePath)
        {
            
            _filePath = filePath;
        }
        
        /// <summary>
        /// Returns the raw CellValue element, so a shared-string cell yields its index rather than
        /// its text; ReadCellValue does that lookup.
        /// </summary>
        public CellValue ReadCell(string sheetName, string cellCoordinates)
        {
            using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(_filePath, false))
            {
                Cell cell = GetCell(excelDoc, sheetName, cellCoordinates);
                return cell.CellValue;
            }
        }

        public void UpdateCell(string sheetName, string cellCoordinates, object cellValue)
        {
            using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(_filePath, true))
            {
                // Together these flags make Excel recalculate every formula when the file is next
                // opened, so formulas that depend on the written cell show current results. A
                // workbook without calculation properties gets them.
                if (excelDoc.WorkbookPart.Workbook.CalculationProperties == null)
                {
                    excelDoc.WorkbookPart.Workbook.CalculationProperties = new CalculationProperties();
                }
                excelDoc.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                excelDoc.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;
                WorksheetPart worksheetPart = GetWorksheetPart(excelDoc, sheetName);

                // Splits the address by removing digits: "C17" gives column "C", and removing "C"
                // from the address leaves row 17.
                string columnName = Regex.Replace(cellCoordinates.ToUpper(), "[\\d]", string.Empty);
                uint rowIndex = Convert.ToUInt32(cellCoordinates.Replace(columnName, string.Empty));

                Cell cell = InsertCellInWorksheet(columnName, rowIndex, worksheetPart);
                try
                {
                    cell.CellValue = new CellValue(cellValue.ToString());
                    // Marks the cell as holding text rather than a number or a shared-string
                    // index. A null value throws inside the try and the exception is dropped,
                    // which leaves the cell in place with no value.
                    cell.DataType = new EnumValue<CellValues>(CellValues.String);
                }
                catch (Exception)
                {


                }
                worksheetPart.Worksheet.Save();
            }
        }

        /// <summary>
        /// Writes every entry of dm in one open and one save, treating each key as a cell address
        /// and each value as the text to store. ExcelDataBL.UpdateExcelData relies on this
        /// overload.
        /// </summary>
        public void UpdateCell(string sheetName, iutility.DataMap dm)
        {
           

            using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(_filePath, true))
            {
                if (excelDoc.WorkbookPart.Workbook.CalculationProperties == null)
                {
                    excelDoc.WorkbookPart.Workbook.CalculationProperties = new CalculationProperties();
                }
                excelDoc.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                excelDoc.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;
                WorksheetPart worksheetPart = GetWorksheetPart(excelDoc, sheetName);
                foreach (string key in dm.Keys)
                {
                    string cellCoordinates=key;
                    object cellValue = dm[key];

                string columnName = Regex.Replace(cellCoordinates.ToUpper(), "[\\d]", string.Empty);
                    uint rowIndex = Convert.ToUInt32(cellCoordinates.Replace(columnName, string.Empty));

                    Cell cell = InsertCellInWorksheet(columnName, rowIndex, worksheetPart);
                    try
                    {
                        cell.CellValue = new CellValue(cellValue.ToString());
                        cell.DataType = new EnumValue<CellValues>(CellValues.String);
                    }
                    catch (Exception)
                    {


                    }
                }
                worksheetPart.Worksheet.Save();
            }
        }
        public void Refresh()
        {
           
        }

        private WorksheetPart GetWorksheetPart(SpreadsheetDocument excelDoc, string sheetName)
        {
            // Matches the sheet name exactly and case-sensitively. SingleOrDefault would also
            // throw if two sheets shared the name.
            Sheet sheet = excelDoc.WorkbookPart.Workbook.Descendants<Sheet>().SingleOrDefault(s => (String)s.Name == sheetName);

            if (sheet == null)
            {
                throw new ArgumentException(String.Format("No sheet named {0} found in spreadsheet {1}", sheetName, _filePath), "sheetName");
            }

            // The sheet's Id is the relationship id that links the workbook to the part holding
            // that sheet's cells.
            return (WorksheetPart)excelDoc.WorkbookPart.GetPartById(sheet.Id);
        }

        private Cell GetCell(SpreadsheetDocument excelDoc, string sheetName, string cellCoordinates)
        {
            WorksheetPart worksheetPart = GetWorksheetPart(excelDoc, sheetName);
            return GetCell(worksheetPart, cellCoordinates);
        }

        private Cell GetCell(WorksheetPart worksheetPart, string cellCoordinates)
        {
            // Takes everything after the first character as the row number, so this path expects a
            // one-letter column: "C17" gives 17.
            int rowIndex = int.Parse(cellCoordinates.Substring(1));
            Row row = GetRow(worksheetPart, rowIndex);

            // The cell reference must match exactly, so column letters must be upper-case. A cell
            // the sheet never stored makes this throw rather than return an empty value.
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => cellCoordinates.Equals(c.CellReference.Value));

            if (cell == null)
            {
                throw new ArgumentException(String.Format("Cell {0} not found in spreadsheet", cellCoordinates));
            }

            return cell;
        }

        private Row GetRow(WorksheetPart worksheetPart, int rowIndex)
        {
            // Reading never creates rows. A row with no stored cells is absent from the sheet
            // data, and that case throws here.
            Row row = worksheetPart.Worksheet.GetFirstChild<SheetData>().Elements<Row>().FirstOrDefault(r => r.RowIndex == rowIndex);

            if (row == null)
            {
                throw new ArgumentException(String.Format("No row with index {0} found in spreadsheet", rowIndex));
            }

            return row;
        }

        public string ReadCellValue(string sheetName, string cellCoordinates)
        {
            using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(_filePath, false))
            {
                Cell cell = GetCell(excelDoc, sheetName, cellCoordinates);

                if (cell.CellValue == null)
                {
                    return string.Empty;
                }
                // SharedString cells hold an index into the workbook's shared string table, so "5"
                // means the sixth entry. Cells of other types return their stored text as it is,
                // so numbers and dates come back as raw numeric text.
                SharedStringTablePart shareStringPart = excelDoc.WorkbookPart.SharedStringTablePart;
                string value = cell.CellValue.InnerText;
                if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
                {
                    
                    return shareStringPart.SharedStringTable.ChildElements[int.Parse(value)].InnerText;
                }
                else
                {
                    return value;
                }
            }

        }

        private static Cell InsertCellInWorksheet(string columnName, uint rowIndex, WorksheetPart worksheetPart)
        {
            Worksheet worksheet = worksheetPart.Worksheet;
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            string cellReference = columnName + rowIndex.ToString();

            // If the worksheet does not contain a row with the specified row index, insert one.
            Row row;
            if (sheetData.Elements<Row>().Where(r => r.RowIndex == rowIndex).Count() != 0)
            {
                row = sheetData.Elements<Row>().Where(r => r.RowIndex == rowIndex).First();
            }
            else
            {
                // A new row is appended after all existing rows rather than placed by its index.
                row = new Row() { RowIndex = rowIndex };
                sheetData.Append(row);
            }

            // If there is not a cell with the specified column name, insert one.  
            if (row.Elements<Cell>().Where(c => c.CellReference.Value == columnName + rowIndex.ToString()).Count() > 0)
            {
                // An existing cell is returned as it is, so a write replaces only its value and
                // type and keeps other attributes such as its style.
                return row.Elements<Cell>().Where(c => c.CellReference.Value == cellReference).First();
            }
            else
            {
                // Cells must be in sequential order according to CellReference. Determine where to insert the new cell.
                Cell refCell = null;
                foreach (Cell cell in row.Elements<Cell>())
                {
                    // Column letters are compared by length first and then as case-insensitive
                    // text, and the first cell that sorts after the new one marks the insertion
                    // point: in a row holding B17 and AA17, C17 goes before AA17. If no later cell
                    // exists, refCell stays null and InsertBefore appends the new cell at the end.
                    string cellColumn = Regex.Replace(cell.CellReference.Value.ToUpper(), "[\\d]", string.Empty);
                    if (cellColumn.Length > columnName.Length || (cellColumn.Length == columnName.Length && String.Compare(cellColumn, columnName, true) > 0))
                    {
                        refCell = cell;
                        break;
                    }
                }

                Cell newCell = new Cell() { CellReference = cellReference };
                row.InsertBefore(newCell, refCell);

                // Saves right after the insert; the calling UpdateCell saves the worksheet again
                // after writing the value.
                worksheet.Save();
                return newCell;
            }
        }
    }
}
