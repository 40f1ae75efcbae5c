/*
 * Holds the post hits of one Algolia search; each converts to a PostSimple.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class AlgoliaPostListResponse
    {
        public IEnumerable<AlgoliaPostResponse> Hits { get; set; }
    }
}
