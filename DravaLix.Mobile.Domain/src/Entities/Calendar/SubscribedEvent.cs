/*
 * Slim subscription record holding only an event's Id and Name; ToString prints both.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities.Calendar
{
    public class SubscribedEvent
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public override string ToString() => $"Id={Id}; Name={Name}";
    }
}
