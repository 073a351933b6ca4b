/*
 * Edits one monitoring record type in a modal. GET reads the record by Id and maps it into the
 * form model. POST maps the form to the create/update DTO and updates the record with that same
 * Id.
 */
using System;
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo.ViewModels;
using Microsoft.AspNetCore.Mvc;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.TunnelMonitoringRecordTypeInfo;

public class EditModalModel : TunnelMonitoringPageModel
{
    private readonly ITunnelMonitoringRecordTypeInfoAppService _service;

    /// <summary>
    /// Binds from the query on GET and from the form on POST; the hidden input keeps the Id in the
    /// posted form.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CreateEditTunnelMonitoringRecordTypeInfoViewModel ViewModel { get; set; }

    public EditModalModel(ITunnelMonitoringRecordTypeInfoAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var dto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<TunnelMonitoringRecordTypeInfoDto, CreateEditTunnelMonitoringRecordTypeInfoViewModel>(dto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var dto = ObjectMapper.Map<CreateEditTunnelMonitoringRecordTypeInfoViewModel, Zalvotia.Ics.TunnelMonitoring.Infos.Dtos.CreateUpdateTunnelMonitoringRecordTypeInfoDto>(ViewModel);
        await _service.UpdateAsync(Id, dto);
        return NoContent();
    }
}
