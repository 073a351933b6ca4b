/*
 * Checks the two home pages, and the record endpoints their widgets read, through a client of
 * TunnelMonitoringWebFactory. Markup is checked as plain text. Count tallies literal occurrences,
 * so a file linked twice fails the once-each checks. The V2 page must carry its own widget's files
 * and wrapper instead of the record widgets' ones.
 */
using System.Linq;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

public class HomeTests
{
    /// <summary>
    /// Regex.Escape keeps dots and other metacharacters literal, so this counts non-overlapping
    /// exact occurrences; a page with one script tag for echarts.min.js gives 1.
    /// </summary>
    private static int Count(string page, string text) => Regex.Matches(page, Regex.Escape(text)).Count;

    [Fact]
    public async Task Home_pages_render_the_projects_and_load_each_widgets_files_once()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await RecordsTests.CreateProjectAsync(client, "North");

        var home = await client.GetStringAsync("/");
        // The \s* lets whitespace sit between the options, and the blank option must come first,
        // before the only project.
        Assert.Matches($"<option value=\"\"></option>\\s*<option value=\"{project}\">North</option>", home);
        foreach (var file in new[] { "jquery.ztree.core.min.js", "zTreeStyle.css", "echarts.min.js", "echarts-helper.js" })
        {
            // Each library file must appear exactly once, even when more than one widget on the
            // page lists it.
            Assert.Equal(1, Count(home, file));
        }
        foreach (var widget in new[] { "CrownSettlementRecordWidget", "DisplacementRecordDataWidget", "SubsidenceRecordWidget" })
        {
            // The closing quote ends the match at the end of the attribute value, so a longer path
            // that merely starts with this one is not counted.
            Assert.Equal(1, Count(home, $"/Components/TunnelMonitoring/{widget}/Default.cshtml.js\""));
            Assert.Equal(1, Count(home, $"/Components/TunnelMonitoring/{widget}/Default.cshtml.css\""));
            // TagBuilder writes attributes in sorted key order, which puts data-widget-auto-init
            // before data-widget-name.
            Assert.Contains($"data-widget-auto-init=\"false\" data-widget-name=\"{widget}\"", home);
        }
        // Widget styles must land inside the head, and the widget scripts must come after
        // abp-stubs.js.
        Assert.True(home.IndexOf("zTreeStyle.css") < home.IndexOf("</head>") && home.IndexOf("abp-stubs.js") < home.IndexOf("jquery.ztree.core.min.js"));

        var v2 = await client.GetStringAsync("/TunnelMonitoring/V2/Home");
        // Here the project option follows the select's opening tag directly, so unlike the first
        // home page there is no blank choice.
        Assert.Contains($"name=\"ProjectId\"><option value=\"{project}\">North</option>", v2);
        // The V2 widget is wrapped with auto-init true, where the three record widgets above carry
        // false.
        Assert.Contains("data-widget-auto-init=\"true\" data-widget-name=\"TunnelMonitoringRecordGroupWidget\"", v2);
        Assert.Equal(1, Count(v2, "/Components/TunnelMonitoring/TunnelMonitoringRecordGroupWidget/Default.cshtml.js"));
        Assert.Equal(1, Count(v2, "/Components/TunnelMonitoring/TunnelMonitoringRecordGroupWidget/Default.cshtml.css"));
        // DoesNotContain is ordinal and case-sensitive, so this catches jquery.ztree.core.min.js
        // but not zTreeStyle.css.
        Assert.DoesNotContain("ztree", v2);
    }

    [Fact]
    public async Task Record_widgets_get_the_chosen_projects_points_and_a_points_readings()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var north = await RecordsTests.CreateProjectAsync(client, "North");
        var south = await RecordsTests.CreateProjectAsync(client, "South");
        // There are four readings: two North points posted out of name order, K1 on two days, and
        // one South point that must not leak into North's lists.
        foreach (var (project, point, day) in new[] { (north, "K2", 1), (north, "K1", 1), (north, "K1", 2), (south, "Y9", 1) })
        {
            // sumValue1 equals the day number, so the readings can be told apart by it below.
            await client.PostAsJsonAsync("/api/app/displacement-record", new { projectId = project, pointName = point, recordTime = $"2024-03-0{day}", sumValue1 = day });
        }

        // Point names come back distinct and sorted, with K1 before K2 although K2 was posted
        // first, and without South's Y9.
        Assert.Equal(new[] { "K1", "K2" }, (await client.GetItemsAsync($"/api/app/displacement-record/point-name-list?projectId={north}")).Select(n => n.GetString()));
        // maxResultCount lifts the page size above the default of 10 that
        // PagedAndSortedResultRequestDto sets.
        var readings = await client.GetItemsAsync($"/api/app/displacement-record?projectId={north}&pointName=K1&maxResultCount=1000");
        // The newest reading comes first: day 2 (sum 2), then day 1 (sum 1).
        Assert.Equal(new[] { 2f, 1f }, readings.Select(r => r.GetProperty("sumValue1").GetSingle()));
    }
}
