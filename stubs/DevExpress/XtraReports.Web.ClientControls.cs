/*
 * Stand-in for the reporting toolkit's client control plumbing: the logger that the toolkit writes
 * its errors to, its fault and document creation exceptions, and the base of its exception
 * handlers, which turn an exception into the message a client is given.
 */
namespace DevExpress.XtraReports.Web.ClientControls;

public class LoggerService
{
    internal static LoggerService Current { get; private set; }

    public static void Initialize(LoggerService logger) => Current = logger;

    public virtual void Error(Exception exception, string message)
    {
    }

    public virtual void Info(string message)
    {
    }

    public virtual void Critical(Exception exception, string message)
    {
    }

    public virtual void Warning(string message)
    {
    }
}

public class FaultException(string message) : Exception(message);

public class DocumentCreationException(string message, Exception innerException) : Exception(message, innerException);

public interface IExceptionHandler
{
    string GetExceptionMessage(Exception ex);
}

public abstract class ExceptionHandler : IExceptionHandler
{
    public virtual string GetExceptionMessage(Exception ex) =>
        ex is FaultException faultException ? GetFaultExceptionMessage(faultException) : GetUnknownExceptionMessage(ex);

    public virtual string GetFaultExceptionMessage(FaultException faultException) => faultException.Message;

    public virtual string GetUnknownExceptionMessage(Exception ex) => ex.Message;
}
