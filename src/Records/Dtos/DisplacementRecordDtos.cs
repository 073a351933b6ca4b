/*
 * Displacement DTOs, where the read DTO is the create and update input plus its Guid id.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

public class DisplacementRecordDto : CreateUpdateDisplacementRecordDto, IEntityDto<Guid>
{
    public Guid Id { get; set; }
}

public class CreateUpdateDisplacementRecordDto : CreateUpdateChainageRecordDto
{
}
