/*
 * Handles the create modal for monitoring record types: on post, the bound name and description
 * are mapped to the create/update DTO, passed to the record-type service, and an empty response is
 * returned.
 */
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo.ViewModels;
using Microsoft.AspNetCore.Mvc;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo;

public class CreateModalModel : TunnelMonitoringPageModel
{
    private readonly ITunnelMonitoringRecordTypeInfoAppService _service;

    [BindProperty]
    public CreateEditTunnelMonitoringRecordTypeInfoViewModel ViewModel { get; set; }

    public CreateModalModel(ITunnelMonitoringRecordTypeInfoAppService service)
    {
        _service = service;
    }


    public virtual async Task<IActionResult> OnPostAsync()
    {
        var dto = ObjectMapper.Map<CreateEditTunnelMonitoringRecordTypeInfoViewModel, Zalvotia.Ics.TunnelMonitoring.Infos.Dtos.CreateUpdateTunnelMonitoringRecordTypeInfoDto>(ViewModel);
        await _service.CreateAsync(dto);
        return NoContent();
    }

}
