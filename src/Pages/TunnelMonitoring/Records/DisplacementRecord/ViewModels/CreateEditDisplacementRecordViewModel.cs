/*
 * Holds the form fields for creating or editing one displacement record; the create and edit
 * modals map it to and from the record DTOs. It keeps five numbered Value, DayValue and SumValue
 * sets, plus a point name, time, K, distance and remark.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord.ViewModels;

public class CreateEditDisplacementRecordViewModel
{
    [Display(Name = "DisplacementRecordProjectId")]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// Nullable. The spreadsheet import fills the matching DTO field with the sheet name.
    /// </summary>
    [Display(Name = "DisplacementRecordPointName")]
    public string? PointName { get; set; }

    [Display(Name = "DisplacementRecordRecordTime")]
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// A float here, while the spreadsheet import reads K from column B as a truncated whole
    /// number.
    /// </summary>
    [Display(Name = "DisplacementRecordK")]
    public float K { get; set; }

    [Display(Name = "DisplacementRecordValue1")]
    public float Value1 { get; set; }

    [Display(Name = "DisplacementRecordDayValue1")]
    public float DayValue1 { get; set; }

    [Display(Name = "DisplacementRecordSumValue1")]
    public float SumValue1 { get; set; }

    [Display(Name = "DisplacementRecordValue2")]
    public float Value2 { get; set; }

    [Display(Name = "DisplacementRecordDayValue2")]
    public float DayValue2 { get; set; }

    [Display(Name = "DisplacementRecordSumValue2")]
    public float SumValue2 { get; set; }

    [Display(Name = "DisplacementRecordValue3")]
    public float Value3 { get; set; }

    [Display(Name = "DisplacementRecordDayValue3")]
    public float DayValue3 { get; set; }

    [Display(Name = "DisplacementRecordSumValue3")]
    public float SumValue3 { get; set; }

    [Display(Name = "DisplacementRecordValue4")]
    public float Value4 { get; set; }

    [Display(Name = "DisplacementRecordDayValue4")]
    public float DayValue4 { get; set; }

    [Display(Name = "DisplacementRecordSumValue4")]
    public float SumValue4 { get; set; }

    /// <summary>
    /// The fifth set has no column in the spreadsheet import, which fills sets 1 to 4 only.
    /// </summary>
    [Display(Name = "DisplacementRecordValue5")]
    public float Value5 { get; set; }

    [Display(Name = "DisplacementRecordDayValue5")]
    public float DayValue5 { get; set; }

    [Display(Name = "DisplacementRecordSumValue5")]
    public float SumValue5 { get; set; }

    /// <summary>
    /// The spreadsheet import takes this from column O.
    /// </summary>
    [Display(Name = "DisplacementRecordDistance")]
    public float Distance { get; set; }

    [Display(Name = "DisplacementRecordRemark")]
    public string? Remark { get; set; }
}
