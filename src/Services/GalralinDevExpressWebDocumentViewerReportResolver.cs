/*
 * Treats each viewer report entry as a stored report id and loads it through the shared base,
 * which adds the company header wrapper when the context is in viewer mode.
 */
using System;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using DevExpress.XtraReports.UI;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressWebDocumentViewerReportResolver: GalralinDevExpressReportBase, IWebDocumentViewerReportResolver
{
    public GalralinDevExpressWebDocumentViewerReportResolver(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }

    public virtual XtraReport Resolve(string reportEntry)
    {
        return this.GetReport(reportEntry);
    }
}
