/*
 * Project CRUD built on CrudAppService over TunnelMonitoringDbContext, with a GetAllListAsync that
 * returns every project unpaged. Both the paged and the full lists come back in name order.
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

public class ProjectAppService : CrudAppService<Project, ProjectDto, Guid, PagedAndSortedResultRequestDto, CreateUpdateProjectDto>, IProjectAppService
{
    public ProjectAppService(TunnelMonitoringDbContext dbContext, IObjectMapper objectMapper)
        : base(dbContext, objectMapper)
    {
    }

    public virtual async Task<ListResultDto<ProjectDto>> GetAllListAsync()
    {
        // Reads the whole table in one query, with no paging or filter, and maps each row to a
        // ProjectDto.
        var projects = await Repository.OrderBy(p => p.Name).ToListAsync();
        return new ListResultDto<ProjectDto>(projects.Select(ObjectMapper.Map<Project, ProjectDto>).ToList());
    }

    /// <summary>
    /// This replaces the base sorting, so any Sorting value in the request is ignored and pages
    /// always follow project name.
    /// </summary>
    protected override IQueryable<Project> ApplySorting(IQueryable<Project> query, PagedAndSortedResultRequestDto input) =>
        query.OrderBy(p => p.Name);
}
