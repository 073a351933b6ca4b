/*
 * Shared CRUD base for the three record kinds. The entity must be a Guid entity implementing
 * IMonitoringRecord, so queries can use ProjectId, PointName and RecordTime. Paged lists filter by
 * an optional project and point and always sort newest first. GetPointNameListAsync gives the
 * distinct point names of one project.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.ObjectMapping;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

public abstract class RecordAppService<TEntity, TEntityDto, TCreateUpdateInput>
    : CrudAppService<TEntity, TEntityDto, Guid, RecordGetListInput, TCreateUpdateInput>, IRecordAppService<TEntityDto, TCreateUpdateInput>
    where TEntity : Entity<Guid>, IMonitoringRecord
{
    protected RecordAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }

    public virtual async Task<ListResultDto<string>> GetPointNameListAsync(Guid projectId)
    {
        // Distinct runs in the database before the ordering, so each name appears once,
        // alphabetically. A project with no records gives an empty list.
        var names = await Repository.Where(r => r.ProjectId == projectId).Select(r => r.PointName).Distinct().OrderBy(n => n).ToListAsync();
        return new ListResultDto<string>(names);
    }

    protected override IQueryable<TEntity> CreateFilteredQuery(RecordGetListInput input)
    {
        var query = Repository.AsQueryable();
        // A null ProjectId or an empty PointName leaves that filter off, so an empty input lists
        // every record.
        if (input.ProjectId.HasValue)
        {
            query = query.Where(r => r.ProjectId == input.ProjectId);
        }
        if (!string.IsNullOrEmpty(input.PointName))
        {
            // Point names must match exactly, with no substring matching as the type name filter
            // has.
            query = query.Where(r => r.PointName == input.PointName);
        }
        return query;
    }

    /// <summary>
    /// The request's Sorting is ignored, so paging always walks from the newest RecordTime back.
    /// </summary>
    protected override IQueryable<TEntity> ApplySorting(IQueryable<TEntity> query, RecordGetListInput input) =>
        query.OrderByDescending(r => r.RecordTime);
}
