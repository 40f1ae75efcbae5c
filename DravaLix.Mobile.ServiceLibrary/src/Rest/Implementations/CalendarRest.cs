/*
 * Requests calendar event dates from the mobile gateway, either as a filtered list or as a single
 * entry by id, and maps the responses to EventDate entities. For the list, GetByFilterAsync first
 * has GetPredicates combine the filter with the device time zone and the user's two-letter
 * language. GetQueryStringByFilter then serialises those pairs into the URL. Both requests go
 * through the base retry helper and report only New or Error. No ETag is sent or read, so there is
 * no Cached outcome.
 */
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ServiceLibrary.Configuration;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Serialization.Abstractions.Standard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    public class CalendarRest : BaseRest, ICalendarRest
    {
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IConvert iConvert;
        private readonly IEventDateResponseMapper iEventDateResponseMapper;
        private readonly IUserConfigurationService iUserConfigurationService;

        public CalendarRest(IRestConfiguration iRestConfiguration, IRestClient iRestClient, IConvert iConvert, IEventDateResponseMapper iEventDateResponseMapper, IUserConfigurationService iUserConfigurationService)
            : base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iEventDateResponseMapper = ArgumentNotNullAndReturn(iEventDateResponseMapper, nameof(iEventDateResponseMapper));
            this.iUserConfigurationService = ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
        }

        /// <summary>
        /// filter must not be null, because GetPredicates reads its properties directly.
        /// </summary>
        public async Task<SdkRestResponse<IEnumerable<EventDate>>> GetByFilterAsync(EventDateFilterDto filter)
        {
            SdkRestResponse<IEnumerable<EventDate>> result = null;

            string queryStrings = GetQueryStringByFilter(filter);

            var url = $"/api/v1.0/calendar/eventdate{queryStrings}";
            var request = new RestRequest
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = url,
            };

            // Any non-OK status, whatever its code, becomes Error with no Data.
            RestResponse response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);
            if (response.IsResponseOk)
            {
                // This endpoint returns a bare JSON array, unlike the asset endpoint's wrapper
                // object. A null deserialization result gives null Data, and mapping is deferred
                // until Data is enumerated.
                var eventDate = iConvert.DeserializeObject<IEnumerable<EventDateResponse>>(response.Content);
                result = new SdkRestResponse<IEnumerable<EventDate>>
                {
                    Type = SdkResponseType.New,
                    Data = eventDate?.Select(x => iEventDateResponseMapper.Convert(x))
                };
            }
            else
            {
                result = new SdkRestResponse<IEnumerable<EventDate>>
                {
                    Type = SdkResponseType.Error
                };
            }

            return result;
        }

        public async Task<SdkRestResponse<EventDate>> GetByIdAsync(Guid eventDateId)
        {
            SdkRestResponse<EventDate> result = null;

            // The Guid is written in its default hyphenated 36-character form as the last path
            // segment.
            var url = $"/api/v1.0/calendar/eventdate/{eventDateId}";
            var request = new RestRequest
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = url,
            };

            RestResponse response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);
            if (response.IsResponseOk)
            {
                // The deserialized object goes straight to the mapper, and the mapping happens
                // eagerly here rather than lazily as in the list call.
                var eventDate = iConvert.DeserializeObject<EventDateResponse>(response.Content);
                result = new SdkRestResponse<EventDate>
                {
                    Type = SdkResponseType.New,
                    Data = iEventDateResponseMapper.Convert(eventDate)
                };
            }
            else
            {
                result = new SdkRestResponse<EventDate>
                {
                    Type = SdkResponseType.Error
                };
            }

            return result;
        }

        /// <summary>
        /// Builds "?k=v&amp;k=v" in dictionary enumeration order, each value URL-encoded, so a time
        /// zone id such as "Etc/GMT+3" reaches the server as it is.
        /// </summary>
        private string GetQueryStringByFilter(EventDateFilterDto filter)
        {
            // Because GetPredicates always supplies five keys, the result is never empty and
            // always starts with "?". Keys are fixed literals and are not escaped; only the values
            // are.
            var queryStrings = "";
            foreach (var item in GetPredicates(filter))
            {
                var delimiter = string.IsNullOrEmpty(queryStrings) ? "?" : "&";
                queryStrings = $"{queryStrings}{delimiter}{item.Key}={Uri.EscapeDataString(item.Value)}";
            }
            return queryStrings;
        }

        private IDictionary<string, string> GetPredicates(EventDateFilterDto filter)
        {
            // These five pairs are always sent. The time zone comes from the static Settings
            // rather than the filter, and the culture comes from the user configuration. Countries
            // are comma-joined before escaping, so a list of "US" and "DE" becomes "US,DE" and
            // then "US%2CDE" in the URL.
            var queryStrings = new Dictionary<string, string>
            {
                { "timezone", Settings.CurrentTimeZone.Id },
                { "view", filter.View.ToString() },
                { "countrycode", string.Join(",", filter.Countries) },
                { "volatility", filter.Volatility.ToString() },
                { "culture", iUserConfigurationService.CurrentTwoLetterISOLanguageName }
            };

            // The date bounds are optional and added only when set. They use a year-month-day
            // pattern with no time part, so only the calendar date of the UTC value reaches the
            // server.
            if (filter.StartDateUtc != null)
            {
                queryStrings.Add("start", filter.StartDateUtc.Value.ToString("yyyyMMdd"));
            }

            if (filter.EndDateUtc != null)
            {
                queryStrings.Add("end", filter.EndDateUtc.Value.ToString("yyyyMMdd"));
            }

            return queryStrings;
        }
    }
}
