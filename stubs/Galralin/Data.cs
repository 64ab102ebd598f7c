/*
 * Stand-in for the Galralin framework's extra properties: an object that carries named values.
 */
namespace Ixtetor.Galralin.Data;

public interface IHasExtraProperties
{
    Dictionary<string, object> ExtraProperties { get; }
}

public static class HasExtraPropertiesExtensions
{
    public static void SetProperty(this IHasExtraProperties source, string name, object value, bool validate = true) =>
        source.ExtraProperties[name] = value;
}
