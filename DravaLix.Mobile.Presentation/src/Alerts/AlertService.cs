using System.Threading.Tasks;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Alerts
{
    /// <summary>
    /// Shows alerts over the page on screen; with no cancel text the alert gets an OK button.
    /// </summary>
    public class AlertService : IAlertService
    {
        public Task ShowAsync(string title, string message, string cancel = null)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancel ?? "OK");
        }

        public Task<bool> ShowAsync(string title, string message, string accept, string cancel)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> ShowActionSheetAsync(string title, string cancel, string destruction, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons);
        }
    }
}
