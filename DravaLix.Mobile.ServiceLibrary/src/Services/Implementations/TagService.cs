/*
 * Asks IMasterDataRest for the tags with the given ids and turns a failed call, or a response
 * without data, into an empty list. A failure is logged and never rethrown, so callers cannot tell
 * an error from an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
    /// <summary>
    /// The news tags with the given ids; an empty list when they cannot be had.
    /// </summary>
    public class TagService : ITagService
    {
        private readonly IMasterDataRest iMasterDataRest;
        private readonly ILogger iLogger;

        public TagService(IMasterDataRest iMasterDataRest, ILogger iLogger)
        {
            this.iMasterDataRest = Guard.ArgumentNotNullAndReturn(iMasterDataRest, nameof(iMasterDataRest));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public async Task<List<Tag>> GetAllAsync(List<Guid> tagIds)
        {
            try
            {
                // The ids go to the call unchanged. ToList builds a new list, so changing the
                // result leaves Data untouched: for ids a and b, with Data holding two tags, the
                // result is a new two-item list. When Data is null the ?? gives an empty list;
                // when the call result itself is null, the NullReferenceException lands in the
                // catch and also yields an empty list.
                return (await iMasterDataRest.GetByIdsAsync(tagIds)).Data?.ToList() ?? new List<Tag>();
            }
            catch (Exception ex)
            {
                // The exception is logged here, not rethrown.
                iLogger.LogError(ex, "Error getting tags");
                return new List<Tag>();
            }
        }
    }
}
