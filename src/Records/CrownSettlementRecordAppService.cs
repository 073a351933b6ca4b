/*
 * Crown settlement record CRUD, point-name listing and filtering, all inherited from
 * RecordAppService with the crown settlement types plugged in.
 */
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public class CrownSettlementRecordAppService : RecordAppService<CrownSettlementRecord, CrownSettlementRecordDto, CreateUpdateCrownSettlementRecordDto>, ICrownSettlementRecordAppService
{
    public CrownSettlementRecordAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }
}
