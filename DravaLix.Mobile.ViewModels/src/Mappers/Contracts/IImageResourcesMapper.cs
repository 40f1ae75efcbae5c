/*
 * Maps an image name and ImageType to a resource string.
 */
using System;
using DravaLix.Mobile.Presentation.Resources.Enums;
namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface IImageResourcesMapper
    {
        string Convert(string imageName, ImageType imageType);
    }
}
