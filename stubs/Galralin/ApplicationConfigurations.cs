/*
 * Stand-in for the Galralin framework's application configuration endpoint: runs every contributor
 * on a new configuration, answers its extra properties as JSON, and stores the antiforgery request
 * token in the XSRF-TOKEN cookie for the client to send back in the RequestVerificationToken header.
 */
using Ixtetor.Galralin.Data;
using Microsoft.AspNetCore.Antiforgery;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace Ixtetor.Galralin.AspNetCore.Mvc.ApplicationConfigurations;

public class GalralinApplicationConfigurationOptions
{
    public List<IApplicationConfigurationContributor> Contributors { get; } = new();
}

public interface IApplicationConfigurationContributor
{
    Task ContributeAsync(ApplicationConfigurationContributorContext context);
}

public class ApplicationConfigurationContributorContext(ApplicationConfigurationDto applicationConfiguration)
{
    public ApplicationConfigurationDto ApplicationConfiguration { get; } = applicationConfiguration;
}

public class ApplicationConfigurationDto : IHasExtraProperties
{
    public Dictionary<string, object> ExtraProperties { get; } = new();
}

[Route("api/galralin/application-configuration")]
public class ApplicationConfigurationController(
    IOptions<GalralinApplicationConfigurationOptions> options,
    IAntiforgery antiforgery) : ControllerBase
{
    [HttpGet]
    public async Task<IActionResult> Get()
    {
        var context = new ApplicationConfigurationContributorContext(new ApplicationConfigurationDto());
        foreach (var contributor in options.Value.Contributors)
        {
            await contributor.ContributeAsync(context);
        }

        var tokens = antiforgery.GetAndStoreTokens(HttpContext);
        Response.Cookies.Append("XSRF-TOKEN", tokens.RequestToken, new CookieOptions { HttpOnly = false });
        return Ok(context.ApplicationConfiguration.ExtraProperties);
    }
}
