/*
 * A full post in a REST response; author, company and image already use domain types, and
 * PostResponseMapper turns the whole into a PostExtended.
 */
using System;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class PostResponse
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
