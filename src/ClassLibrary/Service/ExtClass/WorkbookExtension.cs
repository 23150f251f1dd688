/*
 * Writes rows into an EPPlus worksheet from A1, one array per row, and returns the saved workbook
 * bytes in a new MemoryStream positioned at the start.
 */
using System.IO;
using OfficeOpenXml;

namespace ClassLibrary.Service.ExtClass;

public static class WorkbookExtension
{
    public static MemoryStream ToWorkbook(this IEnumerable<object[]> rows, string sheetName)
    {
        using var p = new ExcelPackage();
        p.Workbook.Worksheets.Add(sheetName).Cells["A1"].LoadFromArrays(rows);
        return new MemoryStream(p.GetAsByteArray());
    }
}
