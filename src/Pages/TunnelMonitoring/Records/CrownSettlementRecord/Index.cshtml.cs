/*
 * List page for crown settlement records. GET loads every project into ProjectList with a blank
 * first entry, and the nested filter input draws its project picker from that list.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Records.CrownSettlementRecord;

public class IndexModel : TunnelMonitoringPageModel
{
    private readonly IProjectAppService _projectService;
    
    public List<SelectListItem> ProjectList { get; set; }  // 回显下拉用的数据源     
    
    public CrownSettlementRecordFilterInput CrownSettlementRecordFilter { get; set; } 

    public IndexModel(IProjectAppService projectService)
    {
      _projectService = projectService;
    }

    public virtual async Task OnGetAsync()
    {
        var result = await _projectService.GetAllListAsync();
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name , item.Id.ToString())).ToList();
        ProjectList.Insert(0 , new SelectListItem("" , ""));
    }    
    
    /// <summary>
    /// ProjectId is nullable, so choosing the blank first option binds it as null and leaves the
    /// project unset.
    /// </summary>
    public class CrownSettlementRecordFilterInput
    {
        [SelectItems(nameof(ProjectList))]
        [Display(Name = "CrownSettlementRecordProjectId")]
        public Guid? ProjectId { get; set; }
    }
}
