/*
 * Provides the report layout service by returning a new CompanyHeader report, wrapped in an
 * already completed task.
 */
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Reports;
using Ixtetor.Galralin.DependencyInjection;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services
{
    [Dependency(TryRegister = true)]
    public class DefaultReportLayoutService : IReportLayoutService, ISingletonDependency
    {
        /// <summary>
        /// The landscape flag is not read, so every call returns the same header type regardless of
        /// orientation.
        /// </summary>
        public Task<XtraReport> GetCompanyHeaderAsync(bool landscape = false) =>
            Task.FromResult<XtraReport>(new CompanyHeader());
    }
}
