using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;

namespace Zalvotia.Ics.TunnelMonitoring.Records;

/// <summary>
/// Stores the readings of one imported sheet, together with a monitoring record for each value group.
/// </summary>
public interface ITunnelMonitoringRecordImportAppService : IApplicationService
{
    Task CreateAsync(List<CreateUpdateCrownSettlementRecordDto> input);

    Task CreateAsync(List<CreateUpdateDisplacementRecordDto> input);

    /// <summary>
    /// The labels name the value groups in order; each becomes the point name of its group's records.
    /// </summary>
    Task CreateAsync(List<CreateUpdateSubsidenceRecordDto> input, List<string> labels);
}
