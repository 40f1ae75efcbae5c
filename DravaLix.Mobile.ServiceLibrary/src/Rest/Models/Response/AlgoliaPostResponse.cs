/*
 * One post hit from an Algolia search. PostResponseMapper copies every one of these properties
 * into a PostSimple property of the same name, so a property added here must also be added there
 * to reach the domain.
 */
using System;
using System.Collections.Generic;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class AlgoliaPostResponse
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Summary { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// May be null when a hit carries no tags; the mapper passes it on without a check.
        /// </summary>
        public IEnumerable<string> Tags { get; set; }

        public DateTime PublicationTime { get; set; }

        public Uri ImageUrl { get; set; }

        public Uri FullUrl { get; set; }

        public string AuthorName { get; set; }

        public string CompanyName { get; set; }

        public Uri AuthorUrl { get; set; }

        public Uri CompanyUrl { get; set; }

        public string CultureName { get; set; }

        public bool IsFuture { get; set; }
    }
}
