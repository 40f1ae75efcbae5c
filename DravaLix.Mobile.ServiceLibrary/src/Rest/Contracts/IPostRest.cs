/*
 * Post REST client: a filter query returns PostSimple items and an id lookup returns one
 * PostExtended, both wrapped in SdkRestResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface IPostRest
    {
        Task<SdkRestResponse<IEnumerable<PostSimple>>> GetByFilterAsync(PostFilterDto filter);

        Task<SdkRestResponse<PostExtended>> GetByIdAsync(Guid postId);
    }
}
