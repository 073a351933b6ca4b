/*
 * Edits one project in a modal. GET reads the project by Id and maps it into the form model. POST
 * maps the form back to the create/update DTO and updates the same Id. Id binds on both requests
 * and is written as a hidden input, which is how the post carries it back.
 */
using System;
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project.ViewModels;
using Microsoft.AspNetCore.Mvc;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project;

public class EditModalModel : TunnelMonitoringPageModel
{
    private readonly IProjectAppService _service;

    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CreateEditProjectViewModel ViewModel { get; set; }

    public EditModalModel(IProjectAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var dto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<ProjectDto, CreateEditProjectViewModel>(dto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var dto = ObjectMapper.Map<CreateEditProjectViewModel, Zalvotia.Ics.TunnelMonitoring.Infos.Dtos.CreateUpdateProjectDto>(ViewModel);
        await _service.UpdateAsync(Id, dto);
        return NoContent();
    }
}
