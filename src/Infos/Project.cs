using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.TunnelMonitoring.Infos;

/// <summary>
/// A work site; every record belongs to one.
/// </summary>
public class Project : Entity<Guid>
{
    public string Name { get; set; }

    public string Description { get; set; }
}
