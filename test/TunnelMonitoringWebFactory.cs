/*
 * Test host support: a WebApplicationFactory that runs the program against its own temporary
 * SQLite file, plus HttpClient helpers that post modal forms with the page's antiforgery token and
 * read the items array of list results. Both helpers go through the real pages and API rather than
 * calling services directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

/// <summary>
/// The program as it starts, on a SQLite file of its own.
/// </summary>
public class TunnelMonitoringWebFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// A new GUID per factory gives every test instance a separate database file in the temp
    /// folder.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"tunnel-monitoring-{Guid.NewGuid():N}.db");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={_databasePath}");
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Pooled connections can keep the file open after the host stops, so the pools are cleared
        // first to let the delete succeed.
        SqliteConnection.ClearAllPools();
        File.Delete(_databasePath);
    }
}

/// <summary>
/// What a browser does: opens a modal page and posts its form with the page's antiforgery token.
/// </summary>
public static class HttpClientExtensions
{
    public static async Task<HttpResponseMessage> PostModalAsync(this HttpClient client, string modalUrl, Dictionary<string, string> fields,
        params (string Name, string FileName, byte[] Content)[] files)
    {
        // The modal page is fetched first because both the antiforgery token and the form's action
        // URL are read from its HTML.
        var page = await client.GetStringAsync(modalUrl);
        var form = new MultipartFormDataContent
        {
            { new StringContent(Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value), "__RequestVerificationToken" }
        };
        foreach (var (name, value) in fields)
        {
            form.Add(new StringContent(value), name);
        }
        foreach (var (name, fileName, content) in files)
        {
            form.Add(new ByteArrayContent(content), name, fileName);
        }
        var response = await client.PostAsync(Regex.Match(page, "<form method=\"post\" action=\"([^\"]+)\"").Groups[1].Value, form);
        // Throws on any non-success status, so a rejected post fails the calling test at this
        // point.
        response.EnsureSuccessStatusCode();
        return response;
    }

    public static async Task<JsonElement[]> GetItemsAsync(this HttpClient client, string url) =>
        (await client.GetFromJsonAsync<JsonElement>(url)).GetProperty("items").EnumerateArray().ToArray();
}
