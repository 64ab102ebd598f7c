/*
 * Stand-in for the reporting toolkit's document viewer controller.
 */
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using DevExpress.XtraReports.Web.WebDocumentViewer;

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer;

public abstract class WebDocumentViewerController(IWebDocumentViewerMvcControllerService controllerService)
    : ReportingController(controllerService, typeof(IWebDocumentViewerExceptionHandler));
