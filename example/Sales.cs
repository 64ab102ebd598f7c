/*
 * The example's Sales report: its input (a row count and a region), its output (that region with
 * that many rows) and the provider that computes the output from the input.
 */
using Ixtetor.Galralin.Reporting;
using Ixtetor.Galralin.Reporting.Reports;

namespace Example;

public class SalesInput : IReportInput
{
    public int Count { get; set; }

    public string Region { get; set; }
}

public record SalesRow(int Number, decimal Amount);

public class SalesOutput
{
    public SalesOutput()
    {
    }

    public SalesOutput(SalesInput input)
    {
        Region = input.Region;
        Rows = Enumerable.Range(1, input.Count).Select(n => new SalesRow(n, n * 100m)).ToList();
    }

    public string Region { get; set; }

    public List<SalesRow> Rows { get; set; } = [];
}

public class SalesReportProvider : IGalralinReportProvider
{
    public Task<object> GetAsync(IReportInput input) =>
        Task.FromResult<object>(new SalesOutput(input as SalesInput ?? new SalesInput()));
}
