/*
 * Passes a back-press handler and gets a bool in return.
 */
using System;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IPopupUtilsService
    {
        bool SendBackPressed(Action handler);
    }
}
