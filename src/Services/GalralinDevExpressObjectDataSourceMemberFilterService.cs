/*
 * Narrows the members offered for an object data source. For a type listed by the wizard type
 * provider, only methods with no parameters remain, so properties, fields and parameterized
 * methods are dropped. Other types keep every member.
 */
using DevExpress.DataAccess.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ixtetor.Galralin.AspNetCore.Mvc.DevExpress.Services;

public class GalralinDevExpressObjectDataSourceMemberFilterService : IObjectDataSourceMemberFilterService
{
    private readonly IObjectDataSourceWizardTypeProvider wizardTypeProvider;

    public GalralinDevExpressObjectDataSourceMemberFilterService(
        IObjectDataSourceWizardTypeProvider wizardTypeProvider
    )
    {
        this.wizardTypeProvider = wizardTypeProvider ?? throw new ArgumentNullException(nameof(wizardTypeProvider));
    }
    /// <summary>
    /// Keeps only methods without parameters
    /// </summary>
    public IEnumerable<MemberInfo> Filter(Type dataSourceType, IEnumerable<MemberInfo> members)
    {
        if (wizardTypeProvider.GetAvailableTypes(null).Contains(dataSourceType))
        {
            // Both OfType and Where are deferred, so the filtering runs only when the caller
            // enumerates the result.
            return members.OfType<MethodInfo>()
                .Where(x=> !x.GetParameters().Any());
        }

        return members;
    }
}
