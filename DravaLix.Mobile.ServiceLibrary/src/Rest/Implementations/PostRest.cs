/*
 * Fetches posts from the mobile gateway, either by a filter search that turns a PostFilterDto into
 * a query string or by looking up one post by id in the user's current language. Both calls build
 * a RestRequest against the configured gateway base URL and send it through the base class retry
 * path with the configured retry count. On an OK status they deserialize the body and map it to
 * domain entities; any other outcome yields an SdkRestResponse of type Error with no data.
 * GetPredicates collects key/value pairs, GetFacetFilters composes the filters expression, and
 * GetQueryStringByFilter joins them.
 */
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using System.Threading.Tasks;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Serialization.Abstractions.Standard;
using DravaLix.Mobile.Framework.Extensions;
using System;
using System.Linq;
using System.Collections.Generic;
using Method = DravaLix.Rest.Abstractions.Standard.Dtos.Method;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    public class PostRest : BaseRest, IPostRest
    {
        /// <summary>
        /// Kept here as well as in the base class because the base field is private; it supplies
        /// the base URL and the retry count.
        /// </summary>
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IConvert iConvert;
        private readonly IPostResponseMapper iPostResponseMapper;
        private readonly IUserConfigurationService iUserConfigurationService;

        public PostRest(
            IRestConfiguration iRestConfiguration,
            IRestClient iRestClient,
            IConvert iConvert,
            IPostResponseMapper iPostResponseMapper,
            IUserConfigurationService iUserConfigurationService)
            : base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iPostResponseMapper = ArgumentNotNullAndReturn(iPostResponseMapper, nameof(iPostResponseMapper));
            this.iUserConfigurationService = ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
        }

        /// <summary>
        /// filter must not be null; its members are read in the helpers without a check.
        /// </summary>
        public async Task<SdkRestResponse<IEnumerable<PostSimple>>> GetByFilterAsync(PostFilterDto filter)
        {
            SdkRestResponse<IEnumerable<PostSimple>> response = null;

            string queryString = GetQueryStringByFilter(filter);
            string resource = $"/api/v1.0/posts/search{queryString}";

            var request = new RestRequest()
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = resource
            };

            RestResponse restResponse = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);

            if (restResponse.IsResponseOk)
            {
                // If result or Hits is null, Data is null rather than empty. The Select is
                // deferred, so the mapper runs each time the caller enumerates Data.
                var result = iConvert.DeserializeObject<AlgoliaPostListResponse>(restResponse.Content);

                response = new SdkRestResponse<IEnumerable<PostSimple>>()
                {
                    Type = SdkResponseType.New,
                    Data = result?.Hits?.Select(x => {
                        return iPostResponseMapper.Convert(x);
                    }),
                };
            }
            else
            {
                response = new SdkRestResponse<IEnumerable<PostSimple>>()
                {
                    Type = SdkResponseType.Error
                };
            }

            return response;
        }

        public async Task<SdkRestResponse<PostExtended>> GetByIdAsync(Guid postId)
        {
            SdkRestResponse<PostExtended> response = null;

            // The language segment comes from the user's current two-letter ISO code, so the URL
            // changes with that setting.
            string resource = $"/api/v2.0/{iUserConfigurationService.CurrentTwoLetterISOLanguageName}/posts/{postId}";

            var request = new RestRequest()
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = resource,

            };

            RestResponse restResponse = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);

            if (restResponse.IsResponseOk)
            {
                var result = iConvert.DeserializeObject<PostResponse>(restResponse.Content);

                response = new SdkRestResponse<PostExtended>()
                {
                    Type = SdkResponseType.New,
                    Data = iPostResponseMapper.Convert(result)                    
                };
            }
            else
            {
                response = new SdkRestResponse<PostExtended>()
                {
                    Type = SdkResponseType.Error
                };
            }

            return response;
        }

        #region Helpers

        /// <summary>
        /// Each pair becomes key=value, and the separator depends on whether queryString is still
        /// empty: the first pair gets '?' and every later one '&amp;'. A filter with only Take = 20
        /// gives "?hitsPerPage=20". An empty filter gives an empty string, so the resource stays at
        /// the bare search path.
        /// </summary>
        private string GetQueryStringByFilter(PostFilterDto filter)
        {
            string queryString = "";

            foreach (var kvPredicate in GetPredicates(filter))
            {
                string separator = queryString.IsNullOrEmpty() ? "?" : "&";
                queryString += $"{separator}{kvPredicate.Key}={kvPredicate.Value}";
            }

            return queryString;
        }

        private IDictionary<string, string> GetPredicates(PostFilterDto filter)
        {
            IDictionary<string, string> predicates = new Dictionary<string, string>();

            // By Keywords
            if (!filter.Query.IsNullOrEmpty())
            {
                // Query and the filters expression are percent-escaped because they can contain
                // spaces, quotes and colons; hitsPerPage is a plain number and is not escaped.
                predicates.Add("query", Uri.EscapeDataString(filter.Query));
            }

            // By Paginate
            if (filter.Take.HasValue)
            {
                predicates.Add("hitsPerPage", filter.Take.Value.ToString());
            }

            // By Culture, Categories and Tags
            string facetFilters = GetFacetFilters(filter);
            if (!facetFilters.IsNullOrEmpty())
            {
                predicates.Add("filters", Uri.EscapeDataString(facetFilters));
            }

            return predicates;
        }

        /// <summary>
        /// Returns the joiner to put before the next term: empty while nothing has been accumulated
        /// (null, empty or whitespace), otherwise the operator with surrounding spaces.
        /// </summary>
        private string orSeparator(string strValue)
        {
            return !string.IsNullOrWhiteSpace(strValue) ? " OR " : "";
        }

        private string andSeparator(string strValue)
        {
            return !string.IsNullOrWhiteSpace(strValue) ? " AND " : "";
        }

        /// <summary>
        /// Terms within categories are OR-ed and terms within tags are OR-ed; the culture, the
        /// category group and the tag group are then AND-ed, each group in parentheses. For
        /// CultureName "en", Categories ["A","B"] and Tags ["x"] the result is CultureName:en AND
        /// (Category:'A' OR Category:'B') AND (Tags:'x'). With no culture, the first group starts
        /// the string without a leading AND. An empty result means no filters predicate is added.
        /// </summary>
        private string GetFacetFilters(PostFilterDto filter)
        {
            string facetFilters = "";

            if (!string.IsNullOrWhiteSpace(filter.CultureName))
            {
                facetFilters += $"CultureName:{filter.CultureName}";
            }

            if (!filter.Categories.IsNullOrEmpty())
            {
                string categoryFilters = "";
                foreach (string category in filter.Categories)
                {
                    categoryFilters += $"{orSeparator(categoryFilters)}Category:'{category}'";
                }
                facetFilters += $"{andSeparator(facetFilters)}({categoryFilters})";
            }

            if (!filter.Tags.IsNullOrEmpty())
            {
                string tagFilters = "";
                foreach (string tag in filter.Tags)
                {
                    tagFilters += $"{orSeparator(tagFilters)}Tags:'{tag}'";
                }
                facetFilters += $"{andSeparator(facetFilters)}({tagFilters})";
            }

            return facetFilters;
        }

        #endregion Helpers
    }
}
