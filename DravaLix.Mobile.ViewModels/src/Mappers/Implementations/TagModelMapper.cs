/*
 * Builds TagFilteredModel items from tag filter entries or from news Tags, and always starts them
 * unselected. For a Tag, its name fills the id, the category name and the description. Its Order
 * comes from the configured default tag list, matched by tag id, and is 0 when there is no match.
 */
using System;
using System.Linq;

using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
	public class TagModelMapper : ITagModelMapper
	{
		private readonly IViewModelsConfiguration iViewModelsConfiguration;

		public TagModelMapper(IViewModelsConfiguration iViewModelsConfiguration)
		{
			this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
		}

		public TagFilteredModel Convert(NewsTagsFilterJson source)
		{
			if (source == null)
			{
				return null;
			}

			return new TagFilteredModel
			{
				Id = source.Tag,
				CategoryName = source.Tag,
				IsSelected = false,
				Description = source.Description
			};
		}

		public TagFilteredModel Convert(Tag source)
		{
			if (source == null)
			{
				return null;
			}

			return new TagFilteredModel
			{
				Id = source.Name,
				CategoryName = source.Name,
				IsSelected = false,
				Description = source.Name,
				Order = source.Id.HasValue ? GetOrder(source.Id.Value) : 0
			};
		}

		private int GetOrder(Guid tagId)
		{
			int order = 0;

			// Reads DefaultNewsTagList from configuration on each call, so every conversion
			// deserializes the list again. The first entry with a matching id wins.
			NewsTagJson defaultTag = iViewModelsConfiguration.DefaultNewsTagList.FirstOrDefault(x => x.Id == tagId);
			if(defaultTag != null)
			{
				order = defaultTag.Order;
			}

			return order;
		}
	}
}
