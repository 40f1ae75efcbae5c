/*
 * A list cell showing a label and a switch, whose Text and SwitchMargin bindable properties are
 * pushed by change callbacks onto the TextLabel and SwitchControl elements from the cell's XAML.
 * The static callbacks get back to the cell by casting the bindable object.
 */
using DravaLix.Mobile.Presentation.Resources.Colors;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FXSwitchCell : ViewCell
    {
        /// <summary>
        /// Changes flow one way into TextLabel.Text, and edits made on the label itself are not
        /// copied back into this property.
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(
                                            propertyName: nameof(Text),
                                            returnType: typeof(string),
                                            declaringType: typeof(FXSwitchCell),
                                            defaultValue: default(string),
                                            defaultBindingMode: BindingMode.TwoWay,
                                            propertyChanged: OnTextPropertyChanged);


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Thickness runs left, top, right, bottom, so the default is 10 on the left and 20 on the
        /// right. The callback is not raised for the default itself, so SwitchControl keeps its
        /// XAML margin until a different value is set.
        /// </summary>
        public static BindableProperty SwitchMarginProperty = BindableProperty.Create(
                                            propertyName: nameof(SwitchMargin),
                                            returnType: typeof(Thickness),
                                            declaringType: typeof(FXSwitchCell),
                                            defaultValue: new Thickness(10, 0, 20, 0),
                                            defaultBindingMode: BindingMode.TwoWay,
                                            propertyChanged: OnSwitchMarginPropertyChanged);


        public Thickness SwitchMargin
        {
            get { return (Thickness)GetValue(SwitchMarginProperty); }
            set { SetValue(SwitchMarginProperty, value); }
        }

        public FXSwitchCell()
        {
            // Creates TextLabel and SwitchControl, which both property callbacks write to.
            InitializeComponent();
        }

        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // object.Equals also counts two nulls as equal, so clearing an already empty Text
            // leaves the label untouched.
            if (object.Equals(oldValue, newValue))
                return;

            ((FXSwitchCell)bindable).TextLabel.Text = (string)newValue;
        }

        private static void OnSwitchMarginPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
                return;

            ((FXSwitchCell)bindable).SwitchControl.Margin = (Thickness)newValue;
        }
    }
}
