/*
 * Stand-in for the reporting toolkit's controls registration: registers the services behind the
 * viewer, designer and query builder controllers. Its middleware serves nothing here.
 */
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.AspNetCore;

public static class DevExpressControlsExtensions
{
    public static IServiceCollection AddDevExpressControls(this IServiceCollection services)
    {
        services.AddSingleton<IWebDocumentViewerMvcControllerService, WebDocumentViewerMvcControllerService>();
        services.AddSingleton<IReportDesignerMvcControllerService, ReportDesignerMvcControllerService>();
        services.AddSingleton<IQueryBuilderMvcControllerService, QueryBuilderMvcControllerService>();
        return services;
    }

    public static IApplicationBuilder UseDevExpressControls(this IApplicationBuilder app) => app;
}
