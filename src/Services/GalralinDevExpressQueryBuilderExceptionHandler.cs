/*
 * Makes the query builder report an unknown exception by its type name alone and refer the user to
 * the log.
 */
using DevExpress.XtraReports.Web.QueryBuilder.Services;
using System;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressQueryBuilderExceptionHandler : QueryBuilderExceptionHandler
{
    public override string GetUnknownExceptionMessage(Exception ex)
    {
        return ex.GetType().Name + " occurred. See the log file for more details.";
    }
}
