/*
 * Keeps at most one saved calendar filter. SaveAsync deletes any stored rows and then inserts the
 * new one, and GetAsync maps the first row back. None of the methods catch exceptions, so database
 * errors reach the caller.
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
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace DravaLix.Mobile.DataAccess.RepositoryImplementations
{
    public class CalendarFilterLocalDatabase : ICalendarFilterLocalDatabase
    {
        private readonly ICalendarFilterDbMapper iCalendarFilterDbMapper;
        private readonly ILocalDatabaseFactory iLocalDatabaseFactory;
        private readonly ILogger iLogger;

        public CalendarFilterLocalDatabase(ICalendarFilterDbMapper iCalendarFilterDbMapper, ILocalDatabaseFactory iLocalDatabaseFactory, ILogger iLogger)
        {
            this.iCalendarFilterDbMapper = Guard.ArgumentNotNullAndReturn(iCalendarFilterDbMapper, nameof(iCalendarFilterDbMapper));
            this.iLocalDatabaseFactory = Guard.ArgumentNotNullAndReturn(iLocalDatabaseFactory, nameof(iLocalDatabaseFactory));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public async Task<CalendarFilter> GetAsync()
        {
            // FirstOrDefaultAsync gives null when the table is empty, and that null is handed to
            // the mapper.
            var calendarDb = await (await iLocalDatabaseFactory.GetDatabaseAsync()).Table<CalendarFilterDb>().FirstOrDefaultAsync();
            var calendarFilter = iCalendarFilterDbMapper.Convert(calendarDb);
            iLogger.LogDebug($"Saved calendar filter: {calendarFilter}");
            return calendarFilter;
        }

        public async Task SaveAsync(CalendarFilter calendarFilter)
        {
            var database = await iLocalDatabaseFactory.GetDatabaseAsync();

            // The count check skips the DELETE when the table is empty; the delete and the insert
            // are separate statements with no transaction around them.
            if (await database.Table<CalendarFilterDb>().CountAsync() > 0)
                await this.DeleteAsync();

            var dbEntity = iCalendarFilterDbMapper.Convert(calendarFilter);
            // After the delete this is the only row, so the next GetAsync reads it.
            await database.InsertAsync(dbEntity);
            iLogger.LogDebug($"Saving calendar filter {calendarFilter}.");
        }

        public async Task DeleteAsync()
        {
            var db = await iLocalDatabaseFactory.GetDatabaseAsync();

            string tableName = typeof(CalendarFilterDb).Name;
            // ExecuteAsync returns the number of rows removed, so the debug message is written
            // only when a filter was actually deleted.
            if (await db.ExecuteAsync($"DELETE FROM {tableName}") > 0)
            {
                iLogger.LogDebug("Deleting saved calendar filter.");
            }
        }

    }
}
