using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Infos;

public interface IProjectAppService : ICrudAppService<ProjectDto, Guid, PagedAndSortedResultRequestDto, CreateUpdateProjectDto>
{
    /// <summary>
    /// Every project, by name, for the project selects.
    /// </summary>
    Task<ListResultDto<ProjectDto>> GetAllListAsync();
}
