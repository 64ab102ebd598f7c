/*
 * Stand-in for the Galralin reporting module: the report infos of the options, the reporting
 * context of a request, the manager that runs a report's provider for its output type, the values
 * that a request carries for the reports, and a report's display name localized through the
 * reporting resource.
 */
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.Reporting.Reports;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;

namespace Ixtetor.Galralin.Reporting;

public class GalralinReportingAspNetCoreModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddScoped<IGalralinReportingContext, GalralinReportingContext>();
        context.Services.AddScoped<IGalralinReportProviderManager, GalralinReportProviderManager>();
        context.Services.AddSingleton<IGalralinReportsIntegrationService, GalralinReportsIntegrationService>();
    }
}

public class GalralinReportingOptions
{
    public List<GalralinReportInfo> Reports { get; } = new();

    public IReadOnlyList<GalralinReportInfo> GetReportInfos() => Reports;
}

public class GalralinReportInfo
{
    public string Name { get; set; }

    public string DisplayName { get; set; }

    public Type Module { get; set; }

    public Type ReportProvider { get; set; }

    public Type Input { get; set; }

    public Type Output { get; set; }

    public string ReportProviderTypeName => ReportProvider.AssemblyQualifiedName;

    public string InputTypeName => Input.AssemblyQualifiedName;

    public string OutputTypeName => Output.AssemblyQualifiedName;

    public LocalizableString GetDisplayName() => new(DisplayName ?? Name);
}

public class GalralinReportingResource
{
}

public class LocalizableString(string name)
{
    public string Localize(IStringLocalizerFactory factory) => factory.Create(typeof(GalralinReportingResource))[name];
}

public interface IGalralinReportProvider
{
    Task<object> GetAsync(IReportInput input);
}

public interface IGalralinReportingContext
{
    bool IsViewer { get; }

    IDisposable SetAsViewer(bool isViewer);

    IDisposable SetAsDesigner(bool isDesigner);
}

public class GalralinReportingContext : IGalralinReportingContext
{
    public bool IsViewer { get; private set; }

    public bool IsDesigner { get; private set; }

    public IDisposable SetAsViewer(bool isViewer)
    {
        var old = IsViewer;
        IsViewer = isViewer;
        return new DisposeAction(() => IsViewer = old);
    }

    public IDisposable SetAsDesigner(bool isDesigner)
    {
        var old = IsDesigner;
        IsDesigner = isDesigner;
        return new DisposeAction(() => IsDesigner = old);
    }

    private sealed class DisposeAction(Action action) : IDisposable
    {
        public void Dispose() => action();
    }
}

public interface IGalralinReportProviderManager
{
    Task<Type> GetInputTypeByOutputTypeAsync(Type outputType);

    Task<object> GetByOutputTypeAsync(Type outputType, IReportInput input);
}

public class GalralinReportProviderManager(IOptions<GalralinReportingOptions> options, IServiceProvider serviceProvider)
    : IGalralinReportProviderManager
{
    public Task<Type> GetInputTypeByOutputTypeAsync(Type outputType) => Task.FromResult(Find(outputType).Input);

    public Task<object> GetByOutputTypeAsync(Type outputType, IReportInput input) =>
        ((IGalralinReportProvider)serviceProvider.GetRequiredService(Find(outputType).ReportProvider)).GetAsync(input);

    private GalralinReportInfo Find(Type outputType) =>
        options.Value.GetReportInfos().FirstOrDefault(x => x.Output == outputType)
        ?? throw new InvalidOperationException($"No report has the output type '{outputType}'.");
}

public static class GalralinReportingHttpContextExtensions
{
    private const string InputQueryKey = "GalralinReportInputQuery";
    private const string InputKey = "GalralinReportInput";
    private const string ResultErrorKey = "GalralinReportResultError";

    public static void SetReportInputQuery(this HttpContext httpContext, string query) => httpContext.Items[InputQueryKey] = query;

    public static string GetReportInputQuery(this IHttpContextAccessor accessor) => accessor.HttpContext?.Items[InputQueryKey] as string;

    public static object GetReportInput(this IHttpContextAccessor accessor) => accessor.HttpContext?.Items[InputKey];

    public static void SetReportResultError(this IHttpContextAccessor accessor, Exception error)
    {
        if (accessor.HttpContext != null)
        {
            accessor.HttpContext.Items[ResultErrorKey] = error;
        }
    }
}
