/*
 * Takes HTML content and returns it with styling applied.
 */
namespace DravaLix.Mobile.ViewModels.Services.Contracts
{
    public interface IHtmlStylerService
    {
        string ApplyStyle(string htmlContent);
    }
}
