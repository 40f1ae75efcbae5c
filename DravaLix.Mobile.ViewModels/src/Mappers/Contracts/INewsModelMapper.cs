/*
 * Maps a domain PostSimple to the SimpleNewsModel used by views.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface INewsModelMapper
    {
        SimpleNewsModel Convert(PostSimple source);
    }
}
