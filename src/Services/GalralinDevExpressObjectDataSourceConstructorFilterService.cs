/*
 * Narrows the constructors offered for an object data source. When the type is one the wizard type
 * provider lists, only parameterless constructors remain, and any other type passes through
 * unchanged. The injected provider must not be null.
 */
using DevExpress.DataAccess.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressObjectDataSourceConstructorFilterService : IObjectDataSourceConstructorFilterService
{
    private readonly IObjectDataSourceWizardTypeProvider wizardTypeProvider;

    public GalralinDevExpressObjectDataSourceConstructorFilterService(
        IObjectDataSourceWizardTypeProvider wizardTypeProvider
    )
    {
        this.wizardTypeProvider = wizardTypeProvider ?? throw new ArgumentNullException(nameof(wizardTypeProvider));
    }
    /// <summary>
    /// Filters constructors
    /// </summary>
    public IEnumerable<ConstructorInfo> Filter(Type dataSourceType, IEnumerable<ConstructorInfo> constructors)
    {
        if (wizardTypeProvider.GetAvailableTypes(null).Contains(dataSourceType))
        {
            // A listed type whose constructors all take parameters ends up with an empty sequence.
            return constructors.Where(x => !x.GetParameters().Any());
        }

        return constructors;
    }
}
