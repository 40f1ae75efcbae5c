/*
 * Push connection contract: ConnectAsync opens the connection for the given assets and push type,
 * and Disconnect ends it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Enums;

namespace DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Manager
{
    public interface ITTPushManager
    {
        Task ConnectAsync(IList<Asset> assets, TTPushType pushType);

        void Disconnect();
    }
}
