/*
 * Stand-in for the reporting toolkit's SQL connection: a name with its connection parameters.
 */
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DataAccess.Sql;

public class SqlDataConnection(string name, DataConnectionParametersBase connectionParameters)
{
    public string Name { get; } = name;

    public DataConnectionParametersBase ConnectionParameters { get; } = connectionParameters;
}
