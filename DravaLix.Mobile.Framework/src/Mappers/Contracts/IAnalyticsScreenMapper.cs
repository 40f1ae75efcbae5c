/*
 * Turns view model type names into screen names. AnalyticsTracker skips tracking when the result
 * is null.
 */
namespace DravaLix.Mobile.Framework.Mappers.Contracts
{
    public interface IAnalyticsScreenMapper
    {
        string Convert(string source);
    }
}
