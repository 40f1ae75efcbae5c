/*
 * Implements a Xamarin.Forms list cell showing a news item's title, author name, author
 * preposition and publication date in named labels, with an automation id and background colour on
 * its root container. Each bindable property registers a change callback that passes the old and
 * new values to a private handler. The handler returns early when the values are equal, otherwise
 * it copies the new value onto the matching label or RootContainer. The constructor inflates the
 * XAML, pushes the preposition's default into its label, and logs rather than rethrows any
 * exception raised there.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Controls
{
    public partial class NewsItemDetailsControl : ViewCell
    {
        #region Public static members

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                "Title", typeof(string), typeof(NewsItemDetailsControl), string.Empty, propertyChanged: (bindable, value, newValue) =>
                {
                    ((NewsItemDetailsControl)bindable).OnTitleChanged(value, newValue);
                });

        public static readonly BindableProperty AuthorNameProperty =
            BindableProperty.Create(
                "AuthorName", typeof(string), typeof(NewsItemDetailsControl), string.Empty, propertyChanged: (bindable, value, newValue) =>
                {
                    ((NewsItemDetailsControl)bindable).OnAuthorNameChanged(value, newValue);
                });

        public static readonly BindableProperty PublicationDateProperty =
            BindableProperty.Create(
                "PublicationDate", typeof(string), typeof(NewsItemDetailsControl), string.Empty, propertyChanged: (bindable, value, newValue) =>
                {
                    ((NewsItemDetailsControl)bindable).OnPublicationDateChanged(value, newValue);
                });

        /// <summary>
        /// The default comes from AppResources.AuthorPreposition and is read once, when the static
        /// fields are initialised; a default raises no change callback, so InitializeProperties
        /// copies it into the label.
        /// </summary>
        public static readonly BindableProperty AuthorPrepositionProperty =
            BindableProperty.Create(
                "AuthorPreposition",
                typeof(string),
                typeof(NewsItemDetailsControl),
                AppResources.AuthorPreposition,
                propertyChanged: (bindable, value, newValue) =>
                {
                    ((NewsItemDetailsControl)bindable).OnAuthorPrepositionChanged(value, newValue);
                });

        /// <summary>
        /// Values set here reach only RootContainer, and OnAutomationIdChanged applies at most the
        /// first non-null one.
        /// </summary>
        public static readonly BindableProperty AutomationIdProperty =
          BindableProperty.Create(
              "AutomationId", typeof(string), typeof(NewsItemDetailsControl), default(string),
              propertyChanged: (bindable, oldValue, newValue) =>
              {
                  ((NewsItemDetailsControl)bindable).OnAutomationIdChanged(oldValue, newValue);
              });

        /// <summary>
        /// The default colour is parsed from the hex string in ColorResources.DefaultColor; it is
        /// not copied to RootContainer by the constructor, so only later changes reach the
        /// container.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
          BindableProperty.Create(
              "BackgroundColor",
              typeof(Color),
              typeof(NewsItemDetailsControl),
              Color.FromHex(ColorResources.DefaultColor),
              propertyChanged: (bindable, oldValue, newValue) =>
              {
                  ((NewsItemDetailsControl)bindable).OnBackgroundColorChanged(oldValue, newValue);
              });

        #endregion Public static members

        #region Constructors

        /// <summary>
        /// Resolves the logger through ServiceLocator so the cell can be created with no arguments.
        /// </summary>
        public NewsItemDetailsControl()
            : this(ServiceLocator.Resolve<ILogger>())
        { }

        public NewsItemDetailsControl(ILogger iLogger)
        {
            // Checked before the try block, so a failure here is not caught and logged below.
            Guard.ArgumentNotNull(iLogger, nameof(iLogger));

            try
            {
                // InitializeComponent creates the named labels and RootContainer, so it must run
                // before InitializeProperties, which writes to AuthorPrepositionLabel.
                InitializeComponent();
                InitializeProperties();
            }
            catch (Exception ex)
            {
                // An exception from either step is logged and swallowed, and construction still
                // completes.
                iLogger.LogError(ex);
            }
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// News title
        /// </summary>
        public string Title
        {
            get
            {
                // The "as" cast yields null instead of throwing if the stored value is not a
                // string.
                return GetValue(TitleProperty) as string;
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// News author name
        /// </summary>
        public string AuthorName
        {
            get
            {
                return GetValue(AuthorNameProperty) as string;
            }
            set
            {
                SetValue(AuthorNameProperty, value);
            }
        }

        /// <summary>
        /// News publication date
        /// </summary>
        public string PublicationDate
        {
            get
            {
                return GetValue(PublicationDateProperty) as string;
            }
            set
            {
                SetValue(PublicationDateProperty, value);
            }
        }

        /// <summary>
        /// Author preposition
        /// </summary>
        public string AuthorPreposition
        {
            get
            {
                return GetValue(AuthorPrepositionProperty) as string;
            }
            set
            {
                SetValue(AuthorPrepositionProperty, value);
            }
        }

        /// <summary>
        /// Automation id
        /// </summary>
        public string AutomationId
        {
            get
            {
                return GetValue(AutomationIdProperty) as string;
            }
            set
            {
                SetValue(AutomationIdProperty, value);
            }
        }

        /// <summary>
        /// Background color of the control
        /// </summary>
        new public Color BackgroundColor
        {
            get
            {
                // The property is registered with type Color, so the stored value unboxes
                // directly.
                return (Color)GetValue(BackgroundColorProperty);
            }
            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        #endregion Public properties

        #region Private methods

        private void InitializeProperties()
        {
            // Shows the default preposition before any binding has set a value.
            AuthorPrepositionLabel.Text = AuthorPreposition;
        }

        private void OnTitleChanged(object oldValue, object newValue)
        {
            // When the old and new values are equal, the label is left untouched.
            if (object.Equals(oldValue, newValue))
            {
                return;
            }

            TitleLabel.Text = newValue as string;
        }

        private void OnAuthorNameChanged(object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return;
            }

            AuthorNameLabel.Text = newValue as string;
        }

        private void OnPublicationDateChanged(object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return;
            }

            // Prefixes a pipe and a space as a separator, so "today" is shown as "| today"; a null
            // or non-string value gives just "| " because concatenating null adds nothing.
            PublicationDateLabel.Text = "| " + (newValue as string);
        }

        private void OnAuthorPrepositionChanged(object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return;
            }

            AuthorPrepositionLabel.Text = newValue as string;
        }

        private void OnAutomationIdChanged(object oldValue, object newValue)
        {
            // Once RootContainer has a non-null id, every later change is ignored: setting "A" and
            // then "B" leaves "A". Setting null first leaves the container's id null, so a
            // following value can still be applied.
            if (object.Equals(oldValue, newValue) ||
                RootContainer.AutomationId != null)
            {
                return;
            }

            RootContainer.AutomationId = newValue as string;
        }

        private void OnBackgroundColorChanged(object oldValue, object newValue)
        {
            if (object.Equals(oldValue, newValue))
            {
                return;
            }

            // newValue is a Color because the property is registered with that type, and here it
            // replaces the container's colour directly.
            RootContainer.BackgroundColor = (Color)newValue;
        }

        #endregion Private methods
    }
}
