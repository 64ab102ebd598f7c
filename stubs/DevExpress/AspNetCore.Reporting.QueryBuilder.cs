/*
 * Stand-in for the reporting toolkit's query builder controller.
 */
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
using DevExpress.XtraReports.Web.QueryBuilder.Services;

namespace DevExpress.AspNetCore.Reporting.QueryBuilder;

public abstract class QueryBuilderController(IQueryBuilderMvcControllerService controllerService)
    : ReportingController(controllerService, typeof(IQueryBuilderExceptionHandler));
