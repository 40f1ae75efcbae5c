/*
 * Rebuilds every child from TagItems and TagItemTemplate whenever either property is set, making
 * each view with TemplatedControl.CreateView; the wrap set in the constructor lets tags flow onto
 * further lines.
 */
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Lays out one view per item, made from TagItemTemplate with the item as its binding context.
    /// </summary>
    public class TagView : FlexLayout
    {
        public static readonly BindableProperty TagItemsProperty = BindableProperty.Create(nameof(TagItems), typeof(IEnumerable), typeof(TagView), propertyChanged: OnItemsChanged);
        public static readonly BindableProperty TagItemTemplateProperty = BindableProperty.Create(nameof(TagItemTemplate), typeof(DataTemplate), typeof(TagView), propertyChanged: OnItemsChanged);

        public TagView()
        {
            Wrap = FlexWrap.Wrap;
        }

        public IEnumerable TagItems { get => (IEnumerable)GetValue(TagItemsProperty); set => SetValue(TagItemsProperty, value); }

        public DataTemplate TagItemTemplate { get => (DataTemplate)GetValue(TagItemTemplateProperty); set => SetValue(TagItemTemplateProperty, value); }

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var tagView = (TagView)bindable;
            // Clearing first means a null template leaves the view empty rather than showing the
            // old tags.
            tagView.Children.Clear();
            if (tagView.TagItemTemplate == null)
            {
                return;
            }
            // A null TagItems gives no children; the rebuild runs only when the property itself is
            // set.
            foreach (var item in tagView.TagItems?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                tagView.Children.Add(TemplatedControl.CreateView(tagView.TagItemTemplate, item));
            }
        }
    }
}
