/*
 * Maps a PostSimple to a SimpleNewsModel. PublicationTime fills PublicationDate, FullUrl fills
 * Url, and the tags go into an observable collection. A null post maps to null.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;

using static DravaLix.Mobile.Framework.Extensions.IEnumerableExtensions;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
	public class NewsModelMapper : INewsModelMapper
	{
		public SimpleNewsModel Convert(PostSimple source)
		{
			if (source == null)
			{
				return null;
			}

			return new SimpleNewsModel
			{
				Id = source.Id,
				Title = source.Title,
				AuthorName = source.AuthorName,
				PublicationDate = source.PublicationTime,
				ImageUrl = source.ImageUrl,
				Tags = source.Tags.ToObservableCollection(),
                Url = source.FullUrl
			};
		}
	}
}
