using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TunnelMonitoring.Infos;

/// <summary>
/// A kind of monitoring record; the import finds or creates one per record kind by its Name.
/// </summary>
public class TunnelMonitoringRecordTypeInfo : Entity<Guid>
{
    public string Name { get; set; }

    public string Description { get; set; }
}
