/*
 * Contract for a push receiver that identifies its view model by Guid.
 */
using System;
namespace DravaLix.Mobile.ViewModels.Contracts
{
    public interface ITTPushReceiver
    {
        Guid ViewModelId { get; }
    }
}
