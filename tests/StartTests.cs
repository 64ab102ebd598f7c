/*
 * The host starts with the module and gives the client configuration; the designer sits behind
 * sign-in, the antiforgery token and the report design feature.
 */
using System.Net;
using System.Text.Json;
using static Tests.ExampleHost;

namespace Tests;

public class StartTests
{
    [Fact]
    public async Task Client_configuration_gives_the_three_routes()
    {
        using var host = new ExampleHost();

        // This client never signs in, so the configuration route is expected to answer anonymous
        // requests.
        var json = await host.CreateClient().GetStringAsync("/api/galralin/application-configuration");

        var routes = JsonDocument.Parse(json).RootElement.GetProperty("devExpressReport");
        Assert.Equal("/DXXRDVMVC", routes.GetProperty("viewerHandlerUri").GetString());
        Assert.Equal("/DXXRDMVC", routes.GetProperty("designerHandlerUri").GetString());
        Assert.Equal("/DXXQBMVC", routes.GetProperty("queryBuilderHandlerUri").GetString());
    }

    [Fact]
    public async Task Designer_needs_sign_in_token_and_feature()
    {
        using var host = new ExampleHost();
        // Without following redirects, the anonymous post shows the redirect status itself instead
        // of the page it leads to.
        var anonymous = host.CreateClient(new() { AllowAutoRedirect = false });
        var signedIn = await host.SignInAsync("alice");
        // A second sign-in gives a separate client. Removing its token header leaves the session
        // valid but the request without antiforgery proof, which is expected to give 400.
        var withoutToken = await host.SignInAsync("alice");
        withoutToken.DefaultRequestHeaders.Remove("RequestVerificationToken");
        // This host reads the design feature as false. Its client is signed in and carries the
        // token, yet the query builder post is expected to give 403.
        using var disabledHost = new ExampleHost(("Features:GalralinReporting.ReportDesignEnable", "false"));
        var disabled = await disabledHost.SignInAsync("alice");

        // These posts go straight through HttpClient, because the PostAsync helper would throw on
        // the non-success codes being checked.
        Assert.Equal(HttpStatusCode.Redirect, (await anonymous.PostAsync("/DXXRDMVC", Form(("actionKey", "getUrls")))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await signedIn.PostAsync("/DXXRDMVC", Form(("actionKey", "getUrls")))).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await withoutToken.PostAsync("/DXXRDMVC", Form(("actionKey", "getUrls")))).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await disabled.PostAsync("/DXXQBMVC", Form(("actionKey", "loadConnection")))).StatusCode);
    }
}
