/*
 * One dated occurrence of a calendar event in a REST response: the nested Event describes the
 * event itself, while this object holds when the occurrence falls and its figures. Actual,
 * Consensus, Previous, Revised and Volatility are nullable, so a figure that is not given stays
 * null rather than zero.
 */
using System;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class EventDateResponse
    {
        /// <summary>
        /// Mapped on its own by EventResponseMapper, which gives null when this is null.
        /// </summary>
        public EventResponse Event { get; set; }

        public Guid Id { get; set; }

        public DateTime DateUtc { get; set; }

        public string Comments { get; set; }

        public bool IsPreliminary { get; set; }

        public string PeriodType { get; set; }

        public DateTime? ForPeriod { get; set; }

        public int? Volatility { get; set; }

        public decimal? Actual { get; set; }

        public decimal? Consensus { get; set; }

        public bool HasRelatedContent { get; set; }

        public decimal? Previous { get; set; }

        public decimal? Revised { get; set; }

        public bool IsTentative { get; set; }

        public bool IsAllDay { get; set; }

        public bool? IsBetterThanExpected { get; set; }

        public bool HasNews { get; set; }

        public bool HasRelateds { get; set; }

        public bool HasHistory { get; set; }

        public string UrlSource { get; set; }

        public DateTime? CreateDateUtc { get; set; }
    }
}
