/*
 * A calendar event apart from any date, which EventResponseMapper copies property for property
 * into the domain Event. Country and event type arrive both as ids and as display texts, and
 * Potency, IsSpeech and IsReport are nullable, so they may be absent.
 */
using System;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class EventResponse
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

        public bool? IsSpeech { get; set; }

        public bool? IsReport { get; set; }

        public string RiseType { get; set; }
    }
}
