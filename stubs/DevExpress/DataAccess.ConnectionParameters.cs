/*
 * Stand-in for the reporting toolkit's connection parameters: a connection given by its string.
 */
namespace DevExpress.DataAccess.ConnectionParameters;

public abstract class DataConnectionParametersBase
{
}

public class CustomStringConnectionParameters(string connectionString) : DataConnectionParametersBase
{
    public string ConnectionString { get; } = connectionString;
}
