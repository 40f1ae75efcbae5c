/*
 * Displays one news item as a list cell: title, author name with a preposition, and publication
 * date, plus a background colour and automation id applied to the root container. Each bindable
 * property has a change callback that copies the new value into a named element from the XAML.
 * Construction loads the XAML, then copies the preposition default into its label, because a
 * property's default value never triggers its callback. A logger is passed in or resolved through
 * the service locator, and setup exceptions are logged instead of thrown.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Controls
{
    public partial class NewsItemControl : ViewCell
    {
        #region Properties

        /// <summary>
        /// The default is an empty string, so the callback runs only when a binding or setter
        /// supplies a different value. That value is then copied into TitleLabel.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
           BindableProperty.Create("Title", typeof(string), typeof(NewsItemControl), string.Empty, BindingMode.TwoWay, null,
               (bindable, value, newValue) =>
               {
                   ((NewsItemControl)bindable).OnTitleChanged(value, newValue);
               });
        /// <summary>
        /// Title for the news item
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty AuthorNameProperty =
          BindableProperty.Create("AuthorName", typeof(string), typeof(NewsItemControl), string.Empty, BindingMode.TwoWay, null,
              (bindable, value, newValue) =>
              {
                  ((NewsItemControl)bindable).OnAuthorNameChanged(value, newValue);
              });
        /// <summary>
        /// AuthorName for the news item
        /// </summary>
        public string AuthorName
        {
            get => (string)GetValue(AuthorNameProperty);
            set => SetValue(AuthorNameProperty, value);
        }

        public static readonly BindableProperty PublicationDateProperty =
          BindableProperty.Create("PublicationDate", typeof(string), typeof(NewsItemControl), string.Empty, BindingMode.TwoWay, null,
              (bindable, value, newValue) =>
              {
                  ((NewsItemControl)bindable).OnPublicationDateChanged(value, newValue);
              });
        /// <summary>
        /// PublicationDate for the news item
        /// </summary>
        public string PublicationDate
        {
            get => (string)GetValue(PublicationDateProperty);
            set => SetValue(PublicationDateProperty, value);
        }

        /// <summary>
        /// The default is the localized AppResources.AuthorPreposition text. InitializeProperties
        /// shows it, because no callback runs unless the value is changed.
        /// </summary>
        public static readonly BindableProperty AuthorPrepositionProperty =
           BindableProperty.Create("AuthorPreposition", typeof(string), typeof(NewsItemControl), AppResources.AuthorPreposition, BindingMode.TwoWay, null,
               (bindable, oldValue, newValue) =>
               {
                   ((NewsItemControl)bindable).OnAuthorPrepositionChanged(oldValue, newValue);
               });

        /// <summary>
        /// AuthorPreposition for the news item
        /// </summary>
        public string AuthorPreposition
        {
            get => (string)GetValue(AuthorPrepositionProperty);
            set => SetValue(AuthorPrepositionProperty, value);
        }

        /// <summary>
        /// The value is forwarded to RootContainer, and only the first non-null assignment takes
        /// effect (see OnAutomationIdChanged).
        /// </summary>
        public static readonly BindableProperty AutomationIdProperty =
          BindableProperty.Create("AutomationId", typeof(string), typeof(NewsItemControl), null, BindingMode.TwoWay, null,
              (bindable, oldValue, newValue) =>
              {
                  ((NewsItemControl)bindable).OnAutomationIdChanged(oldValue, newValue);
              });
        /// <summary>
        /// AutomationId for the news item
        /// </summary>
        public string AutomationId
        {
            get => (string)GetValue(AutomationIdProperty);
            set => SetValue(AutomationIdProperty, value);
        }

        /// <summary>
        /// The default comes from ColorResources.DefaultColor. The callback paints RootContainer
        /// rather than the cell itself.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create("BackgroundColor", typeof(Color), typeof(NewsItemControl), Color.FromHex(ColorResources.DefaultColor), BindingMode.TwoWay, null,
                (bindable, oldValue, newValue) =>
                {
                    ((NewsItemControl)bindable).OnBackgroundColorChanged(oldValue, newValue);
                });
        /// <summary>
        /// BackgroundColor for the news item
        /// </summary>
        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for XAML and templates. It resolves the logger from
        /// ServiceLocator and delegates to the logging constructor.
        /// </summary>
        public NewsItemControl() : this(ServiceLocator.Resolve<ILogger>())
        {

        }

        public NewsItemControl(ILogger iLogger)
        {
            // This check sits outside the try block, so a null logger throws to the caller instead
            // of being logged.
            Guard.ArgumentNotNull(iLogger, nameof(iLogger));

            // Any exception from loading the XAML or initializing labels is logged and not
            // rethrown, so construction still completes.
            try
            {
                InitializeComponent();
                InitializeProperties();
            }
            catch (Exception exception)
            {
                iLogger.LogError(exception);
            }
        }

        #endregion

        #region Private Methods

        private void InitializeProperties()
        {
            // This must run after InitializeComponent, which creates AuthorPrepositionLabel.
            // Without it the label stays blank until the preposition is explicitly changed.
            AuthorPrepositionLabel.Text = AuthorPreposition;
        }

        #endregion

        #region Property Changed Methods

        private void OnTitleChanged(object oldValue, object newValue)
        {
            // If the value is unchanged, the label is not rewritten.
            if (Equals(oldValue, newValue))
                return;

            TitleLabel.Text = newValue as string;
        }

        private void OnAuthorNameChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;

            AuthorNameLabel.Text = newValue as string;
        }

        private void OnPublicationDateChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;

            // The date is prefixed with a separator. For example, "yesterday" becomes "|
            // yesterday", and null or a non-string value becomes "| ".
            PublicationDateLabel.Text = $"| {newValue as string}";
        }

        private void OnAuthorPrepositionChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;

            AuthorPrepositionLabel.Text = newValue as string;
        }

        private void OnAutomationIdChanged(object oldValue, object newValue)
        {
            // The id is assigned at most once. If the first value is "news-1" and a later one is
            // "news-2", the container keeps "news-1" because its AutomationId is no longer null.
            if (Equals(oldValue, newValue) || RootContainer.AutomationId != null)
                return;

            RootContainer.AutomationId = newValue as string;
        }

        private void OnBackgroundColorChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;

            // The direct cast is valid because the property is declared as Color.
            RootContainer.BackgroundColor = (Color)newValue;
        }
        #endregion
    }
}
