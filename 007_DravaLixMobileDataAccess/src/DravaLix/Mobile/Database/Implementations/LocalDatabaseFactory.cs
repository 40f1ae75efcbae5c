using System;
using System.IO;
using System.Threading.Tasks;
using DravaLix.Mobile.DataAccess.Configuration;
using DravaLix.Mobile.DataAccess.Database.Factory;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Practices.Common.Standard.Utility;
using SQLite;

namespace DravaLix.Mobile.Database.Implementations
{
    /// <summary>
    /// Hands out one SQLite connection shared by every instance, because the field is static, so
    /// all repositories work on the same file.
    /// </summary>
    public class LocalDatabaseFactory : ILocalDatabaseFactory
    {
        private readonly IDatabaseConfiguration iDatabaseConfiguration;
        static SQLiteAsyncConnection database;

        public LocalDatabaseFactory(IDatabaseConfiguration iDatabaseConfiguration)
        {
            this.iDatabaseConfiguration = Guard.ArgumentNotNullAndReturn(iDatabaseConfiguration, nameof(iDatabaseConfiguration));
        }

        public async Task<SQLiteAsyncConnection> GetDatabaseAsync()
        {
            // The null check is not locked, so two first callers can both open a connection and
            // create the tables twice.
            if (database == null)
            {
                database = new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), iDatabaseConfiguration.LocalDatabaseName + ".db3"));
                await InitializeDatabase();
            }
            return database;
        }

        /// <summary>
        /// Creates all four tables on first use; CreateTableAsync leaves an existing table alone
        /// and adds any columns that are missing.
        /// </summary>
        private async Task InitializeDatabase()
        {
            await database.CreateTableAsync<AssetDb>();
            await database.CreateTableAsync<SubscribedEventDb>();
            await database.CreateTableAsync<CalendarFilterDb>();
            await database.CreateTableAsync<SettingsDb>();
        }

    }
}
