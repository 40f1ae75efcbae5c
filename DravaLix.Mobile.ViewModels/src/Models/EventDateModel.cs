/*
 * Bindable model of one calendar event with its scheduled time, country, volatility, reported
 * figures and content. Every property except Id sets its value through ChangePropertyValue.
 * NotificationCalendarCommand toggles IsSubscribedToNotification and uses EventId, not Id, both
 * for subscribing and for the local subscribed-event store.
 */
using DravaLix.Mobile.ViewModels.Base;
using System;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class EventDateModel : BindableBase
    {
        /// <summary>
        /// Plain auto-property, so unlike the others it does not go through ChangePropertyValue.
        /// The notification command never reads it.
        /// </summary>
        public Guid Id { get; set; }

        private string eventName;
        public string EventName
        {
            get { return eventName; }
            set { this.ChangePropertyValue(ref eventName, value); }
        }

        /// <summary>
        /// Key used by NotificationCalendarCommand for Subscribe and Unsubscribe, for the local
        /// store lookup and delete, and in its error messages.
        /// </summary>
        private Guid eventId;
        public Guid EventId
        {
            get { return eventId; }
            set { this.ChangePropertyValue(ref eventId, value); }
        }

        private string countryCode;
        public string CountryCode
        {
            get { return countryCode; }
            set { this.ChangePropertyValue(ref countryCode, value); }
        }

        /// <summary>
        /// Stored as given. The Utc in the name is not enforced, so DateTime.Kind depends on the
        /// caller.
        /// </summary>
        private DateTime dateUtc;
        public DateTime DateUtc
        {
            get { return dateUtc; }
            set { this.ChangePropertyValue(ref dateUtc, value); }
        }

        /// <summary>
        /// Null means no value. CalendarFilterDto carries a nullable Volatility of the same type.
        /// </summary>
        private int? volatility;
        public int? Volatility
        {
            get { return volatility; }
            set { this.ChangePropertyValue(ref volatility, value); }
        }

        /// <summary>
        /// Each figure is nullable, so a missing value stays null rather than becoming zero.
        /// </summary>
        private decimal? actual;
        public decimal? Actual
        {
            get { return actual; }
            set { this.ChangePropertyValue(ref actual, value); }
        }

        private decimal? consensus;
        public decimal? Consensus
        {
            get { return consensus; }
            set { this.ChangePropertyValue(ref consensus, value); }
        }

        private decimal? previous;
        public decimal? Previous
        {
            get { return previous; }
            set { this.ChangePropertyValue(ref previous, value); }
        }

        private string symbol;
        public string Symbol
        {
            get { return symbol; }
            set { this.ChangePropertyValue(ref symbol, value); }
        }

        private string potencySymbol;
        public string PotencySymbol
        {
            get { return potencySymbol; }
            set { this.ChangePropertyValue(ref potencySymbol, value); }
        }

        /// <summary>
        /// Three states: true, false, or null when unset.
        /// </summary>
        private bool? isBetterThanExpected;
        public bool? IsBetterThanExpected
        {
            get { return isBetterThanExpected; }
            set { this.ChangePropertyValue(ref isBetterThanExpected, value); }
        }

        /// <summary>
        /// Flipped before the subscription call and flipped back by the command's error path, so it
        /// can briefly differ from the stored state.
        /// </summary>
        private bool isSubscribedToNotification;
        public bool IsSubscribedToNotification
        {
            get { return isSubscribedToNotification; }
            set { this.ChangePropertyValue(ref isSubscribedToNotification, value); }
        }

        private string htmlContent;
        public string HtmlContent
        {
            get { return htmlContent; }
            set { this.ChangePropertyValue(ref htmlContent, value); }
        }

        private string url;
        public string Url
        {
            get { return url; }
            set { this.ChangePropertyValue(ref url, value); }
        }

        private string displayedContent;
        public string DisplayedContent
        {
            get { return displayedContent; }
            set { this.ChangePropertyValue(ref displayedContent, value); }
        }

        /// <summary>
        /// A null EventName gives just "Title = ".
        /// </summary>
        public override string ToString()
        {
            return $"Title = {EventName}";
        }
    }
}
