/*
 * App settings: the chosen language as both an id and a code.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class SettingsApp
    {
        public Guid LanguageId { get; set; }
        public string LanguageCode { get; set; }
    }
}
