/*
 * Lets only the user who opened a viewer document read and export it, and only the user who
 * exported a document read the export. As an operation logger it records the current user as the
 * owner of each document opened and each document exported. Each of its three registrations is a
 * separate scoped instance, so the owners are kept in static dictionaries that all of them share.
 */
using System.Collections.Concurrent;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using Microsoft.AspNetCore.Http;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressDocumentViewerAuthorizationService : WebDocumentViewerOperationLogger,
    IWebDocumentViewerAuthorizationService, IExportingAuthorizationService
{
    private static readonly ConcurrentDictionary<string, string> DocumentOwners = new();
    private static readonly ConcurrentDictionary<string, string> ExportedDocumentOwners = new();

    private readonly IHttpContextAccessor httpContextAccessor;

    public GalralinDevExpressDocumentViewerAuthorizationService(IHttpContextAccessor httpContextAccessor)
    {
        this.httpContextAccessor = httpContextAccessor;
    }

    private string CurrentUserName => httpContextAccessor.HttpContext?.User.Identity?.Name;

    public override void ReportOpening(string reportId, string documentId, XtraReport report)
    {
        DocumentOwners[documentId] = CurrentUserName;
    }

    public override void ExportDocumentStarting(string documentId, string exportedDocumentId)
    {
        ExportedDocumentOwners[exportedDocumentId] = CurrentUserName;
    }

    public bool CanReadDocument(string documentId)
    {
        return IsOwnedByCurrentUser(DocumentOwners, documentId);
    }

    public bool CanReadExportedDocument(string exportedDocumentId)
    {
        return IsOwnedByCurrentUser(ExportedDocumentOwners, exportedDocumentId);
    }

    private bool IsOwnedByCurrentUser(ConcurrentDictionary<string, string> owners, string id)
    {
        // An id that nobody opened has no owner, so it is refused like another user's.
        return owners.TryGetValue(id, out var owner) && owner == CurrentUserName;
    }
}
