/*
 * Opens a link given as a string or a Uri, with or without a launch mode. Only the overload taking
 * a Uri and a mode returns a bool.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Enums;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IBrowser
    {
        Task OpenAsync(string uri);

        Task OpenAsync(string uri, BrowserLaunchMode launchMode);

        Task OpenAsync(Uri uri);

        Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode);
    }
}
