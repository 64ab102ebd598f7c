/*
 * Replaces the document viewer's error texts. A missing file gets a fixed message, an unknown
 * exception shows only its type name and points to the log, a fault exception shows its message,
 * and a document creation error gets a generic sentence. Other cases fall back to the base
 * handler.
 */
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System;
using System.IO;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressWebDocumentViewerExceptionHandler : WebDocumentViewerExceptionHandler
{
    public override string GetExceptionMessage(Exception ex)
    {
        if (ex is FileNotFoundException)
            return "File is not found.";
        return base.GetExceptionMessage(ex);
    }

    public override string GetUnknownExceptionMessage(Exception ex)
    {
        return ex.GetType().Name + " occurred. See the log file for more details.";
    }

    public override string GetFaultExceptionMessage(FaultException faultException)
    {
        return "FaultException occurred: " + faultException.Message + ".";
    }

    public override string GetDocumentCreationExceptionMessage(DocumentCreationException ex)
    {
        return "An exception occurred while document creation.";
    }
}
