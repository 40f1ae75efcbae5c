/*
 * Queued event asking the push task to connect; it holds the assets and push type taken from a
 * PushSubscribeDto until ConnectAsync receives them.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Events;
using DravaLix.Mobile.ViewModels.Enums;
using System.Collections.Generic;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Events
{
	public class TTPushBackgroundEventSubscribe : ITTPushBackgroundEvent
	{
		#region |  Properties  |

		public IList<Asset> Assets { get; set; }
		public TTPushType PushType { get; set; }

		#endregion
	}
}
