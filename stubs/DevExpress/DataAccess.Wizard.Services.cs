/*
 * Stand-in for the reporting toolkit's connection provider service, which loads a connection by
 * name.
 */
using DevExpress.DataAccess.Sql;

namespace DevExpress.DataAccess.Wizard.Services;

public interface IConnectionProviderService
{
    SqlDataConnection LoadConnection(string connectionName);
}
