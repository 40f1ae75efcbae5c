/*
 * One calendar day as an observable list of events, labelled by two preformatted date strings. The
 * first constructor copies the given events into the collection and throws ArgumentNullException
 * if events is null. The second constructor starts with an empty list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class CalendarDayModel : ObservableCollection<EventDateModel>
    {
        public CalendarDayModel(string date, string shortDate, IEnumerable<EventDateModel> events) : base(events)
        {
            Date = date;
            ShortDate = shortDate;
        }

        public CalendarDayModel(string date, string shortDate) : base()
        {
            Date = date;
            ShortDate = shortDate;
        }

        public string Date { get; set; }
        public string ShortDate { get; set; }
    }
}
