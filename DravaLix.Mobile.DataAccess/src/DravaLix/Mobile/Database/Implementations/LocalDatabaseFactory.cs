/*
 * Hands out one SQLite connection that every instance shares, opening a file named after the
 * configured database name plus ".db3" in the local application data folder. The connection and
 * the table-creation task live in static fields guarded by a lock, so the first call creates both
 * and later calls reuse them. Every caller awaits the same creation task before it gets the
 * connection, so no query runs before the four tables exist.
 */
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
    public class LocalDatabaseFactory : ILocalDatabaseFactory
    {
        private readonly IDatabaseConfiguration iDatabaseConfiguration;
        /// <summary>
        /// Static, so a second factory built with a different LocalDatabaseName still gets the
        /// connection opened by the first one.
        /// </summary>
        static SQLiteAsyncConnection database;
        static Task initialized;
        static readonly object gate = new object();

        public LocalDatabaseFactory(IDatabaseConfiguration iDatabaseConfiguration)
        {
            this.iDatabaseConfiguration = Guard.ArgumentNotNullAndReturn(iDatabaseConfiguration, nameof(iDatabaseConfiguration));
        }

        public async Task<SQLiteAsyncConnection> GetDatabaseAsync()
        {
            // The first caller opens the connection and starts creating the tables; every caller
            // waits for the tables before it uses the connection.
            SQLiteAsyncConnection connection;
            Task tables;
            lock (gate)
            {
                if (database == null)
                {
                    database = new SQLiteAsyncConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), iDatabaseConfiguration.LocalDatabaseName + ".db3"));
                    // Assigned while the lock is held, so the task is started once;
                    // InitializeDatabase reads the static field set on the line above.
                    initialized = InitializeDatabase();
                }
                (connection, tables) = (database, initialized);
            }
            // Awaited outside the lock, since a lock cannot span an await; if creation failed,
            // every call rethrows the same stored exception.
            await tables;
            return connection;
        }

        private async Task InitializeDatabase()
        {
            await database.CreateTableAsync<AssetDb>();
            await database.CreateTableAsync<SubscribedEventDb>();
            await database.CreateTableAsync<CalendarFilterDb>();
            await database.CreateTableAsync<SettingsDb>();
        }

    }
}
