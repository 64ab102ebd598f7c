/*
 * Plugs the reporting toolkit into the module system. During service configuration it registers
 * the controls, the three report controllers and the shared reporting services, adds the
 * configuration contributor and sets the log format. At application start it trusts every assembly
 * that holds report types for deserialization, sends the toolkit's logging to the app logger and
 * then enables the controls middleware. The trust step reads the reporting options, so report
 * infos must be registered before initialization runs.
 */
using System.Linq;
using DevExpress.AspNetCore;
using DevExpress.AspNetCore.Reporting.Logging;
using DevExpress.Utils;
using DevExpress.XtraReports.Web.ClientControls;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.AspNetCore.Mvc.ApplicationConfigurations;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Controllers;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;
using Ixtetor.Galralin.DevExpress;
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.Reporting;
using Microsoft.Extensions.Logging;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress;

[DependsOn(typeof(GalralinReportingAspNetCoreModule), typeof(GalralinAspNetCoreMvcModule), typeof(GalralinDevExpressApplicationContractsModule))]
public class GalralinAspNetCoreMvcDevExpressModule : GalralinModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Adds this assembly as an MVC application part so the report controllers defined in
            // it are discovered, and skips it when the part is already present so it is not added
            // twice.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(GalralinAspNetCoreMvcDevExpressModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var hostingEnvironment = context.Services.GetHostingEnvironment();

        ConfigureDevExpress(context, hostingEnvironment);

        Configure<GalralinApplicationConfigurationOptions>(options =>
        {
            options.Contributors.Add(new DevExpressApplicationConfigurationContributor());
        });

        Configure<LoggerOptions>(options =>
        {
            options.Prefix = "START: ";
            options.Suffix = " :END";
            options.LogMachineName = true;
            options.LogTimeStamp = true;
            options.LogRequestId = true;
        });
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        var app = context.GetApplicationBuilder();

        var reportingOptions = app.ApplicationServices
            .GetRequiredService<IOptions<GalralinReportingOptions>>()
            .Value;

        var reportTypeInfos = reportingOptions.GetReportInfos();

        // Gathers the module, provider, input and output assemblies of every report. A report
        // without a module gives null, which is filtered out, and Distinct keeps each assembly
        // once. For example, two reports sharing one provider assembly register it a single time.
        var reportingAssemblies = reportTypeInfos
            .SelectMany(x => new[] { x.Module?.Assembly, x.ReportProvider.Assembly, x.Input.Assembly, x.Output.Assembly })
            .Where(x => x != null)
            .Distinct()
            .ToArray();

        foreach (var typeAssembly in reportingAssemblies)
        {
            // Trusting these assemblies lets saved report layouts that refer to the provider,
            // input and output types be loaded.
            DeserializationSettings.RegisterTrustedAssembly(typeAssembly);
        }

        // The toolkit's internal log output goes through the app's logging under the "DXReporting"
        // category.
        LoggerService.Initialize(new GalralinDevExpressReportingLoggerService(app.ApplicationServices.GetRequiredService<ILoggerFactory>().CreateLogger("DXReporting")));

        app
            .UseDevExpressControls();
    }

    private void ConfigureDevExpress(
        ServiceConfigurationContext context,
        IWebHostEnvironment hostingEnvironment)
    {
        context.Services.AddDevExpressControls();

        // The controllers are registered explicitly so the container can build them with their
        // dependencies, and a new instance is created on each resolution.
        context.Services.AddTransient<GalralinDevExpressReportDesignerController>();
        context.Services.AddTransient<GalralinDevExpressQueryBuilderController>();
        context.Services.AddTransient<GalralinDevExpressWebDocumentViewerController>();

        // Storage folders are placed under the content root, so every instance sharing that root
        // shares the stored documents.
        ServiceRegistrator.AddCommonServices(context.Services, hostingEnvironment.ContentRootPath);
    }
}
