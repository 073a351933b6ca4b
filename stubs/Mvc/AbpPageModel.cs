// Stand-in for ABP's Razor page model base (Volo.Abp.AspNetCore.Mvc.UI.RazorPages.AbpPageModel): the object
// mapper, logger, alerts and service provider the page models use, taken from the request's services.
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AspNetCore.Mvc.UI.RazorPages;

public abstract class AbpPageModel : PageModel
{
    public IServiceProvider LazyServiceProvider => HttpContext.RequestServices;

    protected IObjectMapper ObjectMapper => LazyServiceProvider.GetRequiredService<IObjectMapper>();

    protected ILogger Logger => LazyServiceProvider.GetRequiredService<ILoggerFactory>().CreateLogger(GetType().FullName);

    public AlertList Alerts => new AlertList(TempData);

    /// <summary>The reply of a modal's post: the modal manager closes the modal on it.</summary>
    protected virtual NoContentResult NoContent() => new NoContentResult();
}

/// <summary>Keeps alert messages in TempData; the layout shows them on the next page it renders.</summary>
public class AlertList
{
    public const string TempDataKey = "AbpAlerts";
    private readonly ITempDataDictionary _tempData;

    public AlertList(ITempDataDictionary tempData)
    {
        _tempData = tempData;
    }

    public void Success(string text)
    {
        _tempData[TempDataKey] = text;
    }
}
