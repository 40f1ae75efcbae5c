using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Shows Item through ItemTemplate; a template whose root is a cell gives the cell's view, and
    /// the cell keeps the item as its binding context, as a list gives it to its cells.
    /// </summary>
    public class TemplatedControl : ContentView
    {
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(object), typeof(TemplatedControl), propertyChanged: OnChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TemplatedControl), propertyChanged: OnChanged);

        public object Item { get => GetValue(ItemProperty); set => SetValue(ItemProperty, value); }

        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        public static View CreateView(DataTemplate template, object item)
        {
            var content = (template is DataTemplateSelector selector ? selector.SelectTemplate(item, null) : template).CreateContent();
            ((BindableObject)content).BindingContext = item;
            var view = content as View ?? ((ViewCell)content).View;
            view.BindingContext = item;
            return view;
        }

        private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (TemplatedControl)bindable;
            if (control.ItemTemplate != null && control.Item != null)
            {
                control.Content = CreateView(control.ItemTemplate, control.Item);
            }
        }
    }
}
