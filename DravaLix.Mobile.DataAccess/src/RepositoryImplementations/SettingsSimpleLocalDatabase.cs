/*
 * Opens its own connection to the same database file the factory uses, apart from the shared
 * connection, and resolves the configuration through the service locator. The constructor blocks
 * until the settings table exists, and reads return the raw SettingsDb row without mapping.
 */
using DravaLix.Mobile.DataAccess.Configuration;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.Framework.IoC;
using SQLite;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace DravaLix.Mobile.DataAccess.RepositoryImplementations
{
    public class SettingsSimpleLocalDatabase : IDisposable
    {

        private readonly IDatabaseConfiguration iDatabaseConfiguration;
        readonly SQLiteAsyncConnection database;

        public SettingsSimpleLocalDatabase()
        {
            iDatabaseConfiguration = ServiceLocator.Resolve<IDatabaseConfiguration>();
            string localDatabaseName = iDatabaseConfiguration.LocalDatabaseName;
            string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{localDatabaseName}.db3");
            database = new SQLiteAsyncConnection(dbPath);
            // Wait blocks the calling thread, and any creation error surfaces here wrapped in an
            // AggregateException.
            database.CreateTableAsync<SettingsDb>().Wait();
        }

        public void Dispose()
        {
            // Dispose returns without waiting for the close to finish.
            database.CloseAsync();
        }

        public Task<SettingsDb> GetItemsAsync()
        {
            // Gives null when no settings row has been saved.
            return database.Table<SettingsDb>().FirstOrDefaultAsync();
        }
    }
}
