/*
 * Displacement record CRUD, point-name listing and filtering, all inherited from RecordAppService
 * with the displacement types plugged in.
 */
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public class DisplacementRecordAppService : RecordAppService<DisplacementRecord, DisplacementRecordDto, CreateUpdateDisplacementRecordDto>, IDisplacementRecordAppService
{
    public DisplacementRecordAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }
}
