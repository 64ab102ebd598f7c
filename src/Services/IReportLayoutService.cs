/*
 * Declares how callers asynchronously obtain a company header report, optionally requesting
 * landscape orientation.
 */
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services
{
    public interface IReportLayoutService
    {
        Task<XtraReport> GetCompanyHeaderAsync(bool landscape = false);
    }
}
