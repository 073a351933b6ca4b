using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// A reading taken at a chainage K of the tunnel, as crown settlement and displacement readings are: five value
/// groups, each a value, its change since the previous reading and the sum of the changes, and the distance to
/// the face.
/// </summary>
public abstract class ChainageRecord : Entity<Guid>, IMonitoringRecord
{
    public Guid ProjectId { get; set; }

    public string PointName { get; set; }

    public DateTime RecordTime { get; set; }

    public float K { get; set; }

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

    public float Distance { get; set; }

    public string Remark { get; set; }
}
