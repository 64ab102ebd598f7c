/*
 * Stand-in for the reporting toolkit's document viewer extension points: the report resolver, the
 * exception handler, the authorization of documents and exported documents, and the operation
 * logger that hears of each document opened and exported.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ClientControls;

namespace DevExpress.XtraReports.Web.WebDocumentViewer;

public interface IWebDocumentViewerReportResolver
{
    XtraReport Resolve(string reportEntry);
}

public interface IWebDocumentViewerExceptionHandler : IExceptionHandler
{
}

public class WebDocumentViewerExceptionHandler : ExceptionHandler, IWebDocumentViewerExceptionHandler
{
    public override string GetExceptionMessage(Exception ex) =>
        ex is DocumentCreationException creationException
            ? GetDocumentCreationExceptionMessage(creationException)
            : base.GetExceptionMessage(ex);

    public virtual string GetDocumentCreationExceptionMessage(DocumentCreationException ex) => ex.Message;
}

public interface IWebDocumentViewerAuthorizationService
{
    bool CanReadDocument(string documentId);
}

public interface IExportingAuthorizationService
{
    bool CanReadExportedDocument(string exportedDocumentId);
}

public class WebDocumentViewerOperationLogger
{
    public virtual void ReportOpening(string reportId, string documentId, XtraReport report)
    {
    }

    public virtual void ExportDocumentStarting(string documentId, string exportedDocumentId)
    {
    }
}
