/*
 * Calendar event definition: its country, type, potency, currency, kind flags and whether the user
 * subscribed. Each EventDate holds one Event, and a subscription is saved by passing an Event to
 * ISubscribedEventLocalDatabase.SaveAsync.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities.Calendar
{
    public class Event
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HTMLDescription { get; set; }
        public Guid CountryId { get; set; }
        public string InternationalCountryCode { get; set; }
        public string CountryName { get; set; }
        public Guid EventTypeId { get; set; }
        public string EventTypeDescription { get; set; }
        public int? Potency { get; set; }
        public string PotencySymbol { get; set; }
        public string CurrencyId { get; set; }
        public string CurrencySymbol { get; set; }
        public string Symbol { get; set; }
        /// <summary>
        /// These flags are nullable, so null means not stated, which is distinct from false.
        /// </summary>
        public bool? IsSpeech { get; set; }
        public bool? IsReport { get; set; }
        public string RiseType { get; set; }
        public bool IsSubscribed { get; set; }

    }
}
