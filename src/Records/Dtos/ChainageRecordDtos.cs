/*
 * Shared base input for crown settlement and displacement. Both DTO pairs inherit it, so the two
 * kinds carry the same fields and map to their entities by name.
 */
using System;

namespace Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

/// <summary>
/// The fields of a crown settlement or displacement reading.
/// </summary>
public abstract class CreateUpdateChainageRecordDto : IMonitoringRecord
{
    public Guid ProjectId { get; set; }

    public string PointName { get; set; }

    public DateTime RecordTime { get; set; }

    public float K { get; set; }

    /// <summary>
    /// The import reads these groups by name as ValueN, DayValueN and SumValueN, so renaming one
    /// breaks it. Crown settlement imports groups 1-5, and displacement only groups 1-4.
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

    /// <summary>
    /// Distance and Remark are copied to the record entity only; the per-point records made by the
    /// import do not carry them.
    /// </summary>
    public float Distance { get; set; }

    public string Remark { get; set; }
}
