/*
 * Stand-in for the Galralin framework's MVC module: adds MVC with the modules' pre-configuration
 * actions, the HTTP context accessor, localization, and this assembly as an application part.
 */
using Ixtetor.Galralin.Modularity;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.AspNetCore.Mvc;

public class GalralinAspNetCoreMvcModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddHttpContextAccessor();
        context.Services.AddLocalization();
        var mvcBuilder = context.Services.AddControllersWithViews();
        foreach (var configure in GetPreConfigureActions<IMvcBuilder>(context.Services))
        {
            configure(mvcBuilder);
        }

        mvcBuilder.AddApplicationPartIfNotExists(typeof(GalralinAspNetCoreMvcModule).Assembly);
    }
}
