/*
 * Stand-in for the Galralin framework's application start: orders the modules by DependsOn, runs
 * their service configuration with registration by convention, and runs their initialization; also
 * gives the host's environment, and adds MVC application parts once.
 */
using System.Reflection;
using Ixtetor.Galralin.DependencyInjection;
using Ixtetor.Galralin.Modularity;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Microsoft.Extensions.DependencyInjection;

public static class GalralinServiceCollectionExtensions
{
    public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services)
        where TStartupModule : GalralinModule
    {
        var modules = new List<GalralinModule>();
        AddModule(typeof(TStartupModule), modules);
        var context = new ServiceConfigurationContext(services);
        services.AddTransient<IGalralinLazyServiceProvider, GalralinLazyServiceProvider>();
        foreach (var module in modules)
        {
            module.Services = services;
            services.AddSingleton(module);
            module.PreConfigureServices(context);
        }

        foreach (var assembly in modules.Select(m => m.GetType().Assembly).Distinct())
        {
            AddConventionalServices(services, assembly);
        }

        foreach (var module in modules)
        {
            module.ConfigureServices(context);
        }

        return services;
    }

    public static void InitializeApplication(this IApplicationBuilder app)
    {
        var context = new ApplicationInitializationContext(app);
        foreach (var module in app.ApplicationServices.GetServices<GalralinModule>())
        {
            module.OnApplicationInitialization(context);
        }
    }

    public static IWebHostEnvironment GetHostingEnvironment(this IServiceCollection services) =>
        services.GetSingletonInstance<IWebHostEnvironment>();

    public static IMvcBuilder AddApplicationPartIfNotExists(this IMvcBuilder builder, Assembly assembly)
    {
        if (!builder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(p => p.Assembly == assembly))
        {
            builder.AddApplicationPart(assembly);
        }

        return builder;
    }

    private static void AddModule(Type moduleType, List<GalralinModule> modules)
    {
        if (modules.Any(m => m.GetType() == moduleType))
        {
            return;
        }

        foreach (var dependedType in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes))
        {
            AddModule(dependedType, modules);
        }

        modules.Add((GalralinModule)Activator.CreateInstance(moduleType));
    }

    private static void AddConventionalServices(IServiceCollection services, Assembly assembly)
    {
        foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
        {
            ServiceLifetime lifetime;
            if (typeof(ISingletonDependency).IsAssignableFrom(type)) lifetime = ServiceLifetime.Singleton;
            else if (typeof(ITransientDependency).IsAssignableFrom(type)) lifetime = ServiceLifetime.Transient;
            else continue;

            var tryRegister = type.GetCustomAttribute<DependencyAttribute>()?.TryRegister == true;
            var serviceTypes = type.GetInterfaces()
                .Where(i => i != typeof(ISingletonDependency) && i != typeof(ITransientDependency))
                .Append(type);
            foreach (var serviceType in serviceTypes)
            {
                var descriptor = ServiceDescriptor.Describe(serviceType, type, lifetime);
                if (tryRegister) services.TryAdd(descriptor);
                else services.Add(descriptor);
            }
        }
    }

    private static T GetSingletonInstance<T>(this IServiceCollection services)
    {
        var descriptor = services.Last(d => d.ServiceType == typeof(T));
        return (T)(descriptor.ImplementationInstance ?? descriptor.ImplementationFactory(null));
    }
}
