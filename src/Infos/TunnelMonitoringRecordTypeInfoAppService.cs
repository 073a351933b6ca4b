/*
 * CRUD for record type infos, plus an unpaged list of all types. Paged lists can be narrowed by a
 * name substring and always come back sorted by name. The import service creates these types on
 * demand, named after the entity class.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Infos;

public class TunnelMonitoringRecordTypeInfoAppService : CrudAppService<TunnelMonitoringRecordTypeInfo, TunnelMonitoringRecordTypeInfoDto, Guid, TunnelMonitoringRecordTypeInfoGetListInput, CreateUpdateTunnelMonitoringRecordTypeInfoDto>, ITunnelMonitoringRecordTypeInfoAppService
{
    public TunnelMonitoringRecordTypeInfoAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }

    public virtual async Task<ListResultDto<TunnelMonitoringRecordTypeInfoDto>> GetAllListAsync()
    {
        // Loads every type in one query, sorted by name, with no paging or name filter, for
        // callers that need all of them.
        var typeInfos = await Repository.OrderBy(t => t.Name).ToListAsync();
        return new ListResultDto<TunnelMonitoringRecordTypeInfoDto>(typeInfos.Select(ObjectMapper.Map<TunnelMonitoringRecordTypeInfo, TunnelMonitoringRecordTypeInfoDto>).ToList());
    }

    /// <summary>
    /// A null or empty Name returns every type. Otherwise a row matches when its name contains the
    /// text, e.g. "Record" matches "SubsidenceRecord".
    /// </summary>
    protected override IQueryable<TunnelMonitoringRecordTypeInfo> CreateFilteredQuery(TunnelMonitoringRecordTypeInfoGetListInput input) =>
        string.IsNullOrEmpty(input.Name) ? Repository : Repository.Where(t => t.Name.Contains(input.Name));

    /// <summary>
    /// Any Sorting value sent in the input is ignored, so pages always run in name order.
    /// </summary>
    protected override IQueryable<TunnelMonitoringRecordTypeInfo> ApplySorting(IQueryable<TunnelMonitoringRecordTypeInfo> query, TunnelMonitoringRecordTypeInfoGetListInput input) =>
        query.OrderBy(t => t.Name);
}
