/*
 * Backs the displacement record list page and supplies the project options for its filter.
 * OnGetAsync loads every project into ProjectList, and DisplacementRecordFilterInput points its
 * ProjectId select at that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.DisplacementRecord;

public class IndexModel : TunnelMonitoringPageModel
{
    public List<SelectListItem> ProjectList { get; set; } = null!;
    /// <summary>
    /// Never assigned in this class; it only describes the filter form's fields.
    /// </summary>
    public DisplacementRecordFilterInput DisplacementRecordFilter { get; set; } = null!;

    private readonly IProjectAppService _projectService;

    public IndexModel(IProjectAppService projectService)
    {
        _projectService = projectService;
    }

    public virtual async Task OnGetAsync()
    {
        var result = await _projectService.GetAllListAsync();
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString()))
            .ToList();
        // A blank first option lets the filter be left unset; its empty value binds to the
        // nullable ProjectId as null.
        ProjectList.Insert(0, new SelectListItem("", ""));
    }

    public class DisplacementRecordFilterInput
    {
        [SelectItems(nameof(ProjectList))]
        [Display(Name = "DisplacementRecordProjectId")]
        public Guid? ProjectId { get; set; }
    }
}
