/*
 * Shows a three-column table header whose captions come from three bindable string properties.
 * Setting AssetTitle, LastTitle or ChangePercentTitle, in code or through a binding, triggers a
 * static change handler. That handler copies the new value, upper-cased, into the matching label
 * declared in the XAML. The labels only receive text through these handlers, so
 * InitializeComponent must have created them before any title is set.
 */
using DravaLix.Mobile.Presentation.Resources.Colors;
using System;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.DataTemplates
{

    public partial class RatesTableHeaderView : ContentView
    {

        #region StaticMembers

        /// <summary>
        /// The default is null and no handler runs for it, so each label keeps whatever text the
        /// XAML gives it until a title is first assigned.
        /// </summary>
        public static readonly BindableProperty AssetTitleProperty = BindableProperty.Create(
                                                                nameof(AssetTitle),
                                                                typeof(string),
                                                                typeof(RatesTableHeaderView),
                                                                default(string),
                                                                propertyChanged: OnAssetTitleChanged);

        /// <summary>
        /// This follows the same pattern as AssetTitleProperty, but feeds LastLabel.
        /// </summary>
        public static readonly BindableProperty LastTitleProperty = BindableProperty.Create(
                                                                nameof(LastTitle),
                                                                typeof(string),
                                                                typeof(RatesTableHeaderView),
                                                                default(string),
                                                                propertyChanged: OnLastTitleChanged);

        /// <summary>
        /// This follows the same pattern as AssetTitleProperty, but feeds ChangePercentLabel.
        /// </summary>
        public static readonly BindableProperty ChangePercentTitleProperty = BindableProperty.Create(
                                                                nameof(ChangePercentTitle),
                                                                typeof(string),
                                                                typeof(RatesTableHeaderView),
                                                                default(string),
                                                                propertyChanged: OnChangePercentTitleChanged);

        #endregion StaticMembers

        #region Properties

        /// <summary>
        /// Gets or sets the asset title.
        /// </summary>
        /// <value>The asset title.</value>
        public string AssetTitle
        {
            // This returns the raw stored value, not the upper-cased text shown in the label, so
            // reading it back gives the original casing.
            get => (string)GetValue(AssetTitleProperty);
            set => SetValue(AssetTitleProperty, value);
        }

        /// <summary>
        /// Gets or sets the last title.
        /// </summary>
        /// <value>The last title.</value>
        public string LastTitle
        {
            get => (string)GetValue(LastTitleProperty);
            set => SetValue(LastTitleProperty, value);
        }

        /// <summary>
        /// Gets or sets the change percent title.
        /// </summary>
        /// <value>The change percent title.</value>
        public string ChangePercentTitle
        {
            get => (string)GetValue(ChangePercentTitleProperty);
            set => SetValue(ChangePercentTitleProperty, value);
        }

        #endregion Properties

        #region Builders

        public RatesTableHeaderView()
        {
            // An exception from InitializeComponent is written to the console and swallowed, so
            // the constructor returns even when the XAML failed to load.
            try
            {
                InitializeComponent();
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
        }
        #endregion Buidlers

        #region Events
        /// <summary>
        /// It uses the same handler shape as the other two, differing only in the target label.
        /// </summary>
        private static void OnAssetTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // object.Equals treats two nulls as equal and also handles a null oldValue, so the
            // comparison itself cannot throw.
            if (object.Equals(oldValue, newValue))
            {
                return;
            }
            ((RatesTableHeaderView)bindable).AssetLabel.Text = ((string)newValue)?.ToUpper();
        }

        /// <summary>
        /// This writes LastTitle into LastLabel in upper case.
        /// </summary>
        private static void OnLastTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return;
            }
            ((RatesTableHeaderView)bindable).LastLabel.Text = ((string)newValue)?.ToUpper();
        }

        /// <summary>
        /// This writes ChangePercentTitle into ChangePercentLabel in upper case; for example,
        /// "Change %" becomes "CHANGE %".
        /// </summary>
        private static void OnChangePercentTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Null input passes through the ?. operator, leaving the label text null instead of
            // throwing.
            if (object.Equals(oldValue, newValue))
            {
                return;
            }
            ((RatesTableHeaderView)bindable).ChangePercentLabel.Text = ((string)newValue)?.ToUpper();
        }

        #endregion Events
    }
}
