/*
 * Stand-in for the Galralin framework's global features: features that the host enables at start,
 * and a check that answers 404 for a controller or action whose global feature is not enabled.
 */
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Ixtetor.Galralin.GlobalFeatures;

public class GlobalFeatureManager
{
    private readonly ConcurrentDictionary<Type, bool> enabledFeatures = new();

    public static GlobalFeatureManager Instance { get; } = new();

    public void Enable<TFeature>() => enabledFeatures[typeof(TFeature)] = true;

    public bool IsEnabled(Type featureType) => enabledFeatures.ContainsKey(featureType);
}

public class RequiresGlobalFeatureAttribute(Type featureType) : ActionFilterAttribute
{
    public Type FeatureType { get; } = featureType;

    public override void OnActionExecuting(ActionExecutingContext context)
    {
        if (!GlobalFeatureManager.Instance.IsEnabled(FeatureType))
        {
            context.Result = new NotFoundResult();
        }
    }
}
