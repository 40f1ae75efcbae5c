/*
 * Model contract with a flag choosing whether it shows as a text ad.
 */
namespace DravaLix.Mobile.ViewModels.Contracts
{
    public interface IAdModel
    {
        bool ShowAsTextAd { get; set; }
    }
}
