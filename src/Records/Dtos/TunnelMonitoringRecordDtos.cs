/*
 * Carries monitoring records to the pages and holds the filter that selects them. The record DTO
 * holds a record's fields plus its TypeName. The input adds optional project, type, point and date
 * limits to paging and sorting.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

public class TunnelMonitoringRecordDto : EntityDto<Guid>
{
    public Guid ProjectId { get; set; }

    public Guid TypeId { get; set; }

    public string TypeName { get; set; }

    public Guid PointId { get; set; }

    public string PointName { get; set; }

    public DateTime RecordTime { get; set; }

    public float Value { get; set; }

    public float DayValue { get; set; }

    public float SumValue { get; set; }
}

/// <summary>
/// The monitoring records page's filter: each given field narrows the list; the dates bound RecordTime.
/// </summary>
public class TunnelMonitoringRecordGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? ProjectId { get; set; }

    public Guid? TypeId { get; set; }

    /// <summary>
    /// Every reading of one point shares a PointId, so this selects a single point's series.
    /// </summary>
    public Guid? PointId { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }
}
