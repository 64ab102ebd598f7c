/*
 * Stand-in for the Galralin reporting module's reports service: the reports of the options with
 * their layouts, kept in memory by report name for as long as the app runs.
 */
using System.Collections.Concurrent;
using Ixtetor.Galralin.Content;
using Microsoft.Extensions.Options;

namespace Ixtetor.Galralin.Reporting.Reports;

public interface IReportInput
{
}

public record ReportListResult(IReadOnlyList<GalralinReportInfo> Items);

public record GetReportResult(GalralinReportInfo Report, byte[] Content);

public record FindReportResult(bool Success, GalralinReportInfo Report);

public interface IGalralinReportsIntegrationService
{
    ReportListResult GetReports();

    Task<ReportListResult> GetReportsAsync();

    Task<GetReportResult> GetReportContentAsync(string name);

    Task CreateOrUpdateAsync(string name, IRemoteStreamContent content);

    FindReportResult FindReportByName(string name);
}

public class GalralinReportsIntegrationService(IOptions<GalralinReportingOptions> options) : IGalralinReportsIntegrationService
{
    private readonly ConcurrentDictionary<string, byte[]> layouts = new();

    public ReportListResult GetReports() => new(options.Value.GetReportInfos());

    public Task<ReportListResult> GetReportsAsync() => Task.FromResult(GetReports());

    public Task<GetReportResult> GetReportContentAsync(string name)
    {
        var report = Find(name);
        return Task.FromResult(report == null ? null : new GetReportResult(report, layouts.GetValueOrDefault(name)));
    }

    public async Task CreateOrUpdateAsync(string name, IRemoteStreamContent content)
    {
        if (Find(name) == null)
        {
            throw new InvalidOperationException($"No report is named '{name}'.");
        }

        using var stream = new MemoryStream();
        await content.GetStream().CopyToAsync(stream);
        layouts[name] = stream.ToArray();
    }

    public FindReportResult FindReportByName(string name)
    {
        var report = Find(name);
        return new FindReportResult(report != null, report);
    }

    private GalralinReportInfo Find(string name) => options.Value.GetReportInfos().FirstOrDefault(x => x.Name == name);
}
