/*
 * Stand-in for the Galralin reporting module's global feature of report design.
 */
namespace Ixtetor.Galralin.Reporting.GlobalFeatures;

public class ReportDesignFeature
{
}
