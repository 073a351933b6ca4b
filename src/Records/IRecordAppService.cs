using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// CRUD of one kind of reading, listed newest first.
/// </summary>
public interface IRecordAppService<TEntityDto, TCreateUpdateInput> : ICrudAppService<TEntityDto, Guid, RecordGetListInput, TCreateUpdateInput>
{
    /// <summary>
    /// The distinct point names of the project's readings of this kind, for the record widgets' trees.
    /// </summary>
    Task<ListResultDto<string>> GetPointNameListAsync(Guid projectId);
}
