/*
 * Row shape for app settings: the chosen language's id and code.
 */
using System;

namespace DravaLix.Mobile.DataAccess.EntityDb
{
    public class SettingsDb
    {
        public Guid LanguageId { get; set; }
        public string LanguageCode { get; set; }
    }
}
