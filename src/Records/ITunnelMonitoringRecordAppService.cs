using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// Reads the monitoring records; only the import writes them.
/// </summary>
public interface ITunnelMonitoringRecordAppService : IApplicationService
{
    /// <summary>
    /// The records matching the filter, newest first.
    /// </summary>
    Task<PagedResultDto<TunnelMonitoringRecordDto>> GetListAsync(TunnelMonitoringRecordGetListInput input);

    /// <summary>
    /// The latest record of each point that matches the input's ProjectId and TypeId.
    /// </summary>
    Task<ListResultDto<TunnelMonitoringRecordDto>> GetPointListAsync(TunnelMonitoringRecordGetListInput input);
}
