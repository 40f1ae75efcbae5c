/*
 * Wraps the tags of one response in a single Tags sequence.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class TagsResponse
    {
        public IEnumerable<TagResponse> Tags { get; set; }
    }
}
