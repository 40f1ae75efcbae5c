/*
 * Base for XAML markup extensions that look up Text as a key in a ResourceManager supplied by the
 * subclass, using the culture captured at construction. A null Text gives an empty string, and a
 * key with no resource gives the key itself.
 */
using System;
using System.Globalization;
using System.Resources;
using DravaLix.Mobile.Presentation.MarkupExtensions.Contracts;
using DravaLix.Mobile.ServiceLibrary.Configuration;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.MarkupExtensions.Base
{
    public abstract class BaseResourcesExtension : IMarkupExtension, IHasResourceManager
    {
        /// <summary>
        /// The culture is read once, in the constructor, so later changes to
        /// Settings.CurrentCulture do not affect an existing instance.
        /// </summary>
        protected readonly CultureInfo culture;

        public abstract string ResourceId { get; }

        public abstract Lazy<ResourceManager> ResourceManager { get; }

        public string Text { get; set; }

        protected BaseResourcesExtension()
        {
            culture = Settings.CurrentCulture;
        }

        public virtual object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text is null)
            {
                return string.Empty;
            }

            // ResourceManager.Value creates the manager on first use of that Lazy.
            var value = ResourceManager.Value.GetString(Text, culture);

            if (value is null)
            {
                value = Text;
            }

            return value;
        }
    }
}
