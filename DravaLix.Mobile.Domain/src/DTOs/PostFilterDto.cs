/*
 * Post query filter: a free-text query, an optional count cap, a culture name, and category and
 * tag sets.
 */
using System.Collections.Generic;
namespace DravaLix.Mobile.Domain.DTOs
{
    public class PostFilterDto
    {
        public string Query { get; set; }
        public int? Take { get; set; }
        public IEnumerable<string> Categories { get; set; }
        public string CultureName { get; set; }
        public IEnumerable<string> Tags { get; set; }
    }
}
