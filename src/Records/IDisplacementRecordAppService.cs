/*
 * Binds IRecordAppService to the displacement DTOs; Program maps it under
 * /api/app/displacement-record.
 */
using System;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public interface IDisplacementRecordAppService : IRecordAppService<DisplacementRecordDto, CreateUpdateDisplacementRecordDto>
{
}
