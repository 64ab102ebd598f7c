/*
 * Stand-in for the reporting toolkit's document viewer service. A report is opened through the
 * report resolver and built into a document, which is kept as a file in the document storage
 * folder; a document is read or exported, and an exported document read, only where the
 * authorization services allow it.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;

public interface IWebDocumentViewerMvcControllerService : IReportingControllerService
{
}

public class WebDocumentViewerMvcControllerService : IWebDocumentViewerMvcControllerService
{
    public async Task<object> InvokeAsync(string actionKey, IFormCollection form, IServiceProvider services)
    {
        string id = form["arg"];
        var storage = services.GetRequiredService<WebDocumentViewerConfigurationBuilder>();
        switch (actionKey)
        {
            case "openReport":
                return await BuildAsync(services, id, services.GetRequiredService<IWebDocumentViewerReportResolver>().Resolve(id));
            case "getDocument":
                CheckDocument(services, id);
                return await ReadAsync(storage.DocumentStorageFolder, id);
            case "exportTo":
                CheckDocument(services, id);
                var exportedId = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(storage.ExportedDocumentStorageFolder);
                // This stub copies the stored document file unchanged as the export; the toolkit's
                // viewer renders the document into the format the client asks for, such as PDF.
                File.Copy(Path.Combine(storage.DocumentStorageFolder, id), Path.Combine(storage.ExportedDocumentStorageFolder, exportedId));
                services.GetRequiredService<WebDocumentViewerOperationLogger>().ExportDocumentStarting(id, exportedId);
                return exportedId;
            case "getExportedDocument":
                if (!services.GetRequiredService<IExportingAuthorizationService>().CanReadExportedDocument(id))
                {
                    throw new FaultException($"The exported document '{id}' is not available");
                }

                return await ReadAsync(storage.ExportedDocumentStorageFolder, id);
            default:
                throw new FaultException($"The action '{actionKey}' is not known");
        }
    }

    public static async Task<object> BuildAsync(IServiceProvider services, string reportId, XtraReport report)
    {
        var document = await report.CreateDocumentAsync(services);
        var documentId = Guid.NewGuid().ToString("N");
        var folder = services.GetRequiredService<WebDocumentViewerConfigurationBuilder>().DocumentStorageFolder;
        Directory.CreateDirectory(folder);
        await File.WriteAllTextAsync(Path.Combine(folder, documentId), JsonSerializer.Serialize(document, JsonSerializerOptions.Web));
        services.GetRequiredService<WebDocumentViewerOperationLogger>().ReportOpening(reportId, documentId, report);
        return new { reportId, documentId, document };
    }

    private static void CheckDocument(IServiceProvider services, string documentId)
    {
        if (!services.GetRequiredService<IWebDocumentViewerAuthorizationService>().CanReadDocument(documentId))
        {
            throw new FaultException($"The document '{documentId}' is not available");
        }
    }

    private static async Task<JsonNode> ReadAsync(string folder, string id) =>
        JsonNode.Parse(await File.ReadAllTextAsync(Path.Combine(folder, id)));
}
