/*
 * Stand-in for the reporting toolkit's report designer controller.
 */
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using DevExpress.XtraReports.Web.ReportDesigner.Services;

namespace DevExpress.AspNetCore.Reporting.ReportDesigner;

public abstract class ReportDesignerController(IReportDesignerMvcControllerService controllerService)
    : ReportingController(controllerService, typeof(IReportDesignerExceptionHandler));
