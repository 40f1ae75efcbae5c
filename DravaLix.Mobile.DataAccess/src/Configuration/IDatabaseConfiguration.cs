/*
 * Exposes the name of the local database to data-access code.
 */
namespace DravaLix.Mobile.DataAccess.Configuration
{
    public interface IDatabaseConfiguration
    {
        string LocalDatabaseName { get; }
    }
}
