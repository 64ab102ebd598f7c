/*
 * Stand-in for the Galralin framework's async helper: runs a task to its end on the calling thread.
 */
namespace Ixtetor.Galralin.Threading;

public static class AsyncHelper
{
    public static void RunSync(Func<Task> action) => action().GetAwaiter().GetResult();

    public static TResult RunSync<TResult>(Func<Task<TResult>> func) => func().GetAwaiter().GetResult();
}
