/*
 * Stand-in for the reporting toolkit's data source wizard extension points: the connections it
 * offers, the factory of connection providers, and the types, constructors and members that its
 * object data source wizard offers.
 */
using System.Reflection;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Wizard.Services;

namespace DevExpress.DataAccess.Web;

public interface IDataSourceWizardConnectionStringsProvider
{
    Dictionary<string, string> GetConnectionDescriptions();

    DataConnectionParametersBase GetDataConnectionParameters(string name);
}

public interface IConnectionProviderFactory
{
    IConnectionProviderService Create();
}

public interface IObjectDataSourceWizardTypeProvider
{
    IEnumerable<Type> GetAvailableTypes(string context);
}

public interface IObjectDataSourceConstructorFilterService
{
    IEnumerable<ConstructorInfo> Filter(Type dataSourceType, IEnumerable<ConstructorInfo> constructors);
}

public interface IObjectDataSourceMemberFilterService
{
    IEnumerable<MemberInfo> Filter(Type dataSourceType, IEnumerable<MemberInfo> members);
}
