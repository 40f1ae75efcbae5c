/*
 * Dialog contract: a message with one dismiss button, a two-button prompt returning a bool, and an
 * action sheet returning a string.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.Services.Contracts
{
    public interface IAlertService
    {
        Task ShowAsync(string title, string message, string cancel = null);
        Task<bool> ShowAsync(string title, string message, string accept, string cancel);
        Task<string> ShowActionSheetAsync(
            string title,
            string cancel,
            string destruction,
            params string[] buttons);
    }
}
