/*
 * Gives the SQL data source wizard its connection choices; as written it lists no connections and
 * resolves no name, whatever the stored configuration holds.
 */
using System.Collections.Generic;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressSqlDataSourceWizardConnectionStringsProvider : IDataSourceWizardConnectionStringsProvider
{
    private IConfiguration Configuration { get; }

    public GalralinDevExpressSqlDataSourceWizardConnectionStringsProvider(
        IConfiguration configuration)
    {
        Configuration = configuration;
    }

    /// <summary>
    /// Builds a new, empty dictionary on every call, so a caller that changes it cannot affect
    /// later calls.
    /// </summary>
    public Dictionary<string, string> GetConnectionDescriptions()
    {
        return new Dictionary<string, string>();
    }

    /// <summary>
    /// Returns null for every name, including null or empty ones, because the argument is never
    /// inspected.
    /// </summary>
    public DataConnectionParametersBase? GetDataConnectionParameters(string name)
    {
        return null;
    }
}
