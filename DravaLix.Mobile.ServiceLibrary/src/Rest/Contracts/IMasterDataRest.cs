/*
 * Master-data REST client that fetches the tags for a list of Guid ids, wrapped in
 * SdkRestResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface IMasterDataRest
    {
        Task<SdkRestResponse<IEnumerable<Tag>>> GetByIdsAsync(List<Guid> tagIds);
    }
}
