/*
 * Stand-in for the reporting toolkit's utilities: a point, and the assemblies trusted for loading
 * layouts, from which alone a layout may name a type.
 */
using System.Collections.Concurrent;
using System.Reflection;

namespace DevExpress.Utils;

public record struct PointFloat(float X, float Y);

public static class DeserializationSettings
{
    private static readonly ConcurrentDictionary<Assembly, bool> TrustedAssemblies = new();

    public static void RegisterTrustedAssembly(Assembly assembly) => TrustedAssemblies[assembly] = true;

    internal static Type GetTrustedType(string typeName)
    {
        var type = Type.GetType(typeName, throwOnError: true);
        return TrustedAssemblies.ContainsKey(type.Assembly)
            ? type
            : throw new InvalidOperationException($"The type '{typeName}' is not in a trusted assembly.");
    }
}
