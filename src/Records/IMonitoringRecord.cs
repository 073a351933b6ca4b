using System;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// What every reading has: its project, its point and its time.
/// </summary>
public interface IMonitoringRecord
{
    Guid ProjectId { get; set; }

    string PointName { get; set; }

    DateTime RecordTime { get; set; }
}
