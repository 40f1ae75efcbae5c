/*
 * Drives the calendar tab: it sets the tab title and icon and keeps a badge count of calendar push
 * messages. The constructor stores its dependencies, sets the title and icon, then subscribes to
 * the "CalendarPush" message, so counting starts as soon as the object exists. InitializeDataAsync
 * has nothing to load.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Base.Contracts;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Navigation;
using System;
using System.Text;
using System.Threading.Tasks;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class CalendarListViewModel : TabbedBaseViewModel, IHasBadge
    {
        #region [ Variables]
        private readonly IImageResourcesMapper iImageResourceMapper;
        private readonly INavigationService iNavigationService;
        private readonly ILogger iLogger;
        private readonly IMessaging iMessaging;
        #endregion

        #region [ Constructor ]
        public CalendarListViewModel(IImageResourcesMapper iImageResourceMapper,
            INavigationService iNavigationService,
            ILogger iLogger,
            IMessaging iMessaging)
        {
            this.iImageResourceMapper = Guard.ArgumentNotNullAndReturn(iImageResourceMapper, nameof(iImageResourceMapper));
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));

            InitializeProperties();
            SubscribeToEvents();
        }
        #endregion

        #region [ Public properties ]
        /// <summary>
        /// Badge text, kept as a string; it stays null until the first push arrives.
        /// </summary>
        private string count;
        public string Count
        {
            get
            {
                return count;
            }
            set
            {
                ChangePropertyValue(ref count, value);
            }
        }
        #endregion

        #region [ Private methods ]
        private void InitializeProperties()
        {
            // Title and icon are set once; the icon comes from mapping the calendar image to its
            // tab variant.
            Title = AppResources.Calendar;
            Icon = iImageResourceMapper.Convert(ImageResources.Calendar, ImageType.Tab);
        }

        private void SubscribeToEvents()
        {
            // Each "CalendarPush" message from an ICalendarPushSender adds one to the badge. A
            // null or blank Count is read as 0 and becomes "1", then "1" becomes "2", and so on.
            iMessaging
                .Subscribe<ICalendarPushSender>(
                this,
                "CalendarPush",
                (sender) =>
                {
                    int counter = string.IsNullOrWhiteSpace(Count) ? 0 : int.Parse(Count);
                    counter++;
                    Count = counter.ToString();
                });
        }
        #endregion

        #region [ BaseViewModel ]
        /// <summary>
        /// All of the tab's state is set in the constructor, so this only reports success.
        /// </summary>
        public override Task<bool> InitializeDataAsync(object parameter = null)
        {
            return Task.FromResult(true);
        }
        #endregion
    }
}
