/*
 * Navigation payload for event pages holding the event list and a current position. Nothing here
 * checks the position against the list's bounds.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class EventDateNavigationDto : INavigationArgs<EventDateModel>
    {
        public int CurrentPosition { get; set; }
        public IList<EventDateModel> Result { get; set; }
    }
}
