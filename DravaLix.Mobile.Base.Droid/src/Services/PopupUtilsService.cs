/*
 * Hands back-button presses to the Rg.Plugins.Popup library with the given handler and returns
 * that library's result.
 */
using System;
using DravaLix.Mobile.Framework.Services.Contracts;
using Rg.Plugins.Popup;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class PopupUtilsService : IPopupUtilsService
    {
        public bool SendBackPressed(Action handler)
        {
            return Popup.SendBackPressed(handler);
        }
    }
}
