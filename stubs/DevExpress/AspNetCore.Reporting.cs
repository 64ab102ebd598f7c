/*
 * Stand-in for the reporting toolkit's reporting services: the configuration of the designer and
 * the viewer (wizard services registered in DI, the viewer's storage folders), the cache and
 * storage settings, and the base of the three controllers. A controller reads the posted action and
 * hands it to its controller service; an error is answered with its exception handler's message,
 * which is also logged in the frame of the log options.
 */
using DevExpress.AspNetCore.Reporting.Logging;
using DevExpress.DataAccess.Web;
using DevExpress.XtraReports.Web.ClientControls;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace DevExpress.AspNetCore.Reporting;

public static class ReportingServiceCollectionExtensions
{
    public static IServiceCollection ConfigureReportingServices(
        this IServiceCollection services,
        Action<ReportingConfigurationBuilder> configure)
    {
        configure(new ReportingConfigurationBuilder(services));
        return services;
    }
}

public class ReportingConfigurationBuilder(IServiceCollection services)
{
    public void ConfigureReportDesigner(Action<ReportDesignerConfigurationBuilder> configure) =>
        configure(new ReportDesignerConfigurationBuilder(services));

    public void ConfigureWebDocumentViewer(Action<WebDocumentViewerConfigurationBuilder> configure)
    {
        var builder = new WebDocumentViewerConfigurationBuilder();
        configure(builder);
        services.AddSingleton(builder);
    }

    /// <summary>
    /// Empty in this stub; in the toolkit it switches the viewer, designer and query builder to
    /// their asynchronous engine.
    /// </summary>
    public void UseAsyncEngine()
    {
    }
}

public class ReportDesignerConfigurationBuilder(IServiceCollection services)
{
    public void RegisterObjectDataSourceConstructorFilterService<T>() where T : class, IObjectDataSourceConstructorFilterService =>
        services.AddScoped<IObjectDataSourceConstructorFilterService, T>();

    public void RegisterObjectDataSourceWizardTypeProvider<T>() where T : class, IObjectDataSourceWizardTypeProvider =>
        services.AddScoped<IObjectDataSourceWizardTypeProvider, T>();

    public void RegisterObjectDataSourceMemberFilterService<T>() where T : class, IObjectDataSourceMemberFilterService =>
        services.AddScoped<IObjectDataSourceMemberFilterService, T>();
}

public class WebDocumentViewerConfigurationBuilder
{
    public string DocumentStorageFolder { get; private set; }

    public string ExportedDocumentStorageFolder { get; private set; }

    public string ReportStorageFolder { get; private set; }

    /// <summary>
    /// The synchronization mode is ignored in this stub; the toolkit uses it to coordinate access
    /// to the storage across threads or processes.
    /// </summary>
    public void UseFileDocumentStorage(string folder, StorageSynchronizationMode mode) => DocumentStorageFolder = folder;

    public void UseFileExportedDocumentStorage(string folder, StorageSynchronizationMode mode) => ExportedDocumentStorageFolder = folder;

    public void UseFileReportStorage(string folder, StorageSynchronizationMode mode) => ReportStorageFolder = folder;

    /// <summary>
    /// Empty in this stub; the toolkit uses it to build documents through a cached report source.
    /// </summary>
    public void UseCachedReportSourceBuilder()
    {
    }
}

public enum StorageSynchronizationMode
{
    InterThread,
    InterProcess,
}

public record CacheCleanerSettings(TimeSpan DueTime, TimeSpan Period, TimeSpan ReportLifetime, TimeSpan DocumentLifetime);

public record StorageCleanerSettings(
    TimeSpan DueTime,
    TimeSpan Period,
    TimeSpan ReportLifetime,
    TimeSpan DocumentLifetime,
    TimeSpan ExportedDocumentLifetime);

public interface IReportingControllerService
{
    Task<object> InvokeAsync(string actionKey, IFormCollection form, IServiceProvider services);
}

public abstract class ReportingController(IReportingControllerService controllerService, Type exceptionHandlerType) : ControllerBase
{
    [HttpPost]
    public virtual async Task<IActionResult> Invoke()
    {
        var services = HttpContext.RequestServices;
        try
        {
            var form = await Request.ReadFormAsync();
            return Ok(new { success = true, result = await controllerService.InvokeAsync(form["actionKey"], form, services) });
        }
        catch (Exception exception)
        {
            var message = ((IExceptionHandler)services.GetRequiredService(exceptionHandlerType)).GetExceptionMessage(exception);
            var loggerOptions = services.GetRequiredService<IOptions<LoggerOptions>>().Value;
            LoggerService.Current?.Error(exception, loggerOptions.Format(message, HttpContext));
            return Ok(new { success = false, error = message });
        }
    }
}
