/*
 * Maps a tag response to the domain Tag by Id and Name; null gives null, and a null Id stays null.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class TagResponseMapper : ITagResponseMapper
    {
        public Tag Convert(TagResponse source)
        {
            if (source == null)
            {
                return null;
            }

            return new Tag
            {
                Id = source.Id,
                Name = source.Name
            };
        }
    }
}
