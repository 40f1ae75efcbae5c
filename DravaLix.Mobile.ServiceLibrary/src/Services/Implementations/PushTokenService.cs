/*
 * Caches a push token in static fields, shared by every instance, and fetches a new one over REST
 * only when none is cached or the cached one has expired. The expiry time is counted from the
 * moment the request was sent plus the token's ExpiresIn seconds. Any exception is logged, and the
 * method then returns null.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
    public class PushTokenService : IPushTokenService
    {
        /// <summary>
        /// Static, so every instance shares the same token and expiry.
        /// </summary>
        private static PushToken currentToken;
        private static DateTime tokenExpirationDate;
        
        private readonly IPushTokenRest iPushTokenRestService;
        private readonly ILogger iLogger;

        public PushTokenService(IPushTokenRest iPushTokenRestService, ILogger iLogger)
        {
            this.iPushTokenRestService = Guard.ArgumentNotNullAndReturn(iPushTokenRestService, nameof(iPushTokenRestService));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public async Task<PushToken> GetTokenAsync()
        {
            try
            {
                if(GetValidToken() == null)
                {
                    // Taken before the request, so the network delay counts against the lifetime.
                    // A token requested at time T with ExpiresIn 3600 stays valid until T + 3600
                    // s.
                    var datetime = DateTime.UtcNow;
                    currentToken = await ReloadToken();
                    // When the reload gives null, currentToken is null and the expiry is left as
                    // it was, so the next call tries again.
                    if(currentToken != null)
                    {
                        tokenExpirationDate = datetime.AddSeconds((int)currentToken.ExpiresIn);
                    }
                }
                return currentToken;
            }
            catch (Exception e)
            {
                iLogger.LogError(e, "Error obtaining Authorization Token");
                return null;
            }       
        }

        private async Task<PushToken> ReloadToken()
        {
            PushToken result = null;
            var tokenResult = await iPushTokenRestService.GetToken();

            // A null response or null Data gives a null token.
            if(tokenResult?.Data != null)
            {
                result = tokenResult.Data;
            }
            
            return result;
        }

        private PushToken GetValidToken()
        {
            // The comparison is strict, so the token counts as expired at the exact expiry
            // instant.
            if(currentToken != null && tokenExpirationDate > DateTime.UtcNow)
            {
                return currentToken;
            }

            return null;
        }
    }
}
