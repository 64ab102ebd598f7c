/*
 * Stand-in for the reporting toolkit's report provider interfaces, through which subreports are
 * loaded by name.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Services;

public interface IReportProvider
{
    XtraReport GetReport(string id, ReportProviderContext context);
}

public interface IReportProviderAsync
{
    Task<XtraReport> GetReportAsync(string id, ReportProviderContext context);
}

public class ReportProviderContext
{
}
