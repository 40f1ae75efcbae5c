/*
 * Contract for anything exposing a badge count held as a string.
 */
namespace DravaLix.Mobile.ViewModels.Base.Contracts
{
    public interface IHasBadge
    {
        string Count { get; set; }
    }
}
