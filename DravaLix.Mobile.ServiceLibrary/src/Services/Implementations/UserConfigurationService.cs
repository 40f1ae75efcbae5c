/*
 * Reads and writes user settings in the CrossSettings store of Plugin.Settings. Each key is user_
 * followed by the getter's name, e.g. user_CurrentCulture. Strings are stored as they are,
 * switches as the text bool.ToString gives, and id lists as JSON made by IConvert. Because a key
 * comes from nameof, renaming a getter changes its key and leaves values saved earlier unread.
 */
using System.Collections.Generic;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
    /// <summary>
    /// Keeps the user's choices in the app settings under "user_" keys; lists are stored as JSON
    /// and switches are off until set.
    /// </summary>
    public class UserConfigurationService : IUserConfigurationService
    {
        /// <summary>
        /// Get and Set join this to each name with an underscore.
        /// </summary>
        private const string keyPrefix = "user";

        private readonly IConvert iConvert;

        public UserConfigurationService(IConvert iConvert)
        {
            this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
        }

        public IEnumerable<string> GetUserFilteredAssets() => GetList(nameof(GetUserFilteredAssets));

        /// <summary>
        /// Stores under the getter's name, not the updater's, so GetUserFilteredAssets reads back
        /// exactly what this writes.
        /// </summary>
        public void UpdateUserFilteredAssets(IEnumerable<string> assetIds) => SetList(nameof(GetUserFilteredAssets), assetIds);

        public IEnumerable<string> GetUserFilteredNewsTags() => GetList(nameof(GetUserFilteredNewsTags));

        /// <summary>
        /// Same pairing as the assets: the key is the getter's name.
        /// </summary>
        public void UpdateUserFilteredNewsTags(IEnumerable<string> tagIds) => SetList(nameof(GetUserFilteredNewsTags), tagIds);

        /// <summary>
        /// Null until first set.
        /// </summary>
        public string CurrentTwoLetterISOLanguageName
        {
            get => Get(nameof(CurrentTwoLetterISOLanguageName));
            set => Set(nameof(CurrentTwoLetterISOLanguageName), value);
        }

        public string CurrentCulture
        {
            get => Get(nameof(CurrentCulture));
            set => Set(nameof(CurrentCulture), value);
        }

        public bool LocaltimezoneIsActive
        {
            // Only the exact text True reads as on; a missing value, False or any other text reads
            // as false. bool.ToString writes True or False, so a value set here reads back as set.
            get => Get(nameof(LocaltimezoneIsActive)) == bool.TrueString;
            set => Set(nameof(LocaltimezoneIsActive), value.ToString());
        }

        public bool CalendarNotificationsIsActive
        {
            get => Get(nameof(CalendarNotificationsIsActive)) == bool.TrueString;
            set => Set(nameof(CalendarNotificationsIsActive), value.ToString());
        }

        private IEnumerable<string> GetList(string key)
        {
            var value = Get(key);
            // A key that was never set gives null, not an empty list, so callers must handle both.
            return value == null ? null : iConvert.DeserializeObject<List<string>>(value);
        }

        /// <summary>
        /// Each update replaces the whole stored list with the serialized text of the given values.
        /// </summary>
        private void SetList(string key, IEnumerable<string> values) => Set(key, iConvert.SerializeObject(values));

        /// <summary>
        /// Static, with null as the default: a missing key reads as null. The store is reached
        /// through CrossSettings.Current, so every instance of this class reads and writes the same
        /// values.
        /// </summary>
        private static string Get(string key) => Plugin.Settings.CrossSettings.Current.GetValueOrDefault($"{keyPrefix}_{key}", (string)null);

        /// <summary>
        /// Overwrites any earlier value under the same key.
        /// </summary>
        private static void Set(string key, string value) => Plugin.Settings.CrossSettings.Current.AddOrUpdateValue($"{keyPrefix}_{key}", value);
    }
}
