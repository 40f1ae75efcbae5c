/*
 * Contract for converting between the domain SettingsApp and its stored SettingsDb row.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.DataAccess.Mappers.Contracts
{
    public interface ISettingsDbMapper
    {
        SettingsDb Convert(SettingsApp source);
        SettingsApp Convert(SettingsDb source);
    }
}
