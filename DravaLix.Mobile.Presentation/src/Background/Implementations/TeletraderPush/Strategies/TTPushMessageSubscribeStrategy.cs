/*
 * Handles price messages on the per-asset symbol channels. It turns the raw CometD message into a
 * TTPushResponse, maps that to a Tick, and broadcasts the tick under the TTPushData message to
 * subscribers listening for ITTPushSender.
 */
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Strategies;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Models;
using DravaLix.Mobile.ViewModels.Contracts;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models.Response;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;
using System.Linq;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Strategies
{
    /// <summary>
    /// Implementing ITTPushSender lets this instance act as the sender in iMessaging.Send.
    /// </summary>
    public class TTPushMessageSubscribeStrategy : ITTPushMessageStrategy, ITTPushSender
    {
        #region |   Members   |

        private readonly IConvert iConvert;
        private readonly IMessaging iMessaging;
        private readonly ITTPushResponseMapper iTTPushResponseMapper;

        #endregion

        #region |  Init  |

        public TTPushMessageSubscribeStrategy(IConvert iConvert,
                                              IMessaging iMessaging,
                                              ITTPushResponseMapper iTTPushResponseMapper)
        {
            this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            this.iTTPushResponseMapper = Guard.ArgumentNotNullAndReturn(iTTPushResponseMapper, nameof(iTTPushResponseMapper));
        }

        #endregion

        #region |   Functions   |

        public bool IsMatch(string channelId)
        {
            // The prefix match ignores case, so "/teletrader/symbols/12345" and the bare base path
            // both match; this is how every asset channel reaches this single strategy.
            return channelId.StartsWith(TTPushChannel.Subscribe, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public void Execute(IClientSessionChannel channel, IMessage message)
        {
            // Serializing and then deserializing is a round trip through IConvert that maps the
            // message's fields onto the typed TTPushResponse.
            var serializedData = iConvert.SerializeObject(message);

            var ttPushResponse = iConvert.DeserializeObject<TTPushResponse>(serializedData);

            // A message without Data, or with an empty Last value, produces no tick. A mapper
            // result of null is dropped as well.
            if (ttPushResponse.Data != null &&
                !ttPushResponse.Data.Last.IsNullOrEmpty())
            {
                var tick = iTTPushResponseMapper.Convert(ttPushResponse);

                if (tick != null)
                {
                    iMessaging.Send<ITTPushSender, Tick>(this, Constants.Messages.TTPushData, tick);
                }
            }
        }

        #endregion
    }
}
