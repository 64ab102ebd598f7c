/*
 * The example host under test, with a report named Main beside Sales, a company header service
 * that names the orientation it was asked for, and the app's log kept in memory; and what a
 * browser's viewer and designer do: sign in, take the antiforgery token from the client
 * configuration, and post forms to the report routes.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Xml.Linq;
using DevExpress.XtraReports.UI;
using Example;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;
using Ixtetor.Galralin.Reporting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// Each settings pair becomes an in-memory configuration entry. StartTests, for example, passes a
/// feature flag set to false to switch report design off.
/// </summary>
public class ExampleHost(params (string Key, string Value)[] settings) : WebApplicationFactory<Program>
{
    /// <summary>
    /// Every category and level lands here, because the captured logger reports itself enabled for
    /// all levels. A concurrent queue lets requests handled on different threads log at once.
    /// </summary>
    public ConcurrentQueue<(string Category, string Message)> Logs { get; } = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.ConfigureAppConfiguration(configuration =>
            configuration.AddInMemoryCollection(settings.Select(s => KeyValuePair.Create(s.Key, s.Value))));
        builder.ConfigureLogging(logging => logging.AddProvider(new LogCapture(Logs)));
        // The header service is swapped so that a header's name shows the orientation asked for. A
        // report named Main is added beside the app's Sales, with the same provider, input and
        // output types.
        builder.ConfigureServices(services => services
            .AddSingleton<IReportLayoutService, OrientedHeaderService>()
            .Configure<GalralinReportingOptions>(options => options.Reports.Add(new GalralinReportInfo
            {
                Name = "Main",
                ReportProvider = typeof(SalesReportProvider),
                Input = typeof(SalesInput),
                Output = typeof(SalesOutput),
            })));
    }

    /// <summary>
    /// The login's redirect is not followed, so status codes stay visible. Posting the user name
    /// signs in. The configuration request then sets the XSRF-TOKEN cookie, whose value is sent as
    /// a header on every later request.
    /// </summary>
    public async Task<HttpClient> SignInAsync(string userName)
    {
        var client = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        await client.PostAsync("/account/login", Form(("userName", userName)));
        var response = await client.GetAsync("/api/galralin/application-configuration");
        // Single throws unless exactly one Set-Cookie header starts with XSRF-TOKEN=.
        var cookie = response.Headers.GetValues("Set-Cookie").Single(c => c.StartsWith("XSRF-TOKEN="));
        // Only the part before the first semicolon is kept, minus the name. For example,
        // "XSRF-TOKEN=abc; path=/" yields "abc".
        client.DefaultRequestHeaders.Add("RequestVerificationToken", cookie.Split(';')[0]["XSRF-TOKEN=".Length..]);
        return client;
    }

    /// <summary>
    /// A non-2xx status throws here. The error texts the tests check therefore arrive as successful
    /// responses with an error property, while StartTests posts directly to see status codes.
    /// </summary>
    public static async Task<JsonElement> PostAsync(HttpClient client, string route, params (string Key, string Value)[] fields)
    {
        var response = await client.PostAsync(route, Form(fields));
        response.EnsureSuccessStatusCode();
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    public static FormUrlEncodedContent Form(params (string Key, string Value)[] fields) =>
        new(fields.Select(f => KeyValuePair.Create(f.Key, f.Value)));

    /// <summary>
    /// The layout is built from the same name as arg, so the saved XML's Name attribute matches the
    /// report it is stored under.
    /// </summary>
    public static Task<JsonElement> SaveAsync(
        HttpClient client, string name, bool landscape = false, Type dataSourceType = null, string subreportUrl = null) =>
        PostAsync(client, "/DXXRDMVC", ("actionKey", "setData"), ("arg", name), ("layout", Layout(name, landscape, dataSourceType, subreportUrl)));

    /// <summary>
    /// XElement skips null children, so without a data source type or subreport URL only the Name
    /// and Landscape attributes remain. For example, Layout("Draft") gives &lt;XtraReport
    /// Name="Draft" Landscape="false" /&gt;.
    /// </summary>
    public static string Layout(string name, bool landscape = false, Type dataSourceType = null, string subreportUrl = null) =>
        new XElement(
            "XtraReport",
            new XAttribute("Name", name),
            new XAttribute("Landscape", landscape),
            dataSourceType == null ? null : new XElement("ObjectDataSource", new XAttribute("Type", dataSourceType.AssemblyQualifiedName)),
            subreportUrl == null ? null : new XElement("XRSubreport", new XAttribute("Name", "Sub"), new XAttribute("ReportSourceUrl", subreportUrl)))
            .ToString();

    private sealed class OrientedHeaderService : IReportLayoutService
    {
        /// <summary>
        /// The name is the only thing that varies. ViewerTests finds LandscapeHeader inside a
        /// landscape report to tell which header was requested.
        /// </summary>
        public Task<XtraReport> GetCompanyHeaderAsync(bool landscape = false) =>
            Task.FromResult(new XtraReport { Name = landscape ? "LandscapeHeader" : "PortraitHeader" });
    }

    private sealed class LogCapture(ConcurrentQueue<(string, string)> logs) : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) => new Logger(categoryName, logs);

        public void Dispose()
        {
        }

        private sealed class Logger(string category, ConcurrentQueue<(string, string)> logs) : ILogger
        {
            /// <summary>
            /// Returning null means scopes add nothing to the captured text.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            /// <summary>
            /// Only the category and the formatted text are kept; the level, event id and exception
            /// object are dropped.
            /// </summary>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
                logs.Enqueue((category, formatter(state, exception)));
        }
    }
}
