/*
 * View choices: current, range, day, week or month, with values 0 to 4.
 */
namespace DravaLix.Mobile.Domain.Enums
{
    public enum ViewParam
    {
        Current,
        Range,
        Day,
        Week,
        Month
    }
}
