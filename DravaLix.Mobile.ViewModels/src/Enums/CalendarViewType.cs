namespace DravaLix.Mobile.ViewModels.Enums
{
    /// <summary>
    /// The calendar's "view" parameter: Now asks for the events around the present moment, Past
    /// for those between the filter's start and end dates.
    /// </summary>
    public static class CalendarViewType
    {
        public const int Now = 0;
        public const int Past = 1;
    }
}
