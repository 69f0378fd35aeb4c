using DocumentFormat.OpenXml.Spreadsheet;

namespace ValbeVik
{
    /// <summary>Cell access to a workbook on disk.</summary>
    public interface IExcelDocument
    {
        CellValue ReadCell(string sheetName, string cellCoordinates);
        void UpdateCell(string sheetName, string cellCoordinates, object cellValue);
        void UpdateCell(string sheetName, iutility.DataMap dm);
        void Refresh();
        string ReadCellValue(string sheetName, string cellCoordinates);
    }
}
