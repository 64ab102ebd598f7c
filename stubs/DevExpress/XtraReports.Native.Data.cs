/*
 * Stand-in for the reporting toolkit's data source enumerator: a report's data source and, when
 * asked, those of its subreports' reports, each once.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native.Data;

public class UniqueDataSourceEnumerator
{
    public IEnumerable<object> EnumerateDataSources(XtraReport report, bool includeSubreports)
    {
        var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
        return Enumerate(report).Where(seen.Add).ToList();

        IEnumerable<object> Enumerate(XtraReport current)
        {
            var sources = current.DataSource == null ? [] : new[] { current.DataSource };
            return includeSubreports
                ? sources.Concat(current.Subreports.Where(s => s.ReportSource != null).SelectMany(s => Enumerate(s.ReportSource)))
                : sources;
        }
    }
}
