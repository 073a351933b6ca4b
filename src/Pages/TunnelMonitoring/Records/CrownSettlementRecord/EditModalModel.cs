/*
 * Backs a modal form that edits one crown settlement record, chosen by Id. OnGetAsync loads that
 * record and maps it into ViewModel to fill the form. OnPostAsync maps the posted ViewModel to the
 * update DTO, sends it under the same Id and replies 204 with no body.
 */
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord.ViewModels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using System;
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord;

public class EditModalModel : TunnelMonitoringPageModel
{
    /// <summary>
    /// SupportsGet lets Id bind on the GET that opens the form. HiddenInput renders it into the
    /// form, so the POST sends it back.
    /// </summary>
    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public CreateEditCrownSettlementRecordViewModel ViewModel { get; set; }

    private readonly ICrownSettlementRecordAppService _service;

    public EditModalModel(ICrownSettlementRecordAppService service)
    {
        _service = service;
    }

    public virtual async Task OnGetAsync()
    {
        var dto = await _service.GetAsync(Id);
        ViewModel = ObjectMapper.Map<CrownSettlementRecordDto, CreateEditCrownSettlementRecordViewModel>(dto);
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        var updateDto = ObjectMapper.Map<CreateEditCrownSettlementRecordViewModel, CreateUpdateCrownSettlementRecordDto>(ViewModel);
        await _service.UpdateAsync(Id, updateDto);
        return NoContent();
    }
}
