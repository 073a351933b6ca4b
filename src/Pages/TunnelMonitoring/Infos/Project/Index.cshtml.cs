/*
 * Backs the project list page; its GET handler loads no data and completes at once.
 */
using Zalvotia.Ics.TunnelMonitoring.Infos.Dtos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Pages.TunnelMonitoring.Infos.Project;

public class IndexModel : TunnelMonitoringPageModel
{
    public virtual async Task OnGetAsync()
    {
        await Task.CompletedTask;
    }
}
