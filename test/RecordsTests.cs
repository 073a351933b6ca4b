/*
 * Covers the three record kinds end to end: CRUD through the Razor modals and the /api/app
 * services, and Excel import through each kind's ImportModal. CreateProjectAsync is shared with
 * the other test classes. Workbooks builds the workbook bytes in memory from sheet names and rows.
 * Each import is checked twice: once as the kind's own records, and once as the per-point records
 * under tunnel-monitoring-record, whose ids must be reused across rows and imports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

public class RecordsTests
{
    /// <summary>
    /// This is a fixed reading time; the text dates in the workbooks use the same hour, so a parsed
    /// text date equals Day moved by whole days.
    /// </summary>
    private static readonly DateTime Day = new DateTime(2024, 3, 1, 8, 0, 0);

    /// <summary>
    /// Posts only a name and returns the id read from the JSON reply.
    /// </summary>
    public static async Task<string> CreateProjectAsync(HttpClient client, string name)
    {
        var response = await client.PostAsJsonAsync("/api/app/project", new { name });
        return (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetString();
    }

    /// <summary>
    /// Sends ProjectId as a form field, and each workbook as an ExcelFiles part named book0.xlsx,
    /// book1.xlsx and so on by its position.
    /// </summary>
    public static Task<HttpResponseMessage> ImportAsync(HttpClient client, string kind, string projectId, params byte[][] workbooks) =>
        client.PostModalAsync($"/TunnelMonitoring/Records/{kind}/ImportModal", new Dictionary<string, string> { ["ProjectId"] = projectId },
            workbooks.Select((content, i) => ("ExcelFiles", $"book{i}.xlsx", content)).ToArray());

    [Theory]
    [InlineData("CrownSettlementRecord", "crown-settlement-record")]
    [InlineData("DisplacementRecord", "displacement-record")]
    [InlineData("SubsidenceRecord", "subsidence-record")]
    public async Task Record_is_created_edited_listed_by_project_and_deleted(string kind, string service)
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var north = await CreateProjectAsync(client, "North");
        var south = await CreateProjectAsync(client, "South");
        // The list page must offer a blank project choice and a filter field under the
        // {kind}Filter prefix.
        var page = await client.GetStringAsync($"/TunnelMonitoring/Records/{kind}");
        Assert.Contains($"<option value=\"\"></option>", page);
        Assert.Contains($"name=\"{kind}Filter.ProjectId\"", page);

        // RecordTime takes its day from the digit in the point name: P1 is day 1 and P3 is day 3,
        // so P3 is the newest North record.
        foreach (var (project, point) in new[] { (north, "P1"), (south, "P2"), (north, "P3") })
        {
            await client.PostModalAsync($"/TunnelMonitoring/Records/{kind}/CreateModal", new Dictionary<string, string>
            {
                ["ViewModel.ProjectId"] = project, ["ViewModel.PointName"] = point, ["ViewModel.RecordTime"] = $"2024-03-0{point[1]}T08:00",
                ["ViewModel.Value1"] = "1.5", ["ViewModel.SumValue1"] = "2.5"
            });
        }
        var listed = await client.GetItemsAsync($"/api/app/{service}?projectId={north}");
        // North's list holds P3 then P1: newest first, with South's P2 left out by the projectId
        // filter.
        Assert.Equal(new[] { "P3", "P1" }, listed.Select(r => r.GetProperty("pointName").GetString()));

        // listed[0] is therefore P3.
        var id = listed[0].GetProperty("id").GetString();
        var editModal = $"/TunnelMonitoring/Records/{kind}/EditModal?id={id}";
        Assert.Contains("value=\"P3\"", await client.GetStringAsync(editModal));
        // Value1 is left out of the edit post; afterwards only the name, SumValue1 and Remark are
        // checked.
        await client.PostModalAsync(editModal, new Dictionary<string, string>
        {
            ["Id"] = id, ["ViewModel.ProjectId"] = north, ["ViewModel.PointName"] = "P3b", ["ViewModel.RecordTime"] = "2024-03-03T08:00",
            ["ViewModel.SumValue1"] = "4", ["ViewModel.Remark"] = "checked"
        });
        var edited = await client.GetFromJsonAsync<JsonElement>($"/api/app/{service}/{id}");
        Assert.Equal(("P3b", 4f, "checked"), (edited.GetProperty("pointName").GetString(), edited.GetProperty("sumValue1").GetSingle(), edited.GetProperty("remark").GetString()));

        await client.DeleteAsync($"/api/app/{service}/{id}");
        // After the delete North keeps only P1, while the unfiltered list still holds P1 and P2.
        Assert.Equal(new[] { "P1" }, (await client.GetItemsAsync($"/api/app/{service}?projectId={north}")).Select(r => r.GetProperty("pointName").GetString()));
        Assert.Equal(2, (await client.GetItemsAsync($"/api/app/{service}")).Length);
    }

    [Theory]
    [InlineData("CrownSettlementRecord")]
    [InlineData("SubsidenceRecord")]
    public async Task Import_of_an_unreadable_workbook_is_reported_as_failed(string kind)
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await CreateProjectAsync(client, "North");

        // Three bytes do not make a workbook, so the import must fail with an HttpRequestException
        // whose StatusCode is BadRequest.
        var failure = await Assert.ThrowsAsync<HttpRequestException>(() => ImportAsync(client, kind, project, new byte[] { 1, 2, 3 }));

        Assert.Equal(HttpStatusCode.BadRequest, failure.StatusCode);
    }

    /// <summary>
    /// Builds one crown-settlement row: date, k, five values 1 to 5, five day values 0.1 to 0.5,
    /// five sums from sum to sum + 4, distance 12.5 and remark ok. The checks below read these back
    /// as Value1..5, DayValue1..5, SumValue1..5, Distance and Remark.
    /// </summary>
    private static object[] CrownRow(object date, int k, float sum) =>
        Workbooks.Row(date, k, 1, 2, 3, 4, 5, 0.1, 0.2, 0.3, 0.4, 0.5, sum, sum + 1, sum + 2, sum + 3, sum + 4, 12.5, "ok");

    [Fact]
    public async Task Crown_settlement_import_reads_K_Y_Z_sheets_through_their_last_row()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await CreateProjectAsync(client, "North");
        // K10 has three rows, the third with a text date. Z3 has a row holding only a date and 0
        // between two full rows. Notes and the lower-case k5 are other sheet names.
        var workbook = Workbooks.Build(
            ("K10", 7, new[] { CrownRow(Day, 10, 1), CrownRow(Day.AddDays(1), 10, 2), CrownRow("2024-03-03 08:00", 10, 3) }),
            ("Z3", 7, new[] { CrownRow(Day, 3, 7), Workbooks.Row(Day, 0), CrownRow(Day, 3, 9) }),
            ("Notes", 7, new[] { CrownRow(Day, 1, 1) }),
            ("k5", 7, new[] { CrownRow(Day, 5, 1) }));

        await ImportAsync(client, "CrownSettlementRecord", project, workbook);

        var records = await client.GetItemsAsync($"/api/app/crown-settlement-record?projectId={project}&maxResultCount=100");
        // Only K10's three rows and Z3's first row are expected; no record comes from Z3's short
        // row or the row after it, or from Notes or k5. The results are sorted here, so the API's
        // order does not matter.
        Assert.Equal(new[] { ("K10", 3f), ("K10", 2f), ("K10", 1f), ("Z3", 7f) },
            records.Select(r => (r.GetProperty("pointName").GetString(), r.GetProperty("sumValue1").GetSingle())).OrderBy(r => r.Item1).ThenByDescending(r => r.Item2));
        // The text date must parse to the same value that a real cell date would give.
        Assert.Equal("2024-03-03T08:00:00", records.Single(r => r.GetProperty("sumValue1").GetSingle() == 3).GetProperty("recordTime").GetString());
        var first = records.Single(r => r.GetProperty("sumValue1").GetSingle() == 1);
        // Reads back the first K10 row: k 10, Value5 5, DayValue5 0.5, SumValue5 = 1 + 4 = 5,
        // Distance 12.5 and remark ok.
        Assert.Equal((10f, 5f, 0.5f, 5f, 12.5f, "ok"), (first.GetProperty("k").GetSingle(), first.GetProperty("value5").GetSingle(),
            first.GetProperty("dayValue5").GetSingle(), first.GetProperty("sumValue5").GetSingle(), first.GetProperty("distance").GetSingle(), first.GetProperty("remark").GetString()));

        // Each value group of a sheet is a monitoring point of its own, under the CrownSettlementRecord type.
        var type = Assert.Single(await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info?name=CrownSettlementRecord"));
        var points = await client.GetItemsAsync($"/api/app/tunnel-monitoring-record?projectId={project}&typeId={type.GetProperty("id")}&maxResultCount=100");
        // Four imported rows × 5 value groups = 20 point records.
        Assert.Equal(20, points.Length);
        // Points are named sheet-group, from K10-1 to K10-5 and from Z3-1 to Z3-5.
        Assert.Equal(new[] { "K10-1", "K10-2", "K10-3", "K10-4", "K10-5", "Z3-1", "Z3-2", "Z3-3", "Z3-4", "Z3-5" },
            points.Select(r => r.GetProperty("pointName").GetString()).Distinct().OrderBy(n => n));
        // K10-1 carries each K10 row's SumValue1: 1, 2 and 3.
        Assert.Equal(new[] { 1f, 2f, 3f }, points.Where(r => r.GetProperty("pointName").GetString() == "K10-1").Select(r => r.GetProperty("sumValue").GetSingle()).OrderBy(v => v));
        // Ten names and ten ids: a point keeps one id over all its rows.
        Assert.Equal(10, points.Select(r => r.GetProperty("pointId").GetString()).Distinct().Count());
    }

    [Fact]
    public async Task Displacement_import_reports_a_broken_file_and_keeps_each_points_id_across_imports()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await CreateProjectAsync(client, "North");
        // Builds one Y7 row: date, k 7, values 1 to 4, day values 0.1 to 0.4, sums 5 to 8,
        // distance 30 and remark fine.
        byte[] Book(object date) => Workbooks.Build(("Y7", 7, new[] { Workbooks.Row(date, 7, 1, 2, 3, 4, 0.1, 0.2, 0.3, 0.4, 5, 6, 7, 8, 30, "fine") }));

        // The broken book fails the request with 400, although the readable Book(Day) is sent in
        // the same post.
        var failure = await Assert.ThrowsAsync<HttpRequestException>(() => ImportAsync(client, "DisplacementRecord", project, new byte[] { 1, 2, 3 }, Book(Day)));
        Assert.Equal(HttpStatusCode.BadRequest, failure.StatusCode);
        // A second, clean import of the same sheet, one day later.
        await ImportAsync(client, "DisplacementRecord", project, Book("2024-03-02 08:00"));

        var records = await client.GetItemsAsync($"/api/app/displacement-record?projectId={project}");
        // Both days are listed, newest first, so the readable book from the failed request was
        // still stored.
        Assert.Equal(new[] { "2024-03-02T08:00:00", "2024-03-01T08:00:00" }, records.Select(r => r.GetProperty("recordTime").GetString()));
        // SumValue4 is the last sum, 8, and with only four groups SumValue5 stays 0.
        Assert.Equal((8f, 0f, 30f, "fine"), (records[0].GetProperty("sumValue4").GetSingle(), records[0].GetProperty("sumValue5").GetSingle(),
            records[0].GetProperty("distance").GetSingle(), records[0].GetProperty("remark").GetString()));
        var points = await client.GetItemsAsync($"/api/app/tunnel-monitoring-record?projectId={project}&maxResultCount=100");
        // Two rows × 4 value groups = 8 point records, but only 4 distinct ids, so the second
        // import reused the ids of the first.
        Assert.Equal(8, points.Length);
        Assert.Equal(new[] { "Y7-1", "Y7-2", "Y7-3", "Y7-4" }, points.Select(r => r.GetProperty("pointName").GetString()).Distinct().OrderBy(n => n));
        Assert.Equal(4, points.Select(r => r.GetProperty("pointId").GetString()).Distinct().Count());
    }

    [Fact]
    public async Task Subsidence_import_names_the_points_by_the_header_labels()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        var project = await CreateProjectAsync(client, "North");
        // The labels sit in row 2 and the data from row 5 through the last row; blank labels are dropped. A date
        // may be text, a sum a formula, and a sheet without a label row adds nothing.
        var workbook = Workbooks.Build(("Section A", 2, new[]
        {
            new object[] { "Date", "DB-1", null, null, "DB-2" }, Array.Empty<object>(), Array.Empty<object>(),
            Workbooks.Row(Day, 1, 0.1, 1.5, 2, 0.2, 2.5), Workbooks.Row("2024-03-02 08:00", 3, 0.3, "=D6+C7", 4, 0.4, 2.9)
        }), ("Notes", 0, Array.Empty<object[]>()));

        await ImportAsync(client, "SubsidenceRecord", project, workbook);

        var records = await client.GetItemsAsync($"/api/app/subsidence-record?projectId={project}");
        // There is one record per data row, named after the sheet, newest first; SumValue1 and
        // SumValue2 are the sums under DB-1 and DB-2. The formula's expected 1.8 is 1.5 + 0.3, the
        // first row's DB-1 sum plus the second row's middle DB-1 value.
        Assert.Equal(new[] { ("Section A", "2024-03-02T08:00:00", 1.8f, 2.9f), ("Section A", "2024-03-01T08:00:00", 1.5f, 2.5f) },
            records.Select(r => (r.GetProperty("pointName").GetString(), r.GetProperty("recordTime").GetString(),
                r.GetProperty("sumValue1").GetSingle(), r.GetProperty("sumValue2").GetSingle())));
        var points = await client.GetItemsAsync($"/api/app/tunnel-monitoring-record?projectId={project}&maxResultCount=100");
        // The header labels name the points, with two readings each. OrderBy is stable, so within
        // each label the API's order, newest first, is kept.
        Assert.Equal(new[] { ("DB-1", 1.8f), ("DB-1", 1.5f), ("DB-2", 2.9f), ("DB-2", 2.5f) },
            points.Select(r => (r.GetProperty("pointName").GetString(), r.GetProperty("sumValue").GetSingle())).OrderBy(p => p.Item1));
    }
}
