/*
 * Backs a modal form that edits one displacement record, chosen by Id. OnGetAsync loads the record
 * and fills ViewModel for the form. OnPostAsync maps the posted ViewModel back to the update DTO
 * and saves it under the same Id.
 */
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord.ViewModels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using System;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord;

public class EditModalModel : TunnelMonitoringPageModel
{
    /// <summary>
    /// Binds on GET and POST alike, and the hidden field carries the loaded Id into the save
    /// request. With neither a query value nor the field, Id stays Guid.Empty.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CreateEditDisplacementRecordViewModel ViewModel { get; set; }

    private readonly IDisplacementRecordAppService _service;

    public EditModalModel(IDisplacementRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var dto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<DisplacementRecordDto, CreateEditDisplacementRecordViewModel>(dto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var updateDto = ObjectMapper.Map<CreateEditDisplacementRecordViewModel, CreateUpdateDisplacementRecordDto>(ViewModel);
        await _service.UpdateAsync(Id, updateDto);
        return NoContent();
    }
}
