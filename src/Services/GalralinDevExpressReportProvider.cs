/*
 * Exposes GalralinDevExpressReportBase as both a synchronous and an asynchronous report provider. Each
 * call looks the report up by id alone through the base class, which also registers this instance
 * on the loaded report.
 */
using System;
using System.Threading.Tasks;
using DevExpress.XtraReports.Services;
using DevExpress.XtraReports.UI;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressReportProvider : GalralinDevExpressReportBase, IReportProvider, IReportProviderAsync
{
    public GalralinDevExpressReportProvider(
        IServiceProvider serviceProvider
        ) : base(serviceProvider)
    {
    }

    public XtraReport GetReport(string id, ReportProviderContext context)
    {
       return GetReport(id);
    }

    public async Task<XtraReport> GetReportAsync(string id, ReportProviderContext context)
    {
        return await GetReportAsync(id);
    }
}
