/*
 * Loads a query builder connection by name from the app's configured connection strings. A name
 * with no connection string gives null.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using Microsoft.Extensions.Configuration;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressConnectionProviderService : IConnectionProviderService
{
    private readonly IConfiguration configuration;

    public GalralinDevExpressConnectionProviderService(IConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public SqlDataConnection LoadConnection(string connectionName)
    {
        var connectionString = configuration.GetConnectionString(connectionName);
        if (connectionString == null)
        {
            return null;
        }

        return new SqlDataConnection(connectionName, new CustomStringConnectionParameters(connectionString));
    }
}
