/*
 * Reads, saves and deletes asset rows through the shared connection from the factory, converting
 * between AssetDb and Asset with the mapper. A read builds a table query, narrows it with
 * predicates from the optional filter, caps it with Take, then maps the rows. Read errors are
 * logged and give null, while SaveAsync, ClearAsync and GetByIdAsync let exceptions reach the
 * caller.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.DataAccess.Database.Factory;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Practices.Common.Standard.Utility;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace DravaLix.Mobile.DataAccess.RepositoryImplementations
{
    public class AssetLocalDatabase : IAssetLocalDatabase
    {
        private readonly IAssetDbMapper iAssetDbMapper;
        private readonly ILocalDatabaseFactory iLocalDatabaseFactory;
        private readonly ILogger iLogger;

        public AssetLocalDatabase(IAssetDbMapper iAssetDbMapper, ILocalDatabaseFactory iLocalDatabaseFactory, ILogger iLogger)
        {
            this.iAssetDbMapper = Guard.ArgumentNotNullAndReturn(iAssetDbMapper, nameof(iAssetDbMapper));
            this.iLocalDatabaseFactory = Guard.ArgumentNotNullAndReturn(iLocalDatabaseFactory, nameof(iLocalDatabaseFactory));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        /// <summary>
        /// A null filter adds no predicates and no Take, so every asset row is returned.
        /// </summary>
        public async Task<IEnumerable<Asset>> GetAsync() => await GetAsync(null);

        public async Task<IEnumerable<Asset>> GetAsync(AssetFilterDto filterDto)
        {
            try
            {
                AsyncTableQuery<AssetDb> filteredAssets = (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<AssetDb>();

                // Each predicate adds a Where, so a row must match all of them.
                foreach (var p in GetPredicates(filterDto))
                    filteredAssets = filteredAssets.Where(p);

                // Only applied when a filter is given and its Take is set; Take = 5 returns at
                // most five rows.
                if (filterDto?.Take.HasValue ?? false)
                    filteredAssets = filteredAssets.Take(filterDto.Take.Value);

                var assets = await filteredAssets.ToListAsync();

                // Select is lazy, so the mapper runs when the caller enumerates the result,
                // outside this try block.
                return assets?.Select(x => iAssetDbMapper.Convert(x));
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, "Error getting items");
                // Null marks a failed read, unlike an empty sequence, which means no matching
                // rows.
                return null;
            }
        }

        public async Task SaveAsync(IEnumerable<Asset> items)
        {
            IEnumerable<AssetDb> dbEntities = items?.Select(x => iAssetDbMapper.Convert(x));
            // The second argument runs every insert in one transaction, so a failing row leaves
            // none of the batch stored.
            await (await this.iLocalDatabaseFactory.GetDatabaseAsync()).InsertAllAsync(dbEntities, true);
        }

        public async Task ClearAsync()
        {
            var db = await iLocalDatabaseFactory.GetDatabaseAsync();

            // Relies on the table being named after the AssetDb class.
            string tableName = typeof(AssetDb).Name;
            await db.ExecuteAsync($"DELETE FROM {tableName}");
        }

        #region Private methods

        IEnumerable<Expression<Func<AssetDb, bool>>> GetPredicates(AssetFilterDto filter)
        {
            var predicates = new List<Expression<Func<AssetDb, bool>>>();
            // No filter means an empty list, so the query is not narrowed.
            if (filter == null)
                return predicates;

            // AssetIds
            if (!(filter.AssetIds?.IsNullOrEmpty() ?? true))
                predicates.Add(x => filter.AssetIds.Contains(x.Id));

            return predicates;
        }

        public async Task<Asset> GetByIdAsync(string id)
        {
            // A null id returns null without opening the database.
            if (id == null)
            {
                return null;
            }

            var asset = await (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<AssetDb>()
                .FirstOrDefaultAsync(a => a.Id == id);
            // A missing row comes back as null and the mapper returns null for it.
            return iAssetDbMapper.Convert(asset);
        }

        #endregion
    }
}
