/*
 * Exception carrying only a message, named for calendar notification failures.
 */
using System;
namespace DravaLix.Mobile.ServiceLibrary.Exceptions
{
    public class CalendarNotificationException : Exception
    {
        public CalendarNotificationException(string message) : base(message)
        {

        }
    }
}
