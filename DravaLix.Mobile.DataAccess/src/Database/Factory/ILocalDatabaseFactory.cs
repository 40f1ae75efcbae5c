/*
 * Contract for handing out the async SQLite connection for local storage.
 */
using System.Threading.Tasks;
using SQLite;

namespace DravaLix.Mobile.DataAccess.Database.Factory
{
    public interface ILocalDatabaseFactory
    {
        Task<SQLiteAsyncConnection> GetDatabaseAsync();
    }
}
