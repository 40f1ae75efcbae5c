/*
 * Fetches price candle history from the mobile gateway. Get turns the CandleStickFilterDto into
 * one string through the filter mapper, adds two fixed query values and sends a GET to the history
 * resource with the configured retry count. An OK body goes unparsed to the response mapper and is
 * wrapped as New; anything else becomes Error. No ETag is sent, so unlike the asset client this
 * one never reports Cached.
 */
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    /// <summary>
    /// Gateway client for price candle history.
    /// </summary>
    public class CandleStickRest : BaseRest, ICandleStickRest
    {
        #region Constants

        /// <summary>
        /// Fixed query values sent with every candle request.
        /// </summary>
        private const string DATALOADER_PARAMETER = "ttws";
        /// <summary>
        /// This is a fixed value, independent of Settings.CurrentTimeZone, which the calendar
        /// client sends instead.
        /// </summary>
        private const string TIMEZONE_PARAMETER = "Etc/GMT";

        #endregion

        #region Private Read Only vars

        private readonly IRestConfiguration iRestConfiguration;
        private readonly ICandleStickFilterMapper iCandleStickFilterMapper;
        private readonly ICandleStickResponseMapper iCandleStickResponseMapper;

        #endregion

        #region Constructor

        /// <summary>
        /// Only iRestClient goes straight to the base without being stored here; the other three
        /// are each checked with ArgumentNotNullAndReturn before being kept.
        /// </summary>
        public CandleStickRest(IRestConfiguration iRestConfiguration, IRestClient iRestClient, ICandleStickFilterMapper iCandleStickFilterMapper, ICandleStickResponseMapper iCandleStickResponseMapper)
            : base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iCandleStickFilterMapper = ArgumentNotNullAndReturn(iCandleStickFilterMapper, nameof(iCandleStickFilterMapper));
            this.iCandleStickResponseMapper = ArgumentNotNullAndReturn(iCandleStickResponseMapper, nameof(iCandleStickResponseMapper));
        }

        #endregion

        #region Rest methods

        /// <summary>
        /// The whole filter is packed by the mapper into the single "request" parameter; any other
        /// query keys sit beside it.
        /// </summary>
        public async Task<SdkRestResponse<IEnumerable<Candle>>> Get(CandleStickFilterDto filterDto)
        {
            // Both branches below assign this, so Get never returns null itself.
            SdkRestResponse<IEnumerable<Candle>> result = null;

            // The query goes in QueryStringParameters rather than being built into Resource as the
            // calendar client does, so no escaping happens in this class. The keys are fixed, so
            // the initializer cannot hit a duplicate key.
            var queryStringParameters = new Dictionary<string, string>
            {
                { "request", iCandleStickFilterMapper.Convert(filterDto) },
                { "dataLoader", DATALOADER_PARAMETER },
                { "timeZone", TIMEZONE_PARAMETER }
            };
            var request = new RestRequest
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = "/api/v1.0/markettools/priceproviderhistory",
                QueryStringParameters = queryStringParameters,
                Method = Method.GET,
            };

            // The retry limit comes from MaxRestRetry, the same setting the other gateway clients
            // use.
            RestResponse response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);
            if (response.IsResponseOk)
            {
                // The raw body goes straight to the response mapper; no deserializing happens
                // here.
                result = new SdkRestResponse<IEnumerable<Candle>>
                {
                    Type = SdkResponseType.New,
                    Data = iCandleStickResponseMapper.Convert(response.Content)
                };
            }
            else
            {
                // Any failure after the retries gives Error with null Data.
                result = new SdkRestResponse<IEnumerable<Candle>>
                {
                    Type = SdkResponseType.Error
                };
            }

            return result;
        }

        #endregion
    }
}
