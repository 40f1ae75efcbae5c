namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract
{
    /// <summary>
    /// Sender of the "CalendarPush" message.
    /// </summary>
    public interface ICalendarPushSender
    {
    }
}
