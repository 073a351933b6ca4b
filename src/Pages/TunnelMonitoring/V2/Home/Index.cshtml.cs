/*
 * Fetches every project from the project service on page load and turns each into a dropdown
 * option for choosing a project id.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.V2.Home;

public class IndexModel: TunnelMonitoringPageModel
{
    public List<SelectListItem> ProjectList { get; set; }

    /// <summary>
    /// The ABP form tag helpers render this property as a select whose options come from
    /// ProjectList.
    /// </summary>
    [SelectItems(nameof(ProjectList))]
    public Guid ProjectId { get; set; }

    /// <summary>
    /// Looked up on each read; GetRequiredService throws if no implementation is registered.
    /// </summary>
    IProjectAppService ProjectService => LazyServiceProvider.GetRequiredService<IProjectAppService>();

    public virtual async Task OnGetAsync()
    {
        var result = await ProjectService.GetAllListAsync();

        // Option text is the project name and the value is the Guid as a string, which binds back
        // into ProjectId.
        ProjectList = result.Items.Select(item => new SelectListItem(item.Name, item.Id.ToString())).ToList();
    }
}
