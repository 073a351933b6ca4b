/*
 * Backs a modal form that creates one displacement record. ViewModel binds from the posted form,
 * and OnPostAsync maps it to the create DTO with the inherited ObjectMapper. It then passes that
 * DTO to the displacement record service.
 */
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord.ViewModels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord;

public class CreateModalModel : TunnelMonitoringPageModel
{
    [BindProperty]
    public CreateEditDisplacementRecordViewModel ViewModel { get; set; }

    private readonly IDisplacementRecordAppService _service;

    public CreateModalModel(IDisplacementRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var createDto = ObjectMapper.Map<CreateEditDisplacementRecordViewModel, CreateUpdateDisplacementRecordDto>(ViewModel);
        await _service.CreateAsync(createDto);
        // Returned only after CreateAsync completes; a thrown exception skips this reply.
        return NoContent();
    }
}
