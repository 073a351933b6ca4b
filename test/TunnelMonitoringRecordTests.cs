/*
 * Integration tests that start the whole web program, create projects, import monitoring workbooks
 * through the shared import helpers, and read the records back through the record page and the
 * JSON API. Each test builds its own factory, so it gets a fresh database and every count asserted
 * below covers only what that test imported.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

public class TunnelMonitoringRecordTests
{
    /// <summary>
    /// Fixed base timestamp; rows sit at whole-day offsets from it, and that offset also becomes
    /// each record's expected sumValue.
    /// </summary>
    private static readonly DateTime Day = new DateTime(2024, 3, 1, 8, 0, 0);

    /// <summary>
    /// Builds one crown settlement row dated the given number of days after Day, with that number
    /// in its last five cells; the assertions treat each row as five points, K1-1 to K1-5, each
    /// with sumValue equal to the offset.
    /// </summary>
    private static object[] CrownRow(int day) =>
        Workbooks.Row(Day.AddDays(day), 10, 1, 2, 3, 4, 5, 0.1, 0.2, 0.3, 0.4, 0.5, day, day, day, day, day);

    private static string[] Names(JsonElement[] records) => records.Select(r => r.GetProperty("pointName").GetString()).ToArray();

    [Fact]
    public async Task Records_are_listed_by_type_point_and_date_range_newest_first()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await RecordsTests.CreateProjectAsync(client, "North");
        await RecordsTests.ImportAsync(client, "CrownSettlementRecord", project, Workbooks.Build(("K1", 7, new[] { CrownRow(0), CrownRow(1), CrownRow(2) })));
        await RecordsTests.ImportAsync(client, "SubsidenceRecord", project, Workbooks.Build(("S", 2, new[]
        {
            new object[] { "Date", "DB-1" }, Array.Empty<object>(), Array.Empty<object>(), Workbooks.Row(Day, 1, 0, 9)
        })));
        var page = await client.GetStringAsync("/TunnelMonitoring/Records/TunnelMonitoringRecord");
        Assert.Contains($"name=\"TunnelMonitoringRecordFilter.ProjectId\"><option value=\"{project}\">North</option>", page);
        // The type filter is expected to open with an empty option ahead of the real types.
        Assert.Matches("name=\"TunnelMonitoringRecordFilter.TypeId\"><option[^>]* value=\"\"></option>\\s*<option", page);

        var types = await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info/all-list");
        var crown = types.Single(t => t.GetProperty("name").GetString() == "CrownSettlementRecord").GetProperty("id").GetString();
        var list = $"/api/app/tunnel-monitoring-record?projectId={project}&maxResultCount=100";
        // Three crown rows of five points give 15 records, and the single subsidence row adds one,
        // so the total is 16.
        Assert.Equal(16, (await client.GetItemsAsync(list)).Length);
        var byType = await client.GetItemsAsync($"{list}&typeId={crown}");
        Assert.Equal(15, byType.Length);
        Assert.All(byType, r => Assert.Equal("CrownSettlementRecord", r.GetProperty("typeName").GetString()));

        var point = byType.First(r => r.GetProperty("pointName").GetString() == "K1-2").GetProperty("pointId").GetString();
        var byPoint = await client.GetItemsAsync($"{list}&pointId={point}");
        // Rows were imported at offsets 0, 1 and 2, so the sums 2, 1, 0 show that the newest
        // records come first.
        Assert.Equal(new[] { 2f, 1f, 0f }, byPoint.Select(r => r.GetProperty("sumValue").GetSingle()));
        // The range runs from the start to 23:59 of the day after Day, so only the row at offset 1
        // falls inside it.
        var byDates = await client.GetItemsAsync($"{list}&pointId={point}&startDate=2024-03-02&endDate=2024-03-02T23:59");
        Assert.Equal(new[] { 1f }, byDates.Select(r => r.GetProperty("sumValue").GetSingle()));
    }

    [Fact]
    public async Task Point_list_gives_each_points_latest_record()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var north = await RecordsTests.CreateProjectAsync(client, "North");
        var south = await RecordsTests.CreateProjectAsync(client, "South");
        // Rows are imported out of date order, so the latest record (offset 2) is not the last row
        // imported.
        await RecordsTests.ImportAsync(client, "CrownSettlementRecord", north, Workbooks.Build(("K1", 7, new[] { CrownRow(1), CrownRow(2), CrownRow(0) })));
        await RecordsTests.ImportAsync(client, "CrownSettlementRecord", south, Workbooks.Build(("Y9", 7, new[] { CrownRow(5) })));

        var points = await client.GetItemsAsync($"/api/app/tunnel-monitoring-record/point-list?projectId={north}");

        Assert.Equal(new[] { "K1-1", "K1-2", "K1-3", "K1-4", "K1-5" }, Names(points));
        Assert.All(points, p => Assert.Equal(2f, p.GetProperty("sumValue").GetSingle()));
        // Without projectId both projects count: five points from K1 in North plus five from Y9 in
        // South.
        Assert.Equal(10, (await client.GetItemsAsync("/api/app/tunnel-monitoring-record/point-list")).Length);
    }
}
