/*
 * Contract with one synchronous and one asynchronous method, each given an XtraReport to process.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;
using System.Threading.Tasks;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public interface IObjectDataSourceInjector
{
    void Process(XtraReport report);
    Task ProcessAsync(XtraReport report);
}
