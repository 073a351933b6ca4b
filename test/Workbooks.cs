using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

/// <summary>
/// Builds workbooks in the layout the import modals read: one row of cells per object[] (null leaves a cell out,
/// a text starting with = is a formula, saved with its value as Excel saves it), written from the given first row on.
/// </summary>
public static class Workbooks
{
    public static byte[] Build(params (string SheetName, int FirstRow, object[][] Rows)[] sheets)
    {
        using var workbook = new XSSFWorkbook();
        foreach (var (sheetName, firstRow, rows) in sheets)
        {
            var sheet = workbook.CreateSheet(sheetName);
            for (var r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(firstRow + r);
                for (var c = 0; c < rows[r].Length; c++)
                {
                    var cell = row.CreateCell(c);
                    switch (rows[r][c])
                    {
                        case DateTime date: cell.SetCellValue(date); break;
                        case string text when text.StartsWith('='): cell.SetCellFormula(text.Substring(1)); break;
                        case string text: cell.SetCellValue(text); break;
                        case null: row.RemoveCell(cell); break;
                        default: cell.SetCellValue(Convert.ToDouble(rows[r][c])); break;
                    }
                }
            }
        }
        XSSFFormulaEvaluator.EvaluateAllFormulaCells(workbook);
        using var stream = new MemoryStream();
        workbook.Write(stream);
        return stream.ToArray();
    }

    /// <summary>
    /// A data row: the date (or its text), then the given numbers in the columns that follow.
    /// </summary>
    public static object[] Row(object date, params object[] cells)
    {
        var row = new object[cells.Length + 1];
        row[0] = date;
        cells.CopyTo(row, 1);
        return row;
    }
}
