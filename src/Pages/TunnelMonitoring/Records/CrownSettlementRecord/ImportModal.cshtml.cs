/*
 * Imports crown settlement readings from uploaded Excel workbooks into the project picked in the
 * modal. GET fills the project drop-down. POST opens each file with NPOI and walks its sheets,
 * passing each sheet whose name starts with K, Y or Z to DoSheetDataAsync. That method turns the
 * sheet's data rows into DTOs through the cell helpers and sends them to the import service in one
 * call per sheet. A failure in a file is logged and the file is reported, while the remaining
 * files are still processed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using NPOI.SS.UserModel;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord;

public class ImportModalModel : TunnelMonitoringPageModel
{
    private readonly ITunnelMonitoringRecordImportAppService _service;
    private readonly IProjectAppService _projectService;

    public List<SelectListItem> ProjectList { get; set; }  // 回显下拉用的数据源 
    /// <summary>
    /// Required and bound on post; the options come from ProjectList, and every DTO built by the
    /// import takes this id.
    /// </summary>
    [BindProperty, Required, SelectItems(nameof(ProjectList)), Display(Name = "CrownSettlementRecordProjectId")]
    public Guid ProjectId { get; set; }  // 当前下拉中选中行的id

    [BindProperty, Required, Display(Name = "CrownSettlementRecordExcelFiles"), DataType(DataType.Upload)]
    public List<IFormFile> ExcelFiles { get; set; }
    public ImportModalModel(
        ITunnelMonitoringRecordImportAppService service,
        IProjectAppService projectService)
    {
        _service = service;
        _projectService = projectService;
    }

    public virtual async Task OnGetAsync()
    {
        // Unlike the list pages, no blank option is added, so when projects exist the first one is
        // the default choice.
        var result = await _projectService.GetAllListAsync();
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        // Each file is handled on its own. An exception is logged, and the loop moves on to the
        // next file; the files that failed are then reported instead of success.
        var failedFiles = new List<string>();
        foreach (var file in ExcelFiles)
        {
            try
            {
                using (var stream = file.OpenReadStream())
                {
                    // WorkbookFactory chooses the workbook format from the stream content, so both
                    // .xls and .xlsx files open here.
                    IWorkbook book = WorkbookFactory.Create(stream);
                    Logger.LogInformation("NumberOfSheets={0}", book.NumberOfSheets);
                    // 基于sheet数据循环处理
                    for (int i = 0; i < book.NumberOfSheets; i++)
                    {
                        var sheet = book.GetSheetAt(i);
                        Logger.LogInformation("SheetName={0}", sheet.SheetName);
                        // Only the first character of the sheet name is checked, and other sheets
                        // are skipped. An empty sheet name throws here, and the catch below then
                        // marks the whole file failed.
                        switch (sheet.SheetName[0])
                        {
                            case 'K':
                            case 'Y':
                            case 'Z':
                                {
                                    // Each matching sheet is saved as soon as it is read, so if a
                                    // later sheet of the same file throws, the earlier sheets stay
                                    // imported even though the file is reported as failed.
                                    await DoSheetDataAsync(sheet);
                                    break;
                                }
                        }
                    }
                    // If a sheet throws, Close is skipped; the using block still disposes the
                    // stream.
                    book.Close();
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e.ToString());
                failedFiles.Add(file.FileName);
            }
        }
        if (failedFiles.Count > 0)
        {
            // Joins the failed names with commas, for example "导入失败: a.xlsx, b.xlsx"; files that
            // did import are not listed.
            return BadRequest(new { error = new { message = "导入失败: " + string.Join(", ", failedFiles) } });
        }
        Alerts.Success("导入成功");
        return NoContent();
    }


    /// <summary>
    /// Reads the sheet from zero-based row 7, so the first seven rows are skipped. Null rows are
    /// passed over, and the first row whose K cell is missing or reads as 0 ends the sheet.
    /// Columns: 0 date, 1 K, 2–6 values, 7–11 daily values, 12–16 sums, 17 distance, 18 remark. All
    /// collected rows go to the service in a single call, even when the list is empty.
    /// </summary>
    private async Task DoSheetDataAsync(ISheet sheet)
    {
        // 创建记录数据
        var dtos = new List<CreateUpdateCrownSettlementRecordDto>();
        // 处理数据
        for (int rowIndex = 7; rowIndex <= sheet.LastRowNum; rowIndex++)
        {
            var row = sheet.GetRow(rowIndex);
            if (row != null)
            {
                // 取桩号K= xxx 最终数据K值
                var K = GetCellInt(row, 1);
                Logger.LogInformation("{0} - {1}", rowIndex, K);

                if (K == 0)
                {
                    break;
                }
                DateTime? date = GetCellDate(row, 0);  // 日期
                float value1 = GetCellFloat(row, 2);
                float value2 = GetCellFloat(row, 3);
                float value3 = GetCellFloat(row, 4);
                float value4 = GetCellFloat(row, 5);
                float value5 = GetCellFloat(row, 6);
                float dayValue1 = GetCellFloat(row, 7);
                float dayValue2 = GetCellFloat(row, 8);
                float dayValue3 = GetCellFloat(row, 9);
                float dayValue4 = GetCellFloat(row, 10);
                float dayValue5 = GetCellFloat(row, 11);
                float sumValue1 = GetCellFloat(row, 12);
                float sumValue2 = GetCellFloat(row, 13);
                float sumValue3 = GetCellFloat(row, 14);
                float sumValue4 = GetCellFloat(row, 15);
                float sumValue5 = GetCellFloat(row, 16);
                float distance = GetCellFloat(row, 17);
                string remark = GetCellString(row, 18);  // 备注
                var dto = new CreateUpdateCrownSettlementRecordDto
                {
                    ProjectId = ProjectId,
                    PointName = sheet.SheetName,  // 测点名
                    RecordTime = date ?? DateTime.Now,  // 日期
                    K = K,
                    Value1 = value1,
                    Value2 = value2,
                    Value3 = value3,
                    Value4 = value4,
                    Value5 = value5,
                    DayValue1 = dayValue1,
                    DayValue2 = dayValue2,
                    DayValue3 = dayValue3,
                    DayValue4 = dayValue4,
                    DayValue5 = dayValue5,
                    SumValue1 = sumValue1,
                    SumValue2 = sumValue2,
                    SumValue3 = sumValue3,
                    SumValue4 = sumValue4,
                    SumValue5 = sumValue5,
                    Distance = distance,
                    Remark = remark,  // 备注
                };
                dtos.Add(dto);
            }
        }

        Logger.LogInformation("ProjectId={0}", ProjectId);
        await _service.CreateAsync(dtos);
    }

    /// <summary>
    /// A numeric cell is turned into text with double.ToString under the current culture, so 12
    /// becomes "12". A missing cell gives an empty string, and any other cell type is read as text.
    /// </summary>
    private string GetCellString(IRow row, int cellnum)
    {
        ICell cell = row.GetCell(cellnum);
        if (cell == null)
        {
            return "";
        }
        switch (cell.CellType)
        {
            case CellType.Numeric:
                {
                    return cell.NumericCellValue.ToString();
                }
        }
        return cell.StringCellValue;
    }

    /// <summary>
    /// A missing cell, or text that is no date, gives null, which RecordTime then replaces with
    /// DateTime.Now.
    /// </summary>
    private DateTime? GetCellDate(IRow row, int cellnum)
    {
        ICell cell = row.GetCell(cellnum);
        if (cell == null)
        {
            return null;
        }
        if (cell.CellType == CellType.String)
        {
            return DateTime.TryParse(cell.StringCellValue, out var date) ? date : null;
        }
        // A non-text cell goes through NPOI's date conversion, which turns a spreadsheet date
        // number into a DateTime.
        return cell.DateCellValue;
    }

    /// <summary>
    /// A missing cell reads as 0, which DoSheetDataAsync takes as the end of the data. A text cell
    /// makes NPOI throw, so the whole file fails.
    /// </summary>
    private int GetCellInt(IRow row, int cellnum)
    {
        ICell cell = row.GetCell(cellnum);
        if (cell == null)
        {
            return 0;
        }
        return (int)cell.NumericCellValue;
    }

    /// <summary>
    /// The cell's double is narrowed to float, which keeps about seven significant digits; a
    /// missing cell gives 0.
    /// </summary>
    private float GetCellFloat(IRow row, int cellnum)
    {
        ICell cell = row.GetCell(cellnum);
        if (cell == null)
        {
            return 0f;
        }
        return (float)cell.NumericCellValue;
    }
    /// <summary>
    /// Works like GetCellFloat but keeps the full double value.
    /// </summary>
    private double GetCellDouble(IRow row, int cellnum)
    {
        ICell cell = row.GetCell(cellnum);
        if (cell == null)
        {
            return 0;
        }
        return cell.NumericCellValue;
    }
}
