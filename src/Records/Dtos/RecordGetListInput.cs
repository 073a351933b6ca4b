using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

/// <summary>
/// Narrows a record list to one project and, when given, one point.
/// </summary>
public class RecordGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? ProjectId { get; set; }

    public string PointName { get; set; }
}
