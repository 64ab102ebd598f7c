/*
 * The texts that the viewer, designer and query builder exception handlers give for a missing
 * file, a fault, a document creation error and an unknown exception.
 */
using DevExpress.XtraReports.Web.ClientControls;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

namespace Tests;

/// <summary>
/// The handlers differ for the same FaultException. The viewer wraps it as "FaultException
/// occurred: gone.", while the designer and query builder return the message alone.
/// </summary>
public class ExceptionHandlerTests
{
    /// <summary>
    /// An exception outside the handled kinds gives its type name and a pointer to the log, never
    /// its own message.
    /// </summary>
    private const string Unknown = "InvalidOperationException occurred. See the log file for more details.";

    [Fact]
    public void Viewer_handler_gives_its_texts()
    {
        var handler = new GalralinDevExpressWebDocumentViewerExceptionHandler();

        Assert.Equal("File is not found.", handler.GetExceptionMessage(new FileNotFoundException()));
        Assert.Equal("FaultException occurred: gone.", handler.GetExceptionMessage(new FaultException("gone")));
        // A DocumentCreationException is expected to give a fixed text regardless of its message
        // "broken" or its inner exception.
        Assert.Equal(
            "An exception occurred while document creation.",
            handler.GetExceptionMessage(new DocumentCreationException("broken", new InvalidOperationException())));
        Assert.Equal(Unknown, handler.GetExceptionMessage(new InvalidOperationException()));
    }

    [Fact]
    public void Designer_and_query_builder_handlers_give_their_texts()
    {
        // The designer is checked for a missing file, a fault and an unknown exception, and the
        // query builder only for the last two.
        var designer = new GalralinDevExpressReportDesignerExceptionHandler();
        var queryBuilder = new GalralinDevExpressQueryBuilderExceptionHandler();

        Assert.Equal("File is not found.", designer.GetExceptionMessage(new FileNotFoundException()));
        Assert.Equal("gone", designer.GetExceptionMessage(new FaultException("gone")));
        Assert.Equal(Unknown, designer.GetExceptionMessage(new InvalidOperationException()));
        Assert.Equal("gone", queryBuilder.GetExceptionMessage(new FaultException("gone")));
        Assert.Equal(Unknown, queryBuilder.GetExceptionMessage(new InvalidOperationException()));
    }
}
