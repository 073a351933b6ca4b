/*
 * Backs a modal form that creates one crown settlement record. The posted form binds into
 * ViewModel. OnPostAsync maps it to the create DTO with the inherited ObjectMapper, passes it to
 * the injected service and replies 204 with no body.
 */
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord.ViewModels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord;

public class CreateModalModel : TunnelMonitoringPageModel
{
    [BindProperty]
    public CreateEditCrownSettlementRecordViewModel ViewModel { get; set; }

    private readonly ICrownSettlementRecordAppService _service;

    public CreateModalModel(ICrownSettlementRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var createDto = ObjectMapper.Map<CreateEditCrownSettlementRecordViewModel, CreateUpdateCrownSettlementRecordDto>(ViewModel);
        await _service.CreateAsync(createDto);
        // Reached only if CreateAsync returned without throwing.
        return NoContent();
    }
}
