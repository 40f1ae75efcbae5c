/*
 * Full post view with a content body, a publication date, a link, and nested author, company and
 * image objects instead of the flat names used in PostSimple.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class PostExtended
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public string Content { get; set; }
        public DateTime PublicationDate { get; set; }
        public Uri Url { get; set; }
        public PostAuthor Author { get; set; }
        public PostCompany Company { get; set; }
        public PostImage Image { get; set; }
    }
}
