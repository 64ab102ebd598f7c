/*
 * Three MVC controllers serve the DevExpress query builder, report designer and document viewer
 * endpoints on fixed routes, and each requires an authorized user. The designer and viewer
 * controllers resolve the reporting context lazily. For the whole of the base Invoke call, they
 * mark that context as designer or viewer through a disposable scope. Before delegating, the
 * viewer also rewrites "openReport" form posts. It strips a query suffix from the "arg" field and
 * hands that suffix to the HttpContext as the report input query.
 */
using System.Linq;
using System.Threading.Tasks;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using DevExpress.AspNetCore.Reporting.QueryBuilder;
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DevExpress.AspNetCore.Reporting.ReportDesigner;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.GlobalFeatures;
using Ixtetor.Galralin.Reporting;
using Ixtetor.Galralin.Reporting.GlobalFeatures;
using Ixtetor.Galralin.Features;
using System;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;



namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Controllers;

/// <summary>
/// DevExpress 查询构建器 API 控制器
/// </summary>
[Authorize]
[Route("/DXXQBMVC")]
[AutoValidateAntiforgeryToken]
[RequiresFeature("GalralinReporting.ReportDesignEnable")]
[RequiresGlobalFeature(typeof(ReportDesignFeature))]
[RemoteService(false)]
[ApiExplorerSettings(IgnoreApi = true)]
public class GalralinDevExpressQueryBuilderController : QueryBuilderController
{
    public GalralinDevExpressQueryBuilderController(IQueryBuilderMvcControllerService controllerService)
        : base(controllerService) { }
}

/// <summary>
/// DevExpress 文档报表设计器 API 控制器
/// </summary>
[Authorize]
[Route("/DXXRDMVC")]
[AutoValidateAntiforgeryToken]
[RequiresFeature("GalralinReporting.ReportDesignEnable")]
[RequiresGlobalFeature(typeof(ReportDesignFeature))]
[RemoteService(false)]
[ApiExplorerSettings(IgnoreApi = true)]
public class GalralinDevExpressReportDesignerController : ReportDesignerController, IServiceProviderAccessor
{
    /// <summary>
    /// Exposed to satisfy IServiceProviderAccessor; it is the same provider the constructor
    /// received.
    /// </summary>
    public IServiceProvider ServiceProvider { get; }

    protected IGalralinLazyServiceProvider LazyServiceProvider { get; }

    /// <summary>
    /// Resolved through the lazy provider on access rather than in the constructor.
    /// </summary>
    protected IGalralinReportingContext GalralinReportingContext => LazyServiceProvider.LazyGetRequiredService<IGalralinReportingContext>();

    public GalralinDevExpressReportDesignerController(
        IReportDesignerMvcControllerService controllerService,
        IServiceProvider serviceProvider)
        : base(controllerService)
    {
        ServiceProvider = serviceProvider;
        // GetRequiredService throws here if the lazy provider is not registered, so construction
        // fails.
        LazyServiceProvider = serviceProvider.GetRequiredService<IGalralinLazyServiceProvider>();
    }

    public override async Task<IActionResult> Invoke()
    {
        // "using var" keeps the scope alive until the awaited base call finishes, so the designer
        // flag covers the whole request.
        using var _ = GalralinReportingContext.SetAsDesigner(true);
        return await base.Invoke();
    }
}


[Authorize]
[Route("/DXXRDVMVC")]
[RemoteService(false)]
[ApiExplorerSettings(IgnoreApi = true)]
public class GalralinDevExpressWebDocumentViewerController : WebDocumentViewerController, IServiceProviderAccessor
{
    public IServiceProvider ServiceProvider { get; }

    protected IGalralinLazyServiceProvider LazyServiceProvider { get; }

    protected IGalralinReportingContext GalralinReportingContext => LazyServiceProvider.LazyGetRequiredService<IGalralinReportingContext>();

    public GalralinDevExpressWebDocumentViewerController(
        IWebDocumentViewerMvcControllerService controllerService,
        IServiceProvider serviceProvider)
        : base(controllerService)
    {
        ServiceProvider = serviceProvider;
        LazyServiceProvider = serviceProvider.GetRequiredService<IGalralinLazyServiceProvider>();
    }

    public override async Task<IActionResult> Invoke()
    {
        // The viewer flag stays set until base.Invoke completes, including the form rewrite below.
        using var _ = GalralinReportingContext.SetAsViewer(true);

        // Must run before base.Invoke so the base handler reads the rewritten form.
        TryFixForm();

        return await base.Invoke();
    }

    private void TryFixForm()
    {
        // Reading Request.Form on a non-form request would throw, so such requests pass through
        // unchanged.
        if (!Request.HasFormContentType) return;
        if (Request.Form.TryGetValue("actionKey", out var actionKeys) && actionKeys.FirstOrDefault() == "openReport"
            && Request.Form.TryGetValue("arg", out var args))
        {
            var formFields = new Dictionary<string, StringValues>();
            var form = Request.Form;
            // Every field is copied, so fields other than "arg" reach the base handler as posted.
            foreach (var key in form.Keys)
            {
                form.TryGetValue(key, out var arg);
                if (key == "arg")
                {
                    // Example: "Sales%3Fregion%3D1" unescapes to "Sales?region=1"; "region=1" is
                    // stored as the input query, and "arg" becomes "Sales".
                    var argUnescaped = Uri.UnescapeDataString(arg);
                    if (argUnescaped.Contains("?"))
                    {
                        var argParts = argUnescaped.Split("?");
                        argUnescaped = argParts[0];
                        HttpContext.SetReportInputQuery(argParts[1]);
                    }

                    // The field keeps a single value, the unescaped text or its part before "?".
                    arg = new[] { argUnescaped };
                }

                formFields.Add(key, arg);
            }

            // Replaces the whole form collection, since the rebuilt dictionary holds every
            // original key.
            Request.Form = new FormCollection(formFields);
        }
    }

}
