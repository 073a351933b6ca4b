/*
 * Checks the menu a page renders against the permissions granted by an injected checker. The
 * private PermissionChecker grants exactly the names it is built with. Each test builds a factory
 * whose ConfigureTestServices registration stands in for the app's checker. Links are read from
 * the rendered page in document order, so the first test checks both which entries show and their
 * order.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Authorization.Permissions;
using Xunit;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

public class MenuTests
{
    private class PermissionChecker : IPermissionChecker
    {
        private readonly string[] _granted;

        public PermissionChecker(params string[] granted)
        {
            _granted = granted;
        }

        /// <summary>
        /// Any name not passed to the constructor is refused, and with no names everything is
        /// refused.
        /// </summary>
        public Task<bool> IsGrantedAsync(string name) => Task.FromResult(_granted.Contains(name));
    }

    private static async Task<string[]> MenuLinksAsync(IPermissionChecker permissionChecker)
    {
        using var factory = new TunnelMonitoringWebFactory();
        // ConfigureTestServices runs after the app's own registrations, so this singleton is the
        // IPermissionChecker that a single resolve returns.
        var client = factory.WithWebHostBuilder(builder =>
            builder.ConfigureTestServices(services => services.AddSingleton(permissionChecker))).CreateClient();
        var page = await client.GetStringAsync("/TunnelMonitoring/Infos/Project");
        // Captures, in page order, the href of every anchor whose class is exactly dropdown-item
        // and whose href attribute follows the class directly.
        return Regex.Matches(page, "class=\"dropdown-item\" href=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public async Task Menu_lists_granted_entries_with_V2_Home_first()
    {
        var links = await MenuLinksAsync(new PermissionChecker("TunnelMonitoring.Project", "TunnelMonitoringV2.Home",
            "TunnelMonitoring.TunnelMonitoringRecordTypeInfo"));

        // V2 Home comes first although it was granted second, so the order is set by the menu, not
        // by the order of the grants.
        Assert.Equal(new[] { "/TunnelMonitoring/V2/Home", "/TunnelMonitoring/Infos/Project", "/TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo" }, links);
    }

    [Fact]
    public async Task Menu_has_no_group_when_nothing_is_granted()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.WithWebHostBuilder(builder =>
            builder.ConfigureTestServices(services => services.AddSingleton<IPermissionChecker>(new PermissionChecker()))).CreateClient();

        // With nothing granted no dropdown toggle appears at all, so the group itself is left out,
        // not just its entries.
        Assert.DoesNotContain("dropdown-toggle", await client.GetStringAsync("/TunnelMonitoring/Infos/Project"));
    }
}
