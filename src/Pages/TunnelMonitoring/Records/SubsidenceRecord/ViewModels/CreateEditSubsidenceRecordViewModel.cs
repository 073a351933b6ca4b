/*
 * Holds the form fields for creating or editing one subsidence record. These are a project, a
 * point name, a record time, eighteen numbered Value, DayValue and SumValue triples and a remark.
 * Only triples 1 to 11 carry Display names; 12 to 18 do not.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord.ViewModels;

public class CreateEditSubsidenceRecordViewModel
{
    /// <summary>
    /// ProjectId is a non-nullable Guid, so an unbound value is Guid.Empty rather than null.
    /// </summary>
    [Display(Name = "SubsidenceRecordProjectId")]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// PointName and Remark are the only nullable members; every number defaults to 0 when the form
    /// does not post it.
    /// </summary>
    [Display(Name = "SubsidenceRecordPointName")]
    public string? PointName { get; set; }

    /// <summary>
    /// Non-nullable, so it stays DateTime.MinValue when nothing binds to it.
    /// </summary>
    [Display(Name = "SubsidenceRecordRecordTime")]
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// Each numbered point keeps the order Value, DayValue, SumValue, and its Display name repeats
    /// the same number suffix, e.g. SubsidenceRecordDayValue1.
    /// </summary>
    [Display(Name = "SubsidenceRecordValue1")]
    public float Value1 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue1")]
    public float DayValue1 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue1")]
    public float SumValue1 { get; set; }

    [Display(Name = "SubsidenceRecordValue2")]
    public float Value2 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue2")]
    public float DayValue2 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue2")]
    public float SumValue2 { get; set; }

    [Display(Name = "SubsidenceRecordValue3")]
    public float Value3 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue3")]
    public float DayValue3 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue3")]
    public float SumValue3 { get; set; }

    [Display(Name = "SubsidenceRecordValue4")]
    public float Value4 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue4")]
    public float DayValue4 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue4")]
    public float SumValue4 { get; set; }

    /// <summary>
    /// From point 5 onward the triples go beyond the five sets that the displacement form holds.
    /// </summary>
    [Display(Name = "SubsidenceRecordValue5")]
    public float Value5 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue5")]
    public float DayValue5 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue5")]
    public float SumValue5 { get; set; }

    [Display(Name = "SubsidenceRecordValue6")]
    public float Value6 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue6")]
    public float DayValue6 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue6")]
    public float SumValue6 { get; set; }

    [Display(Name = "SubsidenceRecordValue7")]
    public float Value7 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue7")]
    public float DayValue7 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue7")]
    public float SumValue7 { get; set; }

    [Display(Name = "SubsidenceRecordValue8")]
    public float Value8 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue8")]
    public float DayValue8 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue8")]
    public float SumValue8 { get; set; }

    [Display(Name = "SubsidenceRecordValue9")]
    public float Value9 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue9")]
    public float DayValue9 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue9")]
    public float SumValue9 { get; set; }

    [Display(Name = "SubsidenceRecordValue10")]
    public float Value10 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue10")]
    public float DayValue10 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue10")]
    public float SumValue10 { get; set; }

    [Display(Name = "SubsidenceRecordValue11")]
    public float Value11 { get; set; }

    [Display(Name = "SubsidenceRecordDayValue11")]
    public float DayValue11 { get; set; }

    [Display(Name = "SubsidenceRecordSumValue11")]
    public float SumValue11 { get; set; }

    /// <summary>
    /// From here on there is no Display attribute, so labels for these fields fall back to the
    /// property name itself, such as Value12.
    /// </summary>
    public float Value12 { get; set; }

    public float DayValue12 { get; set; }

    public float SumValue12 { get; set; }

    public float Value13 { get; set; }

    public float DayValue13 { get; set; }

    public float SumValue13 { get; set; }

    public float Value14 { get; set; }

    public float DayValue14 { get; set; }

    public float SumValue14 { get; set; }

    public float Value15 { get; set; }

    public float DayValue15 { get; set; }

    public float SumValue15 { get; set; }

    public float Value16 { get; set; }

    public float DayValue16 { get; set; }

    public float SumValue16 { get; set; }

    public float Value17 { get; set; }

    public float DayValue17 { get; set; }

    public float SumValue17 { get; set; }

    public float Value18 { get; set; }

    public float DayValue18 { get; set; }

    public float SumValue18 { get; set; }

    /// <summary>
    /// Remark is the only Display-named member after the eleventh triple.
    /// </summary>
    [Display(Name = "SubsidenceRecordRemark")]
    public string? Remark { get; set; }
}
