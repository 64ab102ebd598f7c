/*
 * Shared base that turns a stored report id into a ready XtraReport. It fetches the layout and
 * metadata from the storage extension, deserializes the XML, registers itself on the report when
 * it implements a provider interface, and runs the data source injector. In viewer mode the result
 * is wrapped in a MainReport under a company header; otherwise it is returned as loaded. The
 * synchronous methods block on the async ones, and every service except the lazy provider is
 * resolved on first use.
 */
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Threading.Tasks;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.Reporting;
using Ixtetor.Galralin.Reporting.Reports;
using Ixtetor.Galralin.Threading;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public abstract class GalralinDevExpressReportBase: IServiceProviderAccessor
{
    public GalralinDevExpressReportBase(IServiceProvider serviceProvider)
    {
        this.ServiceProvider = serviceProvider;
        // This is resolved at construction because every lazy property below goes through it, and
        // GetRequiredService throws if it is not registered.
        this.LazyServiceProvider = serviceProvider.GetRequiredService<IGalralinLazyServiceProvider>();
    }

    public IServiceProvider ServiceProvider { get; }

    protected IGalralinLazyServiceProvider LazyServiceProvider { get; }

    protected IObjectDataSourceInjector DataSourceInjector => 
        LazyServiceProvider.LazyGetRequiredService<IObjectDataSourceInjector>();
    
    protected ReportStorageWebExtension ReportStorageWebExtension =>
        LazyServiceProvider.LazyGetRequiredService<ReportStorageWebExtension>();
    
    protected GalralinDevExpressReportStorageWebExtension GalralinReportStorageWebExtension => 
        LazyServiceProvider.LazyGetRequiredService<GalralinDevExpressReportStorageWebExtension>();
    
    protected IGalralinReportingContext GalralinReportingContext => LazyServiceProvider.LazyGetRequiredService<IGalralinReportingContext>();
    
    protected IStringLocalizerFactory LocalizerFactory => LazyServiceProvider.LazyGetRequiredService<IStringLocalizerFactory>();

    protected IReportLayoutService ReportLayoutService => LazyServiceProvider.LazyGetRequiredService<IReportLayoutService>();

    public virtual XtraReport GetReport(string id)
    {
        return AsyncHelper.RunSync(() => GetReportAsync(id));
    }

    public virtual async Task<XtraReport> GetReportAsync(string id)
    {
        // GetReportDataAsync throws a FaultException when the report has no content, so a layout
        // is never built from null bytes.
        var reportResult = await GalralinReportStorageWebExtension.GetReportDataAsync(id);
        return await GetReportAsync(reportResult);
    }

    public virtual XtraReport GetMainReportLayout()
    {
        return AsyncHelper.RunSync(GetMainReportLayoutAsync);
    }

    public virtual async Task<XtraReport> GetMainReportLayoutAsync()
    {
        // The main layout is read under the fixed id "Main" and skips ProcessReportAsync, so no
        // provider registration or data source injection is applied to it.
        var reportLayoutBytes = await ReportStorageWebExtension.GetDataAsync("Main");
        return DeserializeReport(reportLayoutBytes);
    }

    protected virtual async Task<XtraReport> GetReportAsync(GetReportResult reportResult)
    {
        var report = await this.ProcessReportAsync(reportResult.Content);
        if (IsViewer())
        {
            var displayName = reportResult.Report.GetDisplayName().Localize(LocalizerFactory);
            // Landscape is copied from the inner report so the wrapper's orientation matches it.
            // The loaded report becomes the SubReport source beneath the company header that the
            // report layout service gives for that orientation.
            return new MainReport()
            {
                Landscape = report.Landscape,
                DisplayName = displayName,
                CompanyHeader =
                {
                    ReportSource = await ReportLayoutService.GetCompanyHeaderAsync(report.Landscape),
                },
                SubReport =
                {
                    ReportSource = report,
                },
            };
        }

        return report;
    }

    private bool IsViewer()
    {
        return GalralinReportingContext.IsViewer;
    }

    protected virtual async Task<XtraReport> ProcessReportAsync(byte[] reportLayoutBytes)
    {
        /* Deserialize the report and register this instance as its report provider */
        var report = DeserializeReport(reportLayoutBytes);
        // Registration depends on the runtime type: GalralinDevExpressReportProvider implements both
        // IReportProvider and IReportProviderAsync and is added for each, while the viewer
        // resolver implements neither and is never added.
        var serviceContainer = (IServiceContainer)report;
        if (this is IReportProviderAsync)
        {
            serviceContainer.AddService(typeof(IReportProviderAsync), this);
        }
        
        if (this is IReportProvider)
        {
            serviceContainer.AddService(typeof(IReportProvider), this);
        }
        
        await this.DataSourceInjector.ProcessAsync(report);
        return report;
    }


    protected virtual XtraReport DeserializeReport(byte[] reportLayoutBytes)
    {
        using var ms = new MemoryStream(reportLayoutBytes);
        return XtraReport.FromXmlStream(ms, true);
    }
}
