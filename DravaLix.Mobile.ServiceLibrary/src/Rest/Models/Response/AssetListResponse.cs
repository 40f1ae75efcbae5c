/*
 * Wraps the assets of one response in a single Assets sequence.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class AssetListResponse
    {
        public IEnumerable<AssetResponse> Assets { get; set; }
    }
}
