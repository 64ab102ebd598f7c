/*
 * Stand-in for the Galralin framework's feature check: a controller or action that requires a
 * feature answers 403 unless the configuration sets Features:<name> to true.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.Features;

public class RequiresFeatureAttribute(params string[] features) : ActionFilterAttribute
{
    public string[] Features { get; } = features;

    public override void OnActionExecuting(ActionExecutingContext context)
    {
        var configuration = context.HttpContext.RequestServices.GetRequiredService<IConfiguration>();
        if (!Features.All(feature => configuration.GetValue<bool>("Features:" + feature)))
        {
            context.Result = new StatusCodeResult(StatusCodes.Status403Forbidden);
        }
    }
}
