/*
 * Fills a report's object data sources with the data of its report provider before the designer
 * previews it, through the object data source injector.
 */
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ReportDesigner.Services;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressPreviewReportCustomizationService : PreviewReportCustomizationService
{
    private readonly IObjectDataSourceInjector objectDataSourceInjector;

    public GalralinDevExpressPreviewReportCustomizationService(IObjectDataSourceInjector objectDataSourceInjector)
    {
        this.objectDataSourceInjector = objectDataSourceInjector;
    }

    public override void CustomizeReport(XtraReport report)
    {
        objectDataSourceInjector.Process(report);
    }

    public override Task CustomizeReportAsync(XtraReport report)
    {
        return objectDataSourceInjector.ProcessAsync(report);
    }
}
