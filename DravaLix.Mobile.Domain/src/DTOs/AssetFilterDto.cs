/*
 * Asset query filter: an optional list of asset ids and an optional result cap.
 */
using System.Collections.Generic;
namespace DravaLix.Mobile.Domain.DTOs
{
    public class AssetFilterDto
    {
        public List<string> AssetIds { get; set; }
        public int? Take { get; set; }
    }
}
