/*
 * Stand-in for the reporting toolkit's query builder exception handler.
 */
using DevExpress.XtraReports.Web.ClientControls;

namespace DevExpress.XtraReports.Web.QueryBuilder.Services;

public interface IQueryBuilderExceptionHandler : IExceptionHandler
{
}

public class QueryBuilderExceptionHandler : ExceptionHandler, IQueryBuilderExceptionHandler
{
}
