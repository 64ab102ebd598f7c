/*
 * Stand-in for the reporting toolkit's report storage base: where the designer lists, reads and
 * saves report layouts. Each member is meant to be overridden; the base bodies are plain.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Web.Extensions;

public class ReportStorageWebExtension
{
    public virtual bool CanSetData(string url) => false;

    public virtual bool IsValidUrl(string url) => false;

    public virtual byte[] GetData(string url) => null;

    public virtual Task<byte[]> GetDataAsync(string url) => Task.FromResult(GetData(url));

    public virtual Dictionary<string, string> GetUrls() => new();

    public virtual Task<Dictionary<string, string>> GetUrlsAsync() => Task.FromResult(GetUrls());

    public virtual void SetData(XtraReport report, string url)
    {
    }

    public virtual Task SetDataAsync(XtraReport report, string url)
    {
        SetData(report, url);
        return Task.CompletedTask;
    }

    public virtual Task SetDataAsync(XtraReport report, Stream stream)
    {
        report.SaveLayoutToXml(stream);
        return Task.CompletedTask;
    }

    public virtual string SetNewData(XtraReport report, string defaultUrl) => defaultUrl;

    public virtual Task<string> SetNewDataAsync(XtraReport report, string defaultUrl) =>
        Task.FromResult(SetNewData(report, defaultUrl));

    public virtual Task AfterGetDataAsync(string url, XtraReport report) => Task.CompletedTask;
}
