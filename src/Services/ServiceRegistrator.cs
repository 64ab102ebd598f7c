/*
 * Registers everything the viewer, designer and query builder need: cleanup timings for the
 * in-memory cache and for file storage, the reporting configuration with object-data-source
 * filtering for the designer and file-backed storage for the viewer, and the app's implementations
 * of the toolkit's provider, exception handler, authorization, storage and connection interfaces.
 * It returns the same collection so calls can be chained.
 */
using System;
using DevExpress.AspNetCore.Reporting;
using DevExpress.DataAccess.Web;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.QueryBuilder.Services;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using Microsoft.Extensions.DependencyInjection;
using System.IO;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class ServiceRegistrator
{
    public static IServiceCollection AddCommonServices(IServiceCollection services, string contentRootPath)
    {
        // Cache timings are on the scale of minutes, while the file storage settings below keep
        // entries on the scale of hours.
        var cacheCleanerSettings = new CacheCleanerSettings(
            TimeSpan.FromMinutes(1),
            TimeSpan.FromSeconds(30),
            TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(2)
        );

        // Both settings objects are registered as singletons, so the whole application shares one
        // instance of each.
        services.AddSingleton(cacheCleanerSettings);

        var storageCleanerSettings = new StorageCleanerSettings(
            TimeSpan.FromMinutes(5),
            TimeSpan.FromMinutes(30),
            TimeSpan.FromHours(12),
            TimeSpan.FromHours(12),
            TimeSpan.FromHours(12)
        );

        services.AddSingleton(storageCleanerSettings);

        services
            .ConfigureReportingServices(configurator =>
            {
                // The designer's object data source wizard is narrowed through these filter and
                // type-provider services to the types and members they allow.
                configurator.ConfigureReportDesigner(reportDesignerConfigurator =>
                {
                    reportDesignerConfigurator.RegisterObjectDataSourceConstructorFilterService<GalralinDevExpressObjectDataSourceConstructorFilterService>();
                    reportDesignerConfigurator.RegisterObjectDataSourceWizardTypeProvider<GalralinDevExpressObjectDataSourceWizardTypeProvider>();
                    reportDesignerConfigurator.RegisterObjectDataSourceMemberFilterService<GalralinDevExpressObjectDataSourceMemberFilterService>();
                });

            configurator.ConfigureWebDocumentViewer(viewerConfigurator =>
            {
                // InterProcess synchronization locks these folders across processes, so several
                // app instances can share one content root.
                viewerConfigurator.UseFileDocumentStorage(Path.Combine(contentRootPath, "ViewerStorages\\Documents"), StorageSynchronizationMode.InterProcess);
                viewerConfigurator.UseFileExportedDocumentStorage(Path.Combine(contentRootPath, "ViewerStorages\\ExportedDocuments"), StorageSynchronizationMode.InterProcess);
                viewerConfigurator.UseFileReportStorage(Path.Combine(contentRootPath, "ViewerStorages\\Reports"), StorageSynchronizationMode.InterProcess);
                viewerConfigurator.UseCachedReportSourceBuilder();
            });

            services.AddScoped<IReportProviderAsync, GalralinDevExpressReportProvider>();

            configurator.UseAsyncEngine();
            });
        // The same class backs both the sync and async provider interfaces, and because each
        // registration is separate, the two interfaces get separate instances within a scope.
        services.AddScoped<IReportProvider, GalralinDevExpressReportProvider>();
        services.AddScoped<IWebDocumentViewerExceptionHandler, GalralinDevExpressWebDocumentViewerExceptionHandler>();
        services.AddScoped<IReportDesignerExceptionHandler, GalralinDevExpressReportDesignerExceptionHandler>();
        services.AddScoped<IQueryBuilderExceptionHandler, GalralinDevExpressQueryBuilderExceptionHandler>();
        // One class serves three toolkit interfaces. Each registration yields its own scoped
        // instance, so no state is shared between the authorization, export and operation-logging
        // roles.
        services.AddScoped<IWebDocumentViewerAuthorizationService, GalralinDevExpressDocumentViewerAuthorizationService>();
        services.AddScoped<IExportingAuthorizationService, GalralinDevExpressDocumentViewerAuthorizationService>();
        services.AddScoped<WebDocumentViewerOperationLogger, GalralinDevExpressDocumentViewerAuthorizationService>();
        services.AddScoped<IObjectDataSourceInjector, ObjectDataSourceInjector>();
        // The concrete storage type is registered so it can be injected directly, and resolving it
        // through the base type creates a different instance.
        services.AddScoped<GalralinDevExpressReportStorageWebExtension>();
        services.AddScoped<ReportStorageWebExtension, GalralinDevExpressReportStorageWebExtension>();
        services.AddScoped<PreviewReportCustomizationService, GalralinDevExpressPreviewReportCustomizationService>();
        services.AddScoped<IWebDocumentViewerReportResolver, GalralinDevExpressWebDocumentViewerReportResolver>();
        // The factory registered below returns the scoped connection provider service registered
        // here, so both give the same connections within a request.
        services.AddScoped<IDataSourceWizardConnectionStringsProvider, GalralinDevExpressSqlDataSourceWizardConnectionStringsProvider>();
        services.AddScoped<IConnectionProviderService, GalralinDevExpressConnectionProviderService>();
        services.AddScoped<IConnectionProviderFactory, GalralinDevExpressSqlDataConnectionProviderFactory>();
        return services;
    }
}
