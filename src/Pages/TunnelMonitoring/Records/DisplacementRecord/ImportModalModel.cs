/*
 * Imports displacement records from uploaded Excel workbooks into one chosen project. OnGetAsync
 * fills the project drop-down. OnPostAsync opens each file with NPOI and hands every sheet whose
 * name starts with K, Y or Z to DoSheetDataAsync. That method turns the rows into DTOs through the
 * GetCell helpers and sends them to the import service in one call per sheet. A file that throws
 * is logged and named in a 400 reply while the other files still run; the success alert and 204
 * come only when no file fails.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord.ViewModels;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord;

public class ImportModalModel : TunnelMonitoringPageModel
{
    /// <summary>
    /// Filled only by OnGetAsync for the project select; it is not rebuilt on POST.
    /// </summary>
    public List<SelectListItem> ProjectList { get; set; } = null!;

    /// <summary>
    /// Every row imported in the request is stamped with this one project.
    /// </summary>
    [BindProperty]
    [Required]
    [SelectItems(nameof(ProjectList))]
    [Display(Name = "CrownSettlementRecordProjectId")]
    public Guid ProjectId { get; set; }

    [BindProperty]
    [Required]
    [Display(Name = "CrownSettlementRecordExcelFiles")]
    [DataType(DataType.Upload)]
    public List<IFormFile> ExcelFiles { get; set; } = null!;

    private readonly ITunnelMonitoringRecordImportAppService _service;
    private readonly IProjectAppService _projectService;

    public ImportModalModel(ITunnelMonitoringRecordImportAppService service, IProjectAppService projectService)
    {
        _service = service;
        _projectService = projectService;
    }

    public virtual async Task OnGetAsync()
    {
        var result = await _projectService.GetAllListAsync();
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString()))
            .ToList();
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var failedFiles = new List<string>();
        foreach (var file in ExcelFiles)
        {
            try
            {
                using var stream = file.OpenReadStream();
                IWorkbook book = WorkbookFactory.Create(stream);
                Logger.LogInformation("NumberOfSheets={0}", book.NumberOfSheets);
                for (var i = 0; i < book.NumberOfSheets; i++) // 循环出每个表
                {
                    var sheet = book.GetSheetAt(i);
                    Logger.LogInformation("SheetName={0}", sheet.SheetName);
                    // Only the first character of the sheet name is matched, and the match is
                    // case-sensitive. Sheets named K12 or Z3 are imported with their full name as
                    // the point name. Sheets named Summary or k12 are skipped.
                    switch (sheet.SheetName[0])
                    {
                        case 'K':
                        case 'Y':
                        case 'Z':
                            await DoSheetDataAsync(sheet);
                            break;
                        default: continue;
                    }
                }

                book.Close();
            }
            catch (Exception e)
            {
                // Sheets of this file handled before the failure were already sent to the service,
                // and nothing here undoes them.
                Logger.LogError(e.ToString());
                failedFiles.Add(file.FileName);
            }
        }

        // The files that failed are reported instead of success.
        if (failedFiles.Count > 0)
        {
            // The 400 body carries error.message: the fixed prefix followed by the failed file
            // names joined by commas, e.g. a.xlsx, c.xls.
            return BadRequest(new { error = new { message = "导入失败: " + string.Join(", ", failedFiles) } });
        }
        Alerts.Success("导入成功");
        return NoContent();
    }

    /// <summary>
    /// Reads one sheet into a list of DTOs and sends the whole list in a single CreateAsync call,
    /// even when it is empty. Column A holds the date, B holds K, C–F hold Value1–4, G–J
    /// DayValue1–4, K–N SumValue1–4, O Distance and P the remark.
    /// </summary>
    private async Task DoSheetDataAsync(ISheet sheet)
    {
        var dtos = new List<CreateUpdateDisplacementRecordDto>();
        // Data starts at row index 7, the eighth row, and runs through the last row.
        for (var rowIndex = 7; rowIndex <= sheet.LastRowNum; rowIndex++)
        {
            // GetRow gives null for rows never written; those rows are skipped without ending the
            // scan.
            var row = sheet.GetRow(rowIndex);
            if (row != null)
            {
                var k = GetCellInt(row, 1);
                Logger.LogInformation("{0} - {1}", rowIndex, k);
                // The first row whose K cell is missing, zero or truncates to zero (such as 0.5)
                // ends the sheet. With K in rows 8 to 20 and row 21 blank, rows 8–20 are kept and
                // everything after is ignored.
                if (k == 0) break;
                var date = GetCellDate(row, 0);
                var value1 = GetCellFloat(row, 2);
                var value2 = GetCellFloat(row, 3);
                var value3 = GetCellFloat(row, 4);
                var value4 = GetCellFloat(row, 5);
                var dayValue1 = GetCellFloat(row, 6);
                var dayValue2 = GetCellFloat(row, 7);
                var dayValue3 = GetCellFloat(row, 8);
                var dayValue4 = GetCellFloat(row, 9);
                var sumValue1 = GetCellFloat(row, 10);
                var sumValue2 = GetCellFloat(row, 11);
                var sumValue3 = GetCellFloat(row, 12);
                var sumValue4 = GetCellFloat(row, 13);
                var distance = GetCellFloat(row, 14);
                var remark = GetCellString(row, 15);
                // RecordTime falls back to the server's current local time when column A is empty
                // or holds text that does not parse.
                var dto = new CreateUpdateDisplacementRecordDto
                {
                    ProjectId = ProjectId,
                    PointName = sheet.SheetName,
                    RecordTime = date ?? DateTime.Now,
                    K = k,
                    Value1 = value1,
                    Value2 = value2,
                    Value3 = value3,
                    Value4 = value4,
                    DayValue1 = dayValue1,
                    DayValue2 = dayValue2,
                    DayValue3 = dayValue3,
                    DayValue4 = dayValue4,
                    SumValue1 = sumValue1,
                    SumValue2 = sumValue2,
                    SumValue3 = sumValue3,
                    SumValue4 = sumValue4,
                    Distance = distance,
                    Remark = remark
                };
                dtos.Add(dto);
            }
        }
        Logger.LogInformation("ProjectId={0}", ProjectId);
        await _service.CreateAsync(dtos);
    }

    /// <summary>
    /// A missing cell gives an empty string; numeric cells are formatted with the current culture.
    /// </summary>
    private string GetCellString(IRow row, int cellnum)
    {
        var cell = row.GetCell(cellnum);
        if (cell == null) return "";

        switch (cell.CellType)
        {
            case CellType.Numeric:
                return cell.NumericCellValue.ToString();

            default:
                return cell.StringCellValue;
        }
    }

    /// <summary>
    /// Text cells are parsed with DateTime.TryParse in the current culture and give null when that
    /// fails. Other cells use DateCellValue, which reads Excel's date serial number.
    /// </summary>
    private DateTime? GetCellDate(IRow row, int cellnum)
    {
        var cell = row.GetCell(cellnum);
        if (cell == null) return null;
        if (cell.CellType == CellType.String) return DateTime.TryParse(cell.StringCellValue, out var date) ? date : null;
        return cell.DateCellValue;
    }

    /// <summary>
    /// The cast truncates toward zero, so 12.9 becomes 12. A missing cell gives 0, which stops the
    /// row scan.
    /// </summary>
    private int GetCellInt(IRow row, int cellnum)
    {
        var cell = row.GetCell(cellnum);
        if (cell == null) return default;
        return (int)cell.NumericCellValue;
    }

    /// <summary>
    /// A missing cell gives 0; the double is narrowed to float.
    /// </summary>
    private float GetCellFloat(IRow row, int cellnum)
    {
        var cell = row.GetCell(cellnum);
        if (cell == null) return default;
        return (float)cell.NumericCellValue;
    }

    private double GetCellDouble(IRow row, int cellnum)
    {
        var cell = row.GetCell(cellnum);
        if (cell == null) return default;
        return cell.NumericCellValue;
    }
}
