/*
 * Subsidence record CRUD, point-name listing and filtering, all inherited from RecordAppService
 * with the subsidence types plugged in.
 */
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public class SubsidenceRecordAppService : RecordAppService<SubsidenceRecord, SubsidenceRecordDto, CreateUpdateSubsidenceRecordDto>, ISubsidenceRecordAppService
{
    public SubsidenceRecordAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }
}
