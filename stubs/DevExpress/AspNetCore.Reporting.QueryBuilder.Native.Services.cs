/*
 * Stand-in for the reporting toolkit's query builder service: loads a connection by name through
 * the connection provider factory.
 */
using DevExpress.DataAccess.Web;
using DevExpress.XtraReports.Web.ClientControls;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;

public interface IQueryBuilderMvcControllerService : IReportingControllerService
{
}

public class QueryBuilderMvcControllerService : IQueryBuilderMvcControllerService
{
    public Task<object> InvokeAsync(string actionKey, IFormCollection form, IServiceProvider services)
    {
        // Only loadConnection is served in this stub; the toolkit's query builder service answers
        // its other client actions too.
        if (actionKey != "loadConnection")
        {
            throw new FaultException($"The action '{actionKey}' is not known");
        }

        string name = form["arg"];
        var connection = services.GetRequiredService<IConnectionProviderFactory>().Create().LoadConnection(name)
            ?? throw new FaultException($"The connection '{name}' is not found");
        return Task.FromResult<object>(connection.Name);
    }
}
