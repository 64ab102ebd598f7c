/*
 * Stand-in for the reporting toolkit's report designer service: lists, reads and saves layouts
 * through the report storage, previews a posted layout after the preview customization, offers the
 * object data source types with the constructors and members that the filter services leave, and
 * lists the wizard's connections.
 */
using System.Text;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using DevExpress.DataAccess.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;

public interface IReportDesignerMvcControllerService : IReportingControllerService
{
}

public class ReportDesignerMvcControllerService : IReportDesignerMvcControllerService
{
    public async Task<object> InvokeAsync(string actionKey, IFormCollection form, IServiceProvider services)
    {
        string url = form["arg"];
        var storage = services.GetRequiredService<ReportStorageWebExtension>();
        // This stub answers only these actions and fails on any other key; the toolkit's designer
        // service also serves its client's further requests.
        switch (actionKey)
        {
            case "getUrls":
                return await storage.GetUrlsAsync();
            case "getData":
                Check(storage.IsValidUrl(url), url);
                return new StreamReader(new MemoryStream(await storage.GetDataAsync(url))).ReadToEnd();
            case "setData":
                Check(storage.CanSetData(url), url);
                await storage.SetDataAsync(ReadLayout(form), url);
                return url;
            case "setNewData":
                return await storage.SetNewDataAsync(ReadLayout(form), url);
            case "preview":
                var report = ReadLayout(form);
                await services.GetRequiredService<PreviewReportCustomizationService>().CustomizeReportAsync(report);
                return await WebDocumentViewerMvcControllerService.BuildAsync(services, report.Name, report);
            case "getObjectDataSourceTypes":
                var constructorFilter = services.GetRequiredService<IObjectDataSourceConstructorFilterService>();
                var memberFilter = services.GetRequiredService<IObjectDataSourceMemberFilterService>();
                return services.GetRequiredService<IObjectDataSourceWizardTypeProvider>().GetAvailableTypes(null)
                    .Where(type => type != null)
                    .Select(type => new
                    {
                        type = type.FullName,
                        constructors = constructorFilter.Filter(type, type.GetConstructors()).Select(c => c.ToString()),
                        members = memberFilter.Filter(type, type.GetMembers()).Select(m => m.ToString()),
                    })
                    .ToList();
            case "getConnections":
                return services.GetRequiredService<IDataSourceWizardConnectionStringsProvider>().GetConnectionDescriptions();
            default:
                throw new FaultException($"The action '{actionKey}' is not known");
        }
    }

    private static void Check(bool allowed, string url)
    {
        if (!allowed)
        {
            throw new FaultException($"The report '{url}' is not available");
        }
    }

    private static XtraReport ReadLayout(IFormCollection form) =>
        XtraReport.FromXmlStream(new MemoryStream(Encoding.UTF8.GetBytes(form["layout"].ToString())), true);
}
