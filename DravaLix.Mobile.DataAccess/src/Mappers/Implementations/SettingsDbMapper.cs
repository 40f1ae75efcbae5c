/*
 * Copies the language id and code one field at a time between SettingsApp and the SettingsDb row,
 * in both directions. A null input returns null instead of an empty object.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.DataAccess.Mappers.Implementations
{
    public class SettingsDbMapper : ISettingsDbMapper
    {
        public SettingsDb Convert(SettingsApp source)
        {
            // Returns null, as the other mappers here do, rather than a row with default values.
            if (source == null)
            {
                return null;
            }
            return new SettingsDb
            {
                LanguageId = source.LanguageId,
                LanguageCode = source.LanguageCode
            };
        }

        public SettingsApp Convert(SettingsDb source)
        {
            if (source == null)
            {
                return null;
            }
            return new SettingsApp
            {
                LanguageId = source.LanguageId,
                LanguageCode = source.LanguageCode
            };
        }
    }
}
