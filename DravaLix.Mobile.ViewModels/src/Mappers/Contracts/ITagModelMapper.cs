/*
 * Produces a TagFilteredModel from either a NewsTagsFilterJson configuration entry or a domain
 * Tag, giving both sources one shape.
 */
using System;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ITagModelMapper
    {
        TagFilteredModel Convert(NewsTagsFilterJson source);

        TagFilteredModel Convert(Tag source);
    }
}
