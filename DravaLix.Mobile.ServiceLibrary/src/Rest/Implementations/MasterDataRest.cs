using DravaLix.Mobile.Domain.Entities;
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
    /// <summary>
    /// Loads the tags for the user's current culture from the gateway's v2 master-data endpoint and
    /// returns only those whose ids the caller asked for. The server is asked for the whole tag
    /// list, and the selection happens on the client after deserialization. Filtering and mapping
    /// to Tag entities are both deferred until Data is enumerated. Results are either New or Error.
    /// </summary>
    public class MasterDataRest : BaseRest, IMasterDataRest
    {
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IConvert iConvert;
        private readonly ITagResponseMapper iTagResponseMapper;
        private readonly IUserConfigurationService iUserConfigurationService;

        public MasterDataRest(IRestConfiguration iRestConfiguration, IRestClient iRestClient, IConvert iConvert, ITagResponseMapper iTagResponseMapper, IUserConfigurationService iUserConfigurationService)
            : base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iTagResponseMapper = ArgumentNotNullAndReturn(iTagResponseMapper, nameof(iTagResponseMapper));
            this.iUserConfigurationService = ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
        }

        /// <summary>
        /// tagIds is captured by the lazy query, so it must still be non-null when Data is
        /// enumerated. Changes made to the list before then change which tags come out. Output
        /// order follows the server's list, and duplicate ids do not duplicate tags.
        /// </summary>
        public async Task<SdkRestResponse<IEnumerable<Tag>>> GetByIdsAsync(List<Guid> tagIds)
        {
            SdkRestResponse<IEnumerable<Tag>> result = null;

            // The culture forms a path segment. For example, a culture of "en-US" gives
            // "/api/v2.0/en-US/masterdata/tags".
            var url = $"/api/v2.0/{iUserConfigurationService.CurrentCulture}/masterdata/tags";
            var request = new RestRequest
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = url,
            };

            RestResponse response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);
            if (response.IsResponseOk)
            {
                var tagsResponse = iConvert.DeserializeObject<TagsResponse>(response.Content);
                // Tags without an Id are dropped. List.Contains scans linearly, so the cost grows
                // with the number of tags times the number of requested ids.
                var tagsFiltered = tagsResponse.Tags.Where(x => x.Id.HasValue && tagIds.Contains(x.Id.Value));
                result = new SdkRestResponse<IEnumerable<Tag>>
                {
                    Type = SdkResponseType.New,
                    Data = tagsFiltered.Select(x => iTagResponseMapper.Convert(x))
                };
            }
            else
            {
                // Any non-OK status yields Error with no Data, and no partial tag list is
                // returned.
                result = new SdkRestResponse<IEnumerable<Tag>>
                {
                    Type = SdkResponseType.Error
                };
            }

            return result;
        }
    }
}
