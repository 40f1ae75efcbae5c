/*
 * Event-date query filter whose start and end setters widen any given moment to whole-day bounds.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DravaLix.Mobile.Domain.DTOs
{
    public class EventDateFilterDto
    {
        private DateTime? startDateUtc;
        private DateTime? endDateUtc;

        [JsonProperty(PropertyName = "countrycode")]
        public IEnumerable<string> Countries { get; set; }
        public int Volatility { get; set; }
        [JsonProperty(PropertyName = "start")]
        public DateTime? StartDateUtc { 
            get => startDateUtc; 
            // A time of day such as 14:30 becomes 00:00:00 of that day, and the new value has
            // Unspecified kind.
            set { if (value == null) startDateUtc = value; else startDateUtc = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 0, 0, 0); } 
        }
        [JsonProperty(PropertyName = "end")]
        public DateTime? EndDateUtc { 
            get => endDateUtc; 
            // Becomes 23:59:59 of the given day, and null passes through unchanged.
            set { if (value == null) endDateUtc = value; else endDateUtc = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 23, 59, 59); } 
        }
        public int View { get; set; }
    }
}
