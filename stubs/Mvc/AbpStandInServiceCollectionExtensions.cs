// Registers the services of this ABP stand-in: the object mapper over AutoMapper, the menu manager and the
// widget-aware view component helper (call after AddRazorPages so that it replaces the default helper).
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc.UI.Widgets;
using Volo.Abp.ObjectMapping;
using Volo.Abp.UI.Navigation;

namespace Microsoft.Extensions.DependencyInjection;

public static class AbpStandInServiceCollectionExtensions
{
    public static IServiceCollection AddAbpStandIn(this IServiceCollection services)
    {
        services.AddScoped<IObjectMapper, AutoMapperObjectMapper>();
        services.AddTransient<IMenuManager, MenuManager>();
        services.AddTransient<IViewComponentHelper, WidgetViewComponentHelper>();
        return services;
    }
}
