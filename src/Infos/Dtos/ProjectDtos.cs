/*
 * Project data for the services: ProjectDto adds the Guid id for reads, and CreateUpdateProjectDto
 * is the input for create and update.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;

public class ProjectDto : EntityDto<Guid>
{
    public string Name { get; set; }

    public string Description { get; set; }
}

public class CreateUpdateProjectDto
{
    public string Name { get; set; }

    public string Description { get; set; }
}
