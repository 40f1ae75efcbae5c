/*
 * One dated occurrence of a calendar Event, with its figures and content flags.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities.Calendar
{
    public class EventDate
    {
        public Event Event { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// DateUtc cannot be null, unlike ForPeriod and CreateDateUtc, which may be.
        /// </summary>
        public DateTime DateUtc { get; set; }
        public string Comments { get; set; }
        public bool IsPreliminary { get; set; }
        public string PeriodType { get; set; }
        public DateTime? ForPeriod { get; set; }
        public int? Volatility { get; set; }
        /// <summary>
        /// Actual, Consensus, Previous and Revised are nullable decimals, where null means no
        /// figure rather than zero.
        /// </summary>
        public decimal? Actual { get; set; }
        public decimal? Consensus { get; set; }
        public bool HasRelatedContent { get; set; }
        public decimal? Previous { get; set; }
        public decimal? Revised { get; set; }
        public bool IsTentative { get; set; }
        public bool IsAllDay { get; set; }
        /// <summary>
        /// Null when no comparison is given, which is separate from a false result.
        /// </summary>
        public bool? IsBetterThanExpected { get; set; }
        public bool HasNews { get; set; }
        public bool HasRelateds { get; set; }
        public bool HasHistory { get; set; }
        public string UrlSource { get; set; }
        public DateTime? CreateDateUtc { get; set; }
    }
}
