/*
 * Stand-in for the Galralin framework's core helpers: the remote service attribute, a cast helper
 * and the logging of an exception.
 */
using Microsoft.Extensions.Logging;

namespace Ixtetor.Galralin;

public class RemoteServiceAttribute : Attribute
{
    public RemoteServiceAttribute(bool isEnabled)
    {
    }
}

public static class GalralinExtensions
{
    public static T As<T>(this object obj) where T : class => (T)obj;

    public static void LogException(this ILogger logger, Exception exception) =>
        logger.LogError(exception, "{Message}", exception.Message);
}
