/*
 * Gives the report designer the same texts as the viewer for missing files and unknown exceptions,
 * naming only the exception type for the latter. Everything else uses the base messages.
 */
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using System;
using System.IO;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressReportDesignerExceptionHandler: ReportDesignerExceptionHandler
{
    public override string GetExceptionMessage(Exception ex)
    {
        if(ex is FileNotFoundException)
            return "File is not found.";
        return base.GetExceptionMessage(ex);
    }

    public override string GetUnknownExceptionMessage(Exception ex)
    {
        return ex.GetType().Name + " occurred. See the log file for more details.";
    }
}
