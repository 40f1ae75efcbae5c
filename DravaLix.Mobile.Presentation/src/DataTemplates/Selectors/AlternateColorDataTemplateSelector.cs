/*
 * Picks a row template for a ListView so that rows alternate between even and uneven looks. Items
 * shown as text ads get their own pair of templates. The parity comes from the item's position in
 * the list's ItemsSource, cast to TContext.
 */
using DravaLix.Mobile.ViewModels.Contracts;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DravaLix.Mobile.Presentation.DataTemplates.Selectors
{
    public class AlternateColorDataTemplateSelector<TContext> : DataTemplateSelector where TContext: class
    {
        public DataTemplate EvenTemplate { get; set; }
        public DataTemplate UnevenTemplate { get; set; }
        public DataTemplate AdEvenTemplate { get; set; }
        public DataTemplate AdUnevenTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var ad = item as IAdModel;
            // An IAdModel item uses the ad templates only when ShowAsTextAd is set. Otherwise it
            // gets a normal row template.
            var isAd = ad != null && ad.ShowAsTextAd;
            if (container is ListView listView)
            {
                // Index 0, the first row, counts as even. The search walks the source on each
                // call.
                return listView.ItemsSource.Cast<TContext>().IndexOf(item as TContext) % 2 == 0 ? (!isAd ? EvenTemplate : AdEvenTemplate) : (!isAd ? UnevenTemplate : AdUnevenTemplate);
            }
            // Any container other than a ListView gets no template.
            return null;
        }
    }
}
