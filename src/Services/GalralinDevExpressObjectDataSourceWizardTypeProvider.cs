/*
 * Lists the types the data source wizard may offer. It asks the reports integration service for
 * every report and resolves each one's output type name with Type.GetType.
 */
using DevExpress.DataAccess.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixtetor.Galralin.Reporting.Reports;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressObjectDataSourceWizardTypeProvider: IObjectDataSourceWizardTypeProvider
{
    private readonly IGalralinReportsIntegrationService appService;

    public GalralinDevExpressObjectDataSourceWizardTypeProvider(IGalralinReportsIntegrationService appService)
    {
        this.appService = appService;
    }

    public IEnumerable<Type> GetAvailableTypes(string context)
    {
        var items = appService.GetReports()
            .Items
            .Select( BuildReportProvider)
            .ToArray();
        return items;
    }

    /// <summary>
    /// Select passes each report together with its index. The result is the type named by
    /// OutputTypeName, or null when Type.GetType cannot resolve that name, in which case the array
    /// holds a null entry.
    /// </summary>
    private Type? BuildReportProvider(Reporting.GalralinReportInfo dto, int arg2)
    {
        var provider = Type.GetType(dto.ReportProviderTypeName);
        var input = Type.GetType(dto.InputTypeName);
        var result = Type.GetType(dto.OutputTypeName);
        return result;
    }
}
