using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

namespace Zalvotia.Ics.TunnelMonitoring.Web;

/// <summary>
/// Base of the module's page models.
/// </summary>
public abstract class TunnelMonitoringPageModel : AbpPageModel
{
}
