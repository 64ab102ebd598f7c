/*
 * Stand-in for the Galralin framework's dependency injection helpers: the lazy service provider,
 * which resolves each service once and keeps it, and the markers of registration by convention.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Galralin.DependencyInjection;

public interface IGalralinLazyServiceProvider : IServiceProvider
{
    T LazyGetRequiredService<T>();
}

public class GalralinLazyServiceProvider(IServiceProvider serviceProvider) : IGalralinLazyServiceProvider
{
    private readonly Dictionary<Type, object> services = new();

    public T LazyGetRequiredService<T>()
    {
        if (!services.TryGetValue(typeof(T), out var service))
        {
            services[typeof(T)] = service = serviceProvider.GetRequiredService<T>();
        }

        return (T)service;
    }

    public object GetService(Type serviceType) => serviceProvider.GetService(serviceType);
}

public interface IServiceProviderAccessor
{
    IServiceProvider ServiceProvider { get; }
}

[AttributeUsage(AttributeTargets.Class)]
public class DependencyAttribute : Attribute
{
    public bool TryRegister { get; set; }
}

public interface ISingletonDependency { }

public interface ITransientDependency { }
