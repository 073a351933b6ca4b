/*
 * Composes and runs the web app. It registers JSON localization, Razor Pages, the AutoMapper
 * profile, a SQLite DbContext and the scoped application services, then creates the database if it
 * is missing. Files are served from wwwroot, from node_modules under /libs, and only .js and .css
 * from Pages and Components. Finally it maps the pages and exposes six application services as
 * JSON endpoints.
 */
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Volo.Abp.Application.Services;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Localization;
using Volo.Abp.UI.Navigation;
using Zalvotia.Ics.TunnelMonitoring.EntityFrameworkCore;
using Zalvotia.Ics.TunnelMonitoring.Infos;
using Zalvotia.Ics.TunnelMonitoring.Localization;
using Zalvotia.Ics.TunnelMonitoring.Records;
using Zalvotia.Ics.TunnelMonitoring.Web;
using Zalvotia.Ics.TunnelMonitoring.Web.Menus;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
var services = builder.Services;
var contentRoot = builder.Environment.ContentRootPath;

// This is registered before AddLocalization, whose own factory registration only takes effect when
// none exists, so every localizer reads the en.json file.
services.AddSingleton<IStringLocalizerFactory>(new JsonStringLocalizerFactory()
    .Add<TunnelMonitoringResource>(Path.Combine(contentRoot, "Localization", "TunnelMonitoring", "en.json")));
services.AddLocalization();
// Validation messages and display names of data annotations are looked up in the
// TunnelMonitoringResource file, whatever the model type is.
services.AddRazorPages()
    .AddDataAnnotationsLocalization(options =>
        options.DataAnnotationLocalizerProvider = (_, factory) => factory.Create(typeof(TunnelMonitoringResource)));
services.AddAbpStandIn();
services.AddAutoMapper(config => config.AddProfile<TunnelMonitoringWebAutoMapperProfile>());
// Sign-in is not rebuilt: every permission is granted, as to a signed-in administrator.
services.TryAddSingleton<IPermissionChecker, AlwaysAllowPermissionChecker>();
services.AddTransient<IMenuContributor, TunnelMonitoringMenuContributor>();
// The database is SQLite, using the "Default" connection string. The context is scoped, so every
// service resolved within one request shares one context and its pending changes.
services.AddDbContext<TunnelMonitoringDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("Default")));

// The services are scoped to match the DbContext they take.
services.AddScoped<IProjectAppService, ProjectAppService>();
services.AddScoped<ITunnelMonitoringRecordTypeInfoAppService, TunnelMonitoringRecordTypeInfoAppService>();
services.AddScoped<ICrownSettlementRecordAppService, CrownSettlementRecordAppService>();
services.AddScoped<IDisplacementRecordAppService, DisplacementRecordAppService>();
services.AddScoped<ISubsidenceRecordAppService, SubsidenceRecordAppService>();
services.AddScoped<ITunnelMonitoringRecordAppService, TunnelMonitoringRecordAppService>();
// The import service is registered for injection but gets no /api endpoint below.
services.AddScoped<ITunnelMonitoringRecordImportAppService, TunnelMonitoringRecordImportAppService>();

var app = builder.Build();

// A scope is needed because the DbContext is scoped. EnsureCreated builds the schema only when the
// database is missing, so an existing file keeps its old tables after entities change.
using (var scope = app.Services.CreateScope())
{
    scope.ServiceProvider.GetRequiredService<TunnelMonitoringDbContext>().Database.EnsureCreated();
}

app.UseStaticFiles();
// Client libraries straight from node_modules; page and widget scripts and styles beside their views.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(contentRoot, "node_modules")),
    RequestPath = "/libs"
});
// With the mappings cleared, only .js and .css have a content type. Static files refuses unknown
// types, so a request for e.g. /Pages/Index.cshtml is not served.
var scriptsAndStyles = new FileExtensionContentTypeProvider();
scriptsAndStyles.Mappings.Clear();
scriptsAndStyles.Mappings[".js"] = "text/javascript";
scriptsAndStyles.Mappings[".css"] = "text/css";
foreach (var folder in new[] { "Pages", "Components" })
{
    app.UseStaticFiles(new StaticFileOptions
    {
        FileProvider = new PhysicalFileProvider(Path.Combine(contentRoot, folder)),
        RequestPath = "/" + folder,
        ContentTypeProvider = scriptsAndStyles
    });
}

app.UseRouting();
// The bare site root redirects to the home page.
app.MapGet("/", () => Results.Redirect("/TunnelMonitoring/Home"));
app.MapRazorPages();
// Each service is exposed under /api/app/{name}, e.g. IProjectAppService becomes /api/app/project.
app.MapApplicationService<IProjectAppService>();
app.MapApplicationService<ITunnelMonitoringRecordTypeInfoAppService>();
app.MapApplicationService<ICrownSettlementRecordAppService>();
app.MapApplicationService<IDisplacementRecordAppService>();
app.MapApplicationService<ISubsidenceRecordAppService>();
app.MapApplicationService<ITunnelMonitoringRecordAppService>();

app.Run();

public partial class Program
{
}
