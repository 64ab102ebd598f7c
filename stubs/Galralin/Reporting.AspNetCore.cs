/*
 * Stand-in for the Galralin reporting module's localization of a report to a culture.
 */
using System.Globalization;
using DevExpress.XtraReports.UI;

namespace Ixtetor.Galralin.Reporting.AspNetCore;

public static class XtraReportExtensions
{
    public static void ApplyLocalization(this XtraReport report, CultureInfo culture) => report.ApplyLocalization(culture.Name);
}
