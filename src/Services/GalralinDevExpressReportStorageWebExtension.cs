/*
 * Backs the designer's report storage with the reports integration service. Layouts are read by
 * name, listed as name-to-display-name pairs, and saved as XML streams through
 * CreateOrUpdateAsync. Every synchronous override blocks on its async counterpart with
 * AsyncHelper.RunSync. Both the validity check and the write check come down to whether the
 * service finds a report by that name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.Extensions.Logging;
using Ixtetor.Galralin.Content;
using Ixtetor.Galralin.Reporting.Reports;
using Ixtetor.Galralin.Threading;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressReportStorageWebExtension : ReportStorageWebExtension
{
    private readonly IGalralinReportsIntegrationService appService;
    private readonly ILogger<GalralinDevExpressReportStorageWebExtension> logger;

    public GalralinDevExpressReportStorageWebExtension(
        IGalralinReportsIntegrationService appService,
        ILogger<GalralinDevExpressReportStorageWebExtension> logger
        )
    {
        this.appService = appService;
        this.logger = logger;
    }

    public override bool CanSetData(string url)
    {
        // CanSetData and IsValidUrl use the same lookup, so an unknown name is both invalid and
        // not writable.
        return this.ReportFound(url);
    }

    public override bool IsValidUrl(string url)
    {
        return this.ReportFound(url);
    }

    public override byte[] GetData(string url)
    {
        return AsyncHelper.RunSync(() => GetDataAsync(url))!;
    }

    public virtual async Task<GetReportResult> GetReportDataAsync(string url)
    {
        // Any failure, including the not-found case thrown just below, is logged and replaced by a
        // generic "Error while get report" FaultException, so callers never see the more specific
        // message or the original exception type.
        try
        {
            var reportData = await appService.GetReportContentAsync(url);
            // A result with null content counts as missing, the same as a null result.
            if (reportData?.Content != null)
            {
                return reportData;
            }

            throw new FaultException(string.Format("Could not find report '{0}'.", url));
        }
        catch (Exception e)
        {
            logger.LogException(e);
            throw new FaultException(string.Format("Error while get report '{0}'.", url));
        }
    }

    public override async Task<byte[]> GetDataAsync(string url)
    {
        var result = await this.GetReportDataAsync(url);
        return result.Content;
    }

    public override async Task<Dictionary<string, string>> GetUrlsAsync()
    {
        var reports = await appService.GetReportsAsync();
        // ToDictionary throws if two reports share the same Name.
        return reports.Items.ToDictionary(x => x.Name, x => x.DisplayName);
    }

    public override Dictionary<string, string> GetUrls()
    {
        return AsyncHelper.RunSync(this.GetUrlsAsync);
    }

    public override async Task SetDataAsync(XtraReport report, string url)
    {
        // The stream is rewound after SaveLayoutToXml so the service reads the layout from its
        // start. It stays open until CreateOrUpdateAsync completes.
        await using var ms = new MemoryStream();
        report.SaveLayoutToXml(ms);
        ms.Position = 0;
        await appService.CreateOrUpdateAsync(url, new RemoteStreamContent(ms, url));
    }

    public override void SetData(XtraReport report, string url)
    {
        AsyncHelper.RunSync(() => SetDataAsync(report, url));
    }

    /// <summary>
    /// The default URL is used unchanged as the new report's name and then returned, so saving
    /// under an existing name goes through the same create-or-update path.
    /// </summary>
    public override async Task<string> SetNewDataAsync(XtraReport report, string defaultUrl)
    {
        await SetDataAsync(report, defaultUrl);
        return defaultUrl;
    }

    public override string SetNewData(XtraReport report, string defaultUrl)
    {
        return AsyncHelper.RunSync(() => SetNewDataAsync(report, defaultUrl))!;
    }

    public override Task AfterGetDataAsync(string url, XtraReport report)
    {
        return base.AfterGetDataAsync(url, report);
    }

    public override Task SetDataAsync(XtraReport report, Stream stream)
    {
        return base.SetDataAsync(report, stream);
    }



    private bool ReportFound(string reportId)
    {
        // This lookup is synchronous, and only its Success flag is used.
        return appService.FindReportByName(reportId).Success;
    }

    private static byte[] ReportToByteArray(XtraReport report)
    {
        using var ms = new MemoryStream();
        report.SaveLayoutToXml(ms);
        return ms.ToArray();
    }
}
