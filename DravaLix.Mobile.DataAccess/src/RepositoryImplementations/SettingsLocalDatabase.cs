/*
 * Keeps a single settings row, replacing it on each save and mapping it back to SettingsApp on
 * read. GetAsync logs any error and returns null, while the save and delete paths let exceptions
 * reach the caller. ClearAsync and the private DeleteAsync run the same DELETE; only DeleteAsync,
 * which SaveAsync uses, logs when rows were removed.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.DataAccess.Database.Factory;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace DravaLix.Mobile.DataAccess.RepositoryImplementations
{
    public class SettingsLocalDatabase : ISettingsLocalDatabase
    {
        private readonly ISettingsDbMapper iSettingsDbMapper;
        private readonly ILocalDatabaseFactory iLocalDatabaseFactory;
        private readonly ILogger iLogger;

        public SettingsLocalDatabase(ISettingsDbMapper iSettingsDbMapper, ILocalDatabaseFactory iLocalDatabaseFactory, ILogger iLogger)
        {
            this.iSettingsDbMapper = Guard.ArgumentNotNullAndReturn(iSettingsDbMapper, nameof(iSettingsDbMapper));
            this.iLocalDatabaseFactory = Guard.ArgumentNotNullAndReturn(iLocalDatabaseFactory, nameof(iLocalDatabaseFactory));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public async Task<SettingsApp> GetAsync()
        {
            try
            {
                // Null when no settings have been saved yet; the mapper receives that null.
                var result = await (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<SettingsDb>().FirstOrDefaultAsync();
                return iSettingsDbMapper.Convert(result);
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, "Error getting items");
                // Callers get null both for a failed read and for whatever the mapper returns on
                // an empty table.
                return null;
            }
        }
        
        public async Task SaveAsync(SettingsApp item)
        {
            var database = await iLocalDatabaseFactory.GetDatabaseAsync();

            // The existing row is removed first so the table holds one settings row after the
            // insert.
            if (await database.Table<SettingsDb>().CountAsync() > 0)
                await this.DeleteAsync();

            var dbEntity = iSettingsDbMapper.Convert(item);
            // Delete and insert run as separate statements, so a failing insert leaves the table
            // empty.
            await database.InsertAsync(dbEntity);
            iLogger.LogDebug($"Saving settings {item}.");
        }

        public async Task ClearAsync()
        {
            var db = await iLocalDatabaseFactory.GetDatabaseAsync();

            string tableName = typeof(SettingsDb).Name;
            // Deletes every row without logging, even when none existed.
            await db.ExecuteAsync($"DELETE FROM {tableName}");
        }

        private async Task DeleteAsync()
        {
            var db = await iLocalDatabaseFactory.GetDatabaseAsync();

            string tableName = typeof(SettingsDb).Name;
            // The return value is the count of deleted rows, so nothing is logged when the table
            // was already empty.
            if (await db.ExecuteAsync($"DELETE FROM {tableName}") > 0)
            {
                iLogger.LogDebug("Deleting saved settings filter.");
            }
        }
    }
}
