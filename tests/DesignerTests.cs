/*
 * The designer's storage, data source wizard and preview, the query builder, and the logging of
 * their errors, each through the example host as a browser drives them.
 */
using Example;
using static Tests.ExampleHost;

namespace Tests;

/// <summary>
/// Every test starts its own ExampleHost and a signed-in client carrying the antiforgery header.
/// Each then posts forms to the designer route /DXXRDMVC or the query builder route /DXXQBMVC, with
/// actionKey naming the operation and arg or layout carrying its input.
/// </summary>
public class DesignerTests
{
    [Fact]
    public async Task Storage_saves_lists_and_reads_layouts()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // Saving with landscape true writes Landscape="true" into the XML built by Layout, which
        // the read-back checks. getUrls maps each report name to its display name, so Sales is
        // expected to map to "Sales report".
        var saved = await SaveAsync(client, "Sales", true);
        var urls = await PostAsync(client, "/DXXRDMVC", ("actionKey", "getUrls"));
        var layout = await PostAsync(client, "/DXXRDMVC", ("actionKey", "getData"), ("arg", "Sales"));

        Assert.True(saved.GetProperty("success").GetBoolean());
        Assert.Equal("Sales report", urls.GetProperty("result").GetProperty("Sales").GetString());
        Assert.StartsWith("<?xml", layout.GetProperty("result").GetString());
        Assert.Contains("Landscape=\"true\"", layout.GetProperty("result").GetString());
    }

    [Fact]
    public async Task Storage_refuses_unknown_names_and_answers_failed_reads()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // The host registers Main beside Sales, so Nope matches no report and the save is expected
        // to answer with an error text rather than a failed status.
        var unknown = await SaveAsync(client, "Nope");
        // Sales is read before anything was saved in this host, so getData is expected to fail
        // with the "Error while get report" text.
        var unsaved = await PostAsync(client, "/DXXRDMVC", ("actionKey", "getData"), ("arg", "Sales"));

        Assert.Equal("The report 'Nope' is not available", unknown.GetProperty("error").GetString());
        Assert.Equal("Error while get report 'Sales'.", unsaved.GetProperty("error").GetString());
    }

    [Fact]
    public async Task Wizard_offers_output_types_narrowed_by_the_filters_and_no_connections()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // The wizard's type list is expected to start with SalesOutput, offering only its
        // parameterless constructor and members that take no arguments, such as the get_Region
        // getter. getConnections is expected to list nothing.
        var types = await PostAsync(client, "/DXXRDMVC", ("actionKey", "getObjectDataSourceTypes"));
        var connections = await PostAsync(client, "/DXXRDMVC", ("actionKey", "getConnections"));

        var sales = types.GetProperty("result").EnumerateArray().First();
        Assert.Equal("Example.SalesOutput", sales.GetProperty("type").GetString());
        Assert.Equal(["Void .ctor()"], sales.GetProperty("constructors").EnumerateArray().Select(c => c.GetString()));
        var members = sales.GetProperty("members").EnumerateArray().Select(m => m.GetString()).ToList();
        Assert.Contains("System.String get_Region()", members);
        Assert.All(members, m => Assert.EndsWith("()", m));
        Assert.Empty(connections.GetProperty("result").EnumerateObject());
    }

    [Fact]
    public async Task Preview_fills_the_data_source_from_the_provider_and_refuses_untrusted_types()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // The preview layout names SalesOutput as its ObjectDataSource type, and the data reaching
        // the document is expected to hold zero rows.
        var preview = await PostAsync(client, "/DXXRDMVC", ("actionKey", "preview"), ("layout", Layout("Draft", false, typeof(SalesOutput))));
        // Uri is not the configured output type, so the preview is expected to fail with the same
        // unknown-exception text that ExceptionHandlerTests checks.
        var untrusted = await PostAsync(client, "/DXXRDMVC", ("actionKey", "preview"), ("layout", Layout("Draft", false, typeof(Uri))));

        var data = preview.GetProperty("result").GetProperty("document").GetProperty("data");
        Assert.Equal(0, data.GetProperty("rows").GetArrayLength());
        Assert.Equal("InvalidOperationException occurred. See the log file for more details.", untrusted.GetProperty("error").GetString());
    }

    [Fact]
    public async Task Query_builder_loads_configured_connections_only()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // Only the connection named Reports is expected to load, and its name is echoed back. Any
        // other name gets a "not found" error.
        var known = await PostAsync(client, "/DXXQBMVC", ("actionKey", "loadConnection"), ("arg", "Reports"));
        var unknown = await PostAsync(client, "/DXXQBMVC", ("actionKey", "loadConnection"), ("arg", "Other"));

        Assert.Equal("Reports", known.GetProperty("result").GetString());
        Assert.Equal("The connection 'Other' is not found", unknown.GetProperty("error").GetString());
    }

    [Fact]
    public async Task Errors_reach_the_app_log_in_the_module_frame()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        // The failing read's error is expected in the app log under the DXReporting category,
        // framed by START: and :END markers. host.Logs holds it because LogCapture queues every
        // message.
        await PostAsync(client, "/DXXRDMVC", ("actionKey", "getData"), ("arg", "Nope"));

        Assert.Contains(host.Logs, log => log.Category == "DXReporting"
            && log.Message.Contains("START: ") && log.Message.Contains("The report 'Nope' is not available :END"));
    }
}
