/*
 * Reads the per-point records the import writes, one row per point, type and reading time.
 * GetListAsync pages them with filters on project, type, point and an inclusive date range.
 * GetPointListAsync returns each point's newest record. Both start from CreateFilteredQuery for
 * project and type, and both finish in MapAsync, which adds the type names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public class TunnelMonitoringRecordAppService : ITunnelMonitoringRecordAppService
{
    private readonly TunnelMonitoringDbContext _dbContext;
    private readonly IObjectMapper _objectMapper;

    public TunnelMonitoringRecordAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
    {
        _dbContext = dbContext;
        _objectMapper = objectMapper;
    }

    public virtual async Task<PagedResultDto<TunnelMonitoringRecordDto>> GetListAsync(TunnelMonitoringRecordGetListInput input)
    {
        var query = CreateFilteredQuery(input);
        // Optional filters are each applied only when set; with none, the page covers all records
        // of the project and type.
        if (input.PointId.HasValue)
        {
            query = query.Where(r => r.PointId == input.PointId);
        }
        if (input.StartDate.HasValue)
        {
            // Both bounds are inclusive. An EndDate at midnight leaves out later readings on that
            // same day.
            query = query.Where(r => r.RecordTime >= input.StartDate);
        }
        if (input.EndDate.HasValue)
        {
            query = query.Where(r => r.RecordTime <= input.EndDate);
        }
        // The count runs before Skip and Take, so it covers the whole filtered set. For example,
        // 45 matches with SkipCount 40 and MaxResultCount 20 return 5 rows and a total of 45.
        var totalCount = await query.LongCountAsync();
        // PointName breaks ties among readings taken at the same time, so the page order is
        // repeatable.
        var records = await query.OrderByDescending(r => r.RecordTime).ThenBy(r => r.PointName)
            .Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        return new PagedResultDto<TunnelMonitoringRecordDto>(totalCount, await MapAsync(records));
    }

    public virtual async Task<ListResultDto<TunnelMonitoringRecordDto>> GetPointListAsync(TunnelMonitoringRecordGetListInput input)
    {
        var query = CreateFilteredQuery(input);
        // A record is kept when no record of the same point in the same filtered set is later.
        // "Latest" therefore means latest within the requested project and type.
        var latest = await query.Where(r => !query.Any(o => o.PointId == r.PointId && o.RecordTime > r.RecordTime))
            .OrderBy(r => r.PointName).ToListAsync();
        // Two records of one point that share the newest time both pass the query; DistinctBy
        // keeps the first in name order.
        return new ListResultDto<TunnelMonitoringRecordDto>(await MapAsync(latest.DistinctBy(r => r.PointId).ToList()));
    }

    protected virtual IQueryable<TunnelMonitoringRecord> CreateFilteredQuery(TunnelMonitoringRecordGetListInput input)
    {
        var query = _dbContext.TunnelMonitoringRecords.AsQueryable();
        if (input.ProjectId.HasValue)
        {
            query = query.Where(r => r.ProjectId == input.ProjectId);
        }
        if (input.TypeId.HasValue)
        {
            query = query.Where(r => r.TypeId == input.TypeId);
        }
        return query;
    }

    private async Task<List<TunnelMonitoringRecordDto>> MapAsync(List<TunnelMonitoringRecord> records)
    {
        // All type names load in one extra query per call, whatever the page size. A TypeId with
        // no matching type gives a null TypeName.
        var typeNames = await _dbContext.TunnelMonitoringRecordTypeInfos.ToDictionaryAsync(t => t.Id, t => t.Name);
        var dtos = records.Select(_objectMapper.Map<TunnelMonitoringRecord, TunnelMonitoringRecordDto>).ToList();
        // The AutoMapper profile ignores TypeName, so this is the only place it is set.
        dtos.ForEach(dto => dto.TypeName = typeNames.GetValueOrDefault(dto.TypeId));
        return dtos;
    }
}
