/*
 * Markup extension that turns a resource key into an image path. The base class resolves Text
 * through the ImageResources resource file, then the mapper adds the folder and extension for
 * Source. XAML uses the parameterless constructor, which resolves the mapper through
 * ServiceLocator, so IoC registration must run first.
 */
using System;
using System.Reflection;
using System.Resources;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.MarkupExtensions.Base;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.MarkupExtensions
{
    [ContentProperty("Text")]
    public class ImageExtension : BaseResourcesExtension
    {
        private readonly IImageResourcesMapper iImageResourcesMapper;

        /// <summary>
        /// This base name, the namespace plus ".ImageResources", must match the embedded resource
        /// the ResourceManager loads.
        /// </summary>
        public override string ResourceId => typeof(ImageResources).Namespace + ".ImageResources";

        /// <summary>
        /// The getter builds a new Lazy on every read, so each ProvideValue call creates a fresh
        /// ResourceManager.
        /// </summary>
        public override Lazy<ResourceManager> ResourceManager => new Lazy<ResourceManager>(Initialize());

        public ImageType Source { get; set; }

        public ImageExtension(IImageResourcesMapper iImageResourcesMapper)
        {
            this.iImageResourcesMapper = Guard.ArgumentNotNullAndReturn(iImageResourcesMapper, nameof(iImageResourcesMapper));
        }

        public ImageExtension() : this(ServiceLocator.Resolve<IImageResourcesMapper>())
        {

        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // If Text has no resource entry, the key itself reaches the mapper. For example, Text
            // "star" with Source Icon becomes "Images/Icons/star.png" on iOS.
            var imageName = (string)base.ProvideValue(serviceProvider);

            return iImageResourcesMapper.Convert(imageName, Source);
        }

        private Func<ResourceManager> Initialize()
        {
            return () =>
            {
                var assembly = typeof(ImageResources).GetTypeInfo().Assembly;
                return new ResourceManager(ResourceId, assembly);
            };
        }
    }
}
