/*
 * Stand-in for the reporting toolkit's object data source: holds the data source type until the
 * data of that type takes its place.
 */
namespace DevExpress.DataAccess.ObjectBinding;

public class ObjectDataSource
{
    public object DataSource { get; set; }
}
