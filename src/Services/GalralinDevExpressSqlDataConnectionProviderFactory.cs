/*
 * Hands out the connection provider service that the container injected, so every factory call in
 * a scope returns that same instance rather than building a new one.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Web;
using DevExpress.DataAccess.Wizard.Services;
using Microsoft.AspNetCore.Http;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressSqlDataConnectionProviderFactory : IConnectionProviderFactory
{
    private readonly IConnectionProviderService connectionProviderService;

    public GalralinDevExpressSqlDataConnectionProviderFactory(IConnectionProviderService connectionProviderService)
    {
        this.connectionProviderService = connectionProviderService;
    }

    public IConnectionProviderService Create()
    {
        return connectionProviderService;
    }
}
