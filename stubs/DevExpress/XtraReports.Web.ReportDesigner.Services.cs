/*
 * Stand-in for the reporting toolkit's report designer extension points: its exception handler and
 * the customization of a report before the designer previews it.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ClientControls;

namespace DevExpress.XtraReports.Web.ReportDesigner.Services;

public interface IReportDesignerExceptionHandler : IExceptionHandler
{
}

public class ReportDesignerExceptionHandler : ExceptionHandler, IReportDesignerExceptionHandler
{
}

public class PreviewReportCustomizationService
{
    public virtual void CustomizeReport(XtraReport report)
    {
    }

    public virtual Task CustomizeReportAsync(XtraReport report)
    {
        CustomizeReport(report);
        return Task.CompletedTask;
    }
}
