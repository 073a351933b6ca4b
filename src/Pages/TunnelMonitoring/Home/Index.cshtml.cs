/*
 * Fills the home page's project drop-down: each project from the project service becomes an option
 * with its name as text and its id as value, and a blank option goes first.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Home;

public class IndexModel : TunnelMonitoringPageModel
{
    private readonly IProjectAppService _projectService;

    public List<SelectListItem> ProjectList { get; set; }  // 回显下拉用的数据源     

    public IndexModel(IProjectAppService projectService)
    {
        _projectService = projectService;
    }

    public virtual async Task OnGetAsync()
    {
        var result = await _projectService.GetAllListAsync();
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
        // Index 0 gets an empty text and value, so the list opens with no project chosen.
        ProjectList.Insert(0, new SelectListItem("", ""));
    }
}
