/*
 * Post service contract mirroring IPostRest: PostSimple lists by filter and a PostExtended by id,
 * without the SdkRestResponse wrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IPostService
    {
        Task<IEnumerable<PostSimple>> GetByFilterAsync(PostFilterDto filter);

        Task<PostExtended> GetByIdAsync(Guid postId);
    }
}
