/*
 * Markup extension that returns the localized string for Text from the AppResources resource file,
 * falling back to the key or an empty string as the base class does.
 */
using System;
using System.Reflection;
using System.Resources;
using DravaLix.Mobile.Presentation.MarkupExtensions.Base;
using DravaLix.Mobile.Presentation.Resources.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.MarkupExtensions
{
    [ContentProperty("Text")]
    public class TranslateExtension : BaseResourcesExtension
    {
        public override string ResourceId => typeof(AppResources).Namespace + ".AppResources";

        /// <summary>
        /// A new Lazy, and so a new ResourceManager, is created on every read of this property.
        /// </summary>
        public override Lazy<ResourceManager> ResourceManager => new Lazy<ResourceManager>(Initialize());

        private Func<ResourceManager> Initialize()
        {
            return () =>
            {
                var assembly = typeof(AppResources).GetTypeInfo().Assembly;
                return new ResourceManager(ResourceId, assembly);
            };
        }
    }
}
