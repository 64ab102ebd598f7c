/*
 * Publishes the endpoints that the client-side report viewer, designer and query builder call by
 * storing a fixed DTO under the "devExpressReport" key of the application configuration whenever
 * contributors run.
 */
using System.Threading.Tasks;
using Ixtetor.Galralin.AspNetCore.Mvc.ApplicationConfigurations;
using Ixtetor.Galralin.Data;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress;

public class DevExpressApplicationConfigurationContributor : IApplicationConfigurationContributor
{
    public Task ContributeAsync(ApplicationConfigurationContributorContext context)
    {
        // The viewer, the designer and the query builder each have their own handler path, the
        // route of their controller.
        var dtoValue = new DevExpressReportConfigDto
        {
            ViewerHandlerUri = "/DXXRDVMVC",
            DesignerHandlerUri = "/DXXRDMVC",
            QueryBuilderHandlerUri = "/DXXQBMVC"
        };
        context.ApplicationConfiguration.SetProperty("devExpressReport", dtoValue, true);
        return Task.CompletedTask;
    }
}

public class DevExpressReportConfigDto
{
    public string ViewerHandlerUri { get; set; }

    public string DesignerHandlerUri { get; set; }

    public string QueryBuilderHandlerUri { get; set; }
}
