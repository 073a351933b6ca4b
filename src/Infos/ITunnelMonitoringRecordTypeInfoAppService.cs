using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Infos;

public interface ITunnelMonitoringRecordTypeInfoAppService : ICrudAppService<TunnelMonitoringRecordTypeInfoDto, Guid, TunnelMonitoringRecordTypeInfoGetListInput, CreateUpdateTunnelMonitoringRecordTypeInfoDto>
{
    /// <summary>
    /// Every record type, by name, for the type selects.
    /// </summary>
    Task<ListResultDto<TunnelMonitoringRecordTypeInfoDto>> GetAllListAsync();
}
