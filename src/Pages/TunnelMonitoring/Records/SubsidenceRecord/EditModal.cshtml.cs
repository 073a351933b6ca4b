/*
 * Backs a form that edits one subsidence record, chosen by Id. OnGetAsync loads the record through
 * the service and maps it into ViewModel to fill the form. OnPostAsync maps the posted ViewModel
 * back to the create/update DTO and passes it, with the same Id, to UpdateAsync. It then returns
 * an empty 204.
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
    public class EditModalModel : TunnelMonitoringPageModel
    {
        /// <summary>
        /// SupportsGet lets the query string set Id for the load. The hidden input sends the same
        /// value back with the post, so the update goes to the record that was loaded.
        /// </summary>
        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public CreateEditSubsidenceRecordViewModel ViewModel { get; set; }

        private readonly ISubsidenceRecordAppService _service;

        public EditModalModel(ISubsidenceRecordAppService service)
        {
            _service = service;
        }

        public virtual async Task OnGetAsync()
        {
            var dto = await _service.GetAsync(Id);
            ViewModel = ObjectMapper.Map<SubsidenceRecordDto, CreateEditSubsidenceRecordViewModel>(dto);
        }

        public virtual async Task<IActionResult> OnPostAsync()
        {
            var dto = ObjectMapper.Map<CreateEditSubsidenceRecordViewModel, CreateUpdateSubsidenceRecordDto>(ViewModel);
            await _service.UpdateAsync(Id, dto);
            return NoContent();
        }
    }
}
