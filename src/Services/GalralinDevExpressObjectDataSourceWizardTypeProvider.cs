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
        return appService.GetReports()
            .Items
            .Select(GetOutputType)
            .ToArray();
    }

    /// <summary>
    /// The result is the type named by OutputTypeName, or null when Type.GetType cannot resolve
    /// that name, in which case the array holds a null entry.
    /// </summary>
    private Type? GetOutputType(Reporting.GalralinReportInfo reportInfo)
    {
        return Type.GetType(reportInfo.OutputTypeName);
    }
}
