/*
 * Forwards the reporting framework's log calls to an injected ILogger at the matching levels. Only
 * Error rebuilds the message, adding the local time, the original message and the exception text.
 */
using DevExpress.XtraReports.Web.ClientControls;
using Microsoft.Extensions.Logging;
using System;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressReportingLoggerService: LoggerService
{
    private readonly ILogger logger;

    public GalralinDevExpressReportingLoggerService(ILogger logger)
    {
        this.logger = logger;
    }

    public override void Error(Exception exception, string message)
    {
        // The exception's text is embedded after a newline as well as being passed to LogError, so
        // its details also appear in the message itself.
        var fullMessage = $"[{DateTime.Now}]: Exception occurred. " +
                          $"Message: '{message}'. " +
                          $"Exception Details:{Environment.NewLine}{exception}";
        this.logger.LogError(exception, fullMessage);
    }

    public override void Info(string message)
    {
           this.logger.LogInformation(message);
    }

    public override void Critical(Exception exception, string message)
    {
        this.logger.LogCritical(exception, message);
    }

    public override void Warning(string message)
    {
        this.logger.LogWarning(message);
    }
}
