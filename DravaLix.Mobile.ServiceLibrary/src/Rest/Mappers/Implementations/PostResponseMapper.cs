/*
 * Turns the two shapes in which posts arrive into domain entities: a full PostResponse becomes a
 * PostExtended, and an Algolia search hit becomes the lighter PostSimple. Both overloads copy
 * property for property under the same names and return null for null input. C# picks the overload
 * from the argument's static type.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class PostResponseMapper : IPostResponseMapper
    {
        /// <summary>
        /// Author, Company and Image already have domain types in the response, so they are
        /// assigned directly rather than mapped.
        /// </summary>
        public PostExtended Convert(PostResponse source)
        {
            if (source == null)
            {
                return null;
            }

            return new PostExtended
            {
                Id = source.Id,
                Title = source.Title,
                Summary = source.Summary,
                Content = source.Content,
                PublicationDate = source.PublicationDate,
                Url = source.Url,
                Author = source.Author,
                Company = source.Company,
                Image = source.Image
            };
        }

        /// <summary>
        /// The overload for search hits. The hit's Tags sequence is assigned as it is, not turned
        /// into a list, and may be null.
        /// </summary>
        public PostSimple Convert(AlgoliaPostResponse source)
        {
            if (source == null)
            {
                return null;
            }

            return new PostSimple
            {
                Id = source.Id,
                Title = source.Title,
                Summary = source.Summary,
                Category = source.Category,
                Tags = source.Tags,
                PublicationTime = source.PublicationTime,
                ImageUrl = source.ImageUrl,
                FullUrl = source.FullUrl,
                AuthorName = source.AuthorName,
                CompanyName = source.CompanyName,
                AuthorUrl = source.AuthorUrl,
                CompanyUrl = source.CompanyUrl,
                CultureName = source.CultureName,
                IsFuture = source.IsFuture
            };
        }
    }
}
