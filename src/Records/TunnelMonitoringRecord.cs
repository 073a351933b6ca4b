using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// One value group of one imported reading, as a point of its own: TypeId names the record kind, and all
/// readings of a point (project, type, point name) share one PointId.
/// </summary>
public class TunnelMonitoringRecord : Entity<Guid>, IMonitoringRecord
{
    public Guid ProjectId { get; set; }

    public Guid TypeId { get; set; }

    public Guid PointId { get; set; }

    public string PointName { get; set; }

    public DateTime RecordTime { get; set; }

    public float Value { get; set; }

    public float DayValue { get; set; }

    public float SumValue { get; set; }
}
