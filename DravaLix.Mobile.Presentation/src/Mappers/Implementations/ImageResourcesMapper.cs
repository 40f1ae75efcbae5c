/*
 * Builds an image file path from a name and an ImageType. It prefixes a folder for that type and
 * appends ".png" when the name lacks it. Folders apply only on iOS, as "Images/<sub>/"; on other
 * platforms every prefix is empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Mappers.Implementations
{
    public class ImageResourcesMapper : IImageResourcesMapper
    {
        private const string DefaultImageExtension = "png";
        private const string ImagesFolder = "Images";

        /// <summary>
        /// The folder strings are computed when each mapper is constructed, from
        /// Device.RuntimePlatform at that moment.
        /// </summary>
        private readonly IDictionary<ImageType, string> foldersByImageTypes = new Dictionary<ImageType, string>
        {
            { ImageType.Default , string.Empty },
            { ImageType.Menu , GetFolderByPlatform("Menu") },
            { ImageType.RadioButton , GetFolderByPlatform("RadioButton") },
            { ImageType.Icon , GetFolderByPlatform("Icons") },
            { ImageType.Gallery , GetFolderByPlatform("Gallery") },
        };

        /// <summary>
        /// For example, Convert("star", ImageType.Icon) gives "Images/Icons/star.png" on iOS and
        /// "star.png" elsewhere.
        /// </summary>
        public string Convert(string imageName, ImageType imageType)
        {
            // An ImageType without an entry here has no folder, like Default.
            foldersByImageTypes.TryGetValue(imageType, out var imageFolder);

            var iconPathBuilder = new StringBuilder(imageFolder + imageName);

            // Contains looks anywhere in the name, so "star.png" stays as is, and a name such as
            // "pngstar" also gets no extension appended.
            if (!imageName.Contains(DefaultImageExtension))
            {
                iconPathBuilder.Append("." + DefaultImageExtension);
            }

            return iconPathBuilder.ToString();
        }

        private static string GetFolderByPlatform(string subFolder)
        {
            return Device.RuntimePlatform == Device.iOS ? $"{ImagesFolder}/{subFolder}/" : string.Empty;
        }
    }
}
