/*
 * The viewer's reports, subreports and documents per owner through the example host, and the
 * module's public calls.
 */
using System.Text.Json;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;
using Example;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;
using Ixtetor.Galralin.Content;
using Ixtetor.Galralin.Reporting.Reports;
using Microsoft.Extensions.DependencyInjection;
using static Tests.ExampleHost;

namespace Tests;

/// <summary>
/// openReport takes a report name, optionally followed by a query string of input fields such as
/// Count=3&amp;Region=North. The returned document nests its subreports by name, which Find walks.
/// </summary>
public class ViewerTests
{
    [Fact]
    public async Task Open_report_wraps_the_report_with_its_input_under_the_company_header()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");
        await SaveAsync(client, "Sales", true, typeof(SalesOutput));

        // Accept-Language is set only after the first open. The first document therefore uses the
        // default culture, and the second uses ar.
        var opened = await OpenAsync(client, "Sales?Count=3&Region=North");
        client.DefaultRequestHeaders.AcceptLanguage.ParseAdd("ar");
        var arabic = await OpenAsync(client, "Sales?Count=3&Region=North");

        // The outer document is MainReport, carrying the display name and the landscape flag of
        // the saved Sales layout. Because the layout is landscape, the landscape header is
        // expected among its subreports.
        var document = opened.GetProperty("result").GetProperty("document");
        Assert.Equal("MainReport", document.GetProperty("name").GetString());
        Assert.Equal("Sales report", document.GetProperty("displayName").GetString());
        Assert.True(document.GetProperty("landscape").GetBoolean());
        var inner = Find(document, "Sales");
        Assert.Equal("North", inner.GetProperty("data").GetProperty("region").GetString());
        // Count=3 is expected to give three rows, and Region=North to reach the data's region.
        Assert.Equal(3, inner.GetProperty("data").GetProperty("rows").GetArrayLength());
        Assert.False(inner.GetProperty("rightToLeft").GetBoolean());
        Assert.Equal("LandscapeHeader", Find(document, "LandscapeHeader").GetProperty("name").GetString());
        var arabicInner = Find(arabic.GetProperty("result").GetProperty("document"), "Sales");
        Assert.True(arabicInner.GetProperty("rightToLeft").GetBoolean());
        Assert.Equal("ar", arabicInner.GetProperty("culture").GetString());
    }

    [Fact]
    public async Task Open_report_answers_missing_layouts_and_leaves_unconverted_input_empty()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");

        var missing = await OpenAsync(client, "Sales");
        await SaveAsync(client, "Sales", false, typeof(SalesOutput));
        var unconverted = await OpenAsync(client, "Sales?Count=abc");

        // The viewer handler wraps the fault's message and appends a period. The inner text
        // already ends with one, so the expected string ends with two.
        Assert.Equal("FaultException occurred: Error while get report 'Sales'..", missing.GetProperty("error").GetString());
        // Count=abc cannot become the input's count, and the data is expected to be null rather
        // than an error.
        Assert.Equal(JsonValueKind.Null, Find(unconverted.GetProperty("result").GetProperty("document"), "Sales").GetProperty("data").ValueKind);
    }

    [Fact]
    public async Task Subreport_is_loaded_by_its_url()
    {
        using var host = new ExampleHost();
        var client = await host.SignInAsync("alice");
        await SaveAsync(client, "Sales", false, typeof(SalesOutput));
        // Main is saved with a subreport whose ReportSourceUrl is Sales, so opening Main loads
        // Sales through that URL. The query string input is expected to reach the nested Sales
        // data.
        await SaveAsync(client, "Main", false, null, "Sales");

        var opened = await OpenAsync(client, "Main?Count=2&Region=East");

        // In the viewer the provider wraps the loaded subreport in MainReport as well.
        var sales = Find(Find(Find(opened.GetProperty("result").GetProperty("document"), "Main"), "MainReport"), "Sales");
        Assert.Equal("East", sales.GetProperty("data").GetProperty("region").GetString());
    }

    [Fact]
    public async Task Only_the_owner_reads_and_exports_a_document()
    {
        using var host = new ExampleHost();
        var alice = await host.SignInAsync("alice");
        var bob = await host.SignInAsync("bob");
        await SaveAsync(alice, "Sales");
        // openReport returns the id of the created document, which getDocument and exportTo take
        // as arg. exportTo in turn returns the id that getExportedDocument reads.
        var documentId = (await OpenAsync(alice, "Sales")).GetProperty("result").GetProperty("documentId").GetString();

        var read = await PostAsync(alice, "/DXXRDVMVC", ("actionKey", "getDocument"), ("arg", documentId));
        var exportedId = (await PostAsync(alice, "/DXXRDVMVC", ("actionKey", "exportTo"), ("arg", documentId))).GetProperty("result").GetString();
        var exported = await PostAsync(alice, "/DXXRDVMVC", ("actionKey", "getExportedDocument"), ("arg", exportedId));
        // The second user reuses the first user's ids. Each call is expected to report success
        // false, so documents and exports are tied to the user who created them.
        var readByOther = await PostAsync(bob, "/DXXRDVMVC", ("actionKey", "getDocument"), ("arg", documentId));
        var exportedByOther = await PostAsync(bob, "/DXXRDVMVC", ("actionKey", "exportTo"), ("arg", documentId));
        var exportReadByOther = await PostAsync(bob, "/DXXRDVMVC", ("actionKey", "getExportedDocument"), ("arg", exportedId));

        Assert.Equal("MainReport", read.GetProperty("result").GetProperty("name").GetString());
        Assert.Equal("MainReport", exported.GetProperty("result").GetProperty("name").GetString());
        Assert.False(readByOther.GetProperty("success").GetBoolean());
        Assert.False(exportedByOther.GetProperty("success").GetBoolean());
        Assert.False(exportReadByOther.GetProperty("success").GetBoolean());
    }

    [Fact]
    public async Task Public_calls_give_the_header_the_main_layout_and_filled_data_sources()
    {
        using var host = new ExampleHost();
        // These services are resolved outside any HTTP request, so no user is signed in for these
        // calls.
        using var scope = host.Services.CreateScope();
        var services = scope.ServiceProvider;
        // The layout stored under Main is what GetMainReportLayout is then expected to return,
        // named Main.
        await services.GetRequiredService<IGalralinReportsIntegrationService>()
            .CreateOrUpdateAsync("Main", new RemoteStreamContent(new MemoryStream("<XtraReport Name=\"Main\" />"u8.ToArray()), "Main"));
        // The data source holds the type SalesOutput. After the injector processes the report, it
        // is expected to hold a SalesOutput instance.
        var report = new XtraReport { DataSource = new ObjectDataSource { DataSource = typeof(SalesOutput) } };

        // DefaultReportLayoutService is resolved by its own type, not through the interface the
        // host replaced, and is expected to give a CompanyHeader.
        var header = await services.GetRequiredService<DefaultReportLayoutService>().GetCompanyHeaderAsync(true);
        var main = ((GalralinDevExpressReportProvider)services.GetRequiredService<IReportProvider>()).GetMainReportLayout();
        services.GetRequiredService<IObjectDataSourceInjector>().Process(report);

        Assert.IsType<CompanyHeader>(header);
        Assert.Equal("Main", main.Name);
        Assert.IsType<SalesOutput>(((ObjectDataSource)report.DataSource).DataSource);
    }

    private static Task<JsonElement> OpenAsync(HttpClient client, string reportEntry) =>
        PostAsync(client, "/DXXRDVMVC", ("actionKey", "openReport"), ("arg", reportEntry));

    /// <summary>
    /// Single throws when no subreport, or more than one, has the name, so a missing or duplicated
    /// wrapper fails the test.
    /// </summary>
    private static JsonElement Find(JsonElement document, string name) =>
        document.GetProperty("subreports").EnumerateArray().Single(s => s.GetProperty("name").GetString() == name);
}
