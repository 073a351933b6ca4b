/*
 * Handles the post of the create-project modal: the bound form model is mapped to the
 * create/update DTO, passed to the project service, and answered with an empty response.
 */
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project.ViewModels;
using Microsoft.AspNetCore.Mvc;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project;

public class CreateModalModel : TunnelMonitoringPageModel
{
    private readonly IProjectAppService _service;

    [BindProperty]
    public CreateEditProjectViewModel ViewModel { get; set; }

    public CreateModalModel(IProjectAppService service)
    {
        _service = service;
    }


    public virtual async Task<IActionResult> OnPostAsync()
    {
        var dto = ObjectMapper.Map<CreateEditProjectViewModel, Zalvotia.Ics.TunnelMonitoring.Infos.Dtos.CreateUpdateProjectDto>(ViewModel);
        await _service.CreateAsync(dto);
        // The response has no body, so nothing about the new project is sent back.
        return NoContent();
    }

}
