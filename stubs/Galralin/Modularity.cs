/*
 * Stand-in for the Galralin framework's module system: a module configures services in two
 * passes, collects pre-configuration actions and options, and takes part in application start.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.Modularity;

public abstract class GalralinModule
{
    internal IServiceCollection Services { get; set; }

    public virtual void PreConfigureServices(ServiceConfigurationContext context) { }

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }

    public virtual void OnApplicationInitialization(ApplicationInitializationContext context) { }

    protected void PreConfigure<T>(Action<T> configureAction) => GetPreConfigureActions<T>(Services).Add(configureAction);

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class =>
        Services.Configure(configureOptions);

    internal static List<Action<T>> GetPreConfigureActions<T>(IServiceCollection services)
    {
        var actions = (List<Action<T>>)services
            .FirstOrDefault(d => d.ServiceType == typeof(List<Action<T>>))?.ImplementationInstance;
        if (actions == null)
        {
            services.AddSingleton(actions = new List<Action<T>>());
        }

        return actions;
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public class ServiceConfigurationContext(IServiceCollection services)
{
    public IServiceCollection Services { get; } = services;
}

public class ApplicationInitializationContext(IApplicationBuilder app)
{
    public IServiceProvider ServiceProvider => app.ApplicationServices;

    public IApplicationBuilder GetApplicationBuilder() => app;
}
