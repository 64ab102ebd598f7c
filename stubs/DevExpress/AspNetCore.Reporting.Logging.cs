/*
 * Stand-in for the reporting toolkit's log options: the frame put around each message it logs.
 */
using Microsoft.AspNetCore.Http;

namespace DevExpress.AspNetCore.Reporting.Logging;

public class LoggerOptions
{
    public string Prefix { get; set; }

    public string Suffix { get; set; }

    public bool LogMachineName { get; set; }

    public bool LogTimeStamp { get; set; }

    public bool LogRequestId { get; set; }

    internal string Format(string message, HttpContext httpContext)
    {
        var parts = new[]
        {
            LogMachineName ? Environment.MachineName : null,
            LogTimeStamp ? DateTime.UtcNow.ToString("O") : null,
            LogRequestId ? httpContext.TraceIdentifier : null,
            message,
        };
        return Prefix + string.Join(" ", parts.Where(p => p != null)) + Suffix;
    }
}
