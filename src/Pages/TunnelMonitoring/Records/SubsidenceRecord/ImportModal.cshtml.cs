/*
 * Imports subsidence readings from uploaded Excel workbooks into one chosen project. OnGetAsync
 * fills the project dropdown. OnPostAsync opens each uploaded file with NPOI and passes every
 * sheet in turn to DoSheetDataAsync. That method reads a label row and then the data rows into
 * DTOs, and sends them to the import service in one CreateAsync call per sheet. The cell helpers
 * turn missing or non-numeric cells into 0, empty text or null. The bound ProjectId is stamped on
 * every DTO, and each sheet's name becomes the point name of its rows.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using NPOI.HPSF;
using NPOI.HSSF.Record.Aggregates;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord
{
    public class ImportModalModel : TunnelMonitoringPageModel
    {
        private readonly ITunnelMonitoringRecordImportAppService _service;
        private readonly IProjectAppService _projectService;

        /// <summary>
        /// Only OnGetAsync fills this list. The post handler returns a status result rather than
        /// the page, so it does not rebuild the list.
        /// </summary>
        public List<SelectListItem> ProjectList { get; set; } = default!;

        /// <summary>
        /// Every DTO from every sheet of every uploaded file gets this value, so one post imports
        /// into one project only.
        /// </summary>
        [BindProperty]
        [Required]
        [SelectItems(nameof(ProjectList))]
        [Display(Name = "CrownSettlementRecordProjectId")]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Each entry is opened as a separate workbook, and the post walks them in the order they
        /// were uploaded.
        /// </summary>
        [BindProperty]
        [Required]
        [Display(Name = "CrownSettlementRecordExcelFiles")]
        [DataType(DataType.Upload)]

        public List<IFormFile> ExcelFiles { get; set; } = default!;

        public ImportModalModel(ITunnelMonitoringRecordImportAppService service, IProjectAppService projectService)
        {
            _service = service;
            _projectService = projectService;
        }
        public virtual async Task OnGetAsync()
        {
            var pselect = await _projectService.GetAllListAsync();
            // The option text is the project name and the value is its Id as a string, which binds
            // back into the Guid ProjectId on post.
            ProjectList = pselect.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <returns></returns>
        public virtual async Task<IActionResult> OnPostAsync()
        {
            // A failing file is logged and skipped so the others still import; the files that
            // failed are then reported instead of success.
            var failedFiles = new List<string>();
            foreach (var file in ExcelFiles)
            {
                try
                {
                    // The using block disposes the upload stream when the file is done, even when
                    // a sheet throws.
                    using (var stream = file.OpenReadStream())
                    {
                        //读取excel
                        IWorkbook wk = WorkbookFactory.Create(stream);
                        // Sheets run in index order and each one awaits its own CreateAsync. If a
                        // later sheet throws, the earlier sheets of the same file are already
                        // saved, yet the file is still reported as failed.
                        for (var i = 0; i < wk.NumberOfSheets; i++)
                        {
                            ISheet sheet = wk.GetSheetAt(i);

                            await DoSheetDataAsync(sheet);
                        }
                        wk.Close();
                    }
                }
                catch (Exception err)
                {
                    // ToString on the exception logs its type, message and stack trace together.
                    Logger.LogError(err.ToString());
                    // Only the uploaded file name is kept for the report; the error details go to
                    // the log alone.
                    failedFiles.Add(file.FileName);
                }

            }

            // Any failed file turns the whole response into a 400, even when other files were
            // imported. The failed names are joined with ", " after the message prefix, so
            // failures in a.xlsx and b.xls give "…a.xlsx, b.xls". The response is shaped as
            // error.message.
            if (failedFiles.Count > 0)
            {
                return BadRequest(new { error = new { message = "导入失败: " + string.Join(", ", failedFiles) } });
            }
            // This line is reached only when every file went through without an exception.
            Alerts.Success("导入成功");
            return NoContent();
        }

        /// <summary>
        /// 处理工作簿
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private async Task DoSheetDataAsync(ISheet sheet)
        {
            // Row index 2 (the third row) holds the group labels; a sheet without it has no labels.
            var row = sheet.GetRow(2);

            // 查找表头行
            List<string> lableList = new List<string>();
            // The loop starts at column 1, so column 0 is never read as a label, and empty cells
            // are skipped. If labels sit only at columns 1, 4, 7, …, then list entry k lines up
            // with reading group k+1 below. LastCellNum is one past the last cell index. A missing
            // row gives a bound of 0, which yields an empty list.
            for (int iCell = 1; iCell < (row?.LastCellNum ?? 0); iCell++)
            {
                var lable = GetCellString(row, iCell);
                // Each cell is logged, including empty ones, so the log shows which columns held
                // labels.
                Logger.LogInformation("iCell={0},lable={1}", iCell, lable);
                if (!string.IsNullOrEmpty(lable))
                {
                    lableList.Add(lable);
                }
            }
            Logger.LogInformation("SheetName={0},lableList={1}", sheet.SheetName, string.Join(",", lableList));

            //数据
            var dataList = new List<CreateUpdateSubsidenceRecordDto>();
            // Data starts at row index 5, the sixth row, so the rows above it other than the label
            // row are not read. LastRowNum is the last index itself, which is why the comparison
            // is <=.
            for (int i = 5; i <= sheet.LastRowNum; i++)
            {
                IRow dataRow = sheet.GetRow(i);
                // A row that was never created in the sheet is skipped without ending the loop.
                if (dataRow != null)
                {
                    // Column 1, read as a whole number, marks where the data ends. A missing cell,
                    // or a value that truncates to 0 such as 0.4, stops the sheet, and later rows
                    // are ignored. The same column is also read as Value1 below. A text cell here
                    // makes NumericCellValue throw, which fails the whole file.
                    int serial = GetCellInt(dataRow, 1);
                    if (serial == 0)
                    {
                        break;
                    }

                    // Column 0 holds the record time. When it is missing, or is text that does not
                    // parse, the DTO falls back to the current local time.
                    DateTime? recordTime = GetCellDate(dataRow, 0);
                    // Columns 1 to 54 form 18 groups of three: value, day value and sum value.
                    // Group n starts at column 3n−2, so group 18 sits in columns 52, 53 and 54.
                    float value1 = GetCellFloat(dataRow, 1);
                    float dayvalue1 = GetCellFloat(dataRow, 2);
                    float sumvalue1 = GetCellFloat(dataRow, 3);
                    float value2 = GetCellFloat(dataRow, 4);
                    float dayvalue2 = GetCellFloat(dataRow, 5);
                    float sumvalue2 = GetCellFloat(dataRow, 6);
                    float value3 = GetCellFloat(dataRow, 7);
                    float dayvalue3 = GetCellFloat(dataRow, 8);
                    float sumvalue3 = GetCellFloat(dataRow, 9);
                    float value4 = GetCellFloat(dataRow, 10);
                    float dayvalue4 = GetCellFloat(dataRow, 11);
                    float sumvalue4 = GetCellFloat(dataRow, 12);
                    float value5 = GetCellFloat(dataRow, 13);
                    float dayvalue5 = GetCellFloat(dataRow, 14);
                    float sumvalue5 = GetCellFloat(dataRow, 15);
                    float value6 = GetCellFloat(dataRow, 16);
                    float dayvalue6 = GetCellFloat(dataRow, 17);
                    float sumvalue6 = GetCellFloat(dataRow, 18);
                    float value7 = GetCellFloat(dataRow, 19);
                    float dayvalue7 = GetCellFloat(dataRow, 20);
                    float sumvalue7 = GetCellFloat(dataRow, 21);
                    float value8 = GetCellFloat(dataRow, 22);
                    float dayvalue8 = GetCellFloat(dataRow, 23);
                    float sumvalue8 =  GetCellFloat(dataRow, 24);
                    float value9 = GetCellFloat(dataRow, 25);
                    float dayvalue9 = GetCellFloat(dataRow,26);
                    float sumvalue9 = GetCellFloat(dataRow, 27);
                    float value10 = GetCellFloat(dataRow, 28);
                    float dayvalue10 = GetCellFloat(dataRow, 29);
                    float sumvalue10 = GetCellFloat(dataRow, 30);
                    float value11 = GetCellFloat(dataRow, 31);
                    float dayvalue11 = GetCellFloat(dataRow, 32);
                    float sumvalue11 = GetCellFloat(dataRow, 33);
                    float value12 = GetCellFloat(dataRow, 34);
                    float dayvalue12 = GetCellFloat(dataRow, 35);
                    float sumvalue12 = GetCellFloat(dataRow, 36);
                    float value13 = GetCellFloat(dataRow, 37);
                    float dayvalue13 = GetCellFloat(dataRow,38);
                    float sumvalue13 =  GetCellFloat(dataRow, 39);
                    float value14 = GetCellFloat(dataRow, 40);
                    float dayvalue14 =  GetCellFloat(dataRow, 41);
                    float sumvalue14 = GetCellFloat(dataRow, 42);
                    float value15 = GetCellFloat(dataRow, 43);
                    float dayvalue15 =  GetCellFloat(dataRow, 44);
                    float sumvalue15 = GetCellFloat(dataRow, 45);
                    float value16 = GetCellFloat(dataRow, 46);
                    float dayvalue16 = GetCellFloat(dataRow, 47);
                    float sumvalue16 =  GetCellFloat(dataRow, 48);
                    float value17 = GetCellFloat(dataRow, 49);
                    float dayvalue17 = GetCellFloat(dataRow, 50);
                    float sumvalue17 = GetCellFloat(dataRow, 51);
                    float value18 = GetCellFloat(dataRow, 52);
                    float dayvalue18 = GetCellFloat(dataRow, 53);
                    float sumvalue18 = GetCellFloat(dataRow, 54);


                    // The sheet name becomes the point name, so all rows of one sheet belong to
                    // one point under the chosen project.
                    var data = new CreateUpdateSubsidenceRecordDto()
                    {
                        ProjectId = ProjectId,
                        PointName = sheet.SheetName,
                        RecordTime = recordTime ?? DateTime.Now,
                        Value1 = value1,
                        DayValue1 = dayvalue1,
                        SumValue1 = sumvalue1,
                        Value2 = value2,
                        DayValue2 = dayvalue2,
                        SumValue2 = sumvalue2,
                        Value3 = value3,
                        DayValue3 = dayvalue3,
                        SumValue3 = sumvalue3,
                        Value4 = value4,
                        DayValue4 = dayvalue4,
                        SumValue4 = sumvalue4,
                        Value5 = value5,
                        DayValue5 = dayvalue5,
                        SumValue5 = sumvalue5,
                        Value6 = value6,
                        DayValue6 = dayvalue6,
                        SumValue6 = sumvalue6,
                        Value7 = value7,
                        DayValue7 = dayvalue7,
                        SumValue7 = sumvalue7,
                        Value8 = value8,
                        DayValue8 = dayvalue8,
                        SumValue8 = sumvalue8,
                        Value9 = value9,
                        DayValue9 = dayvalue9,
                        SumValue9 = sumvalue9,
                        Value10 = value10,
                        DayValue10 = dayvalue10,
                        SumValue10 = sumvalue10,
                        Value11 = value11,
                        DayValue11 = dayvalue11,
                        SumValue11 = sumvalue11,
                        Value12 = value12,
                        DayValue12 = dayvalue12,
                        SumValue12 = sumvalue12,
                        Value13 = value13,
                        DayValue13 = dayvalue13,
                        SumValue13 = sumvalue13,
                        Value14 = value14,
                        DayValue14 = dayvalue14,
                        SumValue14 = sumvalue14,
                        Value15 = value15,
                        DayValue15 = dayvalue15,
                        SumValue15 = sumvalue15,
                        Value16 = value16,
                        DayValue16 = dayvalue16,
                        SumValue16 = sumvalue16,
                        Value17 = value17,
                        DayValue17 = dayvalue17,
                        SumValue17 = sumvalue17,
                        Value18 = value18,
                        DayValue18 = dayvalue18,
                        SumValue18 = sumvalue18,

                    };

                    dataList.Add(data);
                }
            }

            // There is one call per sheet, holding all of its rows plus the label list. A sheet
            // whose first data row stops the loop, or that has fewer than six rows, still makes
            // the call with an empty list.
            await _service.CreateAsync(dataList, lableList);

        }


        /// <summary>
        /// 获取单元格值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cellnum"></param>
        /// <returns></returns>
        private string GetCellString(IRow row, int cellnum)
        {
            // Callers pass a row that is not null; DoSheetDataAsync only enters its loop when the
            // label row exists.
            var cell = row.GetCell(cellnum);

            // A missing cell returns empty text, which the label loop then skips.
            if (cell == null)
                return "";

            // Numeric cells become text through double.ToString under the current culture, so 12.5
            // may read as "12,5" where a decimal comma is used. Every other cell type reads
            // StringCellValue.
            if (cell.CellType == CellType.Numeric)
            {
                return cell.NumericCellValue.ToString();
            }
            else
            {
                return cell.StringCellValue;
            }
        }

        /// <summary>
        /// 获取单元格值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cellnum"></param>
        /// <returns></returns>
        private DateTime? GetCellDate(IRow row, int cellnum)
        {
            // A missing cell gives null, which leads to the current-time fallback in the caller.
            var cell = row.GetCell(cellnum);
            if (cell == null)
                return null;

            // A text cell is read as the date it holds; text that is no date gives null.
            if (cell.CellType == CellType.String)
            {
                // TryParse uses the current culture, so the same text can parse to different dates
                // on servers with different regional settings.
                return DateTime.TryParse(cell.StringCellValue, out var date) ? date : null;
            }
            else
            {
                // Non-text cells go through NPOI's DateCellValue, which converts the stored serial
                // number into a DateTime.
                return cell.DateCellValue;
            }
        }
        /// <summary>
        /// The int cast truncates toward zero, so 3.9 gives 3 and −0.5 gives 0. A missing cell also
        /// gives 0, which the caller treats as the end of the data.
        /// </summary>
        private int GetCellInt(IRow row, int cellnum)
        {
            var cell = row.GetCell(cellnum);
            if (cell == null)
                return 0;

            return (int)cell.NumericCellValue;
        }
        private float GetCellFloat(IRow row, int cellnum)
        {
            var cell = row.GetCell(cellnum);
            if (cell == null)
                return 0;

            // A formula gives the number it computed; text and blank cells give 0, so they cannot
            // be told apart from a real zero reading.
            if (cell.CellType == CellType.Numeric || cell.CellType == CellType.Formula && cell.CachedFormulaResultType == CellType.Numeric)
            {
                // Narrowing to float keeps about seven significant digits, so 123456789 becomes
                // 123456792.
                return (float)cell.NumericCellValue;
            }

            return 0;
        }
        private double GetCellDouble(IRow row, int cellnum)
        {
            var cell = row.GetCell(cellnum);
            if (cell == null)
                return 0;

            // There is no type check here, unlike GetCellFloat; the raw NumericCellValue is
            // returned as is.
            return cell.NumericCellValue;
        }
    }
}
