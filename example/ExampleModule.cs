/*
 * The example's startup module: depends on the reporting module, enables report design, signs a
 * user in with a cookie at POST /account/login, adds the Sales report, and sets the pipeline with
 * request localization (English and right-to-left Arabic).
 */
using System.Security.Claims;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress;
using Ixtetor.Galralin.GlobalFeatures;
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.Reporting;
using Ixtetor.Galralin.Reporting.GlobalFeatures;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;

namespace Example;

[DependsOn(typeof(GalralinAspNetCoreMvcDevExpressModule))]
public class ExampleModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        GlobalFeatureManager.Instance.Enable<ReportDesignFeature>();
        // Cookie authentication is the default scheme, so the user name signed in at
        // /account/login is what the viewer authorization service later reads from
        // HttpContext.User as the owner of each document.
        context.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();
        context.Services.AddTransient<SalesReportProvider>();
        // The Sales entry ties SalesInput and SalesOutput to SalesReportProvider, which this entry
        // names only by its type.
        Configure<GalralinReportingOptions>(options => options.Reports.Add(new GalralinReportInfo
        {
            Name = "Sales",
            DisplayName = "Sales report",
            ReportProvider = typeof(SalesReportProvider),
            Input = typeof(SalesInput),
            Output = typeof(SalesOutput),
        }));
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        var app = context.GetApplicationBuilder();
        // Runs before routing so that each request's culture is set first; a request for a culture
        // other than en or ar falls back to en.
        app.UseRequestLocalization(options => options
            .AddSupportedCultures("en", "ar")
            .AddSupportedUICultures("en", "ar")
            .SetDefaultCulture("en"));
        // Routing comes before authentication and authorization so that they see the matched
        // endpoint, and all three come before UseEndpoints, which runs that endpoint.
        app.UseRouting();
        app.UseAuthentication();
        app.UseAuthorization();
        app.UseEndpoints(endpoints =>
        {
            endpoints.MapControllers();
            endpoints.MapPost("/account/login", async (HttpContext httpContext) =>
            {
                var form = await httpContext.Request.ReadFormAsync();
                // Giving the identity an authentication type makes it authenticated; SignInAsync
                // with no scheme named uses the default cookie scheme and writes the cookie into
                // the response.
                var identity = new ClaimsIdentity(
                    [new Claim(ClaimTypes.Name, form["userName"].ToString())],
                    CookieAuthenticationDefaults.AuthenticationScheme);
                await httpContext.SignInAsync(new ClaimsPrincipal(identity));
            });
        });
    }
}
