/*
 * Passes post queries straight to the post REST client and unwraps its response: data comes back
 * only for a New response type, any other type yields null, and nothing is cached or stored
 * locally.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class PostService : IPostService
	{
		private readonly IPostRest iPostsRest;
		
		public PostService(IPostRest iPostsRest)
		{
			this.iPostsRest = Guard.ArgumentNotNullAndReturn(iPostsRest, nameof(iPostsRest));
		}

		/// <summary>
		/// Returns null when the request does not succeed.
		/// </summary>
		public async Task<IEnumerable<PostSimple>> GetByFilterAsync(PostFilterDto filter)
		{
			IEnumerable<PostSimple> result = null;

			var apiResult = await iPostsRest.GetByFilterAsync(filter);

			// Any type other than New leaves result null, and apiResult.Data is not read.
			if (apiResult.Type == Rest.Models.Enum.SdkResponseType.New)
			{
				result = apiResult.Data;
			}
            
			return result;
		}

		/// <summary>
		/// Returns null when the request does not succeed.
		/// </summary>
		public async Task<PostExtended> GetByIdAsync(Guid postId)
		{
			PostExtended result = null;

			var apiResult = await iPostsRest.GetByIdAsync(postId);

			// The same rule as GetByFilterAsync applies: Data is returned only for a New response,
			// even if another type carries a value.
			if (apiResult.Type == Rest.Models.Enum.SdkResponseType.New)
			{
				result = apiResult.Data;
			}

			return result;
		}
    }
}
