/*
 * Stores one subsidence sheet row as a single Guid entity. AutoMapper fills it from
 * CreateUpdateSubsidenceRecordDto by matching property names. RecordAppService lists and filters
 * it through IMonitoringRecord.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// One surface subsidence reading of a sheet: up to eighteen value groups, named by the sheet's header
/// labels.
/// </summary>
public class SubsidenceRecord : Entity<Guid>, IMonitoringRecord
{
    /// <summary>
    /// RecordAppService filters on this and lists distinct point names per project by it.
    /// </summary>
    public Guid ProjectId { get; set; }

    /// <summary>
    /// List filters compare this value exactly.
    /// </summary>
    public string PointName { get; set; }

    /// <summary>
    /// Record lists are sorted newest first on this value.
    /// </summary>
    public DateTime RecordTime { get; set; }

    /// <summary>
    /// Property names must stay identical to the DTO's, since both the AutoMapper maps and the
    /// import's lookups go by name.
    /// </summary>
    public float Value1 { get; set; }

    public float DayValue1 { get; set; }

    public float SumValue1 { get; set; }

    public float Value2 { get; set; }

    public float DayValue2 { get; set; }

    public float SumValue2 { get; set; }

    public float Value3 { get; set; }

    public float DayValue3 { get; set; }

    public float SumValue3 { get; set; }

    public float Value4 { get; set; }

    public float DayValue4 { get; set; }

    public float SumValue4 { get; set; }

    public float Value5 { get; set; }

    public float DayValue5 { get; set; }

    public float SumValue5 { get; set; }

    public float Value6 { get; set; }

    public float DayValue6 { get; set; }

    public float SumValue6 { get; set; }

    public float Value7 { get; set; }

    public float DayValue7 { get; set; }

    public float SumValue7 { get; set; }

    public float Value8 { get; set; }

    public float DayValue8 { get; set; }

    public float SumValue8 { get; set; }

    public float Value9 { get; set; }

    public float DayValue9 { get; set; }

    public float SumValue9 { get; set; }

    public float Value10 { get; set; }

    public float DayValue10 { get; set; }

    public float SumValue10 { get; set; }

    public float Value11 { get; set; }

    public float DayValue11 { get; set; }

    public float SumValue11 { get; set; }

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
    /// The remark stays on this row; the per-point records made by the import do not copy it.
    /// </summary>
    public string Remark { get; set; }
}
