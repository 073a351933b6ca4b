/*
 * Takes projects and record types through a full lifecycle. Each is created by posting the create
 * modal's form, read back through the /api/app endpoints, changed through the edit modal and
 * deleted through the API. Form keys carry the ViewModel. prefix the modal inputs are named with,
 * and edit posts send Id alongside the id in the query. The record-type test also checks the
 * required-field markup and that the name filter narrows the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Zalvotia.Ics.TunnelMonitoring.Web.Tests;

public class InfosTests
{
    [Fact]
    public async Task Project_is_created_edited_listed_and_deleted()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        // The list page is recognised by the ProjectTable text it contains.
        Assert.Contains("ProjectTable", await client.GetStringAsync("/TunnelMonitoring/Infos/Project"));

        await client.PostModalAsync("/TunnelMonitoring/Infos/Project/CreateModal",
            new Dictionary<string, string> { ["ViewModel.Name"] = "North bore", ["ViewModel.Description"] = "K12" });
        // Assert.Single also proves that the modal post stored exactly one project.
        var project = Assert.Single(await client.GetItemsAsync("/api/app/project?maxResultCount=10"));
        var id = project.GetProperty("id").GetString();

        var editModal = $"/TunnelMonitoring/Infos/Project/EditModal?id={id}";
        // The edit modal shows the stored name as the input's value before anything is changed.
        Assert.Contains("value=\"North bore\"", await client.GetStringAsync(editModal));
        await client.PostModalAsync(editModal,
            new Dictionary<string, string> { ["Id"] = id, ["ViewModel.Name"] = "South bore", ["ViewModel.Description"] = "K13" });
        // all-list returns every project; there is still only one, now under the new name.
        Assert.Equal("South bore", Assert.Single(await client.GetItemsAsync("/api/app/project/all-list")).GetProperty("name").GetString());

        // Delete answers 204, after which the list is empty and a lookup by the old id answers
        // 404. In the CRUD base that lookup goes through GetEntityByIdAsync, which throws
        // EntityNotFoundException for an id it cannot find.
        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync($"/api/app/project/{id}")).StatusCode);
        Assert.Empty(await client.GetItemsAsync("/api/app/project"));
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/api/app/project/{id}")).StatusCode);
    }

    [Fact]
    public async Task Record_type_is_created_filtered_by_name_edited_and_deleted()
    {
        using var factory = new TunnelMonitoringWebFactory();
        var client = factory.CreateClient();
        // The modal's ids use an underscore where the field name has a dot, so ViewModel.Name gets
        // the id ViewModel_Name.
        var createModal = "/TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo/CreateModal";
        // The browser refuses an empty Name before posting.
        Assert.Contains("data-val-required=\"The Name field is required.\" id=\"ViewModel_Name\"", await client.GetStringAsync(createModal));
        Assert.Contains("name=\"TunnelMonitoringRecordTypeInfoFilter.Name\"", await client.GetStringAsync("/TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo"));

        // The two names share no word, so a name filter can pick out one of them.
        foreach (var name in new[] { "Crown settlement", "Surface subsidence" })
        {
            await client.PostModalAsync(createModal, new Dictionary<string, string> { ["ViewModel.Name"] = name });
        }
        // name=Crown matches only the first of the two types.
        var filtered = Assert.Single(await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info?name=Crown"));
        var id = filtered.GetProperty("id").GetString();

        await client.PostModalAsync($"/TunnelMonitoring/Infos/TunnelMonitoringRecordTypeInfo/EditModal?id={id}",
            new Dictionary<string, string> { ["Id"] = id, ["ViewModel.Name"] = "Vault settlement", ["ViewModel.Description"] = "arch" });
        // After the rename the old name finds nothing, and the new one finds the edited type with
        // its description.
        Assert.Empty(await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info?name=Crown"));
        Assert.Equal("arch", Assert.Single(await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info?name=Vault")).GetProperty("description").GetString());

        await client.DeleteAsync($"/api/app/tunnel-monitoring-record-type-info/{id}");
        // The delete's status is not checked; the full list must simply hold only the type that
        // was left.
        Assert.Equal(new[] { "Surface subsidence" },
            (await client.GetItemsAsync("/api/app/tunnel-monitoring-record-type-info/all-list")).Select(t => t.GetProperty("name").GetString()));
    }
}
