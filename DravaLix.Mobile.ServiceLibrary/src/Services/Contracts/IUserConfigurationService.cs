/*
 * User preference contract: get and replace the filtered asset ids and news tag ids, plus
 * read-write language, culture, local time zone and calendar notification settings.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IUserConfigurationService
    {
        IEnumerable<string> GetUserFilteredAssets();

        void UpdateUserFilteredAssets(IEnumerable<string> assetIds);

        IEnumerable<string> GetUserFilteredNewsTags();

        void UpdateUserFilteredNewsTags(IEnumerable<string> tagIds);

        string CurrentTwoLetterISOLanguageName { get; set; }

        string CurrentCulture { get; set; }

        bool LocaltimezoneIsActive { get; set; }

        bool CalendarNotificationsIsActive { get; set; }
    }
}
