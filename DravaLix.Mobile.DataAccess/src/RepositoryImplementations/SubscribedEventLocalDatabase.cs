/*
 * Stores the events the user has subscribed to, keyed by the text form of the event Guid, and maps
 * rows back to SubscribedEvent. Reads let database errors reach the caller, while SaveAsync,
 * DeleteAsync and ClearAsync log any error and return normally. A save that breaks a table
 * constraint is treated as the event already being stored and only logs a warning.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.DataAccess.Database.Factory;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Practices.Common.Standard.Utility;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DravaLix.Mobile.DataAccess.RepositoryImplementations
{
    public class SubscribedEventLocalDatabase : ISubscribedEventLocalDatabase
    {
        private readonly ISubscribedEventDbMapper iSubscribedEventDbMapper;
        private readonly ILocalDatabaseFactory iLocalDatabaseFactory;
        private readonly ILogger iLogger;

        public SubscribedEventLocalDatabase(ISubscribedEventDbMapper iSubscribedEventDbMapper, ILocalDatabaseFactory iLocalDatabaseFactory, ILogger iLogger)
        {
            this.iSubscribedEventDbMapper = Guard.ArgumentNotNullAndReturn(iSubscribedEventDbMapper, nameof(iSubscribedEventDbMapper));
            this.iLocalDatabaseFactory = Guard.ArgumentNotNullAndReturn(iLocalDatabaseFactory, nameof(iLocalDatabaseFactory));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public async Task<IEnumerable<SubscribedEvent>> GetAsync()
        {
            // The rows are loaded into a list here, but Select is lazy, so the mapper runs again
            // each time the result is enumerated.
            var subscribedEvents = (await (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<SubscribedEventDb>().ToListAsync())
                .Select(x => iSubscribedEventDbMapper.Convert(x));
            // Enumerating for the log message maps every row once; with no rows the joined text is
            // empty.
            iLogger.LogDebug($"Saved subscribed events: {string.Join(", ", subscribedEvents.Select(s => s.ToString()).ToArray())}");
            return subscribedEvents;
        }

        public async Task<SubscribedEvent> GetByIdAsync(Guid eventId)
        {
            // The Guid is compared as text, so a lookup finds a row only when it was stored in the
            // same string form.
            var id = eventId.ToString();
            var subscribedEvent = await (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<SubscribedEventDb>().FirstOrDefaultAsync(x => x.Id == id);
            var subscribedEventEntity = iSubscribedEventDbMapper.Convert(subscribedEvent);
            // Null means the event is not stored, and the message logged says so.
            if (subscribedEventEntity != null)
                iLogger.LogDebug($"Event with Id {id} is saved.");
            else
                iLogger.LogDebug($"Event with Id {id} is NOT saved.");

            return subscribedEventEntity;
        }

        public async Task SaveAsync(Event @event)
        {
            try
            {
                var dbEntity = iSubscribedEventDbMapper.Convert(@event);
                await (await this.iLocalDatabaseFactory.GetDatabaseAsync()).InsertAsync(dbEntity);
                iLogger.LogDebug($"Saving subscribed event {@event.Id}.");
            }
            catch (SQLiteException ex)
            {
                // A constraint failure on insert is read as a duplicate save; it is logged as a
                // warning and the method returns without error.
                if (ex.Result == SQLite3.Result.Constraint)
                {
                    iLogger.LogWarning($"This event with id {@event.Id} is already saved.");
                    return;
                }

                // Any other SQLite error is logged and not rethrown, so the caller cannot tell the
                // save failed.
                iLogger.LogError(ex, ex.Message);

            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, ex.Message);
            }
        }

        public async Task DeleteAsync(Guid eventId)
        {
            try
            {
                // Deletes by primary key using the Guid's text form; a missing id deletes nothing,
                // yet the debug message is still written.
                await (await this.iLocalDatabaseFactory.GetDatabaseAsync()).DeleteAsync<SubscribedEventDb>(eventId.ToString());
                iLogger.LogDebug($"Deleting subscribed event {eventId}.");
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, ex.Message);
            }
        }

        public async Task ClearAsync()
        {
            try
            {
                var db = await iLocalDatabaseFactory.GetDatabaseAsync();

                string tableName = typeof(SubscribedEventDb).Name;
                // Removes every subscribed event; a failure is logged and swallowed, so the caller
                // sees no error.
                await db.ExecuteAsync($"DELETE FROM {tableName}");
                iLogger.LogDebug("Deleting all subscribed events.");
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, ex.Message);
            }
        }

    }
}
