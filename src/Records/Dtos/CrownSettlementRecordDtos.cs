/*
 * Crown settlement DTOs, where the read DTO is the create and update input plus its Guid id.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

public class CrownSettlementRecordDto : CreateUpdateCrownSettlementRecordDto, IEntityDto<Guid>
{
    public Guid Id { get; set; }
}

public class CreateUpdateCrownSettlementRecordDto : CreateUpdateChainageRecordDto
{
}
