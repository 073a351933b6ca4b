using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;

public class TunnelMonitoringRecordTypeInfoDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string Description { get; set; }
}

public class CreateUpdateTunnelMonitoringRecordTypeInfoDto
{
    public string Name { get; set; }

    public string Description { get; set; }
}

/// <summary>
/// Narrows the list to the type infos whose Name contains the given text.
/// </summary>
public class TunnelMonitoringRecordTypeInfoGetListInput : PagedAndSortedResultRequestDto
{
    public string Name { get; set; }
}
