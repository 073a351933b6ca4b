/*
 * Backs a form that creates one subsidence record. The posted fields bind into ViewModel, and
 * OnPostAsync maps them to the create/update DTO through the object mapper before passing them to
 * the record service's CreateAsync.
 */
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Records.Dtos;
using Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord.ViewModels;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.SubsidenceRecord
{
    public class CreateModalModel : TunnelMonitoringPageModel
    {
        private readonly ISubsidenceRecordAppService _service;

        [BindProperty]
        public CreateEditSubsidenceRecordViewModel ViewModel { get; set; }

        public CreateModalModel(ISubsidenceRecordAppService service)
        {
            _service = service;
        }

        public virtual async Task<IActionResult> OnPostAsync()
        {
            var dto = ObjectMapper.Map<CreateEditSubsidenceRecordViewModel, CreateUpdateSubsidenceRecordDto>(ViewModel);
            await _service.CreateAsync(dto);
            // NoContent answers with status 204 and no body, so this handler never renders the
            // page again after a save.
            return NoContent();
        }
    }
}
